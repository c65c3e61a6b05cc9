/*
 * Destroys its own object _timeToDestroy seconds after it starts.
 */
using UnityEngine;

public class destroyedTimer : MonoBehaviour
{
    public float _timeToDestroy = 2.0f;

    void Start()
    {
        Destroy(gameObject, _timeToDestroy);
    }
}
