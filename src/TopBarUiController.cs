/*
 * Shows the player's total cash in the top bar and sends its back button to the screen handler's
 * back navigation.
 */
using UnityEngine;
using UnityEngine.UI;
public class TopBarUiController : MonoBehaviour
{
    public Text totalCash;
    public StoreScriptable storeScriptable;
    // Start is called before the first frame update
    void Start()
    {
        // Registers itself on the game controller, where the store and weapon screens fetch it to
        // refresh the cash label after spending.
        GameControllerMainMenu.Instance.topBarUiController = this;

        if (storeScriptable != null)
        {
            UpdateTopBarUi();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateTopBarUi()
    {
        if (storeScriptable != null && totalCash != null)
        {
            totalCash.text = string.Empty + storeScriptable.TotalCash();
        }
    }

    public void Back()
    {
        if (GameControllerMainMenu.Instance != null)
        {
            GameControllerMainMenu.Instance.uiScreenHandler.ShowBackScreen();
        }
    }
}
