// 게임이 끝나도 남는 설정과 기록 (XmlSaveLoad.Status_Data), 따로 파일에 저장한다.
public class StatusSaveData {

	/// <summary>
	/// Names the XML attribute used for every text lookup, so it must match an attribute present in
	/// each text table.
	/// </summary>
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

	// 무한 모드 계정
	public int InfinityCost;
	public int InfinityRewardGrade;
	/// <summary>
	/// Level 1 counts as no bonus for the first two researches; AccountReset restores this same
	/// array.
	/// </summary>
	public int[] InfinityResearchLevel = new int[12] {1,1,1,1,1,1,1,1,1,1,1,1};
	/// <summary>
	/// Empty unlock arrays are grown to the ship or unit count by the infinity reset methods.
	/// </summary>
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
