using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pack-detail panel of the main menu store: shows the name, cash price, ammo and picture of the
/// pack that a PickUpGunInfoHandler asks for.
/// </summary>
public class StoreDetails : MonoBehaviour
{
    /// <summary>
    /// The last one to wake; compares false once its scene is unloaded.
    /// </summary>
    public static StoreDetails instance;

    public StoreScriptable storeScriptable;

    public Text packNameText;
    public Text packPriceText;
    public Text packAmmoText;
    public Image packImage;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Reads the pack without changing the store's selection. A pack missing from the asset leaves
    /// the panel as it was.
    /// </summary>
    public void ShowPackInfo(StoreScriptable.PacksType packType)
    {
        StoreScriptable.PacksInfo packInfo = storeScriptable.GetJustPackDetail(packType);
        if (packInfo == null)
        {
            return;
        }
        packNameText.text = string.Empty + packInfo.packName;
        packPriceText.text = string.Empty + packInfo.packInGameCashPrice;
        packAmmoText.text = string.Empty + packInfo.defaultAmmo;
        packImage.sprite = packInfo.itemSprite;
    }
}
