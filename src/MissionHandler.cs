/*
 * Mission selection screen. When enabled, it hides the lock icons up to the unlocked mission index
 * and logs the visit. Choosing a mission stores its number on the main-menu controller and
 * switches to screen 4. Escape and Back both return to the previous screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AdsManagerManual;


public class MissionHandler : MonoBehaviour
{

    public static bool isCreated = false;

    public GameObject[] missionLocks;

    void OnEnable()
    {

        HideMissionLocks();

        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("MissionSelectionScreen");
    }

    void Start()
    {

    }

    void Update()
    {

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameControllerMainMenu.Instance.uiScreenHandler.ShowBackScreen();
        }
    }

    public void Back()
    {
        GameControllerMainMenu.Instance.uiScreenHandler.ShowBackScreen();
    }

    public void SelectedMission(int choice)
    {
        if (SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
        {
            GameControllerMainMenu.Instance.selectedMissionNo = choice;

            GameControllerMainMenu.Instance.uiScreenHandler.SetScreen(4);
        }
    }

    void HideMissionLocks()
    {
        int currentUnlockLevel = GameControllerMainMenu.Instance.CurrentUnlockMission();

        // The upper bound is inclusive: a value of 2 unlocks missions 0, 1 and 2. The length check
        // stops a large value from running past the array. Locks hidden here are never turned back
        // on by this class.
        for (int i = 0; i <= currentUnlockLevel && i < missionLocks.Length; i++)
        {
            missionLocks[i].SetActive(false);

            Debug.Log("val is : " + currentUnlockLevel);
        }
    }
}
