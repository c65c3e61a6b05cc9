/*
 * Builds the main menu scene: objects holding pack prices, weapon upgrades, sprites and
 * localization, then one canvas of eight screens handed to UiScreenHandler, and a top bar showing
 * cash. The order of the screens array fixes each screen's index, and Create reaches into indices
 * 0 and 6 to connect the language dropdown to the main screen's handler. Prices and upgrade tiers
 * are built here as data arrays. The store screen then makes matching UI: two text slots for each
 * two-pack kind, four equip buttons for the four armour packs and three weapon items for the three
 * weapons.
 */
using System.Collections.Generic;
using Lean.Localization;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scene "MainMenu": the main menu's controller, screens, store, weapon shop, settings,
/// language and the objects they look up.
/// </summary>
static class MainMenuScene
{
    /// <summary>
    /// CreateLocalization indexes titles and values with the same i as this array, so the three
    /// must keep the same order.
    /// </summary>
    static readonly string[] languages = { "English", "Spanish", "French" };

    public static void Create()
    {
        StoreScriptable storeData = Resources.Load<StoreScriptable>("StoreData");
        Obj("GameControllerMainMenu").AddComponent<GameControllerMainMenu>();
        CreateStoreHandler();
        CreateWeaponsUpgradeHandler();

        List<Sprite> atlas = new List<Sprite>();
        // One sprite per SpriteName value, loaded by the value's name, so every enum value needs
        // an asset of that name.
        foreach (SpriteName s in System.Enum.GetValues(typeof(SpriteName)))
            atlas.Add(Asset<Sprite>(s.ToString()));
        Add<UiSpriteHandler>(Obj("UiSpriteHandler"), "spriteAtlas", new SpriteAtlas(atlas.ToArray()));

        CreateLocalization();

        GameObject canvas = Ui("UiScreenHandler", null);
        // Index order matters: 0 is the main screen and 6 the language screen, and both are read
        // below.
        GameObject[] screens =
        {
            MainScreen(canvas), ExitScreen(canvas), SettingsScreen(canvas), MissionsScreen(canvas),
            LevelsScreen(canvas), StoreScreen(canvas, storeData), LanguageScreen(canvas), GraphicsScreen(canvas)
        };
        Add<UiScreenHandler>(canvas, "uiScreens", screens, "mainMenuBgSound", Asset<AudioClip>("MainMenuMusic"));
        // The language dropdown reports to the main screen's handler, as its inspector event does.
        Dropdown dropdown = screens[6].GetComponentsInChildren<Dropdown>(true)[0];
        MainMenuHandler menu = screens[0].GetComponent<MainMenuHandler>();
        Set(menu, "dropDown", dropdown);
        // The listener passes the dropdown itself, not the value v.
        dropdown.onValueChanged.AddListener(v => menu.DropDownValue(dropdown));

        // The top bar is a separate root object, not one of UiScreenHandler's screens.
        GameObject topBar = Ui("TopBar", null);
        Add<TopBarUiController>(topBar, "totalCash", Text("TotalCash", topBar), "storeScriptable", storeData);
    }

    static void CreateStoreHandler()
    {
        // A three-pack costs less than three singles: medi 250 against 300, missile 400 against
        // 450, airstrike 800 against 900; armour packs step by 200 in price and 25 in health.
        Add<StoreHandler>(Obj("StoreHandler"),
            "mediPacksData", new[] { new StoreHandler.MediPackData { packPrice = 100, packQuantity = 1 }, new StoreHandler.MediPackData { packPrice = 250, packQuantity = 3 } },
            "missilePacksData", new[] { new StoreHandler.MissilePackData { packPrice = 150, packQuantity = 1 }, new StoreHandler.MissilePackData { packPrice = 400, packQuantity = 3 } },
            "airstrikePacksData", new[] { new StoreHandler.AirstrikePackData { packPrice = 300, packQuantity = 1 }, new StoreHandler.AirstrikePackData { packPrice = 800, packQuantity = 3 } },
            "armourPacksData", new[]
            {
                new StoreHandler.ArmourPackData { packPrice = 200, packHealth = 25 }, new StoreHandler.ArmourPackData { packPrice = 400, packHealth = 50 },
                new StoreHandler.ArmourPackData { packPrice = 600, packHealth = 75 }, new StoreHandler.ArmourPackData { packPrice = 800, packHealth = 100 }
            });
    }

    static void CreateWeaponsUpgradeHandler()
    {
        // All three weapons share the same tier data and differ only in carPrice: 0, 1000 and
        // 2000.
        WeaponsUpgradeHandler.WeaponsData[] weapons = new WeaponsUpgradeHandler.WeaponsData[3];
        for (int w = 0; w < weapons.Length; w++)
        {
            WeaponsUpgradeHandler.WeaponsData d = weapons[w] = new WeaponsUpgradeHandler.WeaponsData();
            d.carData = new WeaponsUpgradeHandler.CarData { carPrice = w * 1000 };
            d.damageData = new WeaponsUpgradeHandler.DamageData[3];
            d.criticalData = new WeaponsUpgradeHandler.CriticalData[3];
            d.accurateData = new WeaponsUpgradeHandler.AccurateData[3];
            for (int t = 0; t < 3; t++)
            {
                // Tiers t = 0, 1, 2 give damage 10, 20, 30 for 100, 200, 300; critical 5, 10, 15
                // for 150, 300, 450; accuracy 5, 10, 15 for 120, 240, 360; the slider value steps
                // by 0.3.
                d.damageData[t] = new WeaponsUpgradeHandler.DamageData { amount = 10 * (t + 1), sliderValue = 0.3f * (t + 1), purchasePrice = 100 * (t + 1) };
                d.criticalData[t] = new WeaponsUpgradeHandler.CriticalData { amount = 5 * (t + 1), sliderValue = 0.3f * (t + 1), purchasePrice = 150 * (t + 1) };
                d.accurateData[t] = new WeaponsUpgradeHandler.AccurateData { amount = 5 * (t + 1), sliderValue = 0.3f * (t + 1), purchasePrice = 120 * (t + 1) };
            }
        }
        Add<WeaponsUpgradeHandler>(Obj("WeaponsUpgradeHandler"), "weaponsData", weapons);
    }

    static void CreateLocalization()
    {
        string[] titles = { "Main Menu", "Menú principal", "Menu principal" };
        string[] values = { "Value: {0}", "Valor: {0}", "Valeur : {0}" };
        List<LeanPhrase> phrases = new List<LeanPhrase>();
        // Each phrase gets one translation per language; only Title and SliderValue carry text,
        // and the rest carry a null text plus an asset named from the language, such as
        // SpanishFlag.
        foreach (string phrase in new[] { "Title", "SliderValue", "Font", "Flag", "Voice" })
        {
            LeanPhrase p = new LeanPhrase { Name = phrase };
            for (int i = 0; i < languages.Length; i++)
            {
                LeanTranslation t = p.AddTranslation(languages[i]);
                t.Text = phrase == "Title" ? titles[i] : phrase == "SliderValue" ? values[i] : null;
                if (phrase == "Font")
                    t.Object = Asset<Font>(languages[i] + "Font");
                else if (phrase == "Flag")
                    t.Object = Asset<Sprite>(languages[i] + "Flag");
                else if (phrase == "Voice")
                    t.Object = Asset<AudioClip>(languages[i] + "Voice");
            }
            phrases.Add(p);
        }
        // English matches the first entry of languages.
        Add<LeanLocalization>(Obj("LeanLocalization"), "Phrases", phrases, "CurrentLanguage", "English");
    }

    static GameObject MainScreen(GameObject canvas)
    {
        // Create looks up MainMenuHandler on this object, so the handler must stay on the screen
        // root.
        GameObject screen = Ui("MainScreen", canvas);
        Add<MainMenuHandler>(screen, "playerName", Text("PlayerName", screen), "moreGamesLink", "https://play.google.com/store/apps/dev?id=example");
        // Each button is named after its SpriteName, and its SetButtonUi receives the same value.
        foreach (SpriteName s in new[] { SpriteName.PlayButton, SpriteName.SettingsButton, SpriteName.StoreButton, SpriteName.ExitButton })
            Add<SetButtonUi>(Button(s.ToString(), screen).gameObject, "spriteName", s);

        // One component of each localized kind; a text's own words are its fallback.
        Localized<LeanLocalizedText>(Text("TitleText", screen, "Main Menu").gameObject, "Title");
        // LeanSliderToArg links these text args to the slider below, whose change event calls it.
        LeanLocalizedTextArgs args = Localized<LeanLocalizedTextArgs>(Text("SliderText", screen, "Value: {0}").gameObject, "SliderValue");
        Slider slider = Ui("ValueSlider", screen).AddComponent<Slider>();
        // The slider runs from its default minimum of 0 up to 10.
        slider.maxValue = 10;
        LeanSliderToArg toArg = Add<LeanSliderToArg>(slider.gameObject, "Slider", slider, "LocalizedTextArgs", args);
        slider.onValueChanged.AddListener(toArg.OnValueChanged);
        Localized<LeanLocalizedTextFont>(Text("FontText", screen, "Font").gameObject, "Font");
        Localized<LeanLocalizedImage>(Image("FlagImage", screen).gameObject, "Flag");
        Localized<LeanLocalizedSpriteRenderer>(Obj("FlagSprite", screen), "Flag");
        Localized<LeanLocalizedAudioSource>(Obj("Voice", screen), "Voice");
        return screen;
    }

    /// <summary>
    /// Each localized behaviour is tied to its phrase only through the phraseName field.
    /// </summary>
    static T Localized<T>(GameObject go, string phrase) where T : LeanLocalizedBehaviour
    {
        return Add<T>(go, "phraseName", phrase);
    }

    static GameObject ExitScreen(GameObject canvas)
    {
        GameObject screen = Ui("ExitScreen", canvas);
        Text("ExitQuestion", screen, "Do you want to exit?");
        screen.AddComponent<ExitMenuHandler>();
        return screen;
    }

    static GameObject SettingsScreen(GameObject canvas)
    {
        GameObject screen = Ui("SettingsScreen", canvas);
        Add<SettingsHandler>(screen,
            "musicOnSprite", Asset<Sprite>("MusicOn"), "musicOffSprite", Asset<Sprite>("MusicOff"),
            "soundOnSprite", Asset<Sprite>("SoundOn"), "soundOffSprite", Asset<Sprite>("SoundOff"),
            "musicButtonImage", Image("MusicButton", screen), "soundButtonImage", Image("SoundButton", screen));
        return screen;
    }

    static GameObject MissionsScreen(GameObject canvas)
    {
        GameObject screen = Ui("MissionsScreen", canvas);
        // Three locks, MissionLock1 to MissionLock3, kept in that order as missionLocks.
        GameObject[] locks = new GameObject[3];
        for (int i = 0; i < locks.Length; i++)
            locks[i] = Image("MissionLock" + (i + 1), screen).gameObject;
        Add<MissionHandler>(screen, "missionLocks", locks);
        return screen;
    }

    static GameObject LevelsScreen(GameObject canvas)
    {
        GameObject screen = Ui("LevelsScreen", canvas);
        GameObject[] locks = new GameObject[15], circles = new GameObject[15];
        // Index i holds level i + 1, and its tile, lock and circle share that number, matching the
        // fifteen levels built for the gameplay scene.
        for (int i = 0; i < 15; i++)
        {
            GameObject level = Image("Level" + (i + 1), screen).gameObject;
            locks[i] = Image("LevelLock" + (i + 1), level).gameObject;
            circles[i] = Image("LevelCircle" + (i + 1), level).gameObject;
        }
        GameObject panel = Image("LevelPanel", screen, false).gameObject;
        GameObject loading = Image("LevelLoadingPanel", screen, false).gameObject;
        Text("Loading", loading, "Loading...");
        Add<LevelHandler>(screen, "LevelPanel", panel, "levelNumber", Text("LevelNumber", panel),
            "levelLocks", locks, "levelUnlockCircles", circles, "loadingPanel", loading);
        return screen;
    }

    static GameObject StoreScreen(GameObject canvas, StoreScriptable storeData)
    {
        GameObject screen = Ui("StoreScreen", canvas);
        StoreUiController store = screen.AddComponent<StoreUiController>();
        // Tab order fixes the tabScreens indices: 0 medi, 1 missile, 2 airstrike, 3 armour, 4
        // weapon.
        string[] tabs = { "MediPack", "MissilePack", "AirstrikePack", "ArmourPack", "WeaponPack" };
        GameObject[] tabScreens = new GameObject[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
            tabScreens[i] = Ui(tabs[i] + "Screen", screen);
        // Two price and two quantity texts per kind, matching the two packs that
        // CreateStoreHandler lists for each of these kinds.
        Set(store, "storeScreens", tabScreens, "mediPackScreen", tabScreens[0], "missilePackScreen", tabScreens[1],
            "airstrikePackScreen", tabScreens[2], "armourPackScreen", tabScreens[3], "weaponPackScreen", tabScreens[4],
            "mediPackPriceText", PackTexts(tabScreens[0], "MediPrice"), "mediPackQuantityText", PackTexts(tabScreens[0], "MediQuantity"),
            "missilePackPriceText", PackTexts(tabScreens[1], "MissilePrice"), "missilePackQuantityText", PackTexts(tabScreens[1], "MissileQuantity"),
            "airstrikePriceText", PackTexts(tabScreens[2], "AirstrikePrice"), "airstrikeQuantityText", PackTexts(tabScreens[2], "AirstrikeQuantity"));
        // Four equip buttons, one per armour pack in CreateStoreHandler.
        GameObject[] equip = new GameObject[4];
        for (int i = 0; i < 4; i++)
            equip[i] = Image("ArmourEquip" + (i + 1), tabScreens[3], false).gameObject;
        GameObject counter = Image("InventoryCounter", screen).gameObject;
        GameObject noCash = Ui("NoCashPanel", screen, false);
        Text("NoCashMessage", noCash, "Not enough cash. Get 100?");
        noCash.AddComponent<NoCashPanel>();
        Set(store, "totalInventory", Text("InventoryCount", counter), "noCashPanel", noCash, "showInventoryAmount", counter,
            "armourEquipButtons", equip, "equipImage", Asset<Sprite>("Equip"), "equippedImage", Asset<Sprite>("Equipped"));
        WeaponShop(tabScreens[4]);

        GameObject pickups = Ui("GunPickups", screen);
        pickups.AddComponent<MainMenuStoreGunsHandler>();
        // Only these three guns get pickup tiles, each tagged with its PacksType.
        foreach (StoreScriptable.PacksType gun in new[] { StoreScriptable.PacksType.AK47, StoreScriptable.PacksType.Sniper, StoreScriptable.PacksType.MP5 })
            Add<PickUpGunInfoHandler>(Image("Pickup" + gun, pickups).gameObject, "packType", gun);
        GameObject details = Ui("StoreDetails", screen);
        Add<StoreDetails>(details, "storeScriptable", storeData, "packNameText", Text("PackName", details), "packPriceText", Text("PackPrice", details),
            "packAmmoText", Text("PackAmmo", details), "packImage", Image("PackImage", details));
        return screen;
    }

    static Text[] PackTexts(GameObject tab, string name)
    {
        return new[] { Text(name + "1", tab), Text(name + "2", tab) };
    }

    static void WeaponShop(GameObject tab)
    {
        // Three items, as many as WeaponsUpgradeHandler has weapons.
        GameObject[] items = new GameObject[3];
        for (int i = 0; i < items.Length; i++)
            items[i] = Image("WeaponItem" + (i + 1), tab).gameObject;
        GameObject buy = Button("BuyButton", tab).gameObject;
        // Each stat has a current bar and a next-upgrade bar, both starting at a fill of 0.
        Add<WaeponUIController>(tab, "items", items, "select", Image("SelectButton", tab), "selected", Image("SelectedButton", tab),
            "buyBtn", buy, "buyPricetext", Text("BuyPrice", buy),
            "damageImage", Bar("DamageBar", tab), "criticalImage", Bar("CriticalBar", tab), "accurateImage", Bar("AccuracyBar", tab),
            "nextDamageUpgradeImage", Bar("NextDamageBar", tab), "nextCriticalUpgradeImage", Bar("NextCriticalBar", tab), "nextAccurateUpgradeImage", Bar("NextAccuracyBar", tab),
            "damageUpgradeText", Text("DamagePrice", Image("DamagePriceTag", tab).gameObject),
            "criticalUpgradeText", Text("CriticalPrice", Image("CriticalPriceTag", tab).gameObject),
            "accurateUpgradeText", Text("AccuracyPrice", Image("AccuracyPriceTag", tab).gameObject),
            "damageUpgradeButton", Button("DamageUpgradeButton", tab).gameObject, "criticalUpgradButton", Button("CriticalUpgradeButton", tab).gameObject,
            "accurateUpgradeButton", Button("AccuracyUpgradeButton", tab).gameObject);
    }

    static Image Bar(string name, GameObject parent)
    {
        Image bar = Image(name, parent);
        bar.fillAmount = 0;
        return bar;
    }

    static GameObject LanguageScreen(GameObject canvas)
    {
        GameObject screen = Ui("LanguageScreen", canvas);
        // The dropdown starts with no options; Create finds it by type and wires its change event.
        Ui("LanguageDropdown", screen).AddComponent<Dropdown>();
        return screen;
    }

    static GameObject GraphicsScreen(GameObject canvas)
    {
        GameObject screen = Ui("GraphicsScreen", canvas);
        GameObject loading = Image("GraphicsLoadingPanel", screen, false).gameObject;
        // Unlike the pause panel's handler, this one leaves isChangeTimesScale unset.
        Add<GraphicsQualityHandler>(screen, "graphicQualityText", Text("GraphicQuality", screen), "loadingPanel", loading);
        return screen;
    }
}
