/*
 * Level-failed panel: each time it is enabled, it logs a level-failed analytics event tagged with
 * the current level. Callers fill in its message through SetLevelFailPanelText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AdsManagerManual;

public class LevelFailPanelHandler : BaseUi
{

    public Text levelFailDescription;

    private void OnEnable()
    {
        if (AdsManager.Instance && GameController.instance)
            AdsManager.Instance.UpdateAnalytics("LevelFailed_" + GameController.instance.GetCurrentLevel());
    }

    public void SetLevelFailPanelText(string levelFailtext)
    {
        levelFailDescription.text = levelFailtext;
    }
	
}
