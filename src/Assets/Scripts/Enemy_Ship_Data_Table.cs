using System.Collections.Generic;
using UnityEngine;


// ----------------------------------------------------
// 적 함선 스펙 테이블
// ----------------------------------------------------
public abstract class Enemy_Ship_Table {
	public string Ship_Index { get; set; }  		// 함선 인덱스
	public string Ship_Name { get; set; }	// 함선 이름
	public string FrontPartsType { get; set; } // 전방 부품 모델
	public string MiddlePartsType { get; set; }	// 중심부 부품 모델
	public string BackPartsType { get; set; }	// 후방 부품 모델
	public int Health_Point { get; set; }	// 체력
	public float IncreaseHPFactor { get; set; } // HP 증가도
	public int Power_Point { get; set; }	// 방어막 수치
	public int Power_RecoveryInterval { get; set; }	// 방어막 회복 간격
	public int DestroyPowerResist { get; set; }		// 방어막 분쇄에 대한 저항
	public int RewardGold { get; set; }			// 격침시 보상 골드
	public int RewardParticle { get; set; }		// 격침시 보상 파티클
	public int ResultScore {get; set;}		// 격침시 보상 스코어
	public float MoveSpeed { get; set; }	// 이동속도
	public float MoveAccel { get; set; }	// 가속도
	public float Rotate_Motility { get; set; }	// 기선 회전성
	public float Rotate_Accel { get; set; }		// 기선 회전성 가속도
	public float Rotate_Speed { get; set; }		// 회전 속도
	public int View_Range { get; set; }		// 시야 반경
	/// <summary>
	/// These lists start empty here, whereas the list properties in User_Ship_Table start null.
	/// </summary>
	public List<int> Enemy_AI_Index = new List<int>();	// 적 함대 AI 인덱스
	public List<int> Enemy_Skill_Index = new List<int>(); // 적 스킬 리스트
	public List<int> Skill_Index = new List<int>();	// 사용하지 않음.
	public string WeaponSlot01 { get; set; }	// 무기 슬롯 01
	public string WeaponSlot02 { get; set; }	// 무기 슬롯 02
	public string WeaponSlot03 { get; set; }	// 무기 슬롯 03
	public string WeaponSlot04 { get; set; }	// 무기 슬롯 04
	public string WeaponSlot05 { get; set; }	// 무기 슬롯 05
	public string WeaponSlot06 { get; set; }	// 무기 슬롯 06
	/// <summary>
	/// BreakResist and DestroyPowerResist are int here but float in User_Ship_Table.
	/// </summary>
	public int BreakResist { get; set; }	// 분쇄에 대한 저항
	public float MaxBreakResistType01 { get; set; }	// 다중 무에 대한 저항 최대치
	public float MaxBreakResistType02 { get; set; }	// 직선 무기에 대한 저항 최대치
	public float MaxBreakResistType03 { get; set; }	// 범용 무기에 대한 저항 최대치
	public float BreakRecoveryTime { get; set; }	// 분쇄 회복 시간
	public float AntiaircraftGunViewRange { get; set; }	// 대공포의 사거리
	public float AntiaircraftGunBulletSpeed { get; set; }	// 대공포의 총알 스피드
	public float AntiaircraftGunUseDamage { get; set; }	// 대공포의 총알 데미지
	public int IdleSoundIndex { get; set; }	// 사용하지 않음.
	public int DieSoundIndex { get; set; }			// 파괴 사운드 인덱스
	public List<int> BreakSoundIndex = new List<int>();	// 특정 영역 분쇄 사운드 인덱스### => 번호를 파일 명으로 사용
	public List<int> SkillOnSoundIndex = new List<int>();		// 스킬 사용 사운드 인덱스
	public List<int> SkillOffSoundIndex = new List<int>();		// 스킬 사용 해제 사운드 인덱스
	public int AntiaircraftGunOnSoundIndex { get; set; }	// 대공포 사운드 인덱스

	/// <summary>
	/// Subclasses implement all three, and only MergeAandBEnemyShipData returns an Enemy_Ship_Data.
	/// </summary>
	public abstract void CopyEnemyShipData(Enemy_Ship_Data CopyData);	// 함선 데이터 복사
	public abstract void MergeEnemyShipData(Enemy_Ship_Data MergeData);	// 함선 데이터 병합
	public abstract Enemy_Ship_Data MergeAandBEnemyShipData(Enemy_Ship_Data MergeData);	// 함선 데이터 병합
}
