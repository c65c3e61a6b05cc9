/*
 * Plays the gameplay scene through Engine the way a player would. Each test reaches a level from
 * the main menu with PlayLevel or Begin, then drives it by calling the game's own handlers,
 * hitting colliders and moving the mouse. It checks on-screen texts, active objects, PlayerPrefs
 * and the log. Time passes only through Engine.Frame and Engine.Run, so every action is followed
 * by at least one frame before its effect is asserted. The helpers run in a fixed order: Begin
 * comes before Hit, and OpenPuzzle comes before DragPieceOntoTheWire and PressSwitch. Rewards are
 * read only after the 14-second wait that KillBothAndCollect and the first test use.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The gameplay scene's jobs, played from the main menu as the player does.
/// </summary>
public class GamePlayTests : GameTest
{
    /// <summary>Level n from the main menu; its initial panel's start button pressed.</summary>
    static void Begin(int level)
    {
        PlayLevel(level);
        // Waits 1.5 seconds after the level loads before pressing start. The frame after StartGame
        // means each test's first assertion sees the level already started.
        Engine.Run(1.5f);
        Find<InitialPanelUiHandler>("InitialPanel").StartGame();
        Engine.Frame();
    }

    /// <summary>A shot on an enemy's collider, as the player's weapon makes it.</summary>
    static void Hit(string collider, float damage = 100, bool grenade = false)
    {
        // Damage defaults to 100, which the tests use as a killing shot, and they pass 10 for a
        // lighter hit. The grenade flag marks the hit as a grenade kill for the grenade-kill
        // condition.
        Find<Damage>(collider).ApplyDamage(damage, Vector3.forward, grenade);
        Engine.Frame();
    }

    /// <summary>Level 1's intro ends by its animation event; its initial panel's start button pressed.</summary>
    static void EndIntro()
    {
        // Unlike Begin, no frame follows StartGame, so callers rely on the frames that Hit runs.
        Find<StartAnimationStory>("IntroStory").enableGame();
        Engine.Run(2.5f);
        Find<InitialPanelUiHandler>("InitialPanel").StartGame();
    }

    /// <summary>Kills both soldiers of a level and waits out the level-complete panel's counting.</summary>
    static void KillBothAndCollect()
    {
        Hit("Enemy1Head");
        Hit("Enemy2Body");
        // A head shot followed by a body shot, which also meets level 1's conditions. Fourteen
        // seconds is the wait the tests use before reading bonuses and saved cash.
        Engine.Run(14);
    }

    static void Mouse(float x, float y, bool down)
    {
        // Each mouse change is followed by one frame, so the game reads the pointer's position and
        // button state in that frame.
        Engine.SetMouse(x, y, down);
        Engine.Frame();
    }

    static Vector3 At(string name)
    {
        return Engine.Find(name).transform.position;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
    }

    static UiController Ui
    {
        // Looked up on every access, so after Replay or a scene change this reaches the new object
        // rather than one from the old scene.
        get { return Find<UiController>("UiController"); }
    }

    static InGameStoreUiHandler Store
    {
        get { return Find<InGameStoreUiHandler>("InGameStore"); }
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    static void RunUntil(System.Func<bool> condition, float seconds)
    {
        // Runs at most seconds / 0.02 frames (40 seconds allows 2000) and stops early once the
        // condition holds. It returns quietly on timeout, so callers assert the condition
        // afterwards.
        for (int i = 0; i < seconds / 0.02f && !condition(); i++)
            Engine.Frame();
    }

    /// <summary>Level 6 with its first three tasks done and the mini-game button pressed.</summary>
    static void OpenPuzzle()
    {
        Begin(6);
        // Task 1 is the AK47 pickup, task 2 is one kill by any shot and task 3 is two head shots.
        // EnableMiniGame(true) then acts as the mini-game button, which appears only at task 4.
        Find<TaskHandler>("AK47Pickup").TaskCompleted();
        Hit("Enemy1Body");
        Hit("Enemy2Head");
        Hit("Enemy3Head");
        Ui.EnableMiniGame(true);
        Engine.Frame();
    }

    /// <summary>Drags the piece from (0, 1.5) down onto the wire's line, in steps the pointer keeps it.</summary>
    static void DragPieceOntoTheWire()
    {
        // y runs 468, 441, 414, 387 and 360: four 27-pixel steps with the button held, one frame
        // each, then the release at 360, the middle of a 720-pixel screen.
        for (float y = 468; y >= 360; y -= 27)
            Mouse(640, y, true);
        Mouse(640, 360, false);
    }

    static void PressSwitch()
    {
        // A press and a release at the same point, one frame each, as a click on the switch.
        Mouse(640, 144, true);
        Mouse(640, 144, false);
    }

    static void ShowAchievements()
    {
        // The tests read achievement steps from the log lines written after this call.
        Find<GPGSHandler>("GPGSHandler").ShowAchievementsUi();
    }

    [Fact]
    public void KillsCompleteALevelAndPayItsRewards()
    {
        Begin(2);
        // Level 2 asks for two kills, one of them a head shot.
        Assert.Equal("0/2", TextOf("TotalEnemiesCount"));
        Assert.Equal("0/1", TextOf("HeadShotCount"));
        Hit("Enemy1Head");
        Assert.Equal("1/2", TextOf("TotalEnemiesCount"));
        Assert.Equal("1/1", TextOf("HeadShotCount"));
        Assert.False(Active("LevelCompletePanel"));
        Hit("Enemy2Body");
        // The second kill meets both conditions, so the panel opens at once.
        Assert.True(Active("LevelCompletePanel"));
        Engine.Run(14);
        // A 140 task bonus plus a 300 level bonus gives the 440 total. Since the test starts with
        // no cash, the saved TotalCash and the leaderboard score are exactly 440.
        Assert.Equal("140", TextOf("TaskBonus"));
        Assert.Equal("300", TextOf("LevelBonus"));
        Assert.Equal("440", TextOf("TotalBonus"));
        Assert.Equal(Vector3.one, Engine.Find("NextButton").transform.localScale);
        Assert.Equal(440, PlayerPrefs.GetInt("TotalCash"));
        Find<GPGSHandler>("GPGSHandler").ShowLeaderBoardUi();
        Assert.True(Logged("Leaderboard LEADERBOARD_ID_SCORE: 440"));
    }

    [Fact]
    public void ACompletedLevelUnlocksTheNextInTheMenu()
    {
        PlayLevel(1);
        EndIntro();
        KillBothAndCollect();
        // Going home and opening mission 0 shows level 2 unlocked and level 3 still locked, and
        // the menu shows level 1's 370 cash.
        Find<LevelCompleteUiHandler>("LevelCompletePanel").Home();
        Engine.Run(1);
        Find<MainMenuHandler>("MainScreen").Play();
        Find<MissionHandler>("MissionsScreen").SelectedMission(0);
        Engine.Frame();
        Assert.False(Active("LevelLock2"));
        Assert.True(Active("LevelLock3"));
        Assert.Equal("370", TextOf("TotalCash"));
    }

    [Fact]
    public void TasksAdvanceOneByOne()
    {
        Begin(6);
        Assert.Equal("Task 1: find the AK47", TextOf("TaskText"));
        Find<TaskHandler>("AK47Pickup").TaskCompleted();
        Engine.Frame();
        Assert.False(Active("AK47Pickup"));
        Assert.Equal("Task 2: kill an enemy", TextOf("TaskText"));
        Engine.Run(1);
        // The task panel sits at x -800 one second after the task changes and is back at 0 two
        // seconds later.
        Assert.Equal(-800, Engine.Find("TaskByTaskPanel").transform.localPosition.x);
        Engine.Run(2);
        Assert.Equal(0, Engine.Find("TaskByTaskPanel").transform.localPosition.x);
        // Enemy1Body completes task 2. Enemy2Head and Enemy3Head are task 3's two head shots, and
        // only task 4 shows the mini-game button.
        Hit("Enemy1Body");
        Hit("Enemy2Head");
        Assert.Equal("Task 3: kill 2 enemies with head shots", TextOf("TaskText"));
        Assert.False(Active("MiniGameButton"));
        Hit("Enemy3Head");
        Assert.Equal("Task 4: solve the puzzle", TextOf("TaskText"));
        Assert.True(Active("MiniGameButton"));
    }

    [Fact]
    public void PauseFreezesTheLevelAndResumeGoesOn()
    {
        Begin(2);
        // A 10-damage hit comes before the pause. Pausing hides the indicator canvas and freezes
        // Enemy2 and the player's health for 20 seconds, and after Resume Enemy2 moves again.
        Hit("Enemy2Body", 10);
        Ui.PausePress();
        Engine.Frame();
        Assert.True(Active("PausePanel"));
        Assert.False(Active("IndicatorCanvas"));
        Vector3 at = At("Enemy2");
        Engine.Run(20);
        Assert.Equal(at, At("Enemy2"));
        Assert.Equal(" 100%", TextOf("PlayerHealth"));
        Find<PausePanelUihandler>("PausePanel").Resume();
        Engine.Run(1);
        Assert.False(Active("PausePanel"));
        Assert.True(Active("IndicatorCanvas"));
        Assert.NotEqual(at, At("Enemy2"));
    }

    [Fact]
    public void StoreSellsForAVideoAndDeclinesUnpaidBilling()
    {
        Begin(2);
        Ui.InGameStorePressed();
        Engine.Frame();
        // The store opens on the knife, which costs one video.
        Assert.Equal("Knife", TextOf("StoreGunName"));
        Assert.Equal("1 times", TextOf("StoreWatchVideoButtonLabel"));
        // Billing is declined while UnityPurchasing.ApproveForTest is false, so the in-app button
        // stays and nothing is bought.
        Store.InAppBuyPress();
        Engine.Frame();
        Assert.True(Logged("Purchase knife_pack (NonConsumable): payment declined"));
        Assert.True(Active("StoreInAppButton"));
        Assert.False(Active("StorePurchasedButton"));
        Store.WatchVideoPress();
        Engine.Frame();
        Assert.True(Active("StorePurchasedButton"));
        Assert.False(Active("StoreWatchVideoButton"));
        // The video buys the knife, but Weapon1 is owned only after leaving the store, which also
        // leaves timeScale at 1.
        Assert.False(Find<WeaponBehavior>("Weapon1").haveWeapon);
        Store.StoreBackPress();
        Engine.Frame();
        Assert.False(Active("InGameStore"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find<WeaponBehavior>("Weapon1").haveWeapon);
    }

    [Fact]
    public void PuzzleIsSolvedWithTheMouse()
    {
        OpenPuzzle();
        Assert.True(Active("Puzzle"));
        Assert.False(Active("HUD"));
        // The puzzle replaces the HUD and starts with three chances.
        Assert.Equal("3", TextOf("Chances"));
        DragPieceOntoTheWire();
        Near(new Vector3(1000, 0, 0), At("Piece"));
        PressSwitch();
        // Seven seconds after the switch the puzzle closes, the HUD returns and the level is
        // complete.
        Engine.Run(7);
        Assert.False(Active("Puzzle"));
        Assert.True(Active("HUD"));
        Assert.True(Active("LevelCompletePanel"));
    }

    [Fact]
    public void IntroStoryHandsTheLevelToThePlayer()
    {
        PlayLevel(1);
        StartAnimationStory story = Find<StartAnimationStory>("IntroStory");
        Assert.False(Active("HUD"));
        // voicePlay(0) leaves the listener off, and voicePlay(3) turns it on.
        story.voicePlay(0);
        Assert.False(story.listner.enabled);
        story.voicePlay(3);
        Assert.True(story.listner.enabled);
        Transform soldier = Engine.Find("IntroSoldier").transform;
        // With the soldier tilted, Land sets the Animator's Land flag and levels him to (0, 90,
        // 0), keeping only the yaw.
        soldier.eulerAngles = new Vector3(30, 90, 0);
        story.Land();
        Assert.True(soldier.GetComponent<Animator>().GetBool("Land"));
        Near(new Vector3(0, 90, 0), soldier.eulerAngles);
        story.enableGame();
        // 1.1 seconds after enableGame the intro rig is gone but the initial panel is not shown
        // yet. One second later it shows with the HUD and level 1's description.
        Engine.Run(1.1f);
        Assert.Null(Engine.Find("IntroRig"));
        Assert.False(Active("InitialPanel"));
        Engine.Run(1);
        Assert.True(Active("InitialPanel"));
        Assert.True(Active("HUD"));
        Assert.Equal("Level 1: clear the area.", TextOf("LevelDescription"));
    }

    [Fact]
    public void EnemyOnPatrolSeesThePlayerAndShootsHimDown()
    {
        Begin(2);
        Vector3 post = At("Enemy2");
        // Allows up to 40 seconds for the first damage. By then Enemy1 has come within 6 units of
        // the player and a bullet effect exists, while Enemy2 has stayed at its post.
        RunUntil(() => TextOf("PlayerHealth") != " 100%", 40);
        Assert.NotEqual(" 100%", TextOf("PlayerHealth"));
        Assert.NotNull(Engine.Find("BulletEffect(Clone)"));
        Assert.True(Vector3.Distance(At("Enemy1"), At("Player")) < 6);
        Near(post, At("Enemy2"));
        // Allows up to 120 more seconds for the player to die. The fail panel then shows 0%
        // health, LevelFailed_2 is logged, and timeScale is held at 0 until Replay restores it to
        // 1 with full health.
        RunUntil(() => Active("LevelFailPanel"), 120);
        Assert.Equal(" 0%", TextOf("PlayerHealth"));
        Assert.Equal("You died.", TextOf("LevelFailDescription"));
        Assert.True(Logged("LevelFailed_2"));
        Assert.Equal(0f, Time.timeScale);
        Find<LevelFailPanelHandler>("LevelFailPanel").Replay();
        Engine.Run(1);
        Assert.Equal(" 100%", TextOf("PlayerHealth"));
        Assert.False(Active("LevelFailPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AHitAlertsAnEnemyDeathLeavesABodyAndTheLevelsEndStopsTheRest()
    {
        Begin(6);
        Find<TaskHandler>("AK47Pickup").TaskCompleted();
        // The body shot kills Enemy1: its object goes inactive and a dead-body clone appears whose
        // first rigidbody moves along +z, the direction Hit passes. The body is gone 3.1 seconds
        // later.
        Hit("Enemy1Body");
        Assert.False(Active("Enemy1"));
        GameObject body = Engine.Find("Enemy1DeadBody(Clone)");
        Assert.True(body.GetComponentsInChildren<Rigidbody>()[0].velocity.z > 0);
        Engine.Run(3.1f);
        Assert.Null(Engine.Find("Enemy1DeadBody(Clone)"));
        Hit("Enemy2Head");
        Hit("Enemy3Head");
        Vector3 post = At("Enemy4");
        // A 10-damage hit on Enemy4, who then moves more than 5 units from his post while the
        // puzzle is solved.
        Hit("Enemy4Body", 10);
        Ui.EnableMiniGame(true);
        Engine.Frame();
        DragPieceOntoTheWire();
        PressSwitch();
        Engine.Run(7);
        Assert.True(Active("LevelCompletePanel"));
        Assert.True(Vector3.Distance(post, At("Enemy4")) > 5);
        // Once the level is complete, Enemy4 stays put, the player's health is unchanged over 5
        // seconds and Enemy4's muzzle stays off.
        Vector3 stop = At("Enemy4");
        string health = TextOf("PlayerHealth");
        Engine.Run(5);
        Near(stop, At("Enemy4"));
        Assert.Equal(health, TextOf("PlayerHealth"));
        Assert.False(Active("Enemy4Muzzle"));
        // A kill after the end is not counted: the kills achievement stays at 3 steps, for Enemy1,
        // Enemy2 and Enemy3.
        Hit("Enemy4Head");
        ShowAchievements();
        Assert.True(Logged("ACHIEVEMENT_ID_KILLS: 3 steps"));
        Assert.False(Logged("ACHIEVEMENT_ID_KILLS: 4 steps"));
    }

    [Fact]
    public void EveryConditionMustBeMetAndKillsAreTalliedByGun()
    {
        Begin(2);
        // ApplyDamage runs without a frame, so the body shot and Hit's head shot land in the same
        // frame. Enemy1 is counted once, and not as a head shot.
        Find<Damage>("Enemy1Body").ApplyDamage(100, Vector3.forward, false);
        Hit("Enemy1Head");
        Assert.Equal("1/2", TextOf("TotalEnemiesCount"));
        Assert.Equal("0/1", TextOf("HeadShotCount"));
        Hit("Enemy2Body");
        Assert.Equal("2/2", TextOf("TotalEnemiesCount"));
        // With every kill done but no head shot, after 2 seconds the enemies panel is gone, the
        // head-shot panel stays and the level is not complete.
        Engine.Run(2);
        Assert.False(Active("TotalEnemiesPanel"));
        Assert.True(Active("HeadShotPanel"));
        Assert.False(Active("LevelCompletePanel"));

        Ui.PausePress();
        // Next from the pause menu leads to a level that asks for an AK47 kill, whose icon is
        // Weapon5.
        Find<PausePanelUihandler>("PausePanel").NextPress();
        Engine.Run(2.5f);
        Find<InitialPanelUiHandler>("InitialPanel").StartGame();
        Assert.Equal("AK47", TextOf("SpecificGunName"));
        Assert.Equal("Weapon5", Find<UnityEngine.UI.Image>("GunIcon").sprite.name);
        // A hit with weapon 0 leaves the AK47 count at 0/1, while a kill with weapon 5 counts and
        // completes the level.
        Find<PlayerWeapons>("Player").SelectWeapon(0);
        Hit("Enemy1Head", 10);
        Assert.Equal("0/1", TextOf("SpecificGunCount"));
        Find<PlayerWeapons>("Player").SelectWeapon(5);
        Hit("Enemy2Body");
        Assert.Equal("1/1", TextOf("SpecificGunCount"));
        Assert.True(Active("LevelCompletePanel"));
        ShowAchievements();
        Assert.True(Logged("ACHIEVEMENT_ID_KILLS: 4 steps"));
        Assert.True(Logged("ACHIEVEMENT_ID_KILLS_PISTOL: 2 steps"));
        Assert.True(Logged("ACHIEVEMENT_ID_KILLS_AK47: 1 steps"));
        Assert.True(Logged("ACHIEVEMENT_ID_KILLS_HEADSHOT: 1 steps"));

        Engine.Run(14);
        Find<LevelCompleteUiHandler>("LevelCompletePanel").NextPress();
        Engine.Run(2.5f);
        Find<InitialPanelUiHandler>("InitialPanel").StartGame();
        // The following level starts with 3 grenades. A plain body kill leaves the grenade count
        // at 0/1, and only a grenade kill completes it.
        Assert.Equal("3", TextOf("GrenadeAmmo"));
        Hit("Enemy1Body");
        Assert.Equal("0/1", TextOf("GrenadeKillCount"));
        Hit("Enemy2Body", 100, true);
        Assert.Equal("1/1", TextOf("GrenadeKillCount"));
        Assert.True(Active("LevelCompletePanel"));
    }

    [Fact]
    public void AKillCountsOnlyForTheCurrentTaskAndOnlyOnce()
    {
        Begin(6);
        // A head shot before the AK47 pickup counts for no task.
        Hit("Enemy1Head");
        Assert.Equal("Task 1: find the AK47", TextOf("TaskText"));
        Find<TaskHandler>("AK47Pickup").TaskCompleted();
        // Enemy2Head finishes task 2 and is not also counted for task 3. A body kill and a single
        // head shot then leave task 3 open.
        Hit("Enemy2Head");
        Assert.Equal("Task 3: kill 2 enemies with head shots", TextOf("TaskText"));
        Hit("Enemy3Body");
        Hit("Enemy4Head");
        Assert.Equal("Task 3: kill 2 enemies with head shots", TextOf("TaskText"));
        Assert.False(Active("MiniGameButton"));
    }

    [Fact]
    public void PointToPointMovesThePlayerUnderAFade()
    {
        Begin(5);
        // Level 5 starts the player at the origin. Each kill moves him, first to z 8 and then to z
        // 14, under a fade that is fully opaque at 0.6 seconds and gone after 1.6.
        Near(Vector3.zero, At("Player"));
        Hit("Enemy1Body");
        Near(new Vector3(0, 0, 8), At("Player"));
        Assert.True(Active("Fade"));
        Engine.Run(0.6f);
        Assert.Equal(1f, Find<UnityEngine.UI.Image>("Fade").color.a);
        Engine.Run(1);
        Assert.False(Active("Fade"));
        Hit("Enemy2Body");
        Near(new Vector3(0, 0, 14), At("Player"));
        Hit("Enemy3Body");
        Assert.True(Active("LevelCompletePanel"));
    }

    [Fact]
    public void RewardsFollowTheLevelAndOnlyTheFurthestLevelUnlocks()
    {
        PlayLevel(1);
        EndIntro();
        KillBothAndCollect();
        // Replaying level 1 pays its 370 again, 740 in all, but missions_levels stays at 0_2.
        Find<LevelCompleteUiHandler>("LevelCompletePanel").Replay();
        Engine.Run(1);
        EndIntro();
        KillBothAndCollect();
        Assert.Equal("0_2", PlayerPrefs.GetString("missions_levels"));
        Assert.Equal(740, PlayerPrefs.GetInt("TotalCash"));
        Find<LevelCompleteUiHandler>("LevelCompletePanel").NextPress();
        Engine.Run(2.5f);
        Find<InitialPanelUiHandler>("InitialPanel").StartGame();
        // Level 2 then pays 440, for a total of 1180, and sets missions_levels to 0_3. The
        // leaderboard receives the 1180 cash total.
        KillBothAndCollect();
        Assert.Equal("440", TextOf("TotalBonus"));
        Assert.Equal("0_3", PlayerPrefs.GetString("missions_levels"));
        Assert.Equal(1180, PlayerPrefs.GetInt("TotalCash"));
        Find<GPGSHandler>("GPGSHandler").ShowLeaderBoardUi();
        Assert.True(Logged("Leaderboard LEADERBOARD_ID_SCORE: 1180"));
    }

    [Fact]
    public void Level15OpensTheNextMissionAndNextGoesHome()
    {
        // The prefs place the player on mission 0, level 15, with missions 2 and 3 marked as
        // checked.
        PlayerPrefs.SetString("missions_levels", "0_15");
        PlayerPrefs.SetString("CheckForMission2", "Checked");
        PlayerPrefs.SetString("CheckForMission3", "Checked");
        Begin(15);
        KillBothAndCollect();
        // Completing level 15 sets missions_levels to 1_0. Next then goes to the main menu, where
        // mission 2 is unlocked and mission 3 is still locked.
        Assert.Equal("1_0", PlayerPrefs.GetString("missions_levels"));
        Find<LevelCompleteUiHandler>("LevelCompletePanel").NextPress();
        Engine.Run(1);
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Find<MainMenuHandler>("MainScreen").Play();
        Engine.Frame();
        Assert.False(Active("MissionLock2"));
        Assert.True(Active("MissionLock3"));

        // Started straight in GamePlay after Engine.Reset, the same Next stays in GamePlay.
        Engine.Reset();
        Engine.Play("GamePlay");
        Find<LevelCompleteUiHandler>("LevelCompletePanel").NextPress();
        Engine.Run(1);
        Assert.Equal("GamePlay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PuzzleLinesFailOffTheWireAndChancesRunOut()
    {
        OpenPuzzle();
        PressSwitch();
        Engine.Run(0.6f);
        float end = Find<LineRenderer>("Line1").GetPosition(1).x;
        Assert.True(end > 997.1f && end < 999.5f, "line 1 ends at " + end);
        Engine.Run(1);
        Assert.False(Active("Line1"));
        Assert.Equal("2", TextOf("Chances"));
        PuzzleUiHandler ui = Find<PuzzleUiHandler>("PuzzleUi");
        // Opening and closing the hint panel costs a chance, from 2 to 1.
        ui.HintPanel(true);
        Assert.True(Active("HintPanel"));
        ui.HintPanel(false);
        Assert.False(Active("HintPanel"));
        Assert.Equal("1", TextOf("Chances"));
        // The last chance fails too: after 4 seconds the puzzle closes into the fail panel with
        // the puzzle message, and the level is not complete.
        PressSwitch();
        Engine.Run(4);
        Assert.False(Active("Puzzle"));
        Assert.True(Active("LevelFailPanel"));
        Assert.Equal("You could not solve the puzzle.", TextOf("LevelFailDescription"));
        Assert.False(Active("LevelCompletePanel"));
    }

    [Fact]
    public void PausePanelsSetSensitivityAndGraphicsAndReplayAndHomeLeave()
    {
        Begin(2);
        Ui.PausePress();
        PausePanelUihandler pause = Find<PausePanelUihandler>("PausePanel");
        pause.OpenSensitivityPanel();
        UnityEngine.UI.Slider slider = Find<UnityEngine.UI.Slider>("SensitivitySlider");
        // Sensitivity starts at 2.5, and the slider's 5 is saved as SensitivityValue_ when the
        // panel closes.
        Assert.Equal(2.5f, slider.value);
        slider.value = 5;
        Find<SensitivityHandler>("SensitivityPanel").ClosePanel();
        Assert.Equal(5f, PlayerPrefs.GetFloat("SensitivityValue_"));
        pause.OpenGraphicsPanel();
        // Low quality shows the loading panel for under 0.5 seconds and sets quality level 0.
        // timeScale stays 0 because the game is still paused.
        Find<GraphicsQualityHandler>("GraphicsPanel").LowQuality();
        Assert.True(Active("GraphicsLoadingPanel"));
        Engine.Run(0.5f);
        Assert.False(Active("GraphicsLoadingPanel"));
        Assert.Equal("Low", TextOf("GraphicQuality"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0f, Time.timeScale);
        Find<GraphicsQualityHandler>("GraphicsPanel").ClosePanel();
        pause.Resume();
        GameObject pad = Engine.Find("LookPad");
        // A pad delta of 1 for 0.2 seconds at sensitivity 5 turns the player to a yaw of 50. The
        // look-pad test below gets the same 50 from delta 2 at the default 2.5, since both
        // products are 5.
        Engine.PointerDown(pad, new Vector2(1, 0));
        Engine.Run(0.2f);
        Engine.PointerUp(pad);
        Engine.Run(0.2f);
        Assert.Equal(50, Engine.Find("Player").transform.eulerAngles.y, 1);

        Hit("Enemy1Body");
        Ui.PausePress();
        // Replay resets the kill count and brings Enemy1 back behind the initial panel. Home then
        // goes to MainMenu with timeScale restored to 1.
        pause.Replay();
        Engine.Run(2.5f);
        Assert.Equal("0/2", TextOf("TotalEnemiesCount"));
        Assert.NotNull(Engine.Find("Enemy1"));
        Assert.True(Active("InitialPanel"));
        Ui.PausePress();
        Find<PausePanelUihandler>("PausePanel").Home();
        Engine.Run(1);
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StoreVideosPayCashCountTowardPacksAndReachTheWeapons()
    {
        Begin(4);
        Ui.InGameStorePressed();
        Engine.Frame();
        // Each cash video goes through two dialogues, both accepted with AcceptButton: the Cash
        // Reward offer, then Congratulations!!!. Two videos give the store 200 cash.
        for (int video = 1; video <= 2; video++)
        {
            Store.CashBuyPress();
            Engine.Frame();
            Assert.Equal("Cash Reward", TextOf("Title"));
            Find<UnityEngine.UI.Button>("AcceptButton").OnPointerClick(null);
            Engine.Frame();
            Assert.Equal("Congratulations!!!", TextOf("Title"));
            Find<UnityEngine.UI.Button>("AcceptButton").OnPointerClick(null);
            Engine.Frame();
        }
        Assert.Equal("200", TextOf("StoreCash"));
        // The cash purchase then succeeds and leaves the saved TotalCash at 0.
        Store.CashBuyPress();
        Engine.Frame();
        Assert.True(Active("StorePurchasedButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));

        // The AK47 costs five videos. With no cash left, CashBuyPress opens a dialogue box that is
        // then closed, and one video leaves four to go.
        Store.GunButtonPress(Find<InGameStoreButtonsType>("StoreAK47Button"));
        Assert.Equal("5 times", TextOf("StoreWatchVideoButtonLabel"));
        Store.CashBuyPress();
        Find<DialogueManagerManual.Dialogues.DialogueBox>("DialogueBox(Clone)").ClosePanel();
        Engine.Frame();
        Store.WatchVideoPress();
        Engine.Frame();
        Assert.Equal("4 times", TextOf("StoreWatchVideoButtonLabel"));
        Assert.False(Active("StorePurchasedButton"));

        Store.GunButtonPress(Find<InGameStoreButtonsType>("StoreGrenadePackButton"));
        // Three grenade-pack videos, after which the video button is still shown.
        for (int video = 1; video <= 3; video++)
            Store.WatchVideoPress();
        Engine.Frame();
        Assert.True(Active("StoreWatchVideoButton"));
        Store.GunButtonPress(Find<InGameStoreButtonsType>("StoreMP5Button"));
        // Billing is approved only for this purchase and turned off again in finally, so a throw
        // from the purchase cannot leave it on for later tests.
        UnityEngine.Purchasing.UnityPurchasing.ApproveForTest = true;
        try
        {
            Store.InAppBuyPress();
        }
        finally
        {
            UnityEngine.Purchasing.UnityPurchasing.ApproveForTest = false;
        }
        Assert.True(Active("StorePurchasedButton"));
        Store.StoreBackPress();
        Engine.Frame();
        // Grenades read 8, five more than the 3 that level 4 starts with in the conditions test
        // above. Weapon5, the AK47, is still not owned.
        Assert.Equal("8", TextOf("GrenadeAmmo"));
        Assert.True(Find<WeaponBehavior>("Weapon1").haveWeapon);
        Assert.True(Find<WeaponBehavior>("Weapon4").haveWeapon);
        Assert.False(Find<WeaponBehavior>("Weapon5").haveWeapon);
    }

    [Fact]
    public void LookPadRotatorAndHeadShotEffectFollowThePlay()
    {
        Begin(2);
        GameObject pad = Engine.Find("LookPad");
        Engine.PointerDown(pad, new Vector2(2, 0));
        Engine.Run(0.2f);
        Engine.PointerUp(pad);
        Engine.Run(0.2f);
        Assert.Equal(50, Engine.Find("Player").transform.eulerAngles.y, 1);
        float turn = Engine.Find("Rotator").transform.eulerAngles.z;
        Engine.Run(0.5f);
        // The rotator turns 45 degrees in 0.5 seconds. Adding 360 and taking the remainder keeps
        // the difference correct across the wrap: going from 350 to 35 gives (35 - 350 + 360) %
        // 360 = 45.
        Assert.Equal(45, (Engine.Find("Rotator").transform.eulerAngles.z - turn + 360) % 360, 1);
        Hit("Enemy1Head");
        // A head shot shows the HeadShot effect, which is at full scale after 0.4 seconds and
        // hidden one second later.
        Assert.True(Active("HeadShot"));
        Engine.Run(0.4f);
        Near(Vector3.one, Engine.Find("HeadShot").transform.localScale);
        Engine.Run(1);
        Assert.False(Active("HeadShot"));
    }
}
