/*
 * Turns a given object back on after a delay. The wait runs as a coroutine on this component, so
 * it keeps running even while the target object itself is inactive.
 */
using UnityEngine;
using System.Collections;

public class MainMenuStoreGunsHandler : MonoBehaviour
{
    public void AgainEnableObject(float timeToWait, GameObject gunObj)
    {
        StartCoroutine(WaitToActiveObject(timeToWait, gunObj));
    }

    private IEnumerator WaitToActiveObject(float time, GameObject objectToEnable)
    {
        yield return new WaitForSeconds(time);

        StopCoroutine(WaitToActiveObject(time, objectToEnable));

        objectToEnable.SetActive(true);
    }
}
