using System.Collections.Generic;

/// <summary>
/// This is the abstract base for user ship data, and a subclass must implement CopyUserShipData.
/// </summary>
public abstract class User_Ship_Table {
	public string Ship_Index { get; set; }		// 함선 인덱스
	public string Ship_Name { get; set; }		// 함선 이름
	public string Ship_Description { get; set; }		// 함선 설명
	public int Health_Point { get; set; }		// 체력
	public float IncreaseHPFactor { get; set; } // HP 증가도
	public int Power_Point { get; set; }		// 방어막 수치
	public int Power_RecoveryInterval { get; set; }	// 방어막 회복 간격
	public float DestroyPowerResist { get; set; }		// 방어막 분쇄에 대한 저항
	public float MoveSpeed { get; set; }		// 이동속도
	public float MoveAccel { get; set; }		// 가속도
	public float Rotate_Motility { get; set; }	// 기선 회전성
	public float Rotate_Accel { get; set; }		// 기선 회전성 가속도
	public float Rotate_Speed { get; set; }		// 회전 속도
	public int View_Range { get; set; }			// 시야 반경
	/// <summary>
	/// Skill_Index, BreakSoundIndex, SkillOnSoundIndex and SkillOffSoundIndex have no initialiser,
	/// so they are null until assigned.
	/// </summary>
	public List<int> Skill_Index { get; set; }		// 스킬 리스트
	public List<int> Enemy_AI_Index = new List<int>();	// 적 함대 AI 리스트
	public List<int> Enemy_Skill_Index = new List<int>(); // 적 스킬 리스트
	public string WeaponSlot01 { get; set; }	// 무기 슬롯 01
	public string WeaponSlot02 { get; set; }	// 무기 슬롯 02
	public string WeaponSlot03 { get; set; }	// 무기 슬롯 03
	public string WeaponSlot04 { get; set; }	// 무기 슬롯 04
	public string WeaponSlot05 { get; set; }	// 무기 슬롯 05
	public string WeaponSlot06 { get; set; }	// 무기 슬롯 06
	/// <summary>
	/// BreakResist and DestroyPowerResist are float here, so assigning them to the int fields in
	/// Enemy_Ship_Table needs an explicit cast.
	/// </summary>
	public float BreakResist { get; set; }		// 특정 영역 분쇄에 대한 저항
	public float MaxBreakResistType01 { get; set; }	// 다중 무에 대한 저항 최대치
	public float MaxBreakResistType02 { get; set; }	// 직선 무기에 대한 저항 최대치
	public float MaxBreakResistType03 { get; set; }	// 범용 무기에 대한 저항 최대치
	public float BreakRecoveryTime { get; set; }	// 분쇄 회복 시간
	public float WarpBreakRecovery { get; set; }	// 워프 분쇄 회복 시간
	public float AntiaircraftGunViewRange { get; set; }	// 대공포의 사거리
	public float AntiaircraftGunBulletSpeed { get; set; }	// 대공포의 총알 스피드
	public float AntiaircraftGunUseDamage { get; set; }	// 대공포의 총알 데미지
	public int IdleSoundIndex { get; set; }	// 사용하지 않음.
	public int DieSoundIndex { get; set; }			// 파괴 사운드 인덱스
	public List<int> BreakSoundIndex { get; set; }	// 특정 영역 분쇄 사운드 인덱스### => 번호를 파일 명으로 사용
	public List<int> SkillOnSoundIndex { get; set; }		// 스킬 사용 사운드 인덱스
	public List<int> SkillOffSoundIndex { get; set; }		// 스킬 사용 해제 사운드 인덱스
	public int AntiaircraftGunOnSoundIndex { get; set; }	// 대공포 사운드 인덱스
	public abstract void CopyUserShipData(User_Ship_Data CopyData);	// 함선 데이터 복사
}
