/*
 * Builds the gameplay scene in code and hands the pieces to one GameController. Create makes the
 * player, fifteen levels with their enemies and goals, the HUD canvas and its panels, the puzzle
 * and the intro, and then wires them into the controller with one Set call. Each helper returns
 * the object or component its caller stores in a field by name, so each field-name string must
 * match a field of that component. Order matters: the player comes before the UI, because the look
 * pad and the controller read its SmoothMouseLook and PlayerWeapons. The level UI comes before
 * UiController, which reads the panels and animations stored on LevelUiHandler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scene "GamePlay": the game controller with fifteen levels and their enemies, the player, the
/// HUD and its panels, the in-game store, the draw-line puzzle and the intro story.
/// </summary>
static class GamePlayScene
{
    /// <summary>
    /// Every object made here is reachable through the controller fields set at the end, except the
    /// Rotator, which nothing else refers to.
    /// </summary>
    public static void Create()
    {
        // The loading and main menu scenes load the same StoreData path, so all three scenes share
        // one store asset.
        StoreScriptable storeData = Resources.Load<StoreScriptable>("StoreData");
        GameController controller = Obj("GameController").AddComponent<GameController>();
        GameObject player = CreatePlayer();
        GameObject levels = Obj("Levels");
        // metas[i] holds level i + 1, so index 0 is Level1 and index 14 is Level15; the controller
        // receives them in this order.
        LevelMeta[] metas = new LevelMeta[15];
        for (int i = 0; i < metas.Length; i++)
            metas[i] = CreateLevel(levels, i + 1);

        UiController ui = CreateUi(player);
        GameObject indicators = Ui("IndicatorCanvas", null);
        GameObject puzzle = CreatePuzzle();
        GameObject intro = CreateIntro();
        Add<Rotate>(Obj("Rotator"), "speed", 90f);

        // Fifteen sprites named Weapon0 to Weapon14, the same count and names as the player's
        // weapon slots, so index i names the same slot in both.
        Sprite[] weaponSprites = new Sprite[15];
        for (int i = 0; i < weaponSprites.Length; i++)
            weaponSprites[i] = Asset<Sprite>("Weapon" + i);
        // This call reads the player's PlayerWeapons and SmoothMouseLook, so it depends on
        // CreatePlayer having added both.
        Set(controller, "storeScriptable", storeData, "uiController", ui, "playerWeapons", player.GetComponent<PlayerWeapons>(),
            "levels", metas, "player", player, "mouseLook", player.GetComponent<SmoothMouseLook>(), "miniGameObject", puzzle,
            "animationObject", intro, "canvasIndicator", indicators, "weaponSprites", weaponSprites);
    }

    static GameObject CreatePlayer()
    {
        GameObject player = Obj("Player");
        // Player, like every tag set in this file, must be defined in the project, because Unity
        // throws when a GameObject is given an undefined tag.
        player.tag = "Player";
        // Away from the start points, for the level's own start point to place the player.
        player.transform.position = new Vector3(0, 0, -10);
        // A 1 by 2 by 1 box, two units tall, serves as the player's body.
        Add<BoxCollider>(player, "size", new Vector3(1, 2, 1));
        player.AddComponent<FPSPlayer>();
        player.AddComponent<SmoothMouseLook>();
        // Slot i is the player's child Weapon i, and PlayerWeapons keeps the array in this order
        // as its weaponOrder.
        GameObject[] slots = new GameObject[15];
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i] = Obj("Weapon" + i, player, false);
            // Every slot starts with 90 ammo and 30 bullets left, except slot 10, which starts at
            // 0 and 0; only slot 0 is owned at the start.
            Add<WeaponBehavior>(slots[i], "ammo", i == 10 ? 0 : 90, "bulletsLeft", i == 10 ? 0 : 30, "haveWeapon", i == 0);
        }
        Add<PlayerWeapons>(player, "weaponOrder", slots);
        return player;
    }

    /// <summary>Levels 1 to 5 and 7 to 15 have kill conditions; level 6 goes task by task, and its
    /// tasks need three of its four soldiers.</summary>
    static LevelMeta CreateLevel(GameObject levels, int number)
    {
        // Each level root sits under Levels and is named by its one-based number, as is its
        // StartPoint child.
        GameObject level = Obj("Level" + number, levels, false);
        // The initial panel shows on every level but the first; every level starts with the M1911
        // gun set, and level 3 overrides it below.
        LevelMeta meta = Add<LevelMeta>(level, "startingPosition", Obj("StartPoint" + number, level), "levelDescription", "Level " + number + ": clear the area.",
            "isShowInitialPanel", number != 1, "totalGuns", LevelMeta.TotalGuns.M1911);
        // Enemy count: 3 on level 5, 4 on level 6, otherwise 2.
        int enemies = number == 5 ? 3 : number == 6 ? 4 : 2;
        // Enemies stand in a row at z = 20 with x = 6e − 9, so Enemy1 to Enemy4 stand at x = −3,
        // 3, 9 and 15; only Enemy1 starts as a walker, the rest idle.
        for (int e = 1; e <= enemies; e++)
            CreateEnemy(level, "Enemy" + e, new Vector3(6 * e - 9, 0, 20), e == 1 ? TerroristAI.StartBehave.WALKER : TerroristAI.StartBehave.IDLE);
        // totalEnemies takes the count built above; level 6 sets it back to 0 below.
        Set(meta, "totalEnemies", enemies);
        switch (number)
        {
            case 2:
                // Level 2: one kill must be a head shot.
                Set(meta, "isHeadShotKill", true, "headShotEnemiesCount", 1);
                break;
            case 3:
                // Level 3 asks for one kill with the AK47 and also replaces the starting gun set
                // with AK47.
                Set(meta, "isSpecificGunKill", true, "specificGunName", LevelMeta.SpecificGunName.AK47, "specificGunKillCount", 1, "totalGuns", LevelMeta.TotalGuns.AK47);
                break;
            case 4:
                // Level 4 hands out three grenades at the start and asks for one grenade kill.
                Set(meta, "isGrenadeKill", true, "grenadeKillCount", 1, "isGiveInitialGrenade", true, "grenadeAmountToGive", 3);
                break;
            case 5:
                // Level 5 is a point-to-point move over two points; moveAfterKillOnPoints holds
                // one entry per point, 1 and 2.
                Set(meta, "isPointToPointMove", true, "points", new[] { Obj("MovePoint1", level), Obj("MovePoint2", level) }, "moveAfterKillOnPoints", new[] { 1, 2 });
                // meta.points is read back here, so Set must already have stored the array; the
                // points lie on x = 0 at z = 8 and z = 14, short of the enemy row at z = 20.
                meta.points[0].transform.position = new Vector3(0, 0, 8);
                meta.points[1].transform.position = new Vector3(0, 0, 14);
                break;
            case 6:
                // The pickup is named in task 1 as both the object to enable and the object to
                // disable.
                GameObject pickup = Obj("AK47Pickup", level, false);
                Add<TaskHandler>(pickup, "taskType", LevelMeta.TypeOfTask.GetAK47);
                // levelType switches level 6 to task-by-task, and totalEnemies drops to 0 although
                // four enemies were built above; task 3 alone is incremental, with a taskAmount of
                // 2.
                Set(meta, "levelType", LevelMeta.LevelType.LevelTaskByTask, "totalEnemies", 0, "levelTaskByTask", new List<LevelMeta.LevelTaskByTask>
                {
                    new LevelMeta.LevelTaskByTask { taskNumber = "Task 1: find the AK47", taskType = LevelMeta.TypeOfTask.GetAK47, objectsToEnable = pickup, objectsToDisable = pickup },
                    new LevelMeta.LevelTaskByTask { taskNumber = "Task 2: kill an enemy", taskType = LevelMeta.TypeOfTask.KillAnEnemy },
                    new LevelMeta.LevelTaskByTask { taskNumber = "Task 3: kill 2 enemies with head shots", taskType = LevelMeta.TypeOfTask.KillWithHeadShot, isIncremental = true, taskAmount = 2 },
                    new LevelMeta.LevelTaskByTask { taskNumber = "Task 4: solve the puzzle", taskType = LevelMeta.TypeOfTask.solvePuzzle }
                });
                break;
        }
        return meta;
    }

    /// <summary>
    /// Builds one enemy under its level: a model, gun and muzzle chain, Head and Body hit boxes, a
    /// trigger detector, a patrol route, then the TerroristAI that receives them all.
    /// </summary>
    static void CreateEnemy(GameObject level, string name, Vector3 position, TerroristAI.StartBehave start)
    {
        GameObject enemy = Obj(name, level);
        enemy.transform.position = position;
        // Model, gun and muzzle nest in that order, so moving the model carries the gun and muzzle
        // with it.
        GameObject model = Obj(name + "Model", enemy);
        GameObject gun = Obj(name + "Gun", model);
        GameObject muzzle = Obj(name + "Muzzle", gun);
        muzzle.transform.localPosition = new Vector3(0, 1.5f, -1);
        // The Head box, centred at height 1.7 and 0.4 tall, spans 1.5 to 1.9; the Body box,
        // centred at 1 and 1.2 tall, spans 0.4 to 1.6.
        foreach (string part in new[] { "Head", "Body" })
        {
            GameObject hit = Obj(name + part, enemy);
            hit.tag = part;
            hit.transform.localPosition = new Vector3(0, part == "Head" ? 1.7f : 1, 0);
            Add<BoxCollider>(hit, "size", new Vector3(0.8f, part == "Head" ? 0.4f : 1.2f, 0.8f));
            hit.AddComponent<Damage>();
        }
        // The trigger box is 10 by 4 by 10 around the enemy, so PlayerDetector's trigger reaches 5
        // units to each side.
        Add<BoxCollider>(Obj(name + "Detector", enemy), "isTrigger", true, "size", new Vector3(10, 4, 10)).gameObject.AddComponent<PlayerDetector>();
        // The walker's round takes Enemy1 from its post to (0, 0, 5), where its detector reaches the
        // player at the start point.
        GameObject waypoints = Obj(name + "Waypoints", enemy);
        // Waypoints are local to the enemy; for Enemy2 at (3, 0, 20) they land at (0, 0, 20) and
        // (6, 0, 5).
        Obj("Waypoint1", waypoints).transform.localPosition = new Vector3(-3, 0, 0);
        Obj("Waypoint2", waypoints).transform.localPosition = new Vector3(3, 0, -15);
        Add<bl_MiniMapItem>(enemy, "icon", Obj(name + "MiniMapIcon", enemy));
        enemy.AddComponent<AudioSource>();
        // NavMeshAgent and Animator are added inside the argument list, so both exist on the enemy
        // before TerroristAI is attached; each enemy also gets its own bullet effect and dead
        // body.
        TerroristAI ai = Add<TerroristAI>(enemy, "agent", enemy.AddComponent<NavMeshAgent>(), "model", model, "gunModel", gun, "muzzle", muzzle,
            "animator", enemy.AddComponent<Animator>(), "wayPoints", waypoints.transform, "_StartBehave", start, "_AlertBehave", TerroristAI.AlertBehave.FOLLOWER,
            "FireSound", Asset<AudioClip>("Fire"), "AlertDialogues", new[] { Asset<AudioClip>("Alert1"), Asset<AudioClip>("Alert2") },
            "BulletEffect", BulletEffect(), "DeadBody", DeadBody(name));
        // This loop must follow the TerroristAI line, since each Head and Body Damage needs that
        // TerroristAI as its _parent; passing true reaches inactive children too.
        foreach (Damage d in enemy.GetComponentsInChildren<Damage>(true))
            d._parent = ai;
    }

    static GameObject BulletEffect()
    {
        GameObject effect = Engine.Prefab("BulletEffect");
        effect.AddComponent<destroyedTimer>();
        return effect;
    }

    static GameObject DeadBody(string name)
    {
        // The body is named after its enemy, so each enemy's body has its own name.
        GameObject body = Engine.Prefab(name + "DeadBody");
        body.AddComponent<AudioSource>();
        Add<TerroristDead>(body, "DeadSounds", new[] { Asset<AudioClip>("Dead1"), Asset<AudioClip>("Dead2") });
        // A Rigidbody goes on each of the three bone children Hips, Spine and Head.
        foreach (string bone in new[] { "Hips", "Spine", "Head" })
            Obj(bone, body).AddComponent<Rigidbody>();
        return body;
    }

    /// <summary>
    /// Builds the main canvas and returns its UiController; the player argument supplies the
    /// SmoothMouseLook that the look pad drags.
    /// </summary>
    static UiController CreateUi(GameObject player)
    {
        GameObject canvas = Ui("UiController", null);
        GameObject hud = Ui("HUD", canvas, false);
        // The health text starts as " 100%", leading space included.
        Text health = Text("PlayerHealth", hud, " 100%");
        GameObject joystick = Image("Joystick", hud, false).gameObject;
        Add<DragHandeler>(Ui("LookPad", hud), "MouseLook", player.GetComponent<SmoothMouseLook>());
        GameObject levelUi = Ui("LevelUiHandler", hud);
        // Runs before UiController is added, because UiController reads conditionsPanel,
        // taskByTaskPanel and taskByTaskPanelAnimation from the handler returned here.
        LevelUiHandler level = CreateLevelUi(levelUi);

        GameObject initial = Image("InitialPanel", canvas, false).gameObject;
        // The initial panel's handler is stored on LevelUiHandler, while UiController below
        // receives the panel object itself.
        Set(level, "initialPanel", Add<InitialPanelUiHandler>(initial, "levelDescriptionText", Text("LevelDescription", initial)));
        GameObject headShot = Text("HeadShot", canvas, "HEADSHOT").gameObject;
        // Scales in at speed 0.3 with no wait; the object stays off until something shows it.
        Add<UiAnimationHandler>(headShot, "isScaleObj", true, "speed", 0.3f, "waitTime", 0f);
        headShot.SetActive(false);
        GameObject miniGameButton = Button("MiniGameButton", hud, "Mini game").gameObject;
        miniGameButton.SetActive(false);
        GameObject fade = Image("Fade", canvas, false).gameObject;
        FadeHandler fadeHandler = Add<FadeHandler>(fade, "fadeImage", fade.GetComponent<Image>());

        // levelTaskPanel is fetched with GetComponent because CreateLevelUi discarded the
        // UiAnimationHandler that SlideIn returned for the conditions panel; the pause,
        // level-complete, level-fail and store panels are all built inside this call.
        UiController ui = Add<UiController>(canvas, "hudPanel", hud, "pausePanel", CreatePausePanel(canvas), "gameUpPanel", CreateLevelCompletePanel(canvas),
            "levelFailPanel", CreateLevelFailPanel(canvas), "initialPanel", initial, "joyStick", joystick, "storePanel", CreateStore(canvas),
            "levelTaskPanel", level.conditionsPanel.GetComponent<UiAnimationHandler>(), "leveltaskByTaskPanel", level.taskByTaskPanelAnimation,
            "playerHealthText", health, "headShotObj", headShot, "taskByTaskPanelText", Text("TaskText", level.taskByTaskPanel),
            "grenadeText", Text("GrenadeAmmo", hud), "amoText", Text("Ammo", hud), "gunIconOnWeaponSwitch", Image("GunIcon", hud),
            "miniGameButton", miniGameButton, "fadeHandler", fadeHandler);
        return ui;
    }

    /// <summary>
    /// Builds the conditions panel, with one sub-panel per kill condition, and the task-by-task
    /// panel, and stores them on a LevelUiHandler.
    /// </summary>
    static LevelUiHandler CreateLevelUi(GameObject levelUi)
    {
        GameObject conditions = Ui("ConditionsPanel", levelUi);
        SlideIn(conditions);
        LevelUiHandler level = Add<LevelUiHandler>(levelUi, "conditionsPanel", conditions);
        // names and fields are parallel arrays: index 2, for example, makes SpecificGunPanel and
        // fills specificGunPanel and specificGunUiAnimation.
        string[] names = { "TotalEnemies", "HeadShot", "SpecificGun", "Grenade" };
        string[] fields = { "totalEnemies", "headShot", "specificGun", "grenade" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject panel = Image(names[i] + "Panel", conditions).gameObject;
            GameObject done = Image(names[i] + "Done", panel).gameObject;
            // The Done tick starts at scale zero with its scale animation switched off, so it
            // stays unseen until something enables the animation.
            done.transform.localScale = Vector3.zero;
            UiAnimationHandler tick = Add<UiAnimationHandler>(done, "isScaleObj", true, "enableAfterScale", true, "speed", 0.3f, "waitTime", 0f);
            tick.enabled = false;
            Set(level, fields[i] + "Panel", panel, fields[i] + "UiAnimation", tick);
        }
        // This reads the panels the loop just stored, so it must follow the loop;
        // specifinGunNameText shares the specific-gun panel with the count text.
        Set(level, "totalEnemiesCountText", Text("TotalEnemiesCount", level.totalEnemiesPanel), "headShotCountText", Text("HeadShotCount", level.headShotPanel),
            "specificGunKillCountText", Text("SpecificGunCount", level.specificGunPanel), "specifinGunNameText", Text("SpecificGunName", level.specificGunPanel),
            "grenadeKillCountText", Text("GrenadeKillCount", level.grenadePanel));
        GameObject tasks = Image("TaskByTaskPanel", levelUi).gameObject;
        // Unlike the conditions panel, this panel keeps the SlideIn handler in a field.
        Set(level, "taskByTaskPanel", tasks, "taskByTaskPanelAnimation", SlideIn(tasks));
        return level;
    }

    /// <summary>A panel that slides in from off screen when its animation is enabled.</summary>
    static UiAnimationHandler SlideIn(GameObject panel)
    {
        UiAnimationHandler slide = Add<UiAnimationHandler>(panel, "startPosition", new Vector3(-800, 0, 0), "endPosition", Vector3.zero,
            "movementType", LeanTweenType.easeOutQuad, "waitTime", 0.2f, "speed", 0.5f);
        slide.enabled = false;
        return slide;
    }

    /// <summary>
    /// Builds the pause panel with its graphics and sensitivity sub-panels and its own loading
    /// panel.
    /// </summary>
    static GameObject CreatePausePanel(GameObject canvas)
    {
        GameObject pause = Image("PausePanel", canvas, false).gameObject;
        GameObject graphics = Image("GraphicsPanel", pause, false).gameObject;
        // isChangeTimesScale is set here but not on the main menu's graphics screen, which builds
        // the same handler.
        Add<GraphicsQualityHandler>(graphics, "graphicQualityText", Text("GraphicQuality", graphics), "isChangeTimesScale", true,
            "loadingPanel", Image("GraphicsLoadingPanel", graphics, false).gameObject);
        GameObject sensitivity = Image("SensitivityPanel", pause, false).gameObject;
        Slider slider = Ui("SensitivitySlider", sensitivity).AddComponent<Slider>();
        // Sensitivity ranges from 0.5 to 5.
        slider.minValue = 0.5f;
        slider.maxValue = 5f;
        SensitivityHandler handler = Add<SensitivityHandler>(sensitivity, "sensitivitySlider", slider);
        // The listener drops the slider's value v; ChangeSensitivity is called with no argument on
        // each change.
        slider.onValueChanged.AddListener(v => handler.ChangeSensitivity());
        Add<PausePanelUihandler>(pause, "graphicsPanel", graphics, "sensitivityPanel", sensitivity, "loadingPanel", LoadingPanel("PauseLoadingPanel", pause));
        return pause;
    }

    /// <summary>
    /// Shared by the pause, level-complete and level-fail panels; each passes a distinct name, and
    /// the text child is named from it.
    /// </summary>
    static GameObject LoadingPanel(string name, GameObject parent)
    {
        GameObject loading = Image(name, parent, false).gameObject;
        Text(name + "Text", loading, "Loading...");
        return loading;
    }

    static GameObject CreateLevelCompletePanel(GameObject canvas)
    {
        GameObject panel = Image("LevelCompletePanel", canvas, false).gameObject;
        // Sixteen entries: entry 0 stays zero and entries 1 to 15 are filled, so i = 1 gives 120
        // and 250, and i = 15 gives 400 and 950.
        int[] taskBonus = new int[16], levelBonus = new int[16];
        for (int i = 1; i < 16; i++)
        {
            taskBonus[i] = 100 + 20 * i;
            levelBonus[i] = 200 + 50 * i;
        }
        LevelCompleteUiHandler complete = Add<LevelCompleteUiHandler>(panel, "taskBonusReward", taskBonus, "levelBonusReward", levelBonus,
            "movementType", LeanTweenType.easeOutBack, "speed", 0.5f, "loadingPanel", LoadingPanel("LevelCompleteLoadingPanel", panel));
        // The AudioSource starts disabled and is handed to the handler as audioSouce.
        AudioSource counter = panel.AddComponent<AudioSource>();
        counter.enabled = false;
        Set(complete, "audioSouce", counter, "levelCompleteObj", Hidden(Text("LevelCompleteTitle", panel, "Level Complete").gameObject));
        foreach (string part in new[] { "task", "levelBonus", "totalReward" })
        {
            // Capitalises the first letter: task, levelBonus and totalReward give the titles Task,
            // LevelBonus and TotalReward and the fields taskObj, levelBonusObj and totalRewardObj.
            string title = char.ToUpper(part[0]) + part.Substring(1);
            Set(complete, part + "Obj", Hidden(Text(title + "Title", panel, title).gameObject));
        }
        // Each count text sits inside a holder object, and Hidden scales the holder, not the text.
        Set(complete, "taskBonusText", Text("TaskBonus", Hidden(Ui("TaskBonusCount", panel))), "levelBonusText", Text("LevelBonus", Hidden(Ui("LevelBonusCount", panel))),
            "totalBonusText", Text("TotalBonus", Hidden(Ui("TotalBonusCount", panel))));
        // The count objects are the texts' parents, which are the holders from the line above, so
        // this call must come after it.
        Set(complete, "taskCountObj", complete.taskBonusText.transform.parent.gameObject, "levelBonusCountObj", complete.levelBonusText.transform.parent.gameObject,
            "totalRewadCountObj", complete.totalBonusText.transform.parent.gameObject, "replayButtonObj", Hidden(Button("ReplayButton", panel).gameObject),
            "nextButtonObj", Hidden(Button("NextButton", panel).gameObject), "homeButtonObj", Hidden(Button("HomeButton", panel).gameObject));
        return panel;
    }

    /// <summary>Scaled to zero, for the level-complete panel to scale it in.</summary>
    static GameObject Hidden(GameObject go)
    {
        go.transform.localScale = Vector3.zero;
        return go;
    }

    static GameObject CreateLevelFailPanel(GameObject canvas)
    {
        GameObject panel = Image("LevelFailPanel", canvas, false).gameObject;
        Add<LevelFailPanelHandler>(panel, "levelFailDescription", Text("LevelFailDescription", panel, "You died."),
            "loadingPanel", LoadingPanel("LevelFailLoadingPanel", panel));
        return panel;
    }

    /// <summary>
    /// InGameStoreHandler and InGameStoreUiHandler point at each other, so the handler is added
    /// first and given the UI handler once that exists.
    /// </summary>
    static GameObject CreateStore(GameObject canvas)
    {
        GameObject store = Image("InGameStore", canvas, false).gameObject;
        InGameStoreHandler handler = store.AddComponent<InGameStoreHandler>();
        InGameStoreUiHandler ui = Add<InGameStoreUiHandler>(store, "inGameStoreHandler", handler, "gunImage", Image("StoreGunImage", store),
            "gunNameText", Text("StoreGunName", store), "costAmountText", Text("StoreCost", store), "ammoAmountText", Text("StoreAmmo", store),
            "showCashText", Text("StoreCash", store));
        Set(handler, "inGameStoreUiHandler", ui);
        // Pairs of name part and field name: Cash gives StoreCashButton, cashButtonText and
        // cashBuyButton, and InApp and WatchVideo follow the same rule.
        string[] buttons = { "Cash", "cashBuyButton", "InApp", "inAppBuyButton", "WatchVideo", "watchVideoButton" };
        for (int i = 0; i < buttons.Length; i += 2)
        {
            Button button = Button("Store" + buttons[i] + "Button", store);
            // Takes the first Text under the button, so the button needs at least one Text child
            // even though no label is passed.
            Set(ui, char.ToLower(buttons[i][0]) + buttons[i].Substring(1) + "ButtonText", button.GetComponentsInChildren<Text>(true)[0], buttons[i + 1], button.gameObject);
        }
        Set(ui, "puchasedButton", Button("StorePurchasedButton", store, "Purchased").gameObject);
        // One button per PacksType value, named and labelled after it, so adding an enum value
        // adds a button.
        foreach (StoreScriptable.PacksType pack in System.Enum.GetValues(typeof(StoreScriptable.PacksType)))
            Add<InGameStoreButtonsType>(Button("Store" + pack + "Button", store, pack.ToString()).gameObject, "buttonType", pack);
        return store;
    }

    /// <summary>The draw-line puzzle, far from the level: a start and an end point, one piece to drag
    /// between them, the switch that draws the lines, and a wire on the right path.</summary>
    static GameObject CreatePuzzle()
    {
        // Placed at x = 1000, away from the levels, and viewed through its own camera 10 units
        // behind it on z.
        GameObject puzzle = Obj("Puzzle", null, false);
        puzzle.transform.position = new Vector3(1000, 0, 0);
        Camera camera = Obj("PuzzleCamera", puzzle).AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 0, -10);
        // Start and end lie 6 units apart on the puzzle's x axis.
        GameObject start = Point("PuzzleStart", puzzle, -3, 0), end = Point("PuzzleEnd", puzzle, 3, 0);
        GameObject piece = Obj("Piece", puzzle);
        piece.tag = "DragButton";
        piece.transform.localPosition = new Vector3(0, 1.5f, 0);
        Add<BoxCollider>(piece, "size", new Vector3(2, 2, 1));
        GameObject wire = Obj("Wire", puzzle);
        wire.tag = "Wire";
        wire.transform.localPosition = new Vector3(-2, 0, 0);
        Add<BoxCollider>(wire, "size", new Vector3(0.2f, 0.2f, 1));
        wire.AddComponent<MeshRenderer>().material = Asset<Material>("RedWire");
        GameObject button = Obj("StartLine", puzzle);
        button.tag = "StartLine";
        button.transform.localPosition = new Vector3(0, -3, 0);
        Add<BoxCollider>(button, "size", new Vector3(1, 1, 1));

        List<DrawLine> lines = new List<DrawLine>();
        // Two lines, and only the second has isLastLine set.
        for (int i = 0; i < 2; i++)
        {
            GameObject line = Obj("Line" + (i + 1), puzzle, false);
            line.AddComponent<LineRenderer>();
            lines.Add(Add<DrawLine>(line, "greenMaterial", Asset<Material>("GreenLine"), "redMaterial", Asset<Material>("RedLine"),
                "redWireMaterial", Asset<Material>("RedWire"), "greenWireMaterial", Asset<Material>("GreenWire"), "isLastLine", i == 1));
        }
        GameObject ui = Ui("PuzzleUi", puzzle);
        GameObject hints = Image("PuzzleHint", ui, false).gameObject;
        DrawLinePuzzleHandler handler = puzzle.AddComponent<DrawLinePuzzleHandler>();
        PuzzleUiHandler puzzleUi = Add<PuzzleUiHandler>(ui, "hintPanel", Image("HintPanel", ui, false).gameObject, "puzzleHandler", handler,
            "showChancesText", Text("Chances", ui));
        // The buttonName Piece matches the piece object's name; the first and second points are
        // the piece's children at x = −0.4 and 0.4, so they follow the piece wherever it moves.
        Set(handler, "startPoint", start.transform, "endPoint", end.transform, "lines", lines, "activeCamera", camera,
            "switchButtonAnimator", button.AddComponent<Animator>(), "puzzleUiHandler", puzzleUi, "arrowHints", new[] { hints },
            "buttonsData", new List<DrawLinePuzzleHandler.ButtonData>
            {
                new DrawLinePuzzleHandler.ButtonData { buttonName = "Piece", firstPoint = Point("PieceIn", piece, -0.4f, 0).transform, secondPoint = Point("PieceOut", piece, 0.4f, 0).transform }
            });
        return puzzle;
    }

    /// <summary>
    /// Sets the local position, so x and y are relative to the parent, and z is always 0.
    /// </summary>
    static GameObject Point(string name, GameObject parent, float x, float y)
    {
        GameObject point = Obj(name, parent);
        point.transform.localPosition = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>The intro story under its rig; animation events call its methods.</summary>
    static GameObject CreateIntro()
    {
        GameObject rig = Obj("IntroRig", null, false);
        GameObject story = Obj("IntroStory", rig);
        AudioClip[] voices = new AudioClip[4];
        for (int i = 0; i < voices.Length; i++)
            voices[i] = Asset<AudioClip>("Voice" + i);
        // The story object carries its own AudioListener and AudioSource, and the soldier's
        // Animator sits on a sibling under the same rig.
        Add<StartAnimationStory>(story, "listner", story.AddComponent<AudioListener>(), "Voices", voices, "audiosManager", story.AddComponent<AudioSource>(),
            "SoldierAnim", Obj("IntroSoldier", rig).AddComponent<Animator>());
        return rig;
    }
}
