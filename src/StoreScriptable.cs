/*
 * Defines the store catalogue as a ScriptableObject asset: a list of packs, each of which can be
 * bought with in-game cash, by in-app purchase, or by watching a number of videos. On enable it
 * restores purchase flags from PlayerPrefs, keyed by each pack's name as "true" or "false", and
 * recomputes how many videos are left. Callers pick a pack with PackDetail, which stores it in
 * selectedPackInfo; the video and purchase methods then act on that field, and SetItemPurchased
 * clears it when done. Cash calls are passed on to the StoreHandler registered on
 * GameControllerMainMenu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
[CreateAssetMenu (fileName = "StoreData", menuName = "Store", order = 1)]
public class StoreScriptable : ScriptableObject
{
	/// <summary>
	/// Entries are looked up by this value, and each lookup takes the first entry with a matching
	/// type.
	/// </summary>
	public enum PacksType
	{
		AK47,
		Sniper,
		MP5,
		M4,
		M1911,
		Knife,
		GrenadePack,
		UnlockAll,
		ShotGun,
	    RemoveAds,
        CoinPack1
	};

	[System.Serializable]
	public class PacksInfo
	{
		public PacksType packsType;
		public string packName = "";

		// ingame Cash
		public bool canBuyFromInGameCash;
		public int packInGameCashPrice;

		//InAPp
		public bool canInApp;
		public string packSku;
		public string localizePrice;

		//Watch video
		public bool canBuyFromWatchVideo;
		/// <summary>
		/// The number of videos needed to earn the pack; remainingWatchVideoToUnlock is this value
		/// minus currentWatchVideoCount.
		/// </summary>
		public int watchVideoAmountToGivePrice;

		[HideInInspector]
		public int currentWatchVideoCount;

		/// <summary>
		/// Consumable packs are granted again on each purchase rather than marked as owned;
		/// SetItemPurchased handles only CoinPack1 and GrenadePack in that branch.
		/// </summary>
		public bool isConsumable;
		public int amountToAddForConsumable;

		public bool isPurchased;

		public int remainingWatchVideoToUnlock;

		public Sprite itemSprite;

		public string defaultAmmo = string.Empty;

		public void setCurrentVideoCount (int c)
		{
			currentWatchVideoCount = c;
		}

		public bool getCosumeable ()
		{
			return isConsumable;
		}

		public void setConsumable (bool isComsume)
		{
			isConsumable = isComsume;
		}

		public void setAmountToAddForConsumable (int amount)
		{
			amountToAddForConsumable = amount;
		}

		public int getAmountToAddConsumbale ()
		{
			return amountToAddForConsumable;
		}

		public bool getPurchased ()
		{
			return isPurchased;
		}

		public void setPuchased (bool isPurchase)
		{
			isPurchased = isPurchase;
		}

		public void setRemainingWatchVideo (int r)
		{
			remainingWatchVideoToUnlock = r;
		}

		public void setRemainingWatchVideo ()
		{
			// For example, 5 videos needed and 2 watched leaves 3.
			remainingWatchVideoToUnlock = watchVideoAmountToGivePrice - currentWatchVideoCount;
		}

		public void UserHasWatchedAVideo ()
		{
			currentWatchVideoCount++;
			// For example, with a price of 3 the count goes from 2 to 3 and remaining becomes 0,
			// so IsItemPurchasedByWatchVideo returns true.
			remainingWatchVideoToUnlock = watchVideoAmountToGivePrice - currentWatchVideoCount;
			setRemainingWatchVideo (remainingWatchVideoToUnlock);
		}

		public int GetRemainingWatchVideos ()
		{
			return remainingWatchVideoToUnlock;
		}

		public bool IsItemPurchasedByWatchVideo ()
		{
			if (remainingWatchVideoToUnlock <= 0)
			{
				return true;
			} else
			{
				return false;
			}
		}
	}

	[SerializeField] public List<PacksInfo> packsInfo;

	/// <summary>
	/// Set by UnlockAllGuns and cleared by ResetStore.
	/// </summary>
	[HideInInspector][SerializeField]public bool isUnlockedAll;

	/// <summary>
	/// Holds the last result of GetRemainingVideoCountToUnlockThisItem between calls.
	/// </summary>
	int val;

	void OnDisable ()
	{
        // Clears the selection on disable, so a pick does not carry over into the next enable.
        selectedPackInfo = null;
    }

	void OnEnable ()
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			// Only sets the flag to true; a pack saved as "false" keeps whatever isPurchased value
			// the asset already had.
			if (PlayerPrefs.GetString (packsInfo [i].packName, "false").Equals ("true"))
			{
				packsInfo [i].isPurchased = true;
			}
			packsInfo [i].setRemainingWatchVideo ();
		}
	}
	void SavePackPurchasedPlayerPrefs (string packName, string value)
	{
		PlayerPrefs.SetString (packName, value);
		Debug.Log ("Item Purchased : " + packName + " value is : " + value);
	}

	public int HaveTotalGrenadeCount {
		get { 
			return PlayerPrefs.GetInt ("HaveTotalGrenadesCount", 0);
		}
		set {
			PlayerPrefs.SetInt ("HaveTotalGrenadesCount", value);
		}
	}

	[SerializeField]public PacksInfo selectedPackInfo;

	/// <summary>
	/// Unlike GetJustPackDetail, this also makes the match the current selection. It returns null
	/// and leaves the selection unchanged when no entry matches.
	/// </summary>
	public PacksInfo PackDetail (PacksType packType)
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (packsInfo [i].packsType == packType)
			{
				selectedPackInfo = packsInfo [i];
				return selectedPackInfo;
			}
		}
		return null;
	}

	public PacksInfo GetJustPackDetail (PacksType packType)
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (packsInfo [i].packsType == packType)
			{
				return packsInfo [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Requires selectedPackInfo to be set; if no entry matches, the previous value of val is
	/// returned.
	/// </summary>
	public int GetRemainingVideoCountToUnlockThisItem ()
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (packsInfo [i].packsType == selectedPackInfo.packsType)
			{
				val = packsInfo [i].GetRemainingWatchVideos ();
				break;
			}
		}
		return val;
	}

	public void UserHaveWatchedAVideo ()
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (packsInfo [i].packsType == selectedPackInfo.packsType)
			{
				packsInfo [i].UserHasWatchedAVideo ();
				// Once no videos remain, the pack is granted through the same path as an in-app
				// purchase.
				if (packsInfo [i].IsItemPurchasedByWatchVideo ())
				{
					SetItemPurchased ();
				}
				break;
			}
		}
	}

	public void SetItemPurchased ()
	{
		if (DialogueManagerManual.DialogueManager.Instance)
        {						
			DialogueManagerManual.DialogueManager.Instance.ShowDialogueBox ("Congratulations", "You have successfully purchased " + selectedPackInfo.packName, "Ok", "close");
		}
		if (SoundController.Instance)
		{
			SoundController.Instance.PlayAchievementSound ();
		}

		// Consumables grant their amount and reset their video progress so they can be earned
		// again; other packs are saved as owned, and UnlockAll also marks every non-consumable
		// pack.
		if (selectedPackInfo.isConsumable)
		{
			if (selectedPackInfo.packsType == PacksType.CoinPack1)
			{
				CashPackPurchased ();
			} else if (selectedPackInfo.packsType == PacksType.GrenadePack)
			{
				GrenadePackPurchased ();
			}
		} else
		{
			SetPackPurchased (selectedPackInfo);
			if (selectedPackInfo.packsType == PacksType.UnlockAll)
			{
				UnlockAllGuns ();
			}
		}
		// Cleared last, so every branch above must read the selection before this point.
		selectedPackInfo = null;
	}

	void UnlockAllGuns () 
	{
		SetPackPurchased (selectedPackInfo);
		isUnlockedAll = true;
		// Consumable entries are written as "false", so OnEnable never restores them as owned.
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (!packsInfo [i].getCosumeable ())
			{
				packsInfo [i].setPuchased (true);
				SavePackPurchasedPlayerPrefs (packsInfo [i].packName, "true");
			} else
			{
				SavePackPurchasedPlayerPrefs (packsInfo [i].packName, "false");
			}
		}
	}

	void CashPackPurchased ()
	{
		AddCash (selectedPackInfo.getAmountToAddConsumbale ());
		ResetCashPack ();
		Debug.Log ("Cash Pack purchased amount to add is : " + selectedPackInfo.getAmountToAddConsumbale ());
	}

	void SetPackPurchased (PacksInfo packDetails)
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (packsInfo [i].packsType == packDetails.packsType)
			{
				if (!packsInfo [i].getCosumeable ())
				{
					packsInfo [i].setPuchased (true);
					SavePackPurchasedPlayerPrefs (packsInfo [i].packName, "true");
				} else
				{
					SavePackPurchasedPlayerPrefs (packsInfo [i].packName, "false");
				}
				break;
			}
		}
	}

	void GunPurchased (PacksType packType)
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (packsInfo [i].packsType == packType)
			{
				packsInfo [i].setPuchased (true);
				SavePackPurchasedPlayerPrefs (packsInfo [i].packName, "true");
				break;
			}
		}
	}

	void ResetCashPack ()
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (packsInfo [i].packsType == selectedPackInfo.packsType)
			{
				packsInfo [i].setRemainingWatchVideo (0);
				packsInfo [i].setCurrentVideoCount (0);
				break;
			}
		}
	}

	public int GrenadeBought {
		get { 
			return PlayerPrefs.GetInt ("GrenadeBought", 0);
		}
		set {
			PlayerPrefs.SetInt ("GrenadeBought", value);
		}
	}

	void GrenadePackPurchased ()
	{
		// For example, 10 stored plus a pack of 5 gives 15 under the "GrenadeBought" key.
		GrenadeBought += selectedPackInfo.getAmountToAddConsumbale ();	
		ResetGrenadePack ();
	}

	void ResetGrenadePack ()
	{
		for (int i = 0; i < packsInfo.Count; i++)
		{
			if (packsInfo [i].packsType == selectedPackInfo.packsType)
			{
				packsInfo [i].setRemainingWatchVideo (0);
				packsInfo [i].setCurrentVideoCount (0);
				break;
			}
		}
	}

	public void ResetStore ()
	{
		// Wipes every pack flag in memory and in PlayerPrefs, zeroes both grenade keys, and spends
		// all current cash so the balance ends at zero.
		isUnlockedAll = false;
		for (int i = 0; i < packsInfo.Count; i++)
		{
			packsInfo [i].setPuchased (false);
			packsInfo [i].setRemainingWatchVideo (0);
			packsInfo [i].setCurrentVideoCount (0);
			GrenadeBought = 0;
			HaveTotalGrenadeCount = 0;
			SavePackPurchasedPlayerPrefs (packsInfo [i].packName, "false");
		}
		selectedPackInfo = null;
		ConsumeCash (TotalCash ());
	}

	public void PurchasedProduct (bool isInApp, string sku)
	{
		if (isInApp)
		{
			for (int i = 0; i < packsInfo.Count; i++)
			{
				// Matches by SKU; if none matches, SetItemPurchased runs with whatever selection
				// was already held.
				if (packsInfo [i].packSku.Equals (sku))
				{
					selectedPackInfo = packsInfo [i];
					Debug.Log ("Here we go " + selectedPackInfo.packName);
					break;
				}
			}
			SetItemPurchased ();
		}
	}

	#region 

	[SerializeField]
	public float SensitivityValue {
		get { 
			// Returns 2.5 when no value has been saved.
			return PlayerPrefs.GetFloat("SensitivityValue_", 2.5f);
		}
		set {
			PlayerPrefs.SetFloat("SensitivityValue_", value);
		}
	}

	#endregion

	#region Cash

	public int TotalCash ()
	{
		if (GameControllerMainMenu.Instance && GameControllerMainMenu.Instance.storeHandler)
		{
			return GameControllerMainMenu.Instance.storeHandler.TotalCash ();
		}
		// Without the main-menu controller or its store handler, 1000 is reported even though
		// nothing is stored.
		return 1000; // default value
	}

	public void AddCash (int amount)
	{
		if (GameControllerMainMenu.Instance.storeHandler)
		{
			GameControllerMainMenu.Instance.storeHandler.AddCash (amount);
		}
		// StoreHandler.AddCash can refresh the top bar too, so it may be updated twice.
		if (GameControllerMainMenu.Instance && GameControllerMainMenu.Instance.topBarUiController)
		{
			GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi ();
		}
		Debug.Log ("Cash Added : " + amount + " total cash is : " + TotalCash ());
	}

	public void ConsumeCash (int amount)
	{
		if (GameControllerMainMenu.Instance.storeHandler)
		{
			GameControllerMainMenu.Instance.storeHandler.ConsumeCash (amount);
		}
		if (GameControllerMainMenu.Instance && GameControllerMainMenu.Instance.topBarUiController)
		{
			GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi ();
		}
	}

	#endregion
}
