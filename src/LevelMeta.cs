/*
 * Per-level setup component whose inspector fields describe the level type, kill conditions,
 * movement points, step-by-step tasks and grenade settings. Awake turns the chosen gun enums into
 * integer weapon indices. It then schedules SetGun one second later, which hands the gun index and
 * starting position to GameController.instance. Other scripts read the public fields directly:
 * LevelUiHandler uses levelType, specificGunIndex and the target counts. The read-only properties
 * expose the condition flags and movement data.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMeta : MonoBehaviour {
	public GameObject startingPosition;

	//Guns details.
	public TotalGuns totalGuns;
	/// <summary>
	/// Target counts shown as the right-hand side of LevelUiHandler's "done/target" texts.
	/// </summary>
	public int headShotEnemiesCount = 0;
	public int specificGunKillCount = 0;

	/// <summary>
	/// Set by Awake from totalGuns; stays -1 when totalGuns is none, and SetGun then leaves the
	/// player's gun alone.
	/// </summary>
	[HideInInspector]
	public int gunIndex=-1;

	/// <summary>
	/// Stays -1 unless this is a LevelWithConditions level with isSpecificGunKill set and a gun
	/// other than none is chosen.
	/// </summary>
	[HideInInspector]
	public int specificGunIndex=-1;


	public bool isHeadShotKill=false;
	public bool isSpecificGunKill=false;
	public bool isGrenadeKill=false;
	public bool isPointToPointMove=false;
	public LevelType levelType;

	//Level CONDITION DETAILS..
	public int totalEnemies = 0;
	public SpecificGunName specificGunName;
	/// <summary>
	/// Handed out through MovementsPoints, and moveAfterKillOnPoints through KillCountIndexWise.
	/// </summary>
	public GameObject[] points;
	public int[] moveAfterKillOnPoints;


	//Level Type Task By Task..
	public List<LevelTaskByTask> levelTaskByTask;

	public bool isGiveInitialGrenade = false;
	public int grenadeAmountToGive = 0;
	public int grenadeKillCount = 0;

	public string levelDescription="levelDescription";
	public bool isShowInitialPanel=false;


	public TestingClass testingClass;

	void Awake()
	{
		//Setting Specific Gun Index...
		if((levelType== LevelType.LevelWithConditions) && isSpecificGunKill)
		{
			// The weapon index is not the enum position. M1911 sits fifth in the enum but maps to
			// 2, and FlashLight sits fourth but maps to 14. The same numbers are used as cases in
			// LevelUiHandler.SetGunName, so any change must be made in both places.
			switch(specificGunName)
			{

			case SpecificGunName.UnArmed:
				specificGunIndex=0;
				break;
			case SpecificGunName.Knife:
				specificGunIndex=1;
				break;
			case SpecificGunName.M1911:
				specificGunIndex=2;
				break;
			case SpecificGunName.ShotGun:
				specificGunIndex=3;
				break;
			case SpecificGunName.Mp5:
				specificGunIndex=4;
				break;
			case SpecificGunName.AK47:
				specificGunIndex=5;
				break;
			case SpecificGunName.M4:
				specificGunIndex=6;
				break;
			case SpecificGunName.Sniper:
				specificGunIndex=7;
				break;

				case SpecificGunName.Bow:
				specificGunIndex=8;
				break;
				case SpecificGunName.Katana:
				specificGunIndex=9;
				break;
				case SpecificGunName.Shield:
				// Shield takes 13 while the three grenades take 10 to 12. UiController reads slot
				// 10 of the weapon order as the grenade slot.
				specificGunIndex=13;
				break;
				case SpecificGunName.FragGrenade:
				specificGunIndex=10;
				break;
				case SpecificGunName.FragGrenade2:
				specificGunIndex=11;
				break;
				case SpecificGunName.FragGrenade3:
				specificGunIndex=12;
				break;
				case SpecificGunName.FlashLight:
				specificGunIndex = 14;
				break;

			default:
				break;

			}
		}



		// Runs for every level type, using the same index table as the specific-gun switch above.
		switch(totalGuns)
		{

		case TotalGuns.UnArmed:
			gunIndex=0;
			break;
		case TotalGuns.Knife:
			gunIndex=1;
			break;
		case TotalGuns.M1911:
			gunIndex=2;
			break;
		case TotalGuns.ShotGun:
			gunIndex=3;
			break;
		case TotalGuns.Mp5:
			gunIndex=4;
		    break;
			case TotalGuns.AK47:
				gunIndex=5;
			break;
			case TotalGuns.M4:
				gunIndex=6;
			break;
			case TotalGuns.Sniper:
				gunIndex=7;
			break;
			case TotalGuns.Bow:
			gunIndex=8;
			break;
			case TotalGuns.Katana:
			gunIndex=9;
			break;
			case TotalGuns.Shield:
			gunIndex=13;
			break;
			case TotalGuns.FragGrenade:
			gunIndex=10;
			break;
			case TotalGuns.FragGrenade2:
			gunIndex=11;
			break;
			case TotalGuns.FragGrenade3:
			gunIndex=12;
			break;
			case TotalGuns.FlashLight:
			gunIndex = 14;
			break;

		// none lands here and keeps gunIndex at -1.
		default:
			break;

		}
		// Invoked by method name with a one second delay. Renaming SetGun silently breaks this
		// call. If GameController.instance is still missing when it fires, nothing is applied.
		Invoke("SetGun",1f);
	}
	void Start () {}
	void SetGun()
	{
		if (GameController.instance) {
			if (gunIndex >= 0) {
				GameController.instance.SetPlayerGun (gunIndex);
			}
			// An unset startingPosition skips repositioning the player.
			if (startingPosition) {
				GameController.instance.SetPlayer (startingPosition);
				
			}
		}
	}
	public bool HeadShotStatus
	{
		get
		{
			return isHeadShotKill;
		}
	}
	public bool SpecificGunStatus
	{
		get
		{
			return isSpecificGunKill;
		}
	}
	public bool GrenadeStatus
	{
		get
		{
			return isGrenadeKill;
		}
	}
	public bool PointToPointMove
	{
		get
		{
			return isPointToPointMove;
		}
	}
	public GameObject[] MovementsPoints
	{
		get
		{
			return points;
		}
	}
	public int[] KillCountIndexWise
	{
		get
		{
			return moveAfterKillOnPoints;
		}
	}
	/// <summary>
	/// Value order matters only to the inspector. Awake's switch decides the numeric index.
	/// </summary>
	public enum SpecificGunName
	{
		none,UnArmed,Knife,FlashLight,M1911,ShotGun,Mp5,AK47,M4,Sniper,Katana,Bow,Shield,FragGrenade,FragGrenade2,FragGrenade3,
	}
	public enum TotalGuns
	{
		none,UnArmed,Knife,FlashLight,M1911,ShotGun,Mp5,AK47,M4,Sniper,Katana,Bow,Shield,FragGrenade,FragGrenade2,FragGrenade3,
				
	}

	/// <summary>
	/// Decides which HUD panel LevelUiHandler and UiController show.
	/// </summary>
	public enum LevelType
	{
		LevelWithConditions,
		LevelTaskByTask
	}
	public enum TypeOfTask
	{
		none,FindAKnife,GetAPistol,GetAShotGun,GetMp5,GetAK47,GetM4,GetASniper,FindAGrenade,KillAnEnemy,
		killWithKnife,
		KillWithPistol,
		KillWithShotGun,
		KillWithMP5,
		KillWithAK47,
		KillWithM4,
		KillWithSniper,
		KillWithGrenade,
		KillWithHeadShot,
		KillWithBodyShot,
		GetAmmo,
		solvePuzzle,
	}
	[System.Serializable]
	public class LevelTaskByTask
	{
		public string taskNumber="LevelTask";
		public GameObject objectsToEnable;
		public TypeOfTask taskType;
		/// <summary>
		/// Stored for each task entry alongside taskAmount.
		/// </summary>
		public bool isIncremental;
		public int taskAmount;
		public GameObject objectsToDisable;
	}
	[System.Serializable]
	public class TestingClass
	{
		public GameObject[] zalterio;
	}
}
