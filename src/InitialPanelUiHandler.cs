using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's start panel: shows the level description, and its button starts the game.
/// </summary>
public class InitialPanelUiHandler : MonoBehaviour
{
    public Text levelDescriptionText;

    public void SetInitialPanel(string levelDescription)
    {
        levelDescriptionText.text = string.Empty + levelDescription;
    }

    /// <summary>
    /// Start button: hides the panel and turns on the game's controls.
    /// </summary>
    public void StartGame()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.PlayButtonClickSound();
        }

        gameObject.SetActive(false);

        if (GameController.instance)
        {
            GameController.instance.uiController.SetGameUi(true);
        }
    }
}
