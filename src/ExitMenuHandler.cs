/*
 * Handles the exit-confirmation panel. Enabling it tells the ads manager and logs "ExitPanel". Yes
 * logs the event and quits the application. No and Back both return to the main menu's back screen
 * through its UiScreenHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitMenuHandler : MonoBehaviour {


   
    private void OnEnable()
    {
       
        if (AdsManagerManual.AdsManager.Instance) {
            AdsManagerManual.AdsManager.Instance.OnExitScreen ();
        }

        if (AdsManagerManual.AdsManager.Instance) {
            AdsManagerManual.AdsManager.Instance.UpdateAnalytics ("ExitPanel");
        }
        
    }

    public void Yes()
    {
        if (AdsManagerManual.AdsManager.Instance) {
            AdsManagerManual.AdsManager.Instance.UpdateAnalytics ("ApplicationQuit");
        }
       // Application.Quit does nothing when running in the Unity Editor.
       Application.Quit();
        
    }

    public void No()
    {
        if (SoundController.Instance) {
            SoundController.Instance.PlayButtonClickSound ();
        }
		if (GameControllerMainMenu.Instance)
		{
            GameControllerMainMenu.Instance.uiScreenHandler.ShowBackScreen();
		}
        if (AdsManagerManual.AdsManager.Instance) {
            AdsManagerManual.AdsManager.Instance.UpdateAnalytics ("NoPressOnExitScreen");
        }
    }

    /// <summary>
    /// Same as No, but it sends no analytics event.
    /// </summary>
    public void Back()
    {
        if (SoundController.Instance) {
            SoundController.Instance.PlayButtonClickSound ();
        }
		if (GameControllerMainMenu.Instance)
		{
            GameControllerMainMenu.Instance.uiScreenHandler.ShowBackScreen();
        }
    }
   

}
