/*
 * Keeps each weapon's ownership, the equipped weapon and three upgrade levels in PlayerPrefs, and
 * reads prices and slider values from the inspector-set weaponsData. Ownership and the equipped
 * mark are string keys per weapon index; each upgrade level is an int key holding how many tiers
 * were bought. A stored level n means tier n - 1 is the current one and tier n is the next one
 * charged. Start registers the handler with GameControllerMainMenu and marks weapon 0 as owned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WeaponsUpgradeHandler : MonoBehaviour
{
	#region CarData
	/// <summary>
	/// Price of the weapon itself, returned by WeaponPrice.
	/// </summary>
	[System.Serializable]
	public class CarData
    {
		public int carPrice;
    }
	#endregion

	#region DamageData
	/// <summary>
	/// One upgrade tier: the slider value it shows and the price it costs; CriticalData and
	/// AccurateData have the same shape.
	/// </summary>
	[System.Serializable]
	public class DamageData
	{
		public int amount;
		public float sliderValue;
		public int purchasePrice;
	}
	#endregion

	#region CriticalData
	[System.Serializable]
	public class CriticalData
	{
		public int amount;
		public float sliderValue;
		public int purchasePrice;
	}
	#endregion

	#region AccurateData
	[System.Serializable]
	public class AccurateData
	{
		public int amount;
		public float sliderValue;
		public int purchasePrice;
	}
	#endregion

	#region AllData
	/// <summary>
	/// One entry per weapon; its array index is the index used in every PlayerPrefs key.
	/// </summary>
	[System.Serializable]
	public class WeaponsData
	{
		public CarData carData;
		public DamageData[] damageData;
		public CriticalData[] criticalData;
		public AccurateData[] accurateData;
	}
	#endregion
	public WeaponsData[] weaponsData;
	
	private void OnEnable()
    {
		
	}

	private void Start()
    {
		GameControllerMainMenu.Instance.weaponHandler = this;
		// Weapon 0 is marked owned on every Start, so GetSelectedWeapon's fallback of 0 points to
		// an owned weapon.
		PlayerPrefs.SetString("Weapon_" + 0, "Purchased");
	}

	private void Update()
    {

	}
	#region Buying
	public int WeaponPrice(int index)
    {
		return weaponsData[index].carData.carPrice;
    }
	
	public void WeaponPurchased(int index)
    {
		PlayerPrefs.SetString("Weapon_" + index, "Purchased");
		Debug.Log("Succcessfully purchased from weapon handler index is : " + index);	
		EquipWeapon(index);
	}

	public bool WeaponPurchasedInfo(int index)
    {
		// GetString returns an empty string for a missing key, so an unknown weapon reads as not
		// purchased.
		if(PlayerPrefs.GetString("Weapon_" + index).Equals("Purchased"))
        {
			return true;
        }

		return false;
    }
	#endregion

	#region Selecting

	public void EquipWeapon(int index)
    {
		// Clears the mark on every weapon before setting one, so at most one index from 0 to
		// Length - 1 reads as equipped.
		for(int i = 0 ; i < weaponsData.Length ;i++)
        {
			PlayerPrefs.SetString("CurrentWeapon_" + i, string.Empty);
		}
		PlayerPrefs.SetString("CurrentWeapon_" + index, "Equip");
	}

	public bool EquippedInfo(int index)
    {
		if(PlayerPrefs.GetString("CurrentWeapon_" + index).Equals("Equip"))
        {
			return true;
        }
		return false;
    }

	/// <summary>
	/// Returns the first equipped index, or 0 when no weapon is marked.
	/// </summary>
	public int GetSelectedWeapon()
    {

		for (int i = 0; i < weaponsData.Length; i++)
		{
			if(PlayerPrefs.GetString("CurrentWeapon_" + i).Equals("Equip"))
            {
				return i;

			}
		}

		return 0;
	}
	#endregion

	#region UpgradeSliderValue:
	public float DamageSliderValue(int index)
    {
		if(!PlayerPrefs.HasKey("Weapon_" + index + "DamageUpdate"))
        {
			return -1f;
        }

		// Level n returns tier n - 1, the last one bought. Example: with 3 tiers, levels 1 to 3
		// return tiers 0 to 2.
		return weaponsData[index].damageData[GetDamageUpgradeInfo(index)-1].sliderValue;
	}
	#region NextDamageSliderValue:
	public float NextDamageSliderValue(int index)
    {
		if (!PlayerPrefs.HasKey("Weapon_" + index + "DamageUpdate"))
		{
			// With no upgrade stored yet, the next tier is tier 0.
			return weaponsData[index].damageData[0].sliderValue;
		}
		// Level n gives tier n, the one charged next, and -1 once every tier is bought. Example:
		// with 3 tiers, level 1 gives tier 1 and level 3 gives -1.
		if (GetDamageUpgradeInfo(index) < weaponsData[index].damageData.Length)
		{
			return weaponsData[index].damageData[GetDamageUpgradeInfo(index)].sliderValue;
		}
		return -1;
	}
    #endregion

	#region NextCriticalSliderValue:
	public float NextCriticalSliderValue(int index)
    {
		if (!PlayerPrefs.HasKey("Weapon_" + index + "CriticalUpdate"))
		{
			return weaponsData[index].criticalData[0].sliderValue;
		}
		if (GetCriticalUpgradeInfo(index) < weaponsData[index].criticalData.Length)
		{
			return weaponsData[index].criticalData[GetCriticalUpgradeInfo(index)].sliderValue;
		}
		return -1;
	}
	#endregion

	#region NextAccurateSliderValue:
	public float NextAccurateSliderValue(int index)
	{
		if (!PlayerPrefs.HasKey("Weapon_" + index + "AccurateUpdate"))
		{
			return weaponsData[index].accurateData[0].sliderValue;
		}
		if (GetAccurateUpgradeInfo(index) < weaponsData[index].accurateData.Length)
		{
			return weaponsData[index].accurateData[GetAccurateUpgradeInfo(index)].sliderValue;
		}
		return -1;
	}
	#endregion

	/// <summary>
	/// Same rules as DamageSliderValue: -1 before any purchase, otherwise the tier last bought.
	/// </summary>
	public float CriticalSliderValue(int index)
    {
		if (!PlayerPrefs.HasKey("Weapon_" + index + "CriticalUpdate"))
		{
			return -1f;
		}
		return weaponsData[index].criticalData[GetCriticalUpgradeInfo(index) - 1].sliderValue;
	}

	public float AccurateSliderValue(int index)
	{
		if (!PlayerPrefs.HasKey("Weapon_" + index + "AccurateUpdate"))
		{
			return -1f;
		}
		return weaponsData[index].accurateData[GetAccurateUpgradeInfo(index) - 1].sliderValue;
	}

	#endregion

	#region PurchasePrice:
	/// <summary>
	/// Price of the next tier, or the fixed value 3866 once the stored level reaches the tier
	/// count. Example: with 3 tiers, level 1 charges tier 1.
	/// </summary>
	public int GetDamageUpgradePrice(int index)
    {
		if (GetDamageUpgradeInfo(index) >= weaponsData[index].damageData.Length)
		{
			return 3866;
		}
		return weaponsData[index].damageData[GetDamageUpgradeInfo(index)].purchasePrice;
    }

	public int GetCriticalUpgradePrice(int index)
	{
		if (GetCriticalUpgradeInfo(index) >= weaponsData[index].criticalData.Length)
		{
			return 3866;
		}
		return weaponsData[index].criticalData[GetCriticalUpgradeInfo(index)].purchasePrice;
	}

	public int GetAccurateUpgradePrice(int index)
	{
		if (GetAccurateUpgradeInfo(index) >= weaponsData[index].accurateData.Length)
		{
			return 3866;
		}
		return weaponsData[index].accurateData[GetAccurateUpgradeInfo(index)].purchasePrice;
	}
    #endregion

    #region UpgradeDamageData:

    /// <summary>
    /// Price of the tier charged next; unlike GetDamageUpgradePrice, it expects at least one tier
    /// to remain.
    /// </summary>
    public int GetDamagePurchasedPrice(int index)
    {
		return weaponsData[index].damageData[GetDamageUpgradeInfo(index)].purchasePrice;
    }

    public void DamagePurchased(int index)
    {
        // Raises the stored level by one, stopping at the tier count. Example: with 3 tiers, level
        // 2 becomes 3, and at level 3 nothing is written.
        int damageInfo = GetDamageUpgradeInfo(index);
        if (damageInfo >= weaponsData[index].damageData.Length)
        {
            return;
        }
        PlayerPrefs.SetInt("Weapon_" + index + "DamageUpdate", damageInfo + 1);
    }
    #endregion

    #region UpgradeCriticalData:
    public void CriticalPurchased(int index)
    {
        int criticalInfo = GetCriticalUpgradeInfo(index);
        if (criticalInfo >= weaponsData[index].criticalData.Length)
        {
            return;
        }
        PlayerPrefs.SetInt("Weapon_" + index + "CriticalUpdate", criticalInfo + 1);
    }

    public int GetCriticalPurchasedPrice(int index)
    {
        return weaponsData[index].criticalData[GetCriticalUpgradeInfo(index)].purchasePrice;
    }
    #endregion

    #region UpgradeAccurateData:
    public void AccurtatePurchased(int index)
    {
        int accurateInfo = GetAccurateUpgradeInfo(index);
        if (accurateInfo >= weaponsData[index].accurateData.Length)
        {
            return;
        }
        PlayerPrefs.SetInt("Weapon_" + index + "AccurateUpdate", accurateInfo + 1);
    }

    public int GetAccuratePurchasedPrice(int index)
    {
        return weaponsData[index].accurateData[GetAccurateUpgradeInfo(index)].purchasePrice;
    }
    #endregion

    #region Get WeaponUpgrade Status:
    /// <summary>
    /// GetInt gives 0 for a missing key, so no purchases reads as level 0; the HasKey checks above
    /// tell that apart from a stored value.
    /// </summary>
    private int GetDamageUpgradeInfo(int index)
    {
        return PlayerPrefs.GetInt("Weapon_" + index + "DamageUpdate");
    }

    private int GetCriticalUpgradeInfo(int index)
    {
        return PlayerPrefs.GetInt("Weapon_" + index + "CriticalUpdate");
    }

    private int GetAccurateUpgradeInfo(int index)
    {
        return PlayerPrefs.GetInt("Weapon_" + index + "AccurateUpdate");
    }

    #endregion
}
