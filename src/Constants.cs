/*
 * Static switches for music and sound that are stored in PlayerPrefs under "music" and "sound". A
 * stored 0 means on, so a key that was never set reads as on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Constants : MonoBehaviour
{
   
   
	void Start ()
    {

    }
	
	void Update ()
    {
	   
	}

    public static bool IsMusicOn()
    {
        if (PlayerPrefs.GetInt("music") == 0)
            return true;
        else
            return false;
    }
    public static bool IsSoundOn()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Toggles the stored value: 0 becomes 1, and any other value, including an unexpected one,
    /// becomes 0 (on).
    /// </summary>
    public static void SetMusic()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
        }
        else
            PlayerPrefs.SetInt("music", 0);
    }

    public static void SetSound()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
            PlayerPrefs.SetInt("sound", 1);
        else
            PlayerPrefs.SetInt("sound", 0);
    }

}
