using UnityEngine;

/// <summary>
/// Background music and UI sounds, following the music and sound settings in Constants. One
/// instance is kept across scene loads.
/// </summary>
public class SoundController : MonoBehaviour
{
    protected static SoundController _instance;

    /// <summary>
    /// Loops the background music; ChangeBgMusic swaps its clip.
    /// </summary>
    public AudioSource bgMusicSource;
    /// <summary>
    /// Plays the one-shot UI sounds: button clicks and achievements.
    /// </summary>
    public AudioSource buttonClickSource;

    public AudioClip buttonClickClip;
    public AudioClip achievementClip;

    public static SoundController Instance
    {
        get
        {
            if (_instance == null)
            {
                // Found lazily when asked for before any OnEnable has run; null if none is loaded.
                _instance = FindObjectOfType(typeof(SoundController)) as SoundController;
            }
            return _instance;
        }
    }

    void OnEnable()
    {
        // The first instance survives scene loads, even when Instance found it before this ran. A
        // later copy destroys its whole GameObject.
        if (_instance == null || _instance == this)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // A copy about to be destroyed leaves the music alone.
        if (_instance != this)
        {
            return;
        }
        SetMusic();
    }

    public void PlayButtonClickSound()
    {
        if (Constants.IsSoundOn())
        {
            buttonClickSource.PlayOneShot(buttonClickClip);
        }
    }

    public void PlayAchievementSound()
    {
        if (Constants.IsSoundOn())
        {
            buttonClickSource.PlayOneShot(achievementClip);
        }
    }

    /// <summary>
    /// Starts the background music when the setting is on and it is not already playing, and stops
    /// it when the setting is off.
    /// </summary>
    public void SetMusic()
    {
        if (Constants.IsMusicOn())
        {
            if (!bgMusicSource.isPlaying)
            {
                bgMusicSource.Play();
            }
        }
        else
        {
            bgMusicSource.Stop();
        }
    }

    /// <summary>
    /// A new clip replaces the playing one; the clip already playing goes on without restarting.
    /// </summary>
    public void ChangeBgMusic(AudioClip clip)
    {
        if (bgMusicSource.clip != clip)
        {
            bgMusicSource.Stop();
            bgMusicSource.clip = clip;
        }
        SetMusic();
    }
}
