/*
 * Sends a level-failed analytics event naming the current level each time this panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using AdsManagerManual;

public class GamePlayPanelsHandler : BaseUi
{
									

	void OnEnable()
	{
        // The event is skipped when either singleton is missing.
        if (AdsManager.Instance&&GameController.instance)
        {
            AdsManager.Instance.UpdateAnalytics("LevelFailed_" + GameController.instance.GetCurrentLevel());
        }

	}



	}
