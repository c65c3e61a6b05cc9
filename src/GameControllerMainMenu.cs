/*
 * Keeps track of mission and level progress for the main menu. The progress is stored in
 * PlayerPrefs under "missions_levels" as "<mission>_<level>", with "0_0" when absent. Start runs
 * two checks that each happen once, unlocking the next mission for saves already at level 15.
 * UnlockLevel moves the level on after a win, and at level 15 it moves to the next mission, up to
 * mission index 2. For a mission already passed, GetCurrentUnlockLevels reports 30, so all its
 * levels read as unlocked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControllerMainMenu : Singleton<GameControllerMainMenu> {

    public UiScreenHandler uiScreenHandler;
    
    /// <summary>
    /// Mission indexes start at 0. They are compared with the saved mission in
    /// GetCurrentUnlockLevels and UnlockLevel.
    /// </summary>
    public int selectedMissionNo;
    public int selectedLevel;
    public TopBarUiController topBarUiController;
    public StoreHandler storeHandler;
    public WeaponsUpgradeHandler weaponHandler;
    public UiSpriteHandler uiSpriteHandler;
    
    void Start () {

        // Each check is guarded by its own key, so it runs once per install and is marked even
        // when nothing unlocks. If selectedMissionNo is 0 and this check unlocks mission 1, the
        // next check sees 30 levels on mission 1 and unlocks mission 2 in the same Start.
        if (!PlayerPrefs.HasKey("CheckForMission2")) {
            if (GetCurrentUnlockLevels() >= 15 && CurrentUnlockMission() == 0)
            {
                UnlockNextMission();
            }
            PlayerPrefs.SetString("CheckForMission2","Checked");
        }

        if (!PlayerPrefs.HasKey("CheckForMission3")) {
            
            if (GetCurrentUnlockLevels () >= 15 && CurrentUnlockMission () == 1) {
                UnlockNextMission ();
            }
            PlayerPrefs.SetString("CheckForMission3","Checked");
        }
    }
	
	void Update () {
		
	}

    public int CurrentUnlockMission()
    {
        string mission_levels_string = PlayerPrefs.GetString("missions_levels", "0_0");
        // int.Parse throws a FormatException if the stored string is not in the "<int>_<int>"
        // form.
        string[] mission_levels_stringarray = mission_levels_string.Split(new string[] { "_" }, System.StringSplitOptions.None);
        return int.Parse(mission_levels_stringarray[0]);
    }

    public void UnlockNextMission()
    {
        int nextMission = CurrentUnlockMission() + 1;
        
        // Mission index 2 is the last one. For example, "1_15" becomes "2_0", while a save already
        // on mission 2 is left unchanged.
        if (nextMission > 2)
        {
            return;
        }
        PlayerPrefs.SetString("missions_levels", nextMission + "_0");
    }
    public int GetCurrentUnlockLevels()
    {
        string mission_levels_string = PlayerPrefs.GetString("missions_levels", "0_0");
        string[] mission_levels_stringarray = mission_levels_string.Split(new string[] { "_" }, System.StringSplitOptions.None);
        int currentLevel = int.Parse(mission_levels_stringarray[1]);
        int saveMission = int.Parse(mission_levels_stringarray[0]);

        // For example, with the save "1_4", a selectedMissionNo of 0 returns 30 and a
        // selectedMissionNo of 1 returns 4.
        if (saveMission > selectedMissionNo) {
            return 30;
        }

        return currentLevel;
    }

    public void UnlockLevel()
    {
        int currentLevel = GetCurrentUnlockLevels();
        int currentMission = CurrentUnlockMission();
        // A new mission stores level 0, which is treated as 1. So winning level 1 on "0_0" saves
        // "0_2".
        if (currentLevel == 0)
        {
            currentLevel = 1;
        }
        Debug.Log("Mission No is : " + currentMission + "Unlocked levels are : " + currentLevel);

        // Progress moves on only when the finished level is the highest unlocked one in the saved
        // mission, so replaying an older level changes nothing.
        if (currentLevel == selectedLevel && currentMission == selectedMissionNo) {
            if (currentLevel < 15)
            {
                PlayerPrefs.SetString("missions_levels", currentMission + "_" + (currentLevel + 1));
            }
            else if (currentLevel >= 15 && currentMission < 2)
            {
                UnlockNextMission();
            }
        }
    }
}
