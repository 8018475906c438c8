// The settings and the record that outlive a game (XmlSaveLoad.Status_Data), saved in a file of their own.
public class StatusSaveData {

	public string GameLanguage = "Kor";
	public float MusicVolume = 1.0f;
	public float EffectSoundVolume = 1.0f;
	public float SensitiveLevel = 0.5f;
	public int GraphicLevel = 2;

	public int GameHighScore;
	public int GameWinCount;
	public int GameLoseCount;
	public int UnitNoDeadCount;
	public int TechneDeadCount;

	// Infinity mode account
	public int InfinityCost;
	public int InfinityRewardGrade;
	public int[] InfinityResearchLevel = new int[12] {1,1,1,1,1,1,1,1,1,1,1,1};
	public bool[] InfinityShipUnLock = new bool[0];
	public bool[] InfinityUnitUnLock = new bool[0];

	public int UpgradeUnitHealth;
	public int UpgradeUnitDamage;
	public int UpgradeUnitDodge;
	public int UpgradeUnitCritical;
	public int UpgradeUnitMoveDistance;
	public int UpgradeShipHealth;
	public int UpgradeShipEnergyRecovery;
	public int UpgradeShipCannonDamage;
	public int UpgradeShipMissileDamage;
	public int UpgradeShipDroneDamage;
	public int UpgradeShipDroneTime;
}
