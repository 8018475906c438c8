using UnityEngine;

/// <summary>
/// Shared data for one enemy weapon. Subclasses supply the attack itself through WeaponAttack.
/// </summary>
public abstract class Enemy_Weapon {
	public string Index;								// Index
	public int Magazine;								// 탄창
	public float WeaponTimer = -10f;					// 0보다 작은 값은 적당히 장전이 되었음을 뜻함. 마지막으로 쏜 타이밍이 저장되어 있음
	public float Aimtime;								// 에임을 하고 발사할때까지 걸리는 시간
	public float BulletSpeed;							// 총알의 비행속도
	public int Distance;								// 총기의 사거리
	public int Damage;									// 총기의 공격력
	/// <summary>
	/// Fixed at three slots unless the array is replaced.
	/// </summary>
	public int[] StatusEffect = new int[3];				// 상태 효과
	public int Angle;									// 타겟에 고정되는 각도
	public int MaxAngle;								// 타겟의 최대 각도 까지 적 회전값
	public int TurnSpeed;								// 타겟의 앵글값 내에서 적이 회전하는 속도
	public int SearchAngle;								// AI가 탐색하는 범위의 각도
	public int TurnAngle;								// 타겟 탐색에 사용되는 적이 회전되는 속도
	public bool AttackStop;								// 공격범위 내에서 타겟이 이동하였을시 적이 회전하는것을 STOP하는 기준 - 어떠한 무기는 이 기준에 없을수도 있음....
	public AnimatorStateInfo CurrentBaseState;			// 이동 모션의 VS(BASE), 공격 모션의 VS(BASE), 때리는 모션의 VS(BASE)
	public int CurrentFireBullet;						// 연사속도 조절
	public int FireBullet;								// 약사속도 조절
	public ParticleSystem[] Muzzle;						// 이펙트를 위한 파티클 시스템 컨테이너
	public Transform AttackObj;							// 공격 방향 축
	public string FireOnSoundIndex;						// 사운드의 인덱스
	public string FireStartSoundIndex;					// 사운드의 인덱스
	public string FireOffSoundIndex;					// 사운드의 인덱스
	public SoundStatus FireOnSoundStatus;				// 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
	public SoundStatus FireStartSoundStatus;			// 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
	public SoundStatus FIreOffSoundStatus;				// 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
	public AudioSource SoundPlay;						// 사운드 플레이 정보를 위한 오디오 소스
	
	/// <summary>
	/// Called with the aiming script, the animator and the bullet pool. Each subclass decides what
	/// happens and what its bool result reports.
	/// </summary>
	abstract public bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP);
	
}
