using UnityEngine;

/// <summary>
/// Background music and UI sounds, following the music and sound settings in Constants. One
/// instance is kept across scene loads.
/// </summary>
public class SoundController : Singleton<SoundController>
{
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
