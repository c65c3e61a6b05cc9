/*
 * Pause panel: each time it is enabled, it logs a level-paused event with the current level and
 * calls the pause ad hook. Its buttons open the graphics and sensitivity sub-panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using AdsManagerManual;

public class PausePanelUihandler : BaseUi 
{

    public GameObject graphicsPanel;
    public GameObject sensitivityPanel;

    void OnEnable()
    {
        ShowPauseAd();
    }

    private void ShowPauseAd()
    {
        if (AdsManager.Instance && GameController.instance)
            AdsManager.Instance.UpdateAnalytics("LevelPaused_" + GameController.instance.GetCurrentLevel());

        if (AdsManager.Instance)
            AdsManager.Instance.OnLevelPaused();
    }
	
    public void OpenGraphicsPanel()
    {
        graphicsPanel.SetActive(true);
    }

    public void OpenSensitivityPanel()
    {
        sensitivityPanel.SetActive(true);
    }
}
