// Stand-in for the EasyTouch touch kit's demo marker: a touch marker that removes itself after a second.
using UnityEngine;

public class FingerTouch : MonoBehaviour
{
    int fingerIndex;

    void Start()
    {
        Destroy(gameObject, 1f);
    }

    public void InitTouch(int ind)
    {
        fingerIndex = ind;
        gameObject.name = "Touch" + ind;
    }
}
