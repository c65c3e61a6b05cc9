/*
 * Drives the objective HUD for the current level. Start hides both the conditions panel and the
 * task-by-task panel, then shows the one matching GameController.instance.levelMeta.levelType. It
 * turns individual condition panels on from GameController's flags and fills their counters
 * through UpdateLevelTaskUi. TaskCompleted plays a condition's completion animation and then hides
 * that panel. StartTaskAnim slides the task-by-task panel away and optionally back. Other scripts
 * reach this object through the static instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelUiHandler : MonoBehaviour {

	//Object to toggle..
	//HUD Panel UI...
	//Conditions....
	public GameObject totalEnemiesPanel,headShotPanel,specificGunPanel,grenadePanel;

	//Ui text
	public Text totalEnemiesCountText,headShotCountText,specificGunKillCountText,specifinGunNameText,grenadeKillCountText;



	//Ui animations...
	public UiAnimationHandler totalEnemiesUiAnimation,headShotUiAnimation,specificGunUiAnimation,grenadeUiAnimation;

	//Refrences...
	public static LevelUiHandler instance;

	/// <summary>
	/// Receives the level description once Start has picked a panel.
	/// </summary>
	public InitialPanelUiHandler initialPanel;

	public GameObject conditionsPanel,taskByTaskPanel;
	public UiAnimationHandler taskByTaskPanelAnimation;

	void OnEnable()
	{
		// The first enabled handler becomes the shared instance, and later ones do not replace it.
		if (instance == null) {
			instance = this;
		}
	}
	// Use this for initialization
	void Start () {
		// Both panels start hidden, so without a GameController neither panel shows and the
		// initial panel gets no description.
		conditionsPanel.SetActive (false);
		taskByTaskPanel.SetActive (false);
		if (GameController.instance) {
			if (GameController.instance.levelMeta.levelType == LevelMeta.LevelType.LevelWithConditions) {
				conditionsPanel.SetActive (true);

				//Setting Level Condition panels..
				headShotPanel.SetActive (GameController.instance.isHeadShot);
				specificGunPanel.SetActive (GameController.instance.isSpecificGun);
				grenadePanel.SetActive (GameController.instance.isGrenade);
				UpdateLevelTaskUi ();

				if (GameController.instance.isSpecificGun) {
					// Uses the index LevelMeta.Awake computed, for example 13 for Shield.
					SetGunName (GameController.instance.levelMeta.specificGunIndex);
				}
			} else if (GameController.instance.levelMeta.levelType == LevelMeta.LevelType.LevelTaskByTask) {
				taskByTaskPanel.SetActive (true);
			}
			initialPanel.SetInitialPanel (GameController.instance.levelMeta.levelDescription);

		}

	}
	public void UpdateLevelTaskUi()
	{
		if (GameController.instance) {
			if (GameController.instance.levelMeta.levelType == LevelMeta.LevelType.LevelWithConditions) {

				//Total enemy kill count...
				totalEnemiesCountText.text = GameController.instance.enemyKilled + "/" + GameController.instance.levelMeta.totalEnemies;

				//Head shot panel count
				headShotCountText.text = GameController.instance.headShotCount + "/" + GameController.instance.levelMeta.headShotEnemiesCount;

				//Specific Gun kill plane...
				specificGunKillCountText.text = GameController.instance.specificGunKillCount + "/" + GameController.instance.levelMeta.specificGunKillCount;


				//Grenade Kill...
				grenadeKillCountText.text = GameController.instance.grenadeKillCount + "/" + GameController.instance.levelMeta.grenadeKillCount;
			}
		}
	}
	void SetGunName(int index)
	{


		// Index 0 (unarmed) and unknown values such as -1 leave the label unchanged. Indices 10 to
		// 12 all read "Grenade".
		switch(index)
		{

		case 0:
		break;
		case 1:
			specifinGunNameText.text = "Knife";
			break;
		case 2:
			specifinGunNameText.text = "M1911";
			break;
		case 3:
			specifinGunNameText.text = "ShotGun";
			break;
		case 4:
			specifinGunNameText.text = "MP5";
			break;
		case 5:
			specifinGunNameText.text = "AK47";
			break;
		case 6:
			specifinGunNameText.text = "M4";
			break;
		case 7:
			specifinGunNameText.text = "Sniper";
			break;
		case 8:
			specifinGunNameText.text = "Bow";
			break;
		case 9:
			specifinGunNameText.text = "Katana";
			break;
		case 13:
			specifinGunNameText.text = "Shield";
			break;
		case 10:
			specifinGunNameText.text = "Grenade";
			break;
		case 11:
			specifinGunNameText.text = "Grenade";
			break;
		case 12:
			specifinGunNameText.text = "Grenade";
			break;
		case 14:
			specifinGunNameText.text = "FlashLight";
			break;
		default:
			break;

		}
	}
	/// <summary>
	/// Task-by-task levels ignore this call.
	/// </summary>
	public void TaskCompleted(string name)
	{
		if (GameController.instance) {
			if (GameController.instance.levelMeta.levelType == LevelMeta.LevelType.LevelWithConditions) {
				// Name must be exactly "totalEnemies", "headShot", "specificGun" or "grenadeKill".
				// Any other string does nothing after the initial wait.
				StartCoroutine (StartAnim (name));
			}
		}
	}
	IEnumerator StartAnim(string nameOfTaskCompleted)
	{
		yield return new WaitForSeconds (0.25f);
		if (nameOfTaskCompleted.Equals ("totalEnemies")) {
			// Enabling the UiAnimationHandler fires its OnEnable, which starts the animation. The
			// panel is hidden 1.5 seconds later, about 1.75 seconds after TaskCompleted.
			totalEnemiesUiAnimation.enabled = true;
			yield return new WaitForSeconds (1.5f);
			totalEnemiesPanel.SetActive (false);

		} else if (nameOfTaskCompleted.Equals ("headShot"))
		{
			headShotUiAnimation.enabled = true;
			yield return new WaitForSeconds (1.5f);

			headShotPanel.SetActive (false);

		}
		else if (nameOfTaskCompleted.Equals ("specificGun"))
		{
			specificGunUiAnimation.enabled = true;
			yield return new WaitForSeconds (1.5f);
			specificGunPanel.SetActive (false);

		}
		else if (nameOfTaskCompleted.Equals ("grenadeKill"))
		{
			grenadeUiAnimation.enabled = true;
			yield return new WaitForSeconds (1.5f);
			grenadePanel.SetActive (false);

		}
	}

	IEnumerator StartTaskPanelAnimation(bool isCameBack)
	{
		yield return new WaitForSeconds (0.1f);
		// PlayReverseAnim waits its own 0.1 seconds, so the slide back to the start position
		// begins about 0.2 seconds after StartTaskAnim.
		StartCoroutine (taskByTaskPanelAnimation.PlayReverseAnim (0.1f));
		yield return new WaitForSeconds (2.0f);
		// With isCameBack the panel plays its forward move again two seconds later; otherwise it
		// stays out.
		if (isCameBack) {
			StartCoroutine (taskByTaskPanelAnimation.StartAnim (0.1f));
		}
	}
	public void StartTaskAnim(bool isCameBack)
	{
		StartCoroutine (StartTaskPanelAnimation (isCameBack));
	}
}
