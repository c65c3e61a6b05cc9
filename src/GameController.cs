using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gameplay scene controller: picks the current level, gives the player the guns and grenades the
/// store holds, counts kills and tasks toward the level's goals, and ends the level when they are
/// met.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;

    // Weapon slots, numbered as LevelMeta numbers them.
    private const int KnifeSlot = 1;
    private const int M1911Slot = 2;
    private const int ShotGunSlot = 3;
    private const int MP5Slot = 4;
    private const int AK47Slot = 5;
    private const int M4Slot = 6;
    private const int SniperSlot = 7;
    private const int GrenadeSlot = 10;

    /// <summary>
    /// The StoreData asset.
    /// </summary>
    public StoreScriptable storeScriptable;
    public UiController uiController;
    public PlayerWeapons playerWeapons;
    /// <summary>
    /// One LevelMeta a level: level n at index n-1. Only the current one is left active.
    /// </summary>
    public LevelMeta[] levels;
    /// <summary>
    /// The player's object, with FPSPlayer.
    /// </summary>
    public GameObject player;
    public SmoothMouseLook mouseLook;
    /// <summary>
    /// The puzzle mini-game's object.
    /// </summary>
    public GameObject miniGameObject;
    /// <summary>
    /// The intro story's object.
    /// </summary>
    public GameObject animationObject;
    /// <summary>
    /// The canvas of the enemy indicators.
    /// </summary>
    public GameObject canvasIndicator;
    /// <summary>
    /// The HUD's sprite for each weapon slot.
    /// </summary>
    public Sprite[] weaponSprites;

    [HideInInspector]
    public LevelMeta levelMeta;

    // Which of the level's extra conditions are on.
    [HideInInspector]
    public bool isHeadShot;
    [HideInInspector]
    public bool isSpecificGun;
    [HideInInspector]
    public bool isGrenade;

    /// <summary>
    /// Set once the level is complete; kills no longer count after it.
    /// </summary>
    [HideInInspector]
    public bool isLevelStop;

    [HideInInspector]
    public int enemyKilled;
    [HideInInspector]
    public int headShotCount;
    [HideInInspector]
    public int grenadeKillCount;
    [HideInInspector]
    public int specificGunKillCount;

    // Task-by-task progress: the current task and what it has counted so far.
    private int currentTaskIndex;
    private int currentTaskAmount;

    /// <summary>
    /// The targets the indicator canvas points at, with the kind of indicator for each.
    /// </summary>
    private Dictionary<Transform, int> indicatorTargets = new Dictionary<Transform, int>();

    /// <summary>
    /// Activating the current level wakes its LevelMeta, which applies its gun and start point a
    /// second later through SetPlayerGun and SetPlayer.
    /// </summary>
    void Awake()
    {
        instance = this;

        // An unknown level number falls back to the first level.
        int levelIndex = GetCurrentLevel() - 1;
        if (levelIndex < 0 || levelIndex >= levels.Length)
        {
            Debug.LogError("No level " + GetCurrentLevel() + " in this scene; playing level 1.");
            levelIndex = 0;
        }
        for (int i = 0; i < levels.Length; i++)
        {
            if (i != levelIndex)
            {
                levels[i].gameObject.SetActive(false);
            }
        }
        levelMeta = levels[levelIndex];
        levelMeta.gameObject.SetActive(true);

        isHeadShot = levelMeta.HeadShotStatus;
        isSpecificGun = levelMeta.SpecificGunStatus;
        isGrenade = levelMeta.GrenadeStatus;

        if (levelMeta.levelType == LevelMeta.LevelType.LevelTaskByTask && levelMeta.levelTaskByTask.Count > 0)
        {
            StartTask(0);
        }

        // The level's gift of grenades is added to the player's own for this play only; SetGrenade
        // saves the slot's count when the grenade slot is shown.
        int grenades = storeScriptable.HaveTotalGrenadeCount;
        if (levelMeta.isGiveInitialGrenade)
        {
            grenades += levelMeta.grenadeAmountToGive;
        }
        GetWeapon(GrenadeSlot).ammo = grenades;

        UpdateControllerWithStorePurchasing();
        SetSensitivity();

        DrawLinePuzzleHandler.drawLinePuzzleCallback += DrawLinePuzzleResult;
    }

    void OnDestroy()
    {
        DrawLinePuzzleHandler.drawLinePuzzleCallback -= DrawLinePuzzleResult;
    }

    /// <summary>
    /// The level chosen in the main menu, or 1 without the main menu's controller.
    /// </summary>
    public int GetCurrentLevel()
    {
        if (GameControllerMainMenu.Instance)
        {
            return GameControllerMainMenu.Instance.selectedLevel;
        }
        return 1;
    }

    /// <summary>
    /// The mission chosen in the main menu, or 0 without the main menu's controller.
    /// </summary>
    public int GetCurrentMission()
    {
        if (GameControllerMainMenu.Instance)
        {
            return GameControllerMainMenu.Instance.selectedMissionNo;
        }
        return 0;
    }

    #region Kills and tasks

    /// <summary>
    /// Counts a kill, records it for the achievements, and moves the level's goals on: its
    /// conditions or its current task. hitOn, the body part hit, is not needed here.
    /// </summary>
    public void EnemyDied(string hitOn, bool isGrenadeKill, bool isHeadShotKill)
    {
        if (isLevelStop)
        {
            return;
        }

        int currentSlot = playerWeapons.currentWeapon;

        enemyKilled++;
        if (isHeadShotKill)
        {
            headShotCount++;
            uiController.ShowHeadShotEffect();
        }
        if (isGrenadeKill)
        {
            grenadeKillCount++;
        }
        // specificGunIndex is -1 unless the level has the specific gun condition.
        bool isSpecificGunKill = currentSlot == levelMeta.specificGunIndex;
        if (isSpecificGunKill)
        {
            specificGunKillCount++;
        }

        if (GPGSHandler.Instance)
        {
            GPGSHandler.Instance.gpgsDataRecorder.EnemyKillAchievement(isGrenadeKill, isHeadShotKill, GetGunName(currentSlot), 1);
        }

        if (LevelUiHandler.instance)
        {
            LevelUiHandler.instance.UpdateLevelTaskUi();
        }

        if (levelMeta.levelType == LevelMeta.LevelType.LevelWithConditions)
        {
            CountConditions(isGrenadeKill, isHeadShotKill, isSpecificGunKill);
        }
        else if (levelMeta.levelType == LevelMeta.LevelType.LevelTaskByTask)
        {
            CountKillTasks(currentSlot, isGrenadeKill, isHeadShotKill);
        }
    }

    /// <summary>
    /// Plays a condition's animation when its count has just reached the target, moves the player
    /// on a point-to-point level, and completes the level once every condition that is on is met.
    /// </summary>
    void CountConditions(bool isGrenadeKill, bool isHeadShotKill, bool isSpecificGunKill)
    {
        if (LevelUiHandler.instance)
        {
            if (enemyKilled == levelMeta.totalEnemies)
            {
                LevelUiHandler.instance.TaskCompleted("totalEnemies");
            }
            if (isHeadShot && isHeadShotKill && headShotCount == levelMeta.headShotEnemiesCount)
            {
                LevelUiHandler.instance.TaskCompleted("headShot");
            }
            if (isSpecificGun && isSpecificGunKill && specificGunKillCount == levelMeta.specificGunKillCount)
            {
                LevelUiHandler.instance.TaskCompleted("specificGun");
            }
            if (isGrenade && isGrenadeKill && grenadeKillCount == levelMeta.grenadeKillCount)
            {
                LevelUiHandler.instance.TaskCompleted("grenadeKill");
            }
        }

        if (levelMeta.PointToPointMove)
        {
            // Point i is reached when the kills come to KillCountIndexWise[i].
            int[] killCounts = levelMeta.KillCountIndexWise;
            GameObject[] points = levelMeta.MovementsPoints;
            for (int i = 0; i < killCounts.Length && i < points.Length; i++)
            {
                if (enemyKilled == killCounts[i])
                {
                    uiController.StartFading(true, 1f);
                    SetPlayer(points[i]);
                }
            }
        }

        bool isComplete = enemyKilled >= levelMeta.totalEnemies
            && (!isHeadShot || headShotCount >= levelMeta.headShotEnemiesCount)
            && (!isSpecificGun || specificGunKillCount >= levelMeta.specificGunKillCount)
            && (!isGrenade || grenadeKillCount >= levelMeta.grenadeKillCount);
        if (isComplete)
        {
            LevelComplete();
        }
    }

    /// <summary>
    /// Reports each task type the kill fits. A kill counts toward one task only: once it finishes a
    /// task, its other types are not offered to the next one.
    /// </summary>
    void CountKillTasks(int currentSlot, bool isGrenadeKill, bool isHeadShotKill)
    {
        List<LevelMeta.TypeOfTask> killTasks = new List<LevelMeta.TypeOfTask>();
        killTasks.Add(LevelMeta.TypeOfTask.KillAnEnemy);
        LevelMeta.TypeOfTask gunTask = GetKillTask(currentSlot);
        if (gunTask != LevelMeta.TypeOfTask.none)
        {
            killTasks.Add(gunTask);
        }
        if (isGrenadeKill)
        {
            killTasks.Add(LevelMeta.TypeOfTask.KillWithGrenade);
        }
        killTasks.Add(isHeadShotKill ? LevelMeta.TypeOfTask.KillWithHeadShot : LevelMeta.TypeOfTask.KillWithBodyShot);

        int taskAtKill = currentTaskIndex;
        for (int i = 0; i < killTasks.Count && currentTaskIndex == taskAtKill && !isLevelStop; i++)
        {
            TaskAccomplished(killTasks[i], 1);
        }
    }

    /// <summary>
    /// On a task-by-task level, counts amount toward the current task when its type matches. An
    /// incremental task finishes at taskAmount in total, another at once. A pick-up type also
    /// records its achievement, on any level.
    /// </summary>
    public void TaskAccomplished(LevelMeta.TypeOfTask taskType, int amount)
    {
        if (isLevelStop)
        {
            return;
        }

        RecordPickUpAchievement(taskType);

        if (levelMeta.levelType != LevelMeta.LevelType.LevelTaskByTask || currentTaskIndex >= levelMeta.levelTaskByTask.Count)
        {
            return;
        }

        LevelMeta.LevelTaskByTask currentTask = levelMeta.levelTaskByTask[currentTaskIndex];
        if (currentTask.taskType != taskType)
        {
            return;
        }
        if (currentTask.isIncremental)
        {
            currentTaskAmount += amount;
            if (currentTaskAmount < currentTask.taskAmount)
            {
                return;
            }
        }
        FinishCurrentTask();
    }

    /// <summary>
    /// Disables the finished task's objects, then starts the next task, or completes the level
    /// after the last one.
    /// </summary>
    void FinishCurrentTask()
    {
        LevelMeta.LevelTaskByTask finishedTask = levelMeta.levelTaskByTask[currentTaskIndex];
        if (finishedTask.objectsToDisable)
        {
            finishedTask.objectsToDisable.SetActive(false);
        }

        currentTaskIndex++;
        currentTaskAmount = 0;
        if (currentTaskIndex >= levelMeta.levelTaskByTask.Count)
        {
            LevelComplete();
            return;
        }

        StartTask(currentTaskIndex);
        if (LevelUiHandler.instance)
        {
            LevelUiHandler.instance.StartTaskAnim(true);
        }
    }

    /// <summary>
    /// Makes the task current: enables its objects, shows its name, and shows the mini-game button
    /// for a puzzle.
    /// </summary>
    void StartTask(int taskIndex)
    {
        currentTaskIndex = taskIndex;
        currentTaskAmount = 0;
        LevelMeta.LevelTaskByTask task = levelMeta.levelTaskByTask[taskIndex];
        if (task.objectsToEnable)
        {
            task.objectsToEnable.SetActive(true);
        }
        uiController.SetTaskUI(task.taskNumber);
        if (task.taskType == LevelMeta.TypeOfTask.solvePuzzle)
        {
            uiController.EnableMiniGameButton(true);
        }
    }

    void RecordPickUpAchievement(LevelMeta.TypeOfTask taskType)
    {
        GPGSDataRecorder.OneTimeAchievements achievement;
        switch (taskType)
        {
            case LevelMeta.TypeOfTask.FindAKnife:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindKnife;
                break;
            case LevelMeta.TypeOfTask.GetAPistol:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindPistol;
                break;
            case LevelMeta.TypeOfTask.GetAShotGun:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindShotGun;
                break;
            case LevelMeta.TypeOfTask.GetMp5:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindMP5;
                break;
            case LevelMeta.TypeOfTask.GetAK47:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindAK47;
                break;
            case LevelMeta.TypeOfTask.GetM4:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindM4;
                break;
            case LevelMeta.TypeOfTask.GetASniper:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindSinper;
                break;
            case LevelMeta.TypeOfTask.FindAGrenade:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindGrenade;
                break;
            case LevelMeta.TypeOfTask.GetAmmo:
                achievement = GPGSDataRecorder.OneTimeAchievements.FindAmmo;
                break;
            default:
                return;
        }
        if (GPGSHandler.Instance)
        {
            GPGSHandler.Instance.gpgsDataRecorder.AddPickUpAchievement(achievement);
        }
    }

    /// <summary>
    /// The gun names the achievement recorder knows; other slots give an empty name.
    /// </summary>
    string GetGunName(int slot)
    {
        switch (slot)
        {
            case KnifeSlot:
                return "Knife";
            case M1911Slot:
                return "Pistol";
            case ShotGunSlot:
                return "ShotGun";
            case MP5Slot:
                return "Mp5";
            case AK47Slot:
                return "AK47";
            case M4Slot:
                return "M4";
            case SniperSlot:
                return "Sniper";
            default:
                return string.Empty;
        }
    }

    LevelMeta.TypeOfTask GetKillTask(int slot)
    {
        switch (slot)
        {
            case KnifeSlot:
                return LevelMeta.TypeOfTask.killWithKnife;
            case M1911Slot:
                return LevelMeta.TypeOfTask.KillWithPistol;
            case ShotGunSlot:
                return LevelMeta.TypeOfTask.KillWithShotGun;
            case MP5Slot:
                return LevelMeta.TypeOfTask.KillWithMP5;
            case AK47Slot:
                return LevelMeta.TypeOfTask.KillWithAK47;
            case M4Slot:
                return LevelMeta.TypeOfTask.KillWithM4;
            case SniperSlot:
                return LevelMeta.TypeOfTask.KillWithSniper;
            default:
                return LevelMeta.TypeOfTask.none;
        }
    }

    /// <summary>
    /// Runs once: stops the level, unlocks the next one and shows the level-complete panel.
    /// </summary>
    void LevelComplete()
    {
        if (isLevelStop)
        {
            return;
        }
        isLevelStop = true;

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.UnlockLevel();
        }
        uiController.LevelUp();
    }

    /// <summary>
    /// A solved puzzle finishes the solvePuzzle task; a failed one fails the level.
    /// </summary>
    void DrawLinePuzzleResult(bool isSuccess)
    {
        if (isSuccess)
        {
            TaskAccomplished(LevelMeta.TypeOfTask.solvePuzzle, 1);
        }
        else
        {
            uiController.LevelFail("You could not solve the puzzle.");
        }
    }

    #endregion

    #region Objects and UI

    /// <summary>
    /// The puzzle takes the place of the HUD while it is open. Opening it hides the mini-game
    /// button.
    /// </summary>
    public void EnableMiniGameController(bool isEnable)
    {
        if (miniGameObject)
        {
            miniGameObject.SetActive(isEnable);
        }
        uiController.EnableControllerHUD(!isEnable);
        if (isEnable)
        {
            uiController.EnableMiniGameButton(false);
        }
    }

    public void EnableCanvasIndicator(bool isEnable)
    {
        if (canvasIndicator)
        {
            canvasIndicator.SetActive(isEnable);
        }
    }

    /// <summary>
    /// Adds a target for the indicators; a target already there keeps its first type.
    /// </summary>
    public void AddIndicator(Transform target, int indicatorType)
    {
        if (target != null && !indicatorTargets.ContainsKey(target))
        {
            indicatorTargets.Add(target, indicatorType);
        }
    }

    public void RemoveIndicator(Transform target)
    {
        if (target != null)
        {
            indicatorTargets.Remove(target);
        }
    }

    public void EnableAnimationObject(bool isEnable)
    {
        // The intro destroys itself when it ends.
        if (animationObject)
        {
            animationObject.SetActive(isEnable);
        }
    }

    #endregion

    #region Player and weapons

    WeaponBehavior GetWeapon(int slot)
    {
        return playerWeapons.weaponOrder[slot].GetComponent<WeaponBehavior>();
    }

    /// <summary>
    /// Gives the player the weapon of that slot, selects it and refreshes the weapon UI.
    /// </summary>
    public void SetPlayerGun(int slot)
    {
        if (slot < 0 || slot >= playerWeapons.weaponOrder.Length)
        {
            return;
        }
        GetWeapon(slot).haveWeapon = true;
        playerWeapons.SelectWeapon(slot);
        UpdateControllerUi();
    }

    public void SetPlayer(GameObject point)
    {
        player.transform.position = point.transform.position;
    }

    public void UpdateControllerUi()
    {
        int currentSlot = playerWeapons.currentWeapon;
        Sprite weaponSprite = currentSlot < weaponSprites.Length ? weaponSprites[currentSlot] : null;
        uiController.UpdateControllerUi(currentSlot, GetWeapon(currentSlot), weaponSprite);
    }

    /// <summary>
    /// Gives the player each gun whose pack is purchased (every gun after unlock-all), and moves
    /// the grenades bought in the store to the grenade slot.
    /// </summary>
    public void UpdateControllerWithStorePurchasing()
    {
        GiveGunIfPurchased(StoreScriptable.PacksType.Knife, KnifeSlot);
        GiveGunIfPurchased(StoreScriptable.PacksType.M1911, M1911Slot);
        GiveGunIfPurchased(StoreScriptable.PacksType.ShotGun, ShotGunSlot);
        GiveGunIfPurchased(StoreScriptable.PacksType.MP5, MP5Slot);
        GiveGunIfPurchased(StoreScriptable.PacksType.AK47, AK47Slot);
        GiveGunIfPurchased(StoreScriptable.PacksType.M4, M4Slot);
        GiveGunIfPurchased(StoreScriptable.PacksType.Sniper, SniperSlot);

        // The saved total grows with the slot, so bought grenades are kept even if the grenade
        // slot is never shown.
        int grenadesBought = storeScriptable.GrenadeBought;
        if (grenadesBought > 0)
        {
            GetWeapon(GrenadeSlot).ammo += grenadesBought;
            storeScriptable.HaveTotalGrenadeCount += grenadesBought;
            storeScriptable.GrenadeBought = 0;
        }
    }

    void GiveGunIfPurchased(StoreScriptable.PacksType packType, int slot)
    {
        StoreScriptable.PacksInfo packInfo = storeScriptable.GetJustPackDetail(packType);
        if (storeScriptable.isUnlockedAll || (packInfo != null && packInfo.isPurchased))
        {
            GetWeapon(slot).haveWeapon = true;
        }
    }

    /// <summary>
    /// Saves the grenade slot's count as the player's grenades.
    /// </summary>
    public void SetGrenade()
    {
        storeScriptable.HaveTotalGrenadeCount = GetWeapon(GrenadeSlot).ammo;
    }

    public void SetSensitivity()
    {
        mouseLook.sensitivity = storeScriptable.SensitivityValue;
    }

    #endregion
}
