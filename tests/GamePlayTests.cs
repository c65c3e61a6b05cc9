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
        Engine.Run(1.5f);
        Find<InitialPanelUiHandler>("InitialPanel").StartGame();
        Engine.Frame();
    }

    /// <summary>A shot on an enemy's collider, as the player's weapon makes it.</summary>
    static void Hit(string collider, float damage = 100, bool grenade = false)
    {
        Find<Damage>(collider).ApplyDamage(damage, Vector3.forward, grenade);
        Engine.Frame();
    }

    static void Mouse(float x, float y, bool down)
    {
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
        get { return Find<UiController>("UiController"); }
    }

    static InGameStoreUiHandler Store
    {
        get { return Find<InGameStoreUiHandler>("InGameStore"); }
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    static void RunUntil(System.Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / 0.02f && !condition(); i++)
            Engine.Frame();
    }

    /// <summary>Level 6 with its first three tasks done and the mini-game button pressed.</summary>
    static void OpenPuzzle()
    {
        Begin(6);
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
        for (float y = 468; y >= 360; y -= 27)
            Mouse(640, y, true);
        Mouse(640, 360, false);
    }

    static void PressSwitch()
    {
        Mouse(640, 144, true);
        Mouse(640, 144, false);
    }

    static void ShowAchievements()
    {
        Find<GPGSHandler>("GPGSHandler").ShowAchievementsUi();
    }

    [Fact]
    public void KillsCompleteALevelAndPayItsRewards()
    {
        Begin(2);
        Assert.Equal("0/2", TextOf("TotalEnemiesCount"));
        Assert.Equal("0/1", TextOf("HeadShotCount"));
        Hit("Enemy1Head");
        Assert.Equal("1/2", TextOf("TotalEnemiesCount"));
        Assert.Equal("1/1", TextOf("HeadShotCount"));
        Assert.False(Active("LevelCompletePanel"));
        Hit("Enemy2Body");
        Assert.True(Active("LevelCompletePanel"));
        Engine.Run(14);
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
        Find<StartAnimationStory>("IntroStory").enableGame();
        Engine.Run(2.5f);
        Find<InitialPanelUiHandler>("InitialPanel").StartGame();
        Hit("Enemy1Body");
        Hit("Enemy2Body");
        Engine.Run(14);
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
        Assert.Equal(-800, Engine.Find("TaskByTaskPanel").transform.localPosition.x);
        Engine.Run(2);
        Assert.Equal(0, Engine.Find("TaskByTaskPanel").transform.localPosition.x);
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
        Hit("Enemy2Body", 10);
        Ui.PausePress();
        Engine.Frame();
        Assert.True(Active("PausePanel"));
        Vector3 at = At("Enemy2");
        Engine.Run(20);
        Assert.Equal(at, At("Enemy2"));
        Assert.Equal(" 100%", TextOf("PlayerHealth"));
        Find<PausePanelUihandler>("PausePanel").Resume();
        Engine.Run(1);
        Assert.False(Active("PausePanel"));
        Assert.NotEqual(at, At("Enemy2"));
    }

    [Fact]
    public void StoreSellsForAVideoAndDeclinesUnpaidBilling()
    {
        Begin(2);
        Ui.InGameStorePressed();
        Engine.Frame();
        Assert.Equal("Knife", TextOf("StoreGunName"));
        Assert.Equal("1 times", TextOf("StoreWatchVideoButtonLabel"));
        Store.InAppBuyPress();
        Engine.Frame();
        Assert.True(Logged("Purchase knife_pack (NonConsumable): payment declined"));
        Assert.True(Active("StoreInAppButton"));
        Assert.False(Active("StorePurchasedButton"));
        Store.WatchVideoPress();
        Engine.Frame();
        Assert.True(Active("StorePurchasedButton"));
        Assert.False(Active("StoreWatchVideoButton"));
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
        Assert.Equal("3", TextOf("Chances"));
        DragPieceOntoTheWire();
        Near(new Vector3(1000, 0, 0), At("Piece"));
        PressSwitch();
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
        story.voicePlay(0);
        Assert.False(story.listner.enabled);
        story.voicePlay(3);
        Assert.True(story.listner.enabled);
        Transform soldier = Engine.Find("IntroSoldier").transform;
        soldier.eulerAngles = new Vector3(30, 90, 0);
        story.Land();
        Assert.True(soldier.GetComponent<Animator>().GetBool("Land"));
        Near(new Vector3(0, 90, 0), soldier.eulerAngles);
        story.enableGame();
        Engine.Run(1.1f);
        Assert.Null(Engine.Find("IntroRig"));
        Assert.False(Active("InitialPanel"));
        Engine.Run(1);
        Assert.True(Active("InitialPanel"));
        Assert.True(Active("HUD"));
        Assert.Equal("Level 1: clear the area.", TextOf("LevelDescription"));
    }
}
