/*
 * Drives an intro sequence: on Start it hides the HUD through the GameController singleton, and
 * its public methods play indexed voice clips, trigger the soldier's landing animation and hand
 * over to gameplay.
 */
using UnityEngine;

public class StartAnimationStory : MonoBehaviour {

	public AudioListener listner;//voices
	public AudioClip[] Voices;//array voices
	public AudioSource audiosManager;//sourrc manager

	public GameObject Gameplay;

	public Animator SoldierAnim;

	// Use this for initialization
	void Start () {
        if (GameController.instance)
        {
            GameController.instance.uiController.ShowHudPanel(false);
        }
	}


	//SoldierVoice
	public void voicePlay(int index)
	{
		// Index 0 turns the listener off and index 3 turns it back on; other indices only play. An
		// index outside Voices throws.
		if (index == 0) 
		{
			listner.enabled = false;
		} 
		else if(index == 3)
		{
			listner.enabled = true;
		} 
		audiosManager.PlayOneShot (Voices [index]);//plays
	}

	//SoldierLandAnim
	public void Land()
	{
		SoldierAnim.SetTrigger ("Land");
		SoldierAnim.transform.eulerAngles = new Vector3 (0f, SoldierAnim.transform.eulerAngles.y, SoldierAnim.transform.eulerAngles.z);
	}

	//Gameplay
	public void enableGame ()
	{
		if(GameController.instance)
			GameController.instance.uiController.ShowGameStartPanel ();
		
		Destroy (transform.parent.gameObject, 1f);
	}


	//Controller
	public void controllerHide()
	{
	}
}
