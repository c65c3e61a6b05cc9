/*
 * Tags a store button with the pack that GunButtonPress shows when the button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameStoreButtonsType : MonoBehaviour {

    public StoreScriptable.PacksType buttonType;
    
}
