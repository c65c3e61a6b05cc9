using UnityEngine;

/// <summary>
/// Base for a component that lives once across scenes. Instance is found when first asked for; the
/// first copy to wake is kept across scene loads, and a later copy (as when its scene is loaded
/// again) destroys its own GameObject, so nothing else should live on that object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // Null while no copy is in the loaded scenes.
                _instance = FindObjectOfType(typeof(T)) as T;
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        // Instance may already point here when another script asked for it before this Awake, so
        // that case is kept too.
        if (_instance == null || _instance == this)
        {
            _instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
