// Stand-in for the Unity Ads SDK: ready once initialized; a shown video prints and reports it was finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show()
        {
            Debug.Log(initialized ? "Unity Ads video shown" : "Unity Ads not ready");
        }

        /// <summary>Plays the placement's video and reports Finished, or Failed before Initialize.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log(initialized ? "Unity Ads video shown (" + placementId + ")" : "Unity Ads not ready");
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
