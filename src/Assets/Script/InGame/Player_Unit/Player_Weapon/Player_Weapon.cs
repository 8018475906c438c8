using UnityEngine;

public abstract class Player_Weapon
{
    public string Index;                                // Index
    public string Name;                                 // 무기 이름 (현재 언어)
    public int MaxMagazine;                             // 최대 잔탄수
    public int RemainMaxMagazine;                       // 남은 잔탄수
    public int Magazine;                                // 탄창
    public float WeaponTimer = -10f;                    // 0보다 작은 값은 적당히 장전이 되었음을 뜻함. 마지막으로 쏜 타이밍이 저장되어 있음
    public float CurrentAimtime;                        // 에임을 하고 발사할때까지 걸리는 시간
    public float ReloadTime;                            // 재장전 시간
    public float BulletSpeed;                           // 총알의 비행속도 (연사 간격)
    public float MinAngle;                              // 최소 각도
    public float CurrentAngle;                          // 현재 각도
    public int Distance;                                // 총기의 사거리
    public int Damage;                                  // 총기의 공격력
    public BasicEffect[] Effect;                        // 무기 효과
    public int Passive;                                 // 패시브
    public AnimatorStateInfo CurrentBaseState;          // 공격 모션의 VS(BASE)
    public int FireBullet;                              // 연사속도 조절
    public ParticleSystem[] Muzzle = new ParticleSystem[0]; // 이펙트를 위한 파티클 시스템 컨테이너
    public string FireOnSoundIndex;                     // 사운드의 인덱스
    public string FireStartSoundIndex;                  // 사운드의 인덱스
    public string FireOffSoundIndex;                    // 사운드의 인덱스
    public SoundStatus FireOnSoundStatus;               // 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
    public SoundStatus FireStartSoundStatus;            // 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
    public SoundStatus FIreOffSoundStatus;              // 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
    public AudioSource SoundPlay;                       // 사운드 플레이 정보를 위한 오디오 소스

    protected Player_Weapon() { }

    // 장비 데이터에서 무기 값을 읽는다
    protected Player_Weapon(Equip equip)
    {
        Index = equip.EquipIndex;
        if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
        {
            Name = equip.EquipName;
        }
        else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
        {
            Name = equip.EquipName_Eng;
        }
        MaxMagazine = RemainMaxMagazine = equip.EquipMaxMagazine;
        Magazine = equip.EquipMagazine;
        CurrentAimtime = equip.EquipCurrentAimtime;
        ReloadTime = equip.EquipReloadTime;
        BulletSpeed = equip.EquipBulletSpeed;
        MinAngle = equip.EquipMinAngle;
        CurrentAngle = equip.EquipCurrentAngle;
        Distance = equip.EquipDistance;
        Damage = equip.EquipDamage;
        Effect = equip.EquipBasicEffect;
        Passive = equip.Passive;
        FireOnSoundIndex = equip.FireOnSound;
        FireStartSoundIndex = equip.FireStartSound;
        FireOffSoundIndex = equip.FireEndSound;
    }

    public virtual bool WeaponChange(WeaponAIM AimScript)
    {
        return false;
    }

    public virtual bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
    {
        return false;
    }

    // 무기 클래스는 MonoBehaviour가 아니므로 이펙트 생성과 삭제를 Object에 맡긴다
    protected static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        return Object.Instantiate(original, position, rotation);
    }

    protected static void Destroy(Object obj, float t)
    {
        Object.Destroy(obj, t);
    }
}
