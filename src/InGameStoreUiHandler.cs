/*
 * View for the in-game store. It shows the selected pack's sprite, name, price and ammo, the
 * player's cash, and which buy buttons apply. Presses are passed on to InGameStoreHandler, which
 * calls SetGunUi back with the pack data. StoreBackPress resets the time scale to 1, has the game
 * controller take up purchases and refresh its UI, and closes the store.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameStoreUiHandler : MonoBehaviour
{
    public StoreScriptable.PacksType selectedPack;

    public InGameStoreHandler inGameStoreHandler;//=============Reference of the handler for its methods.

    public Image gunImage;
    public Text gunNameText;
    public Text costAmountText;
    public Text ammoAmountText;

    public Text cashButtonText;
    public Text inAppButtonText;
    public Text watchVideoButtonText;
    public Text showCashText;

    public GameObject cashBuyButton;
    public GameObject inAppBuyButton;
    public GameObject watchVideoButton;
    public GameObject puchasedButton;

    private void OnEnable()
    {
        // Every opening starts on the Knife pack, but selectedPack is left unchanged.
        inGameStoreHandler.ShowGunInfo(StoreScriptable.PacksType.Knife);
    }

    public void GunButtonPress(InGameStoreButtonsType buttonType)
    {
        selectedPack = buttonType.buttonType;
        inGameStoreHandler.ShowGunInfo(selectedPack);
    }

    public void SetGunUi(StoreScriptable.PacksInfo packInfo)
    {
        gunImage.sprite = packInfo.itemSprite;
        // Adding to string.Empty turns the value into text; a null name shows as an empty string.
        gunNameText.text = string.Empty + packInfo.packName;
        costAmountText.text = "$" + packInfo.packInGameCashPrice;
        ammoAmountText.text = string.Empty + packInfo.defaultAmmo;
        if (GameController.instance)
        {
            showCashText.text = string.Empty + GameController.instance.storeScriptable.TotalCash();
        }

        // Having everything unlocked overrides the per-pack state and shows only the purchased
        // button.
        if (GameController.instance && GameController.instance.storeScriptable.isUnlockedAll)
        {
            EnablePurchasedButtons(true);
        }
        else
        {
            // A purchased consumable pack keeps its buy buttons; only a purchased non-consumable
            // pack shows the purchased button.
            if (packInfo.isPurchased && !packInfo.isConsumable)
            {
                EnablePurchasedButtons(true);
            }
            else
            {
                // Order matters: the first call turns all three buy buttons on, then the next call
                // turns off the ones this pack does not allow. Swapping them would show buttons
                // the pack does not allow.
                EnablePurchasedButtons(false);
                EnablePackageButtons(packInfo);
                SetButtonsUI(packInfo);
            }
        }
    }

    public void SetButtonsUI(StoreScriptable.PacksInfo packInfo)
    {
        cashButtonText.text = "cash: " + packInfo.packInGameCashPrice;
        inAppButtonText.text = "Buy in $" + packInfo.localizePrice+" cash";
        watchVideoButtonText.text = string.Empty + packInfo.GetRemainingWatchVideos() + " times";
    }

    /// <summary>
    /// true shows only the purchased button, and false shows the three buy buttons and hides it.
    /// </summary>
    private void EnablePurchasedButtons(bool isActiveBuyButton)
    {
        cashBuyButton.SetActive(!isActiveBuyButton);
        inAppBuyButton.SetActive(!isActiveBuyButton);
        watchVideoButton.SetActive(!isActiveBuyButton);
        puchasedButton.SetActive(isActiveBuyButton);
    }

    private void EnablePackageButtons(StoreScriptable.PacksInfo packInfo)
    {
        cashBuyButton.SetActive(packInfo.canBuyFromInGameCash);
        inAppBuyButton.SetActive(packInfo.canInApp);
        watchVideoButton.SetActive(packInfo.canBuyFromWatchVideo);
    }

    public void CashBuyPress()
    {
        inGameStoreHandler.CashBuyPress();
    }

    public void InAppBuyPress()
    {
        inGameStoreHandler.InAppBuyPress();
    }

    public void WatchVideoPress()
    {
        inGameStoreHandler.WatchVideoPress();
    }

    public void ResetPurchasing()
    {
        inGameStoreHandler.ResetPurchasing();
    }

    public void StoreBackPress()
    {
        // Resets the time scale to 1 before the game controller applies purchases and shows its
        // indicator.
        Time.timeScale = 1.0f;
        if (GameController.instance)
        {
            GameController.instance.UpdateControllerWithStorePurchasing();
            GameController.instance.UpdateControllerUi();
            GameController.instance.EnableCanvasIndicator(true);
        }
        gameObject.SetActive(false);

        
    }
}
