/*
 * Holds one saved game state as public fields and has no behavior of its own; collections and
 * arrays start initialized so a new instance never begins with them null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSaveData {

	public string FinalPlayDate;
	public int Score;
	public int PlayDistance;
	public int PlayTime;
	public int RecoveryGold;
	public int Gold;
	public int Particles;
	public int Level;
	public int CurrentWarpCount;
	public int CurrentRemainParsec;
	public RewardInfo EventReward;
	public int RewardParticle;
	public int RewardGold;
	public int ShipDamage;
	public int MoveParsec;
	public string WinDialogue;
	public string LoseDialogue;
	public SpaceEvent FinalEvent;
	public string InShipMissionNumber;
	public bool InShipEndCheck;
	public string NextEventIndex;
	public bool AppPauseCheck;
	public bool UnitDead;
	public int ResearchCount;
	public bool StationCheck;

	public bool CatrinGetCheck;
	public bool LaceyGetCheck;
	public bool CloraGetCheck;

	/// <summary>
	/// Each list starts empty rather than null, so code can iterate or add to it directly on a
	/// fresh instance.
	/// </summary>
	public List<ShipInfomation> ShipInfo = new List<ShipInfomation>();
	public List<UnitInfomation> UnitInfo = new List<UnitInfomation>();
	public List<Researching> CurrentResearchingList = new List<Researching>();
	/// <summary>
	/// Starts as a zero-length array rather than null, so reading Length on a new instance gives 0.
	/// </summary>
	public SpaceEvent[] CurrentEvent = new SpaceEvent[0];
	/// <summary>
	/// Starts at 1.0 rather than the float default of 0.
	/// </summary>
	public float DifficultFactor = 1.0f;

	public List<ShipItemStatus> ShipItemInventory = new List<ShipItemStatus>();
	public List <Equip> Inventory = new List<Equip>();

	/// <summary>
	/// Both arrays have three slots filled with -1 instead of the int default 0, so an unset slot
	/// can be told apart from index 0.
	/// </summary>
	public int[] FinalShip = new int[3] {-1,-1,-1}; 
	public int[] FinalUnit = new int[3] {-1,-1,-1};

	/// <summary>
	/// Starts at 1, unlike Level, which keeps the int default of 0.
	/// </summary>
	public int CurrentLevel = 1;
	public List<int> RewardShipIndex = new List<int>();
	public List<int> RewardUnitIndex = new List<int>();
	public List<RecordStatus> RecordList = new List<RecordStatus> ();
	public List<SpaceStationLoungeProduct> SpaceLoungeProduct = new List<SpaceStationLoungeProduct> ();

	public List<SpaceStationItemProduct> SpaceUnitItemProductList = new List<SpaceStationItemProduct>();
	public List<SpaceStationItemProduct> SpaceShipItemProductList = new List<SpaceStationItemProduct>();
}
