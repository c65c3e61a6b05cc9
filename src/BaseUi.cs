/*
 * Drives the buttons of an in-game panel: resume the level, go to the main menu, replay, or move
 * to the next level. Each button plays a click sound when a SoundController exists and resets
 * Time.timeScale to 1 before it leaves. Each one also sends an analytics event with the current
 * level appended, for example "ReplayPress_3". Home, Replay and NextPress show loadingPanel first,
 * because they load a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using AdsManagerManual;

public class BaseUi : MonoBehaviour
{
	/// <summary>
	/// Shown by Home, Replay and NextPress just before a scene load; Resume leaves it alone.
	/// </summary>
	public GameObject loadingPanel; 
	public void Resume()
	{
		if (SoundController.Instance) {
			SoundController.Instance.PlayButtonClickSound ();
		}
		if (GameController.instance)
		{
			GameController.instance.EnableCanvasIndicator(true);
		}

		// Time.timeScale is global and survives scene loads, so it is reset here and in each other
		// button before play continues.
		Time.timeScale = 1;
		gameObject.SetActive (false);

		if(AdsManager.Instance)
		{

			if (AdsManager.Instance && GameController.instance) {
				AdsManager.Instance.UpdateAnalytics ("LevelResume_" + GameController.instance.GetCurrentLevel ());
			}
		}
	}
	public void Home()
	{
		loadingPanel.SetActive(true);
		if (SoundController.Instance) {
			SoundController.Instance.PlayButtonClickSound ();
		}
		Time.timeScale = 1;

		// A non-additive LoadScene finishes at the end of the frame, so the ad and analytics calls
		// below still run against objects in this scene.
		SceneManager.LoadScene ("MainMenu");
		if (AdsManager.Instance) {
			AdsManager.Instance.OnHome ();
		}


		if (AdsManager.Instance && GameController.instance) {
			AdsManager.Instance.UpdateAnalytics ("HomePress_" + GameController.instance.GetCurrentLevel ());
		}

	}
	public void Replay()
	{
		loadingPanel.SetActive(true);
		if (SoundController.Instance) {
			SoundController.Instance.PlayButtonClickSound ();
		}
		Time.timeScale = 1;


		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		if(AdsManager.Instance)
		{

			AdsManager.Instance.OnHome ();
		}

		if(AdsManager.Instance && GameController.instance)
		{
			AdsManager.Instance.UpdateAnalytics ("ReplayPress_" + GameController.instance.GetCurrentLevel ());
		}
	}
	public void NextPress()
	{
		loadingPanel.SetActive(true);
		if (SoundController.Instance) {
			SoundController.Instance.PlayButtonClickSound ();
		}
		if (AdsManager.Instance) {
			AdsManager.Instance.OnHome ();
		}

		if(AdsManager.Instance && GameController.instance)
		{
			AdsManager.Instance.UpdateAnalytics ("NextPress_" + GameController.instance.GetCurrentLevel ());
			if (GameControllerMainMenu.Instance) {
				// Only set when both controllers exist. Without the main menu's controller the
				// check below reloads the gameplay scene.
				GameControllerMainMenu.Instance.selectedLevel = GameController.instance.GetCurrentLevel () + 1;
			}
		}

		Time.timeScale = 1;

		// A selectedLevel of 16 or more goes back to the main menu. For example, finishing level
		// 15 sets selectedLevel to 16 and loads "MainMenu", while finishing level 3 sets it to 4
		// and reloads the current scene.
		if (GameControllerMainMenu.Instance && GameControllerMainMenu.Instance.selectedLevel >= 16) {
			SceneManager.LoadScene ("MainMenu");
		}

		else {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
			if (GameController.instance && GameController.instance.GetCurrentMission () == 1) 
			{
				// The active scene is reloaded by index first, so the mission scene added beside it
				// is not unloaded by that reload.
				SceneManager.LoadScene ("Mission2", LoadSceneMode.Additive);
			}

			// Mission number n adds the scene for mission n+1, in the same way as the branch
			// above.
			if (GameController.instance && GameController.instance.GetCurrentMission () == 2) 
			{
				SceneManager.LoadScene ("Mission3", LoadSceneMode.Additive);
			}
			Resources.UnloadUnusedAssets ();
		}
	}
}
