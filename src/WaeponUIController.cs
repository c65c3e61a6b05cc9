/*
 * Runs the weapon shop screen. It shows one weapon model at a time along with its price, three
 * stat bars with next-upgrade previews, and the buy, equip and upgrade buttons. Ownership, prices
 * and stat values come from the game controller's weapon handler, while cash comes from the store
 * handler. Each purchase checks cash first, spends it, refreshes the top bar and records the
 * purchase with the weapon handler, then redraws the equip state and the bars. selectedWeapon, set
 * by SelectWeapon, is the weapon every other method works on.
 */
using UnityEngine;
using UnityEngine.UI;
public class WaeponUIController : MonoBehaviour
{
    public GameObject[] items;

    /// <summary>
    /// Two markers shown one at a time: selected for the equipped weapon, select for a weapon that
    /// is not equipped.
    /// </summary>
    public Image select, selected;

    public GameObject buyBtn;

    public Text buyPricetext;
    /// <summary>
    /// Index of the weapon on screen; it is set only in SelectWeapon and read by every purchase,
    /// equip and display method.
    /// </summary>
    int selectedWeapon;

    /// <summary>
    /// totalCoins and requiredPrice are scratch values, filled again at the start of each buy
    /// method.
    /// </summary>
    int totalCoins;

    public Image damageImage, criticalImage, accurateImage, nextDamageUpgradeImage, nextCriticalUpgradeImage, nextAccurateUpgradeImage;

    public Text damageUpgradeText, criticalUpgradeText, accurateUpgradeText;

    public GameObject damageUpgradeButton, criticalUpgradButton, accurateUpgradeButton;
    int requiredPrice;


    private void OnEnable()
    {
        // Reopening the screen always starts at weapon 0.
        SelectWeapon(0);
    }
    void Start()
    {
        // Start repeats the bar and price refresh after OnEnable has already selected weapon 0,
        // and turns the upgrade buttons on.
        SetSliderValues();
        UpdateWeaponUpGrades();
        EnablePurchasingButtons(true);
    }

    void Update()
    {

    }

    public void SelectWeapon(int index)
    {
        // Weapon 0 always gets its upgrade buttons here; for other weapons, CheckWeaponStatus sets
        // them.
        if (index == 0)
        {
            EnablePurchasingButtons(true);
        }
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetActive(false);
        }
        items[index].SetActive(true);
        selectedWeapon = index;
        buyPricetext.text = string.Empty + GameControllerMainMenu.Instance.weaponHandler.WeaponPrice(index);
        SetSliderValues();
        // Order matters: the bars and prices are drawn for the new selectedWeapon, which is
        // assigned above.
        CheckWeaponStatus(index);
        UpdateWeaponUpGrades();
    }
    public void CheckWeaponStatus(int index)
    {
        // Weapon 0 never shows a buy button, and it shows the equip markers only if the weapon
        // handler reports it as purchased.
        if (index == 0)
        {
            buyBtn.SetActive(false);
            if (GameControllerMainMenu.Instance.weaponHandler.WeaponPurchasedInfo(selectedWeapon))
            {
                EnableEquip();
            }
            return;
        }

        if (GameControllerMainMenu.Instance.weaponHandler.WeaponPurchasedInfo(selectedWeapon))
        {
            buyBtn.SetActive(false);
            EnableEquip();
            EnablePurchasingButtons(true);
        }
        else
        {
            // An unowned weapon shows only the buy button; both equip markers and the upgrade
            // buttons are hidden.
            buyBtn.SetActive(true);
            selected.gameObject.SetActive(false);
            select.gameObject.SetActive(false);
            EnablePurchasingButtons(false);
        }

    }

    public void BuyWeapon()
    {
        totalCoins = GameControllerMainMenu.Instance.storeHandler.TotalCash();
        requiredPrice = GameControllerMainMenu.Instance.weaponHandler.WeaponPrice(selectedWeapon);
        // Cash equal to the price is enough, e.g. 500 coins buy a weapon priced 500 and leave 0.
        // With too little cash, only an error is logged and nothing on screen changes.
        if (totalCoins >= requiredPrice)
        {
            Debug.Log("Car Purchased from weapon Ui Handler total coins are : " + totalCoins);
            // The cash is spent and the top bar refreshed before the weapon is recorded as
            // purchased; then the equip markers and upgrade buttons appear.
            GameControllerMainMenu.Instance.storeHandler.ConsumeCash(requiredPrice);
            Debug.Log("remaining amount is : " + GameControllerMainMenu.Instance.storeHandler.TotalCash());
            GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi();
            GameControllerMainMenu.Instance.weaponHandler.WeaponPurchased(selectedWeapon);
            EnableEquip();
            EnablePurchasingButtons(true);
        }
        else
        {
            Debug.LogError("NO Cash My Love");
        }
    }
    /// <summary>
    /// The damage, critical and accurate upgrades share one flow. The price comes from the weapon
    /// handler for the selected weapon, and the upgrade price labels are redrawn whether or not the
    /// purchase went through.
    /// </summary>
    public void DamageBuy()
    {
        totalCoins = GameControllerMainMenu.Instance.storeHandler.TotalCash();
        requiredPrice = GameControllerMainMenu.Instance.weaponHandler.GetDamagePurchasedPrice(selectedWeapon);
        if (totalCoins >= requiredPrice)
        {
            GameControllerMainMenu.Instance.storeHandler.ConsumeCash(requiredPrice);
            GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi();
            GameControllerMainMenu.Instance.weaponHandler.DamagePurchased(selectedWeapon);
            // EnableEquip also hides the buy button and redraws the equip markers.
            EnableEquip();
            SetSliderValues();
        }
        else
        {
            Debug.LogError("NO Cash My Love");
        }
        UpdateWeaponUpGrades();
    }
    public void CriticalBuy()
    {
        totalCoins = GameControllerMainMenu.Instance.storeHandler.TotalCash();
        requiredPrice = GameControllerMainMenu.Instance.weaponHandler.GetCriticalPurchasedPrice(selectedWeapon);
        if (totalCoins >= requiredPrice)
        {
            GameControllerMainMenu.Instance.storeHandler.ConsumeCash(requiredPrice);
            GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi();
            GameControllerMainMenu.Instance.weaponHandler.CriticalPurchased(selectedWeapon);
            EnableEquip();
            SetSliderValues();
        }
        else
        {
            Debug.LogError("NO Cash My Love");
        }
        UpdateWeaponUpGrades();
    }
    public void AccurateBuy()
    {
        totalCoins = GameControllerMainMenu.Instance.storeHandler.TotalCash();
        requiredPrice = GameControllerMainMenu.Instance.weaponHandler.GetAccuratePurchasedPrice(selectedWeapon);
        if (totalCoins >= requiredPrice)
        {
            GameControllerMainMenu.Instance.storeHandler.ConsumeCash(requiredPrice);
            GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi();
            GameControllerMainMenu.Instance.weaponHandler.AccurtatePurchased(selectedWeapon);
            EnableEquip();
            SetSliderValues();
        }
        else
        {
            Debug.LogError("NO Cash My Love");
        }
        UpdateWeaponUpGrades();
    }

    /// <summary>
    /// Hides the buy button, then shows one marker: selected when the weapon handler says this
    /// weapon is equipped, select otherwise.
    /// </summary>
    public void EnableEquip()
    {
        buyBtn.SetActive(false);
        if (GameControllerMainMenu.Instance.weaponHandler.EquippedInfo(selectedWeapon))
        {
            selected.gameObject.SetActive(true);
            select.gameObject.SetActive(false);
        }
        else
        {
            selected.gameObject.SetActive(false);
            select.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The equip state is handed to the weapon handler, and the markers are then redrawn from its
    /// answer.
    /// </summary>
    public void EquipWeapon()
    {
        GameControllerMainMenu.Instance.weaponHandler.EquipWeapon(selectedWeapon);
        EnableEquip();
    }

    public void SetSliderValues()
    {
        DamageSliderValues();
        CriticalSliderValues();
        AccurateSliderValues();
    }

    public void DamageSliderValues()
    {
        // A negative bar value is shown as an empty bar, e.g. -1 gives a fill of 0, while 0.4
        // fills 40 percent; Image.fillAmount also clamps values above 1.
        float v = GameControllerMainMenu.Instance.weaponHandler.DamageSliderValue(selectedWeapon);
        if (v < 0)
        {
            damageImage.fillAmount = 0;
        }
        else
        {
            damageImage.fillAmount = GameControllerMainMenu.Instance.weaponHandler.DamageSliderValue(selectedWeapon);
        }
        //----Next Upgrade Slider Value----
        if (GameControllerMainMenu.Instance.weaponHandler.NextDamageSliderValue(selectedWeapon) < 0)
        {
            // The next-upgrade bar follows the same rule, using the value the weapon handler gives
            // for the next level.
            nextDamageUpgradeImage.fillAmount = 0;
        }
        else
        {
            nextDamageUpgradeImage.fillAmount = GameControllerMainMenu.Instance.weaponHandler.NextDamageSliderValue(selectedWeapon);
        }
    }
    public void CriticalSliderValues()
    {
        // The critical bar and its next-upgrade bar use the same rule that shows negative values
        // as empty.
        float v = GameControllerMainMenu.Instance.weaponHandler.CriticalSliderValue(selectedWeapon);
        if (v < 0)
        {
            criticalImage.fillAmount = 0;
            nextCriticalUpgradeImage.fillAmount = GameControllerMainMenu.Instance.weaponHandler.CriticalSliderValue(selectedWeapon);
        }
        else
        {
            criticalImage.fillAmount = GameControllerMainMenu.Instance.weaponHandler.CriticalSliderValue(selectedWeapon);
        }
        if (GameControllerMainMenu.Instance.weaponHandler.NextCriticalSliderValue(selectedWeapon) < 0)
        {
            nextCriticalUpgradeImage.fillAmount = 0;
        }
        else
        {
            nextCriticalUpgradeImage.fillAmount = GameControllerMainMenu.Instance.weaponHandler.NextCriticalSliderValue(selectedWeapon);
        }
    }
    public void AccurateSliderValues()
    {
        float v = GameControllerMainMenu.Instance.weaponHandler.AccurateSliderValue(selectedWeapon);
        if (v < 0)
        {
            accurateImage.fillAmount = 0;
            nextAccurateUpgradeImage.fillAmount = GameControllerMainMenu.Instance.weaponHandler.AccurateSliderValue(selectedWeapon);
        }
        else
        {
            accurateImage.fillAmount = GameControllerMainMenu.Instance.weaponHandler.AccurateSliderValue(selectedWeapon);
        }
        if (GameControllerMainMenu.Instance.weaponHandler.NextAccurateSliderValue(selectedWeapon) < 0)
        {
            nextAccurateUpgradeImage.fillAmount = 0;
        }
        else
        {
            nextAccurateUpgradeImage.fillAmount = GameControllerMainMenu.Instance.weaponHandler.NextAccurateSliderValue(selectedWeapon);
        }
    }

    private void UpdateWeaponUpGrades()
    {
        // Each stat's price is fetched for the selected weapon and written as text, e.g. 250 shows
        // "250".
        int v = GameControllerMainMenu.Instance.weaponHandler.GetDamageUpgradePrice(selectedWeapon);
        // 3866 is the value that hides a stat's price label; any other price shows it again.
        if (v == 3866)
        {
            damageUpgradeText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            damageUpgradeText.transform.parent.gameObject.SetActive(true);
            damageUpgradeText.text = string.Empty + v;
        }
        v = GameControllerMainMenu.Instance.weaponHandler.GetCriticalUpgradePrice(selectedWeapon);
        if (v == 3866)
        {
            criticalUpgradeText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            criticalUpgradeText.transform.parent.gameObject.SetActive(true);
            criticalUpgradeText.text = string.Empty + v;
        }
        v = GameControllerMainMenu.Instance.weaponHandler.GetAccurateUpgradePrice(selectedWeapon);
        if (v == 3866)
        {
            accurateUpgradeText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            accurateUpgradeText.transform.parent.gameObject.SetActive(true);
            accurateUpgradeText.text = string.Empty + v;
        }

    }

    /// <summary>
    /// Shows or hides all three upgrade buttons together.
    /// </summary>
    private void EnablePurchasingButtons(bool isEnable)
    {
        damageUpgradeButton.SetActive(isEnable);
        criticalUpgradButton.SetActive(isEnable);
        accurateUpgradeButton.SetActive(isEnable);
    }
}
