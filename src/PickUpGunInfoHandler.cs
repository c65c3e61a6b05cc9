/*
 * Shows store info for its pack, then hides itself and asks the parent's MainMenuStoreGunsHandler
 * to enable it again after 10 seconds.
 */
using UnityEngine;

public class PickUpGunInfoHandler : MonoBehaviour
{

    public StoreScriptable.PacksType packType;

    public MainMenuStoreGunsHandler mainMenuStoreGunHandler;
    // Use this for initialization
    void Start()
    {
        // Looked up in Start, replacing any value set in the inspector. The parent's component
        // runs the delay, because a coroutine on this object would stop once the object is
        // deactivated.
        mainMenuStoreGunHandler = GetComponentInParent<MainMenuStoreGunsHandler>();
    }

    public void ShowInfo()
    {
        if (StoreDetails.instance)
        {
            StoreDetails.instance.ShowPackInfo(packType);

            mainMenuStoreGunHandler.AgainEnableObject(10f, gameObject);

            gameObject.SetActive(false);
        }
    }
}
