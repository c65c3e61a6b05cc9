/*
 * Handles the main menu buttons. Most handlers play the click sound, log analytics where an ads
 * manager exists, and ask the main-menu controller's screen handler to switch to a numbered screen
 * (1 exit, 2 settings, 3 play, 5 store, 6 language). The menu also shows or hides the ad banner,
 * opens the store listing and a configured link, and starts the remove-ads purchase. The purchase
 * result comes back through a static callback that RemoveAds subscribes AdsPurchased to. The
 * language choice is stored in PlayerPrefs under CurrentLanguage. The dropdown, the sprite buttons
 * and Start all end in SetLanguage, which applies the saved name to LeanLocalization and syncs the
 * dropdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DialogueManagerManual;
using InAppManagerManual;
using AdsManagerManual;
using System.Collections.Generic;
using Lean.Localization;

public class MainMenuHandler : MonoBehaviour
{
    // more games
    public string moreGamesLink;
    // player name
    public Text playerName;
    /// <summary>
    /// Holds the last language name read from PlayerPrefs; it is English until one is read.
    /// </summary>
    private string currentLanguage = "English";
    private int ddvalue;
    // language
    private static Dictionary<string, int> LanguageBox;
    public Dropdown dropDown;

    void OnEnable()
    {
        // Runs every time the menu is shown, so the player name and the hidden banner are
        // refreshed on each return, not only at startup.
        SetPlayerName();

        if (AdsManager.Instance)
            AdsManager.Instance.ShowBanner(false);
    }

    void Start()
    {
        // update top bar ui
        if (GameControllerMainMenu.Instance.topBarUiController != null)
        {
            GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi();
        }
        // set saved language
        SetLanguage();
    }

    /// <summary>
    /// use to get player name
    /// </summary>
    public void SetPlayerName()
    {
        if (GPGSHandler.Instance)
        {
            // Without a GPGS handler, the text keeps whatever value it already had.
            playerName.text = GPGSHandler.Instance.gpgsDataRecorder.PlayerName;
        }
    }

    public void Achievement()
    {
        if (GPGSHandler.Instance)
        {
            GPGSHandler.Instance.ShowAchievementsUi();
        }
    }

    public void LeaderBoard()
    {
        if (GPGSHandler.Instance)
        {
            GPGSHandler.Instance.ShowLeaderBoardUi();
        }
    }

    public void Play()
    {
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.uiScreenHandler.SetScreen(3);
        }
    }

    public void Settings()
    {
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.uiScreenHandler.SetScreen(2);
        }

        // The banner is shown when leaving for the settings and language screens, and OnEnable
        // hides it again when the menu comes back.
        if (AdsManager.Instance)
            AdsManager.Instance.ShowBanner(true);
    }

    public void Exit()
    {
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.uiScreenHandler.SetScreen(1);
        }
    }

    public void MoreGames()
    {
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        Application.OpenURL(moreGamesLink);

    }

    public void RateUs()
    {
        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("RateUsPress");

        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void Store(bool isShowAd)
    {
        if (AdsManager.Instance)
        {
            // Only true makes the settings-screen ad call; the analytics event is logged either
            // way.
            if(isShowAd)
                AdsManager.Instance.OnSetingScreen();

            AdsManager.Instance.UpdateAnalytics("StorePress");
        }
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.uiScreenHandler.SetScreen(5);
        }
    }

    public void ChangeLanguage()
    {
        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("ChangeLanguagePress");

        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.uiScreenHandler.SetScreen(6);
        }
        if (AdsManager.Instance)
            AdsManager.Instance.ShowBanner(true);
    }

    // in app purchase
    public void RemoveAds(string sku)
    {

        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("RemoveAdsPress");
        // purchase pack
        if (InAppManager.Instance)
        {
            // Subscribes before the purchase starts, so the handler is in place when the result is
            // raised; AdsPurchased removes it again on the first callback.
            InAppManager.itemPurchasedCallBack += AdsPurchased;

            InAppManager.Instance.PurchaseProduct(sku);
        }

        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();
    }

    /// <summary>
    /// Purchase success ads 
    /// </summary>
    /// <param name="isPurchased"></param>
    /// <param name="skuName"></param>
    public void AdsPurchased(bool isPurchased,string skuName)
    {

        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("AdsPurchased_" + skuName);


        // Unsubscribes whatever the outcome, so a failed purchase or a different SKU also ends
        // this subscription.
        InAppManager.itemPurchasedCallBack -= AdsPurchased;

            // Ads are turned off only for a successful purchase whose SKU is exactly remove_ads.
            // Any other result is logged and otherwise ignored.
            if (isPurchased && skuName.Equals("remove_ads"))
        {
            // remove ads

            // show ads disable ad in ad manager
            AdsManager.Instance.AdsPurchasedMine();

            AdsManager.Instance.ShowBanner(false);
            // show success dialogue if success
            if (DialogueManager.Instance)
            {
                DialogueManager.Instance.ShowDialogueBox("Conratulations", "You have successfully purchased " + skuName, "Ok", "close");
            }
        }
    }


    // -------------- Change Language--------------
    public void SetLanguage()
    {
        // On first run the key is missing, so English is stored and applied; on later runs the
        // saved name is applied as it stands.
        if (!PlayerPrefs.HasKey("CurrentLanguage"))
        {
            PlayerPrefs.SetString("CurrentLanguage", "English");

            // set local language english
            if (LeanLocalization.instance != null)
            {
                LeanLocalization.instance.SetCurrentLanguage("English");
            }
        }
        else
        {
            currentLanguage = PlayerPrefs.GetString("CurrentLanguage");

            // set local language
            if (LeanLocalization.instance != null)
            {
                LeanLocalization.instance.SetCurrentLanguage(currentLanguage);
            }
        }

        // set drop down
        SetDropDownValue();
    }

    public void DropDownValue(Dropdown val)
    {
        ddvalue = val.value;
        print("drop down value is : " + ddvalue);

        // Maps a dropdown index to a language name. The order must match SetDropDownValue: for
        // example, index 5 stores French, and French maps back to 5. Indexes outside 0 to 13 fall
        // back to English.
        switch (ddvalue)
        {
            case 0:
                PlayerPrefs.SetString("CurrentLanguage", "English");
                break;

            case 1:
                PlayerPrefs.SetString("CurrentLanguage", "Japanese");
                break;

            case 2:
                PlayerPrefs.SetString("CurrentLanguage", "Spanish");
                break;

            case 3:
                PlayerPrefs.SetString("CurrentLanguage", "German");
                break;

            case 4:
                PlayerPrefs.SetString("CurrentLanguage", "Korean");
                break;
            case 5:
                PlayerPrefs.SetString("CurrentLanguage", "French");
                break;

            case 6:
                PlayerPrefs.SetString("CurrentLanguage", "Russian");
                break;

            case 7:
                PlayerPrefs.SetString("CurrentLanguage", "Italian");
                break;
            case 8:
                PlayerPrefs.SetString("CurrentLanguage", "Turkish");
                break;
            case 9:
                PlayerPrefs.SetString("CurrentLanguage", "Arabic");
                break;
            case 10:
                PlayerPrefs.SetString("CurrentLanguage", "Urdu");
                break;
            case 11:
                PlayerPrefs.SetString("CurrentLanguage", "Indian");
                break;

            case 12:
                PlayerPrefs.SetString("CurrentLanguage", "Indonesia");
                break;

            case 13:
                PlayerPrefs.SetString("CurrentLanguage", "Brazil");
                break;
            default:
                PlayerPrefs.SetString("CurrentLanguage", "English");
                break;

        }
        // Re-reads the stored name, so the localization and the dropdown both follow the new
        // choice.
        SetLanguage();
    }

    /// <summary>
    /// Set language by sprites
    /// </summary>
    /// <param name="languageName"></param>
    public void SetLanguage(string languageName)
    {
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        // Stores the name exactly as passed, without checking it against the dropdown list.
        PlayerPrefs.SetString("CurrentLanguage", languageName);

        SetLanguage();
    }

    // set drop down
    void SetDropDownValue()
    {
        // Falls back to English when the key is missing.
        currentLanguage = PlayerPrefs.GetString("CurrentLanguage", "English");

        // A saved name that is not in this list leaves the dropdown on its current value.
        switch (currentLanguage)
        {
            case "English":
                dropDown.value = 0;
                break;

            case "Japanese":
                dropDown.value = 1;
                break;

            case "Spanish":
                dropDown.value = 2;
                break;

            case "German":
                dropDown.value = 3;
                break;

            case "Korean":
                dropDown.value = 4;
                break;

            case "French":
                dropDown.value = 5;
                break;

            case "Russian":
                dropDown.value = 6;
                break;

            case "Italian":
                dropDown.value = 7;
                break;
            case "Turkish":
                dropDown.value = 8;
                break;
            case "Arabic":
                dropDown.value = 9;
                break;
            case "Urdu":
                dropDown.value = 10;
                break;
            case "Indian":
                dropDown.value = 11;
                break;
            case "Indonesia":
                dropDown.value = 12;
                break;
            case "Brazil":
                dropDown.value = 13;
                break;

            default:
                break;

        }
    }
}
