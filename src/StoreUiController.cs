/*
 * Drives the store menu. It shows one pack screen at a time, fills the price and quantity labels
 * from the StoreHandler pack data, and turns taps on pack buttons into purchases. Each purchase
 * compares the pack price with StoreHandler.TotalCash. It then either grants the item and spends
 * the cash, or opens the no-cash panel. After a purchase it refreshes the top bar cash and the
 * owned-count label. Armour packs differ: once bought, tapping the same pack equips it instead of
 * buying it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreUiController : MonoBehaviour
{
    /// <summary>
    /// Every entry is hidden by ButtonClicks before the chosen pack screen is shown.
    /// </summary>
    public GameObject[] storeScreens;
    public GameObject mediPackScreen;
    public GameObject missilePackScreen;
    public GameObject airstrikePackScreen;
    public GameObject armourPackScreen;
    public GameObject weaponPackScreen;

    /// <summary>
    /// Label arrays are indexed by pack number and need at least as many entries as the matching
    /// pack data array in StoreHandler, since the update loops run over the data length.
    /// </summary>
    public Text[] mediPackPriceText;
    public Text[] mediPackQuantityText;

    public Text[] missilePackPriceText;
    public Text[] missilePackQuantityText;

    public Text[] airstrikePriceText;
    public Text[] airstrikeQuantityText;

    public Text[] armourPackPriceText;
    public Text[] armourPackHealthText;

    public StoreHandler storeHandler;
    public Text totalInventory;
    TopBarUiController topBarUiController;
    public GameObject noCashPanel;
    public GameObject showInventoryAmount;

    public Sprite equipImage;
    public Sprite equippedImage;

    /// <summary>
    /// One button per armour pack, indexed by pack id; UpdateArmourPacks shows it and sets the
    /// equip or equipped sprite.
    /// </summary>
    public GameObject[] armourEquipButtons;
    void Start()
    {
        // Reads the top bar controller that TopBarUiController.Start registers on the game
        // controller; successful purchases call it after spending cash, so it has to be registered
        // before any purchase goes through.
        topBarUiController = GameControllerMainMenu.Instance.topBarUiController;
        topBarUiController.UpdateTopBarUi();
    }

    void OnEnable()
    {
        // OnEnable runs before Start and again on every reopen, so the store handler is fetched
        // here and the store always opens on the medi pack screen with freshly written labels.
        storeHandler = GameControllerMainMenu.Instance.storeHandler;
        ButtonClicks("mediPackTapped");
        UpdateStoreUi();
    }

    void OnDisable()
    {

    }
    /// <summary>
    /// Closes the store and, if a UiScreenHandler exists in the scene, switches it to screen 5.
    /// </summary>
    public void ExitStore()
    {
        gameObject.SetActive(false);
        UiScreenHandler u = FindObjectOfType<UiScreenHandler>();
        if (u != null)
        {
            u.SetScreen(5);
        }
    }
    /// <summary>
    /// btnname must match one of the five case strings; any other value leaves every store screen
    /// hidden and the count label unchanged.
    /// </summary>
    public void ButtonClicks(string btnname)
    {
        for (int i = 0; i < storeScreens.Length; i++)
        {
            storeScreens[i].gameObject.SetActive(false);
        }
        switch (btnname)
        {
            case ("mediPackTapped"):
                mediPackScreen.SetActive(true);
                UpdateInventoryAmount("medi");
                break;
            case ("armourPackTapped"):
                armourPackScreen.SetActive(true);
                UpdateInventoryAmount("armour");
                break;
            case ("airstrikePackTapped"):
                airstrikePackScreen.SetActive(true);
                UpdateInventoryAmount("airstrike");
                break;
            case ("missilePackTapped"):
                missilePackScreen.SetActive(true);
                UpdateInventoryAmount("missile");
                break;
            case ("weaponPackTapped"):
                weaponPackScreen.SetActive(true);
                UpdateInventoryAmount("weapon");
                break;
            default:
                break;
        }
    }

    public void PurchaseMediPack(int id)
    {
        // When storeHandler is null it is fetched and this call ends without buying anything, so
        // only a later tap makes the purchase; the other purchase methods do the same.
        if (storeHandler == null)
        {
            storeHandler = GameControllerMainMenu.Instance.storeHandler;
            return;
        }
        int price = storeHandler.mediPacksData[id].packPrice;
        int totalCash = storeHandler.TotalCash();
        // A price equal to the cash on hand is accepted, e.g. a price of 100 with 100 in cash
        // leaves 0.
        if (price <= totalCash)
        {
            storeHandler.GiveMedi(storeHandler.mediPacksData[id].packQuantity);
            storeHandler.ConsumeCash(storeHandler.mediPacksData[id].packPrice);
            topBarUiController.UpdateTopBarUi();
            UpdateInventoryAmount("medi");
        }
        else
        {
            OpenNoCashPanel();
        }
    }

    public void PurchaseMissilePack(int id)
    {
        if (storeHandler == null)
        {
            storeHandler = GameControllerMainMenu.Instance.storeHandler;
            return;
        }
        int price = storeHandler.missilePacksData[id].packPrice;
        int totalCash = storeHandler.TotalCash();
        if (price <= totalCash)
        {
            storeHandler.GiveMissile(storeHandler.missilePacksData[id].packQuantity);
            storeHandler.ConsumeCash(storeHandler.missilePacksData[id].packPrice);
            topBarUiController.UpdateTopBarUi();
            UpdateInventoryAmount("missile");
        }
        else
        {
            OpenNoCashPanel();
        }
    }

    public void PurchaseAirstrikePack(int id)
    {
        if (storeHandler == null)
        {
            storeHandler = GameControllerMainMenu.Instance.storeHandler;
            return;
        }
        int price = storeHandler.airstrikePacksData[id].packPrice;
        int totalCash = storeHandler.TotalCash();
        if (price <= totalCash)
        {
            storeHandler.GiveAirstrike(storeHandler.airstrikePacksData[id].packQuantity);
            storeHandler.ConsumeCash(storeHandler.airstrikePacksData[id].packPrice);
            topBarUiController.UpdateTopBarUi();
            UpdateInventoryAmount("airstrike");
        }
        else
        {
            OpenNoCashPanel();
        }
    }

    public void PurchaseArmourPack(int id)
    {
        if (storeHandler == null)
        {
            storeHandler = GameControllerMainMenu.Instance.storeHandler; return;
        }
        // An already purchased pack is equipped instead of bought, no cash is taken, and the four
        // armour buttons are redrawn.
        if (storeHandler.GetArmourPackPurchaseInfo(id).Equals("Purchased"))
        {
            storeHandler.ArmourPackEquip(id);
            // The fixed bound of 4 covers armour ids 0 to 3, so armourEquipButtons needs at least
            // four entries.
            for (int i = 0; i < 4; i++)
            {
                UpdateArmourPacks(i);
            }
            return;
        }
        int price = storeHandler.armourPacksData[id].packPrice;
        int totalCash = storeHandler.TotalCash();
        if (price <= totalCash)
        {
            // The pack is marked purchased before the buttons are redrawn, so the redraw below
            // shows its equip button.
            storeHandler.ArmourPackPurchased(id);
            storeHandler.ConsumeCash(storeHandler.armourPacksData[id].packPrice);
            topBarUiController.UpdateTopBarUi();
            UpdateInventoryAmount("armour");
            for (int i = 0; i < 4; i++)
            {
                UpdateArmourPacks(i);
            }
        }
        else
        {
            OpenNoCashPanel();
        }
    }

    /// <summary>
    /// Sets the owned-count label for consumable packs; the armour and weapon screens hide that
    /// label, and the armour screen also redraws its equip buttons.
    /// </summary>
    void UpdateInventoryAmount(string inventoryname)
    {
        ShowInventory(true);
        switch (inventoryname)
        {
            case ("medi"):
                totalInventory.text = string.Empty + storeHandler.GetMediCount();
                break;
            case ("missile"):
                totalInventory.text = string.Empty + storeHandler.GetMissileCount();
                break;
            case ("airstrike"):
                totalInventory.text = string.Empty + storeHandler.GetAirstrikeCount();
                break;
            case ("armour"):
                ShowInventory(false);
                for (int i = 0; i < 4; i++)
                {
                    UpdateArmourPacks(i);
                }
                break;
            case ("weapon"):
                ShowInventory(false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Toggles the label's parent object, so the container hides along with the text.
    /// </summary>
    void ShowInventory(bool isEnable)
    {
        totalInventory.transform.parent.gameObject.SetActive(isEnable);
    }

    void OpenNoCashPanel()
    {
        noCashPanel.SetActive(true);
    }
    /// <summary>
    /// Refreshes only the medi, missile and airstrike labels; armour buttons are redrawn through
    /// UpdateInventoryAmount instead.
    /// </summary>
    void UpdateStoreUi()
    {
        UpdateMediPack();
        UpdateMissilePack();
        UpdateAirstrike();
    }
    void UpdateMediPack()
    {
        if (storeHandler != null)
        {
            for (int i = 0; i < storeHandler.mediPacksData.Length; i++)
            {
                mediPackPriceText[i].text = string.Empty + storeHandler.mediPacksData[i].packPrice;
                mediPackQuantityText[i].text = string.Empty + storeHandler.mediPacksData[i].packQuantity;
                print("Called");
            }
        }
    }
    void UpdateMissilePack()
    {
        if (storeHandler != null)
        {
            for (int i = 0; i < storeHandler.missilePacksData.Length; i++)
            {
                missilePackPriceText[i].text = string.Empty + storeHandler.missilePacksData[i].packPrice;
                missilePackQuantityText[i].text = string.Empty + storeHandler.missilePacksData[i].packQuantity;
            }
        }
    }
    void UpdateAirstrike()
    {
        if (storeHandler != null)
        {
            for (int i = 0; i < storeHandler.airstrikePacksData.Length; i++)
            {
                airstrikePriceText[i].text = string.Empty + storeHandler.airstrikePacksData[i].packPrice;
                airstrikeQuantityText[i].text = string.Empty + storeHandler.airstrikePacksData[i].packQuantity;
            }
        }
    }

    /// <summary>
    /// Only purchased packs get their button shown. It starts with the equip sprite and switches to
    /// the equipped sprite when StoreHandler reports this pack as equipped. Buttons of unpurchased
    /// packs are left as they are.
    /// </summary>
    public void UpdateArmourPacks(int id)
    {
        if (storeHandler.GetArmourPackPurchaseInfo(id).Equals("Purchased"))
        {
            armourEquipButtons[id].SetActive(true);
            armourEquipButtons[id].GetComponent<Image>().sprite = equipImage;
            if (storeHandler.GetEquippedArmourPack(id).Equals("Equipped"))
            {
                armourEquipButtons[id].GetComponent<Image>().sprite = equippedImage;
            }
        }
    }

}
