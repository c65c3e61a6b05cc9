/*
 * Keeps the player's store inventory and cash in PlayerPrefs under fixed keys, so the values
 * persist between sessions and scenes. One instance registers itself with GameControllerMainMenu
 * and survives scene loads, and other code reaches the counts through that reference. Counts are
 * updated by reading, adding and writing back. Cash is clamped at zero when spent, and armour
 * packs use paired string flags for purchased and equipped.
 */
using UnityEngine;


public class StoreHandler : MonoBehaviour
{

	/// <summary>
	/// Price and quantity tables for each pack kind, filled in the Inspector; no method in this
	/// class reads them.
	/// </summary>
	public MediPackData[] mediPacksData;
	public MissilePackData[] missilePacksData;
	public AirstrikePackData[] airstrikePacksData;
	public ArmourPackData[] armourPacksData;

	/// <summary>
	/// Set by the first instance to be enabled; any later copy destroys its own GameObject in
	/// OnEnable.
	/// </summary>
	public static StoreHandler instance;

	void OnEnable ()
	{

		if (instance == null)
		{
			instance = this;
			// GameControllerMainMenu.Instance must already exist when this component is first
			// enabled.
			GameControllerMainMenu.Instance.storeHandler = this;
			DontDestroyOnLoad (this);
		} 
		else if (instance != this)
		{
			Destroy (gameObject);
		}

	}
	// Update is called once per frame
	void Update ()
	{

	}

	#region cubes

	public void GiveMedi (int amount)
	{
		// With 3 stored and an amount of 2, the key becomes 5; a negative amount lowers it with no
		// floor.
		int Medi = PlayerPrefs.GetInt ("medipacks", 0);
		PlayerPrefs.SetInt ("medipacks", Medi + amount);
	}

	public int GetMediCount ()
	{
		return PlayerPrefs.GetInt ("medipacks", 0);
	}

	public void GiveMissile (int amount)
	{
		int Missile = PlayerPrefs.GetInt ("missilePacks", 0);
		PlayerPrefs.SetInt ("missilePacks", Missile + amount); 
	}

	public int GetMissileCount ()
	{
		return PlayerPrefs.GetInt ("missilePacks", 0);
	}

	public void GiveAirstrike (int amount)
	{
		int Airstrike = PlayerPrefs.GetInt ("airstrikePacks", 0);
		PlayerPrefs.SetInt ("airstrikePacks", Airstrike + amount);
	}

	public int GetAirstrikeCount ()
	{
		return PlayerPrefs.GetInt ("airstrikePacks", 0);
	}

	#endregion

	#region Cash


	public int TotalCash ()
	{
		return PlayerPrefs.GetInt ("TotalCash", 0);
	}

	public void AddCash (int amount)
	{
		int cash = PlayerPrefs.GetInt ("TotalCash", 0);
		PlayerPrefs.SetInt ("TotalCash", cash + amount);
		// The top bar is refreshed only when both the controller and its UI exist.
		if (GameControllerMainMenu.Instance && GameControllerMainMenu.Instance.topBarUiController)
		{
			GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi ();
		}
	}

	public void ConsumeCash (int amount)
	{
		int cash = PlayerPrefs.GetInt ("TotalCash", 0);
		int val = cash - amount;
		// Spending more than is held stores zero: 50 held minus 80 gives -30, which is saved as 0.
		if (val <= 0)
		{
			PlayerPrefs.SetInt ("TotalCash", 0);
		} else
		{
			PlayerPrefs.SetInt ("TotalCash", val);
		}
		if (GameControllerMainMenu.Instance)
		{
			GameControllerMainMenu.Instance.topBarUiController.UpdateTopBarUi ();
		}
	}

	#endregion

	#region armourPacks

	[System.Serializable]
	public class MediPackData
	{
		public int packPrice;
		public int packQuantity;
	}

	[System.Serializable]
	public class MissilePackData
	{
		public int packPrice;
		public int packQuantity;
	}

	[System.Serializable]
	public class AirstrikePackData
	{
		public int packPrice;
		public int packQuantity;
	}

	[System.Serializable]
	public class ArmourPackData
	{
		public int packPrice;
		public int packHealth;
	}

	#region ArmourPacks

	public void ArmourPackPurchased (int id)
	{
		// An id of -1 records nothing and equips nothing.
		if (id != -1)
		{
			PlayerPrefs.SetString ("armourPacks_" + id, "Purchased");
			ArmourPackEquip (id);
		}
	}

	public string GetArmourPackPurchaseInfo (int id)
	{
		if (id < 0)
		{
			return string.Empty;
		}
		return PlayerPrefs.GetString ("armourPacks_" + id, string.Empty);
	}

	public void ArmourPackEquip (int id)
	{
		// Clears equip slots 0 to 3 first, so at most one of them stays marked "Equipped".
		for (int i = 0; i < 4; i++)
		{
			PlayerPrefs.SetString ("armourPacksEquip_" + i, string.Empty);
		}
		PlayerPrefs.SetString ("armourPacksEquip_" + id, "Equipped");
	}

	public int GetArmourPack ()
	{
		int index = -1;
		// Both flags must be set; if several slots qualify, the highest index wins, and -1 means
		// none qualify.
		for (int i = 0; i < 4; i++)
		{
			if ((GetArmourPackPurchaseInfo (i).Equals ("Purchased")) && (PlayerPrefs.GetString ("armourPacksEquip_" + i, string.Empty).Equals ("Equipped")))
			{
				index = i;
			}
		}
		return index;
	}

	public string GetEquippedArmourPack (int id)
	{
		string val = string.Empty;
		if ((GetArmourPackPurchaseInfo (id).Equals ("Purchased")) && (PlayerPrefs.GetString ("armourPacksEquip_" + id, string.Empty).Equals ("Equipped")))
		{
			val = "Equipped";
		}
		return val;
	}

	public void ConsumeArmourPack (int id)
	{
		// Clearing both keys means GetArmourPack and GetEquippedArmourPack no longer report this
		// id.
		PlayerPrefs.SetString ("armourPacks_" + id, string.Empty);
		PlayerPrefs.SetString ("armourPacksEquip_" + id, string.Empty);
	}
	#endregion

	#region Grenades

	public void AddGrenade (int amount)
	{
		// Uses the "TotalGrenade" key, which is separate from the grenade keys kept by
		// StoreScriptable.
		int Total = PlayerPrefs.GetInt ("TotalGrenade", 0);
		PlayerPrefs.SetInt ("TotalGrenade", Total + amount);
		Debug.Log ("Grenade Added : " + amount + " total grenades are : " + GetTotalGrenades ());
	}

	public int GetTotalGrenades ()
	{
		return PlayerPrefs.GetInt ("TotalGrenade", 0);
	}

	#endregion

	#endregion
}
