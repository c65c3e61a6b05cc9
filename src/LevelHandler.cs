/*
 * Level selection screen. When enabled, it reads how many levels are unlocked from the main-menu
 * controller and hides the matching lock icons. When disabled, it turns every lock back on, so the
 * next visit starts from a locked state. Choosing a level stores its number on the main-menu
 * controller and opens a detail panel that shows it; LoadLevel then logs the choice and switches
 * to the GamePlay scene. Escape and Back both return to the previous screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AdsManagerManual;

public class LevelHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject LevelPanel;
    [SerializeField]
    private Text levelNumber;

    public static bool isCreated = false;

    public GameObject[] levelLocks;
    public GameObject[] levelUnlockCircles;
    public GameObject loadingPanel;

    void OnEnable()
    {
        HideLocks();

        if (AdsManager.Instance)
            AdsManager.Instance.UpdateAnalytics("LevelSelectionScreen");
    }



    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GameControllerMainMenu.Instance.uiScreenHandler.ShowBackScreen();
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < levelLocks.Length; i++)
        {
            levelLocks[i].SetActive(true);
        }
    }

    public void Back()
    {
        GameControllerMainMenu.Instance.uiScreenHandler.ShowBackScreen();
    }

    public void SelectedLevel(int choice)
    {
        if(SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        if (GameControllerMainMenu.Instance)
            GameControllerMainMenu.Instance.selectedLevel = choice;
        
        OpenLevelPanel();

        SetPanelDesription();
    }

    public void OpenLevelPanel()
    {
        LevelPanel.SetActive(true);
    }

    void SetPanelDesription()
    {
        levelNumber.text = "" + GameControllerMainMenu.Instance.selectedLevel;
    }

    public void LoadLevel()
    {
        if (AdsManager.Instance && GameControllerMainMenu.Instance)
            AdsManager.Instance.UpdateAnalytics("GamePlayLoaded_" + GameControllerMainMenu.Instance.selectedLevel);

        if(SoundController.Instance)
            SoundController.Instance.PlayButtonClickSound();

        loadingPanel.SetActive(true);

        // LoadScene completes the switch in a later frame, so the unload and ad calls below still
        // run in this call.
        SceneManager.LoadScene("GamePlay");

        Resources.UnloadUnusedAssets();

        if (AdsManager.Instance)
            AdsManager.Instance.OnLoadingScreen();
    }

    public void HideLocks()
    {
        // levelUnlockCircles must be at least as long as levelLocks, since both are indexed
        // together. With 3 unlocked levels, indices 0 to 2 lose their locks and show their
        // circles, and the rest hide their circles. Locks above that keep their current state,
        // which OnDisable sets to locked.
        int unlockedLevels = GameControllerMainMenu.Instance.GetCurrentUnlockLevels();

        Debug.Log("i got unlock levels : " + unlockedLevels);

        // intially unlock first level
        if (unlockedLevels == 0)
        {
            levelLocks[0].SetActive(false);

            levelUnlockCircles[0].SetActive(true);
        }

        for (int i = 0; i < levelLocks.Length; i++)
        {
            if (i < unlockedLevels)
            {
                levelLocks[i].SetActive(false);

                levelUnlockCircles[i].SetActive(true);
            }
            else
            {
                // Index 0 is skipped so that the first level's circle, shown above when nothing is
                // unlocked yet, is not hidden again here.
                if(i!=0)
                    levelUnlockCircles[i].SetActive(false);
            }
        }
    }
}
