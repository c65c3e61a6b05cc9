// Stand-in for Unity Analytics: a custom event is printed.
namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Debug.Log("Analytics event: " + customEventName);
        }
    }
}
