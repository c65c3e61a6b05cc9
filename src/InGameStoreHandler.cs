/*
 * Store logic behind the in-game store view. ShowGunInfo looks up a pack's details from the game
 * controller's store data and keeps them in currentPackInfo, which every buy action then uses. A
 * pack can be bought with in-game cash, by in-app purchase, or by a rewarded video. Success paths
 * redraw the view through SetGunUi. Results arrive through static callbacks on InAppManager and
 * AdsManager, and each handler unsubscribes itself as soon as it is first called.
 */
using UnityEngine;
using UnityEngine.UI;

using DialogueManagerManual;
using AdsManagerManual;
using InAppManagerManual;

public class InGameStoreHandler : MonoBehaviour
{
    public InGameStoreUiHandler inGameStoreUiHandler;


    /// <summary>
    /// ShowGunInfo must run before any buy press. If no GameController exists, the previous value
    /// is kept.
    /// </summary>
    public StoreScriptable.PacksInfo currentPackInfo;

    public void ShowGunInfo(StoreScriptable.PacksType selectedPack)
    {
        if (GameController.instance)
        {
            currentPackInfo = GameController.instance.storeScriptable.PackDetail(selectedPack);
        }
        inGameStoreUiHandler.SetGunUi(currentPackInfo);
    }

    public void CashBuyPress()
    {
        if (GameController.instance)
        {
            // An equal amount is enough: a price of 100 with exactly 100 cash completes the
            // purchase.
            if (currentPackInfo.packInGameCashPrice <= GameController.instance.storeScriptable.TotalCash())
            {
                GameController.instance.storeScriptable.SetItemPurchased();
                GameController.instance.storeScriptable.ConsumeCash(currentPackInfo.packInGameCashPrice);
                inGameStoreUiHandler.SetGunUi(currentPackInfo);
            }
            else
            {
                // Subscribed before the dialogue opens, so declining the video leaves the handler
                // attached, once, and it will receive the next rewarded-video result.
                AdsManager.rewardedVideoCallBack -= RewardedVideoCallBack;
                AdsManager.rewardedVideoCallBack += RewardedVideoCallBack;
                if (DialogueManager.Instance)
                {
                    DialogueManager.Instance.ShowDialogueBox("Cash Reward", "You don't have enough cash.Do you want to watch video to get rewarded with 100$.", "Watch Video", "watch_video");
                }
            }
        }
    }

    public void InAppBuyPress()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.PlayButtonClickSound();
        }
        if (InAppManager.Instance)
        {
            // The handler is subscribed before PurchaseProduct, so a result raised even during
            // that call reaches InAppCallBack, which then detaches itself.
            InAppManager.itemPurchasedCallBack += InAppCallBack;
            InAppManager.Instance.PurchaseProduct(currentPackInfo.packSku);
        }
    }

    void InAppCallBack(bool isInApp,string sku)
    {
        InAppManager.itemPurchasedCallBack -= InAppCallBack;
        
        if (GameController.instance)
        {
            GameController.instance.storeScriptable.PurchasedProduct(isInApp, sku);
        }
        inGameStoreUiHandler.SetGunUi(currentPackInfo);
    }

    public void WatchVideoPress()
    {
        if (SoundController.Instance)
        {
            SoundController.Instance.PlayButtonClickSound();
        }
        if (AdsManager.Instance)
        {
            // Removing the handler before adding it keeps exactly one subscription, however many
            // times the button is pressed.
            AdsManager.rewardedVideoCallBack -= RewardedVideoCallBack;
            AdsManager.rewardedVideoCallBack += RewardedVideoCallBack;
            // Asks for an itemUnlock reward of 100. The itemUnlock branch of the callback does not
            // use that value; only the Cash branch adds it.
            AdsManager.Instance.ShowRewardedVideo(RewardType.itemUnlock, 100);
        }
    }

    public void ResetPurchasing()
    {
        if (GameController.instance)
        {
            GameController.instance.storeScriptable.ResetStore();
        }
    }

    private void RewardedVideoCallBack(RewardType type, RewardedVideoResult result,int value)
    {
        // Unsubscribes first, so the next result is not handled unless a press subscribes again.
        AdsManager.rewardedVideoCallBack -= RewardedVideoCallBack;
        
        if (result == RewardedVideoResult.Completed)
        {
            if (type == RewardType.Cash)
            {
                DialogueManager.Instance.ShowDialogueBox("Congratulations!!!", "You you got a reward of 100$.", "Ok", "close");
                if (GameController.instance)
                {
                    GameController.instance.storeScriptable.AddCash(value);
                }
            }
            else if (type == RewardType.itemUnlock)
            {
                if (GameController.instance)
                {
                    GameController.instance.storeScriptable.UserHaveWatchedAVideo();
                }
                DialogueManager.Instance.ShowDialogueBox("Congratulations!!!", "You have successfull wathec a video.", "Ok", "close");
            }
            // The view is redrawn only for a completed video; failed and skipped results show only
            // a dialogue.
            inGameStoreUiHandler.SetGunUi(currentPackInfo);

        }
        else if (result == RewardedVideoResult.Failed)
        {
            if (DialogueManager.Instance)
            {
                DialogueManager.Instance.ShowDialogueBox("Sorry", "video is not available right now. Try again later or check you internet connection.", "Ok", "close");
            }
        }
        else if (result == RewardedVideoResult.Skipped)
        {
            if (DialogueManager.Instance)
            {
                DialogueManager.Instance.ShowDialogueBox("Skipped", "You have skipped the video.", "Ok", "close");
            }
        }
    }
}
