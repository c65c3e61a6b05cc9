/*
 * Drives the loading and menu scenes frame by frame through the simulated Engine and checks what
 * the player would see: active screens, texts, sprites, fill amounts, saved PlayerPrefs and lines
 * written to Engine.Log. Most tests write PlayerPrefs first, because values set before StartGame
 * are read as the saved state, and then call menu handlers directly instead of clicking. Ad,
 * billing and sign-in results are checked by counting log lines with Printed, which only sees
 * lines written after it is called. The static accessors look objects up by name, so they always
 * reach the objects of the scene that is currently loaded.
 */
using System;
using System.Collections.Generic;
using AdsManagerManual;
using DialogueManagerManual;
using InAppManagerManual;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>The loading scene, the main menu and the services they use.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Each of these accessors searches by name on every read and never caches, so after a scene
    /// load or Engine.Reset it returns the new instance rather than a destroyed one.
    /// </summary>
    static MainMenuHandler Menu { get { return Find<MainMenuHandler>("MainScreen"); } }
    static StoreUiController Store { get { return Find<StoreUiController>("StoreScreen"); } }
    static GameControllerMainMenu Controller { get { return Find<GameControllerMainMenu>("GameControllerMainMenu"); } }
    static StoreScriptable StoreData { get { return Find<InAppManager>("InAppManager").storeScriptable; } }
    static DialogueManager Dialogues { get { return Find<DialogueManager>("DialogueManager"); } }
    static GPGSDataRecorder Recorder { get { return Find<GPGSHandler>("GPGSHandler").gpgsDataRecorder; } }

    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    static string Sprite(string name)
    {
        Image image = Find<Image>(name);
        // The sprite is tested through Unity's object-to-bool conversion, so a missing or
        // destroyed sprite gives null instead of throwing when its name is read.
        return image.sprite ? image.sprite.name : null;
    }

    /// <summary>Counts, when called, the lines printed since Printed() was.</summary>
    static Func<string, int> Printed()
    {
        // The log length is captured now, and the returned lambda reads only the lines after it.
        // For example, with 3 lines logged now and 5 at query time, GetRange(3, 2) searches just
        // the last two. Each query counts every matching line since the snapshot, so a second
        // identical query counts the earlier matches again.
        int from = Engine.Log.Count;
        return text => Engine.Log.GetRange(from, Engine.Log.Count - from).FindAll(l => l.Contains(text)).Count;
    }

    static void Frame(int n = 1)
    {
        for (int i = 0; i < n; i++)
            Engine.Frame();
    }

    static void Cash(int amount)
    {
        // This writes only the saved balance; the top bar shows it only once the game reads it, so
        // it must be called before StartGame.
        PlayerPrefs.SetInt("TotalCash", amount);
    }

    [Fact]
    public void Boot_SignsInThenLoadsTheMenuWithItsBarFollowingTheLoad()
    {
        Engine.Play();
        // After 1.5 simulated seconds sign-in has finished but the load has not begun, so the
        // percentage text is still empty.
        Engine.Run(1.5f);
        Assert.True(Find<GPGSHandler>("GPGSHandler").IsGPGSConnected());
        Assert.Equal("", TextOf("Percentage"));
        List<string> shown = new List<string>();
        // The 200-frame cap keeps the loop from running forever if the scene never leaves Loading;
        // a reading is kept only while still in Loading and only once text is shown.
        for (int i = 0; i < 200 && Scene == "Loading"; i++)
        {
            Frame();
            if (Scene == "Loading" && TextOf("Percentage") != "")
                shown.Add(TextOf("Percentage") + " " + Find<Image>("LoadingBar").fillAmount);
        }
        // The load is expected to advance in four equal steps, each moving the label and the bar
        // fill together, before MainMenu becomes active.
        Assert.Equal(new[] { "25 % 0.25", "50 % 0.5", "75 % 0.75", "100 % 1" }, shown);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("LocalPlayer", TextOf("PlayerName"));
    }

    [Fact]
    public void Dialogue_ButtonClosesTheBoxOrPlaysARewardedVideo()
    {
        StartGame();
        Dialogues.ShowDialogueBox("Title", "Text", "OK", "close");
        Assert.Equal("Text", TextOf("Description"));
        // The box is expected to be created as a child of UiScreenHandler, not at the scene root.
        Assert.Same(Find<Transform>("UiScreenHandler"), Engine.Find("DialogueBox(Clone)").transform.parent);
        Find<Button>("AcceptButton").OnPointerClick(null);
        Frame();
        Assert.Null(Engine.Find("DialogueBox(Clone)"));

        Func<string, int> printed = Printed();
        List<RewardedVideoResult> results = new List<RewardedVideoResult>();
        // The callback event is static, so the handler is removed in finally to keep it from
        // outliving this test even if a click throws.
        AdsManager.OnRewardedVideo heard = (type, result, value) => results.Add(result);
        AdsManager.rewardedVideoCallBack += heard;
        try
        {
            for (int video = 1; video <= 2; video++)
            {
                Dialogues.ShowDialogueBox("Reward", "Watch?", "Watch", "watch_video");
                Find<Button>("AcceptButton").OnPointerClick(null);
                Frame();
            }
        }
        finally
        {
            AdsManager.rewardedVideoCallBack -= heard;
        }
        // Two accepted watch_video boxes should each show exactly one rewarded video and report
        // Completed, and each should close its box.
        Assert.Equal(2, printed("AdMob rewarded video shown"));
        Assert.Equal(new[] { RewardedVideoResult.Completed, RewardedVideoResult.Completed }, results);
        Assert.Null(Engine.Find("DialogueBox(Clone)"));
    }

    [Fact]
    public void LoadingScreen_ShowsTheLoadOfTheNextScene()
    {
        StartGame();
        Func<string, int> printed = Printed();
        Dialogues.showLoading("Gameplay");
        Frame();
        // After the first frame the loading screen shows 25 %, the first of four steps; four more
        // frames reach the gameplay scene, with one interstitial shown along the way.
        Assert.Equal("25 %", TextOf("LoadingPercentage"));
        Assert.Equal(0.25f, Find<Image>("LoadingScreenBar").fillAmount);
        Frame(4);
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(1, printed("AdMob interstitial shown"));
    }

    [Fact]
    public void Navigation_ScreensSwitchAndTheExitPanelQuits()
    {
        StartGame();
        Menu.Play();
        Assert.True(Active("MissionsScreen"));
        Assert.False(Active("MainScreen"));
        Find<TopBarUiController>("TopBar").Back();
        Assert.True(Active("MainScreen"));
        // Escape is handled on key-up inside a frame update, so a frame must run before the exit
        // screen can be active.
        Engine.KeyUp(KeyCode.Escape);
        Frame();
        Assert.True(Active("ExitScreen"));
        Find<ExitMenuHandler>("ExitScreen").No();
        Assert.True(Active("MainScreen"));
        // Menu.Exit opens the exit screen directly; Yes then only sets the engine's quit request.
        Menu.Exit();
        Find<ExitMenuHandler>("ExitScreen").Yes();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BackNavigation_ReturnsToTheMainScreenExceptFromLevelsAndExit()
    {
        StartGame();
        UiScreenHandler screens = Find<UiScreenHandler>("UiScreenHandler");
        string[] names = { "MainScreen", "ExitScreen", "SettingsScreen", "MissionsScreen", "LevelsScreen", "StoreScreen", "LanguageScreen", "GraphicsScreen" };
        // back[i] is the index in names of the one screen expected to be active after going back
        // from screen i: MainScreen goes to ExitScreen (1), LevelsScreen to MissionsScreen (3) and
        // every other screen to MainScreen (0). The order of names must match the indices
        // SetScreen takes.
        int[] back = { 1, 0, 0, 0, 3, 0, 0, 0 };
        for (int i = 0; i < names.Length; i++)
        {
            screens.SetScreen(i);
            screens.ShowBackScreen();
            for (int s = 0; s < names.Length; s++)
                Assert.True(Active(names[s]) == (s == back[i]), names[i] + " back shows " + names[s] + ": " + Active(names[s]));
        }
    }

    [Fact]
    public void Levels_LocksFollowProgressAndALevelLoadsTheGameplay()
    {
        StartGame();
        Menu.Play();
        // On a fresh save only mission 1 and its level 1 are open. Missions are selected from 0
        // while SelectedLevel(1) shows level number 1.
        Assert.False(Active("MissionLock1"));
        Assert.True(Active("MissionLock2"));
        Find<MissionHandler>("MissionsScreen").SelectedMission(0);
        Assert.False(Active("LevelLock1"));
        Assert.True(Active("LevelLock2"));
        Find<LevelHandler>("LevelsScreen").SelectedLevel(1);
        Assert.Equal("1", TextOf("LevelNumber"));
        Find<LevelHandler>("LevelsScreen").LoadLevel();
        // LoadLevel first shows the loading panel; the gameplay scene is only active after the
        // next frame.
        Assert.True(Active("LevelLoadingPanel"));
        Frame();
        Assert.Equal("GamePlay", Scene);
    }

    /// <summary>
    /// Selecting the mission and level before UnlockLevel is required, since UnlockLevel works on
    /// the current selection.
    /// </summary>
    static void FinishLevel(int mission, int level)
    {
        Find<MissionHandler>("MissionsScreen").SelectedMission(mission);
        Find<LevelHandler>("LevelsScreen").SelectedLevel(level);
        Controller.UnlockLevel();
    }

    [Fact]
    public void LevelProgress_OnlyTheHighestUnlockedLevelOpensTheNext()
    {
        StartGame();
        FinishLevel(0, 1);
        // Progress is saved as "mission_level" naming the highest open level: finishing level 1 of
        // mission 0 opens level 2, giving "0_2".
        Assert.Equal("0_2", PlayerPrefs.GetString("missions_levels"));
        FinishLevel(0, 1);
        FinishLevel(1, 2);
        // Replaying level 1, or finishing a level of a mission that is not the current one, leaves
        // "0_2" unchanged. Only finishing level 2 of mission 0 then opens level 3.
        Assert.Equal("0_2", PlayerPrefs.GetString("missions_levels"));
        FinishLevel(0, 2);
        Menu.Play();
        Find<MissionHandler>("MissionsScreen").SelectedMission(0);
        Assert.False(Active("LevelLock3"));
        Assert.True(Active("LevelCircle3"));
        Assert.True(Active("LevelLock4"));
        Assert.False(Active("LevelCircle4"));
    }

    [Fact]
    public void MissionProgress_FifteenLevelsOpenTheNextMission()
    {
        // A saved "0_15" together with the CheckForMission3 flag is expected to be rolled over to
        // "1_0" while the game starts.
        PlayerPrefs.SetString("missions_levels", "0_15");
        PlayerPrefs.SetString("CheckForMission3", "Checked");
        StartGame();
        Assert.Equal("1_0", PlayerPrefs.GetString("missions_levels"));
        PlayerPrefs.SetString("missions_levels", "0_14");
        // Finishing level 14 opens 15 ("0_15"); finishing level 15 moves to level 0 of the next
        // mission ("1_0").
        FinishLevel(0, 14);
        Assert.Equal("0_15", PlayerPrefs.GetString("missions_levels"));
        FinishLevel(0, 15);
        Assert.Equal("1_0", PlayerPrefs.GetString("missions_levels"));
        Menu.Play();
        Assert.False(Active("MissionLock2"));
        Assert.True(Active("MissionLock3"));
        Find<MissionHandler>("MissionsScreen").SelectedMission(0);
        Assert.False(Active("LevelLock15"));
        Find<LevelHandler>("LevelsScreen").Back();
        Find<MissionHandler>("MissionsScreen").SelectedMission(1);
        Assert.False(Active("LevelLock1"));
        Assert.True(Active("LevelLock2"));
        // The locks are rebuilt from PlayerPrefs when going back from the levels screen, so
        // editing the save directly here is enough to open mission 3.
        PlayerPrefs.SetString("missions_levels", "4_0");
        Find<LevelHandler>("LevelsScreen").Back();
        Assert.False(Active("MissionLock3"));
        PlayerPrefs.SetString("missions_levels", "1_15");
        FinishLevel(1, 15);
        Assert.Equal("2_0", PlayerPrefs.GetString("missions_levels"));
    }

    [Fact]
    public void Settings_TogglesMusicAndSoundSetsTheQualityAndOpensTheLinks()
    {
        StartGame();
        Menu.Settings();
        SettingsHandler settings = Find<SettingsHandler>("SettingsScreen");
        // From the default settings, one press each turns music and sound off and swaps both
        // button sprites to their Off versions.
        settings.MusicPress();
        settings.SoundPress();
        Assert.False(Find<AudioSource>("BackgroundMusic").isPlaying);
        Assert.Equal("MusicOff", Sprite("MusicButton"));
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        settings.PrivacyPolicy();
        Menu.RateUs();
        Menu.MoreGames();
        // Each link handler is expected to log one OpenURL line with its own address instead of
        // leaving the app.
        Assert.True(Logged("OpenURL https://www.studio.example/privacy-policy/"));
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.game"));
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/dev?id=example"));
        settings.ShowGraphicQualityPanel();
        Assert.Equal("Medium", TextOf("GraphicQuality"));
        Find<GraphicsQualityHandler>("GraphicsScreen").LowQuality();
        // Changing quality shows a loading panel that is gone within 0.2 simulated seconds, after
        // which the label reads Low.
        Assert.True(Active("GraphicsLoadingPanel"));
        Engine.Run(0.2f);
        Assert.False(Active("GraphicsLoadingPanel"));
        Assert.Equal("Low", TextOf("GraphicQuality"));
    }

    [Fact]
    public void SavedSettings_KeepMusicAndClicksOffUntilToggledBack()
    {
        // A saved value of 1 means off for both music and click sound, so nothing plays at start
        // and the first press turns each back on.
        PlayerPrefs.SetInt("music", 1);
        PlayerPrefs.SetInt("sound", 1);
        StartGame();
        Menu.Settings();
        Assert.False(Find<AudioSource>("BackgroundMusic").isPlaying);
        Assert.False(Find<AudioSource>("ButtonClick").isPlaying);
        Assert.Equal("MusicOff", Sprite("MusicButton"));
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Find<SettingsHandler>("SettingsScreen").MusicPress();
        Find<SettingsHandler>("SettingsScreen").SoundPress();
        Assert.True(Find<AudioSource>("BackgroundMusic").isPlaying);
        Assert.True(Find<AudioSource>("ButtonClick").isPlaying);
        Assert.Equal("MusicOn", Sprite("MusicButton"));
    }

    [Fact]
    public void Language_DropdownAndButtonsSaveAndRelocalizeTheMenu()
    {
        StartGame();
        Menu.ChangeLanguage();
        // Setting the dropdown value alone triggers the change: index 2 saves Spanish, and leaving
        // the screen shows the localized title, font, flag sprites and voice clip.
        Find<Dropdown>("LanguageDropdown").value = 2;
        Assert.Equal("Spanish", PlayerPrefs.GetString("CurrentLanguage"));
        Find<TopBarUiController>("TopBar").Back();
        Assert.Equal("Menú principal", TextOf("TitleText"));
        Assert.Equal("SpanishFont", Find<Text>("FontText").font.name);
        Assert.Equal("SpanishFlag", Sprite("FlagImage"));
        Assert.Equal("SpanishFlag", Find<SpriteRenderer>("FlagSprite").sprite.name);
        Assert.Equal("SpanishVoice", Find<AudioSource>("Voice").clip.name);
        Menu.SetLanguage("French");
        Assert.Equal("Menu principal", TextOf("TitleText"));
        // SetLanguage by name moves the dropdown as well, French being index 5.
        Assert.Equal(5, Find<Dropdown>("LanguageDropdown").value);
    }

    [Fact]
    public void LocalizedTextArgs_FillTheSavedLanguageOrTheFallback()
    {
        PlayerPrefs.SetString("CurrentLanguage", "Spanish");
        StartGame();
        // The saved language is applied at start, both to the dropdown (index 2) and to formatted
        // texts such as the slider label.
        Assert.Equal(2, Find<Dropdown>("LanguageDropdown").value);
        Assert.Equal("Valor: 0", TextOf("SliderText"));
        Find<Slider>("ValueSlider").value = 3;
        Assert.Equal("Valor: 3", TextOf("SliderText"));
        // Index 3 saves German, yet the texts show the English strings, the fallback this test
        // expects, and the slider argument 3 is carried over.
        Find<Dropdown>("LanguageDropdown").value = 3;
        Assert.Equal("German", PlayerPrefs.GetString("CurrentLanguage"));
        Assert.Equal("Value: 3", TextOf("SliderText"));
        Assert.Equal("Main Menu", TextOf("TitleText"));
    }

    [Fact]
    public void Store_SellsAPackForCashAndOffersCashWhenShort()
    {
        StartGame();
        Assert.Equal("StoreButton", Sprite("StoreButton"));
        Menu.Store(false);
        Frame();
        Assert.True(Active("MediPackScreen"));
        Assert.Equal("250", TextOf("MediPrice2"));
        // With no cash, pack 0 opens NoCashPanel; Yes there grants 100, which the second purchase
        // spends, leaving 0 cash and one medipack.
        Store.PurchaseMediPack(0);
        Assert.True(Active("NoCashPanel"));
        Find<NoCashPanel>("NoCashPanel").Yes();
        Assert.False(Active("NoCashPanel"));
        Assert.Equal("100", TextOf("TotalCash"));
        Store.PurchaseMediPack(0);
        Assert.Equal("1", TextOf("InventoryCount"));
        Assert.Equal("0", TextOf("TotalCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("medipacks"));
    }

    [Fact]
    public void Armour_OwnedPacksAreEquippedOneAtATimeAndPaidOnce()
    {
        Cash(600);
        StartGame();
        Menu.Store(false);
        Frame();
        Store.ButtonClicks("armourPackTapped");
        Assert.False(Active("InventoryCounter"));
        Assert.False(Active("ArmourEquip1"));
        // With 600 cash, packs 0 and 1 are bought and only the newest is equipped. Buying pack 0
        // again just re-equips it with no charge, so the 600 is spent on the two packs alone and
        // pack 2 can't be paid for.
        Store.PurchaseArmourPack(0);
        Assert.Equal("Equipped", Sprite("ArmourEquip1"));
        Store.PurchaseArmourPack(1);
        Assert.Equal("Equip", Sprite("ArmourEquip1"));
        Assert.Equal("Equipped", Sprite("ArmourEquip2"));
        Store.PurchaseArmourPack(0);
        Assert.Equal("Equipped", Sprite("ArmourEquip1"));
        Assert.Equal("Equip", Sprite("ArmourEquip2"));
        Assert.Equal("0", TextOf("TotalCash"));
        Assert.Equal(0, Find<StoreHandler>("StoreHandler").GetArmourPack());
        Store.PurchaseArmourPack(2);
        Assert.True(Active("NoCashPanel"));
        Assert.False(Active("ArmourEquip3"));
    }

    [Fact]
    public void Cash_TheTopBarFollowsTheBalanceWhichStopsAtZero()
    {
        Cash(300);
        StartGame();
        Assert.Equal("300", TextOf("TotalCash"));
        StoreHandler handler = Find<StoreHandler>("StoreHandler");
        // 300 - 200 leaves 100; taking 250 from 100 is expected to stop at 0, not go negative, and
        // adding 50 then shows 50.
        handler.ConsumeCash(200);
        Assert.Equal("100", TextOf("TotalCash"));
        handler.ConsumeCash(250);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
        handler.AddCash(50);
        Assert.Equal("50", TextOf("TotalCash"));
    }

    [Fact]
    public void GunPickup_ShowsThePackDetailsAndComesBackAfterTenSeconds()
    {
        StartGame();
        Menu.Store(false);
        Frame();
        // Showing the info hides the pickup; it must still be hidden at 9.9 s and back by 10.1 s,
        // so the delay is 10 seconds.
        Find<PickUpGunInfoHandler>("PickupSniper").ShowInfo();
        Assert.Equal("Sniper", TextOf("PackName"));
        Assert.Equal("4000", TextOf("PackPrice"));
        Assert.Equal("5/25", TextOf("PackAmmo"));
        Assert.Equal("Sniper", Sprite("PackImage"));
        Assert.False(Active("PickupSniper"));
        Engine.Run(9.9f);
        Assert.False(Active("PickupSniper"));
        Engine.Run(0.2f);
        Assert.True(Active("PickupSniper"));
    }

    static double Fill(string name)
    {
        // fillAmount is a float, so 0.3f read as a double is not exactly 0.3; rounding to two
        // places lets Assert.Equal compare it with 0.3.
        return Math.Round(Find<Image>(name).fillAmount, 2);
    }

    static WaeponUIController WeaponShop()
    {
        Menu.Store(false);
        Frame();
        // The store must be open and a frame run before the weapon tab is tapped, since the pack
        // screen is reached through the store.
        Store.ButtonClicks("weaponPackTapped");
        return Find<WaeponUIController>("WeaponPackScreen");
    }

    [Fact]
    public void WeaponShop_BuysEquipsAndUpgradesAWeapon()
    {
        // 1100 covers weapon 1 at 1000 plus its first damage tier at 100, leaving exactly 0;
        // buying swaps the Buy button for Selected and reveals the upgrades.
        Cash(1100);
        StartGame();
        WaeponUIController shop = WeaponShop();
        shop.SelectWeapon(1);
        Assert.Equal("1000", TextOf("BuyPrice"));
        Assert.True(Active("BuyButton"));
        Assert.False(Active("DamageUpgradeButton"));
        shop.BuyWeapon();
        Assert.False(Active("BuyButton"));
        Assert.True(Active("SelectedButton"));
        Assert.True(Active("DamageUpgradeButton"));
        shop.DamageBuy();
        Assert.Equal(0.3, Fill("DamageBar"));
        Assert.Equal("200", TextOf("DamagePrice"));
        Assert.Equal("0", TextOf("TotalCash"));
    }

    [Fact]
    public void WeaponTiers_PricesRiseToTheLastTierAndShortCashBuysNothing()
    {
        Cash(920);
        StartGame();
        WaeponUIController shop = WeaponShop();
        // Weapon 0 is owned from the start, so it offers Select instead of Buy. Each damage tier
        // adds 0.3 to the bar and raises the price by 100 (100, 200, 300, 600 in all); after the
        // third tier the next bar is empty, the price tag is hidden and the saved tier count is 3.
        Assert.False(Active("BuyButton"));
        Assert.True(Active("SelectButton"));
        Assert.Equal(0, Fill("DamageBar"));
        Assert.Equal(0.3, Fill("NextDamageBar"));
        Assert.Equal("100", TextOf("DamagePrice"));
        shop.DamageBuy();
        Assert.Equal(0.3, Fill("DamageBar"));
        Assert.Equal(0.6, Fill("NextDamageBar"));
        Assert.Equal("200", TextOf("DamagePrice"));
        shop.DamageBuy();
        Assert.Equal(0.6, Fill("DamageBar"));
        Assert.Equal(0.9, Fill("NextDamageBar"));
        Assert.Equal("300", TextOf("DamagePrice"));
        shop.DamageBuy();
        Assert.Equal(0.9, Fill("DamageBar"));
        Assert.Equal(0, Fill("NextDamageBar"));
        Assert.False(Active("DamagePriceTag"));
        Assert.Equal(3, PlayerPrefs.GetInt("Weapon_0DamageUpdate"));
        shop.CriticalBuy();
        shop.AccurateBuy();
        Assert.Equal(0.3, Fill("CriticalBar"));
        Assert.Equal(0.6, Fill("NextCriticalBar"));
        Assert.Equal(0.3, Fill("AccuracyBar"));
        Assert.Equal(0.6, Fill("NextAccuracyBar"));
        // The second critical tier is not bought with the cash left, so its bar stays at 0.3 and
        // the balance stays at 50.
        shop.CriticalBuy();
        Assert.Equal(0.3, Fill("CriticalBar"));
        Assert.Equal("50", TextOf("TotalCash"));
        shop.EquipWeapon();
        Assert.True(Active("SelectedButton"));
        shop.SelectWeapon(1);
        Assert.True(Active("DamagePriceTag"));
        // With 50 cash weapon 1 can't be bought, so its Buy button stays and the selected weapon
        // is still 0.
        shop.BuyWeapon();
        Assert.True(Active("BuyButton"));
        Assert.Equal(0, Find<WeaponsUpgradeHandler>("WeaponsUpgradeHandler").GetSelectedWeapon());
    }

    [Fact]
    public void Profile_ShowsThePlayerNameAchievementsAndLeaderboard()
    {
        StartGame();
        Assert.Equal("LocalPlayer", TextOf("PlayerName"));
        // The score is added before the snapshot, so only the leaderboard listing itself is
        // counted.
        Find<GPGSHandler>("GPGSHandler").AddLeaderBoardScore(40);
        Func<string, int> printed = Printed();
        Menu.Achievement();
        Menu.LeaderBoard();
        Assert.Equal(1, printed("Achievements: none"));
        Assert.Equal(1, printed("Leaderboard LEADERBOARD_ID_SCORE: 40"));
    }

    [Fact]
    public void RemoveAds_BillingAnswersUnpaidAndTheAdsStay()
    {
        StartGame();
        Func<string, int> printed = Printed();
        // The default billing declines the payment, but the analytics event is still logged,
        // nothing is saved, no dialogue opens and interstitials keep showing.
        Menu.RemoveAds("remove_ads");
        Assert.Equal(1, printed("Purchase remove_ads (NonConsumable): payment declined"));
        Assert.Equal(1, printed("Analytics event: AdsPurchased_remove_ads"));
        Assert.False(PlayerPrefs.HasKey("AdsPurchased"));
        Assert.Null(Engine.Find("DialogueBox(Clone)"));
        Menu.Settings();
        Assert.Equal(1, printed("Chartboost interstitial shown"));
    }

    [Fact]
    public void RemoveAds_AnApprovedPurchaseStopsTheInterstitials()
    {
        StartGame();
        // ApproveForTest is static, so once set it makes every later purchase in this run succeed.
        UnityEngine.Purchasing.UnityPurchasing.ApproveForTest = true;
        // Only the remove_ads id sets AdsPurchased; another approved product leaves it unset.
        Menu.RemoveAds("knife_pack");
        Assert.False(PlayerPrefs.HasKey("AdsPurchased"));
        Menu.RemoveAds("remove_ads");
        Assert.Equal(1, PlayerPrefs.GetInt("AdsPurchased"));
        Assert.Equal("You have successfully purchased remove_ads", TextOf("Description"));
        Func<string, int> printed = Printed();
        Menu.Settings();
        Menu.Exit();
        // Matching "interstitial shown" counts lines from every network, so 0 means none of them
        // showed one.
        Assert.Equal(0, printed("interstitial shown"));
    }

    static StoreScriptable.PacksInfo Pack(StoreScriptable.PacksType type)
    {
        return StoreData.GetJustPackDetail(type);
    }

    [Fact]
    public void StoreData_VideosUnlockAPackAndConsumablesSellAgain()
    {
        StartGame();
        StoreScriptable store = StoreData;
        store.PackDetail(StoreScriptable.PacksType.M1911);
        store.UserHaveWatchedAVideo();
        // M1911 needs two videos: after the first one remains and the pack is not yet owned; the
        // second marks it owned, saves "true" and shows the purchase message.
        Assert.Equal(1, store.GetRemainingVideoCountToUnlockThisItem());
        Assert.False(Pack(StoreScriptable.PacksType.M1911).isPurchased);
        store.UserHaveWatchedAVideo();
        Assert.True(Pack(StoreScriptable.PacksType.M1911).isPurchased);
        Assert.Equal("true", PlayerPrefs.GetString("M1911"));
        Assert.Equal("You have successfully purchased M1911", TextOf("Description"));

        for (int i = 0; i < 4; i++)
        {
            store.PackDetail(StoreScriptable.PacksType.CoinPack1);
            store.UserHaveWatchedAVideo();
        }
        // Four watched videos for CoinPack1 bring cash to 1000; the two successful purchases then
        // bring it to 2000 and grenades to 5, while the failed sniper purchase changes nothing.
        Assert.Equal("1000", TextOf("TotalCash"));
        store.PurchasedProduct(true, "coin_pack_1");
        store.PurchasedProduct(true, "grenade_pack");
        store.PurchasedProduct(false, "sniper_pack");
        Assert.Equal("2000", TextOf("TotalCash"));
        Assert.Equal(5, store.GrenadeBought);
        Assert.False(Pack(StoreScriptable.PacksType.Sniper).isPurchased);
    }

    [Fact]
    public void StoreData_UnlockAllIsKeptUntilResetAndAnUnknownSkuBuysTheSelection()
    {
        Cash(500);
        StartGame();
        // unlock_all_guns marks guns such as Sniper but leaves the grenade pack unbought.
        StoreData.PurchasedProduct(true, "unlock_all_guns");
        Assert.Equal("true", PlayerPrefs.GetString("Sniper"));
        Assert.Equal("false", PlayerPrefs.GetString("Grenade Pack"));
        // After a reset and a new start the pack state is read back from PlayerPrefs, so Sniper
        // stays owned and the coin pack does not.
        Engine.Reset();
        StartGame();
        Assert.True(Pack(StoreScriptable.PacksType.Sniper).isPurchased);
        Assert.False(Pack(StoreScriptable.PacksType.CoinPack1).isPurchased);
        // ResetStore clears the saved pack flags and sets cash from 500 to 0.
        StoreData.ResetStore();
        Assert.False(Pack(StoreScriptable.PacksType.Sniper).isPurchased);
        Assert.Equal("false", PlayerPrefs.GetString("Sniper"));
        Assert.Equal("0", TextOf("TotalCash"));
        StoreData.PackDetail(StoreScriptable.PacksType.Knife);
        // An unknown product id buys the pack last shown by PackDetail, here Knife, and no other.
        StoreData.PurchasedProduct(true, "no_such_sku");
        Assert.True(Pack(StoreScriptable.PacksType.Knife).isPurchased);
        Assert.False(Pack(StoreScriptable.PacksType.Sniper).isPurchased);
    }

    [Fact]
    public void Ads_SettingsShowsBannerAndInterstitialAndSendsAnalytics()
    {
        StartGame();
        Func<string, int> printed = Printed();
        Menu.Settings();
        // Opening settings shows a banner, one interstitial and one analytics event; Back hides
        // the banner.
        Assert.Equal(1, printed("AdMob banner shown"));
        Assert.Equal(1, printed("Chartboost interstitial shown"));
        Assert.Equal(1, printed("Analytics event: SettingsPanel"));
        Find<SettingsHandler>("SettingsScreen").Back();
        Assert.Equal(1, printed("AdMob banner hidden"));
    }

    [Fact]
    public void AdNetworks_AreTriedInEachScreensOrder()
    {
        StartGame();
        Func<string, int> printed = Printed();
        // Each screen keeps its own network order: exit shows the second network's interstitial,
        // the graphics panel alternates between the two, and loading a level shows a video instead
        // of another interstitial.
        Menu.Exit();
        Assert.Equal(1, printed("Chartboost interstitial shown"));
        Assert.Equal(0, printed("AdMob interstitial shown"));
        GraphicsQualityHandler graphics = Find<GraphicsQualityHandler>("GraphicsScreen");
        graphics.ClosePanel();
        Assert.Equal(1, printed("AdMob interstitial shown"));
        graphics.ClosePanel();
        Assert.Equal(2, printed("Chartboost interstitial shown"));
        Find<LevelHandler>("LevelsScreen").LoadLevel();
        Assert.Equal(1, printed("Unity Ads video shown"));
        Assert.Equal(1, printed("AdMob interstitial shown"));
    }

    [Fact]
    public void RemovedAds_StartNoNetworkAndRewardedVideosAreUnavailable()
    {
        PlayerPrefs.SetInt("AdsPurchased", 1);
        StartGame();
        Func<string, int> printed = Printed();
        Menu.Settings();
        Menu.Exit();
        Find<GraphicsQualityHandler>("GraphicsScreen").ClosePanel();
        // The leading space matches every "... shown" line from any network, so 0 means none
        // started.
        Assert.Equal(0, printed(" shown"));
        Dialogues.ShowDialogueBox("Reward", "Watch?", "Watch", "watch_video");
        Find<Button>("AcceptButton").OnPointerClick(null);
        Frame();
        // With ads removed, a watch_video box reports that no video is available instead of
        // playing one.
        Assert.Equal("Video is not available right now.", TextOf("Description"));
    }

    [Fact]
    public void Achievements_KillsAfterSignInReachTheServices()
    {
        StartGame();
        // A kill recorded while signed in is listed once by the next Achievement call.
        Recorder.EnemyKillAchievement(false, true, "Sniper", 1);
        Func<string, int> printed = Printed();
        Menu.Achievement();
        Assert.Equal(1, printed("Achievement ACHIEVEMENT_ID_KILL_FIRST_ENEMY_SNIPER: unlocked"));
        Assert.Equal(1, printed("Achievement ACHIEVEMENT_ID_KILLS_HEADSHOT: 1 steps"));
        Find<GPGSHandler>("GPGSHandler").Connect(false, null);
        Menu.Achievement();
        // The count is cumulative since the snapshot, so 2 means the second listing shows the same
        // single step: reconnecting does not report the kill again.
        Assert.Equal(2, printed("Achievement ACHIEVEMENT_ID_KILLS_HEADSHOT: 1 steps"));
    }

    [Fact]
    public void OfflineProgress_IsKeptAndReplayedOnceOnSignIn()
    {
        Engine.Play();
        GPGSHandler services = Find<GPGSHandler>("GPGSHandler");
        // Right after Play, before any frames run, sign-in has not finished, so these records are
        // taken offline.
        Assert.False(services.IsGPGSConnected());
        Recorder.EnemyKillAchievement(false, false, "AK47", 2);
        Recorder.EnemyKillAchievement(true, false, "AK47", 1);
        Recorder.AddPickUpAchievement(GPGSDataRecorder.OneTimeAchievements.FindAmmo);
        Recorder.AddPickUpAchievement(GPGSDataRecorder.OneTimeAchievements.FindAK47);
        services.AddLeaderBoardScore(50);
        Engine.Run(4);
        services.Connect(false, null);
        Func<string, int> printed = Printed();
        Menu.Achievement();
        Menu.LeaderBoard();
        // Each offline record is expected to be reported exactly once after sign-in, with steps
        // summed per achievement and no headshot entry.
        Assert.Equal(1, printed("ACHIEVEMENT_ID_KILLS: 2 steps"));
        Assert.Equal(1, printed("ACHIEVEMENT_ID_KILLS_BODYSHOT: 2 steps"));
        Assert.Equal(1, printed("ACHIEVEMENT_ID_KILLS_AK47: 2 steps"));
        Assert.Equal(1, printed("ACHIEVEMENT_ID_KILLS_GRENADE: 1 steps"));
        Assert.Equal(1, printed("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_AK47: unlocked"));
        Assert.Equal(1, printed("ACHIEVEMENT_ID_FIND_AMMO: unlocked"));
        Assert.Equal(1, printed("ACHIEVEMENT_ID_FIND_AK47: unlocked"));
        Assert.Equal(0, printed("HEADSHOT"));
        // The offline score of 50 is not listed after sign-in, yet adding 10 reports 60, so the
        // offline 50 is kept and counted with the next score.
        Assert.Equal(1, printed("Leaderboard: no scores"));
        services.AddLeaderBoardScore(10);
        Menu.LeaderBoard();
        Assert.Equal(1, printed("Leaderboard LEADERBOARD_ID_SCORE: 60"));
    }
}
