/*
 * Settings screen. On enable, it shows the music and sound buttons in their current state and
 * makes the settings ad and analytics calls. Pressing music or sound changes the stored setting
 * through Constants and then redraws both buttons from it, so the images follow Constants rather
 * than a local flag. The other buttons open a privacy page, go back, or switch to screen 7 for
 * graphics quality.
 */
using UnityEngine;
using UnityEngine.UI;
using AdsManagerManual;

public class SettingsHandler : MonoBehaviour
{
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    public Image musicButtonImage;
    public Image soundButtonImage;

    // Use this for initialization
    void OnEnable()
    {
        AdjustSprites();

        // Both ad calls run every time the panel opens, not just the first time.
        if (AdsManager.Instance)
            AdsManager.Instance.OnSetingScreen();

        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("SettingsPanel");
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://www.studio.example/privacy-policy/");
    }

    public void MusicPress()
    {
        Constants.SetMusic();

        // Reads the setting after the change, so the button shows the new state.
        AdjustSprites();

        // set music
        if (SoundController.Instance)
            SoundController.Instance.SetMusic();

        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("SettingsMusicPress");
    }

    public void SoundPress()
    {
        Constants.SetSound();

        AdjustSprites();

        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("SettingsSoundPress");
    }

    public void Back()
    {
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.uiScreenHandler.ShowBackScreen();
        }
    }

    void AdjustSprites()
    {
        // Each button takes its on or off sprite from the matching Constants check.
        if (Constants.IsMusicOn())
        {
            musicButtonImage.sprite = musicOnSprite;
        }
        else
        {
            musicButtonImage.sprite = musicOffSprite;
        }

        if (Constants.IsSoundOn())
        {
            soundButtonImage.sprite = soundOnSprite;
        }
        else
        {
            soundButtonImage.sprite = soundOffSprite;
        }
    }

    public void ShowGraphicQualityPanel()
    {
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.uiScreenHandler.SetScreen(7);
        }
    }
}
