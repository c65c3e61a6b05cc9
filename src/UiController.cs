/*
 * Central in-game canvas controller. Start decides whether to delay the initial panel, writes the
 * grenade count and hands its canvas to the dialogue manager. Other scripts call its methods for
 * level completion and failure, health, HUD toggles, weapon ammo display, pause, store, mini-game
 * and screen fades. Pause, store and failure stop the game by setting Time.timeScale to 0. Their
 * panels must restore it, because scaled waits and Invoke calls do not advance while it is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UiController : MonoBehaviour {

	//Panels
	[SerializeField]
	private GameObject hudPanel;
	[SerializeField]
	private GameObject pausePanel;
	[SerializeField]
	private GameObject gameUpPanel;
	[SerializeField]
	private GameObject levelFailPanel;
	public GameObject initialPanel,joyStick,storePanel;

	public UiAnimationHandler levelTaskPanel;
	public UiAnimationHandler leveltaskByTaskPanel;
	public Text playerHealthText;

	public GameObject headShotObj;

	public Text taskByTaskPanelText;
	//WeaponControllers...
	[SerializeField]
	private Text grenadeText,amoText;
	[SerializeField]
	private Image gunIconOnWeaponSwitch;

	[SerializeField]
	private GameObject miniGameButton;

	//Ref
	public FadeHandler fadeHandler;

	void Start()
	{

		if (GameController.instance) {
			// With the initial panel enabled, animation objects stay off and the panel appears two
			// seconds later through Invoke.
			if (GameController.instance.levelMeta.isShowInitialPanel) {
				ShowGameStartPanel ();
				GameController.instance.EnableAnimationObject (false);
			} else {
				GameController.instance.EnableAnimationObject (true);
			}

			// Slot 10 of weaponOrder is the grenade weapon, matching FragGrenade's index in
			// LevelMeta.
			grenadeText.text = "" + GameController.instance.playerWeapons.weaponOrder [10].GetComponent<WeaponBehavior> ().ammo;
		}

		if(DialogueManagerManual.DialogueManager.Instance)
		{
			DialogueManagerManual.DialogueManager.Instance.setCanvasParent (this.gameObject);
		}


	}
	public void LevelUp()
	{
		gameUpPanel.SetActive (true);
		// The reward is set only when the panel carries a LevelCompleteUiHandler.
		if (gameUpPanel.GetComponent<LevelCompleteUiHandler> ()) {
			gameUpPanel.GetComponent<LevelCompleteUiHandler> ().SetLevelReward ();
		}
	}

	public void ShowGameStartPanel()
	{
		Invoke ("ShowInitialPanel", 2f);
	}
	void ShowInitialPanel()
	{
		initialPanel.SetActive (true);
		ShowHudPanel (true);
	}

	public void ShowHudPanel(bool isShow)
	{
		hudPanel.SetActive (isShow);
	}
	public void SetGameUi(bool isEnable)
	{
		joyStick.SetActive (isEnable);
		if (GameController.instance) {
			if (GameController.instance.levelMeta.levelType == LevelMeta.LevelType.LevelWithConditions) {

				// Setting enabled to true replays the UiAnimationHandler only if it was disabled,
				// since its animation starts in OnEnable.
				levelTaskPanel.enabled = true;
			} else if (GameController.instance.levelMeta.levelType == LevelMeta.LevelType.LevelTaskByTask) {
				leveltaskByTaskPanel.enabled = true;
			}
		}
	}
	public void ShowHeadShotEffect()
	{
		headShotObj.SetActive (true);
	}
	public void UpdateHealth(float amount)
	{
		// Zero or negative health clamps to 0 and fails the level on each such call. The cast
		// truncates, so 37.8 shows " 37%" and -5 shows " 0%".
		if (amount <= 0) {
			amount = 0;
			LevelFail ();
		}
		playerHealthText.text = " "+(int)amount + "%";
	}
	public void LevelFail(string levelFailText="")
	{
		Time.timeScale = 0;
		levelFailPanel.SetActive (true);

		if (AdsManagerManual.AdsManager.Instance) {
			AdsManagerManual.AdsManager.Instance.OnLevelFailed ();
		}
		// An empty reason keeps whatever text the fail panel already has.
		if (levelFailText != string.Empty) {
			if (levelFailPanel.GetComponent<LevelFailPanelHandler> ()) {
				levelFailPanel.GetComponent<LevelFailPanelHandler>().SetLevelFailPanelText (levelFailText);
			}
		}
	}
public	void Testing()
	{
		// Loads the scene named "MainMenu" through the older Application.LoadLevel API.
		Application.LoadLevel ("MainMenu");
	}

	public void SetTaskUI(string text)
	{
		taskByTaskPanelText.text = ""+text;
	}

	public void UpdateControllerUi(int currentWeaponIndex,WeaponBehavior selectedWeapon,Sprite weaponImage)
	{
		gunIconOnWeaponSwitch.sprite = weaponImage;
		grenadeText.text =""+GameController.instance.playerWeapons.weaponOrder[10].GetComponent<WeaponBehavior>().ammo;
		// The grenade slot shows only its ammo and also calls GameController.SetGrenade. Other
		// weapons show loaded over reserve, for example "12/60".
		if (currentWeaponIndex == 10) {
			amoText.text =  "" + selectedWeapon.ammo;
			GameController.instance.SetGrenade ();
		} else {
			amoText.text =  "" + selectedWeapon.bulletsLeft + "/" + selectedWeapon.ammo;
		}
	}


	#region Canvas Buttons

		public void PausePress()
	{
		if (SoundController.Instance) {
			SoundController.Instance.PlayButtonClickSound ();
		}
			if (GameController.instance) {
				GameController.instance.EnableCanvasIndicator (false);
			}
			// The indicator is hidden before the pause panel opens over the frozen game.
			Time.timeScale = 0;
			pausePanel.SetActive (true);
	}
	 public void InGameStorePressed()
	{
		storePanel.SetActive (true);
		if (GameController.instance) {
			GameController.instance.EnableCanvasIndicator (false);
		}
		// The store also freezes the game, like the pause button.
		Time.timeScale = 0;
		if (AdsManagerManual.AdsManager.Instance) {
			AdsManagerManual.AdsManager.Instance.OnHome ();
		}
	}
	public void EnableMiniGame(bool isEnable)
	{
		if (GameController.instance) {
			GameController.instance.EnableMiniGameController (isEnable);
		}
	}
	public void EnableControllerHUD(bool isEnable)
	{
		hudPanel.SetActive (isEnable);
	}
	public void EnableMiniGameButton(bool isEnable)
	{
		miniGameButton.SetActive (isEnable);
	}
	public void StartFading(bool isFadeOut,float fadeOutStartTime)
	{
		fadeHandler.gameObject.SetActive (true);
		// Fade-in always starts, and the fade-out follows after fadeOutStartTime seconds of scaled
		// time.
		fadeHandler.StartFadeIn ();
		if (isFadeOut) {
			StartCoroutine (StartFadeOut (fadeOutStartTime));
		}
	}
	IEnumerator StartFadeOut(float timeToWait)
	{
		yield return new WaitForSeconds (timeToWait);
		fadeHandler.StartFadeOut ();
	}
	#endregion
}
