/*
 * Holds the shared state of a player weapon, read from an Equip record, and the cone hit test its
 * subclasses use. Subclasses override WeaponChange and WeaponAttack; the base versions do nothing
 * and return false. The shown subclasses call WeaponAttack once per frame while an attack runs.
 * They use WeaponTimer and FireBullet as the per-attack clock and shot counter, and call ConeHit
 * for each shot.
 */
using UnityEngine;

public abstract class Player_Weapon
{
    public string Index;                                // Index
    public string Name;                                 // 무기 이름 (현재 언어)
    public int MaxMagazine;                             // 최대 잔탄수
    public int RemainMaxMagazine;                       // 남은 잔탄수
    public int Magazine;                                // 탄창
    /// <summary>
    /// Subclasses set this to 0 on the first frame of an attack and add Time.deltaTime each frame,
    /// so it counts the seconds since that attack began.
    /// </summary>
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
    /// <summary>
    /// Counts the shots already fired in the current attack. The shown subclasses reset it to 0
    /// together with WeaponTimer when an attack ends.
    /// </summary>
    public int FireBullet;                              // 연사속도 조절
    /// <summary>
    /// It starts as an empty array so that muzzle loops do nothing for weapons that never assign
    /// particles.
    /// </summary>
    public ParticleSystem[] Muzzle = new ParticleSystem[0]; // 이펙트를 위한 파티클 시스템 컨테이너
    public string FireOnSoundIndex;                     // 사운드의 인덱스
    public string FireStartSoundIndex;                  // 사운드의 인덱스
    public string FireOffSoundIndex;                    // 사운드의 인덱스
    public SoundStatus FireOnSoundStatus;               // 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
    public SoundStatus FireStartSoundStatus;            // 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
    public SoundStatus FIreOffSoundStatus;              // 동시 사운드가 팍팍 발생했을때 팍팍 발생되지 못하게 조절
    /// <summary>
    /// Subclasses fill this on the first shot from the unit's animator object and reuse it
    /// afterwards.
    /// </summary>
    public AudioSource SoundPlay;                       // 사운드 플레이 정보를 위한 오디오 소스

    protected Player_Weapon() { }

    // 장비 데이터에서 무기 값을 읽는다
    protected Player_Weapon(Equip equip)
    {
        Index = equip.EquipIndex;
        // Name is set only for the "Kor" and "Eng" languages; any other value leaves it null.
        if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
        {
            Name = equip.EquipName;
        }
        else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
        {
            Name = equip.EquipName_Eng;
        }
        // Both the capacity and the remaining count start from the same equip value.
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

    /// <summary>
    /// In the shown subclasses this returns true only when an attack has fully finished.
    /// </summary>
    public virtual bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
    {
        return false;
    }

    // 부채꼴(HalfAngle) 안의 적, 보스, 카파 발전기에 피해를 준다
    protected void ConeHit(Player_Unit PU, GameMng IngameMng, int DMG, float HalfAngle)
    {
        // Each target must pass a distance check against Distance and then an angle check. The
        // angle between the unit's forward direction and the direction to the target must not
        // exceed HalfAngle, so a 60-degree cone passes targets up to 30 degrees off forward.
        for (int i = 0; i < IngameMng.EU.Count; i++)
        {
            float Dist = Vector3.Distance(PU.transform.position, IngameMng.EU[i].transform.position);
            if (!IngameMng.EU[i].Dead && Dist <= Distance)
            {
                if (Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.EU[i].transform.position - PU.transform.position)) <= HalfAngle)
                {
                    IngameMng.EU[i].EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                    // Kill handling runs before the subtraction: it sets the drop buff, turns on
                    // ragdoll on the unit's own object and raises rewards by PU's percent buffs.
                    // For example, RewardParticle 50 with a 10 buff becomes 55.
                    if (IngameMng.EU[i].CurrentHealth <= DMG)
                    {
                        IngameMng.EU[i].ItemDropBuff = PU.ItemDrop;
                        foreach (var item in IngameMng.EU[i].gameObject.GetComponentsInChildren(typeof(Rigidbody)))
                            (item as Rigidbody).isKinematic = false;
                        IngameMng.EU[i].transform.GetComponent<Collider>().enabled = false;
                        IngameMng.EU[i].transform.GetComponent<Animator>().enabled = false;
                        IngameMng.EU[i].RewardGold += Mathf.RoundToInt(IngameMng.EU[i].RewardGold * PU.GetGoldBuff * 0.01f);
                        IngameMng.EU[i].RewardParticle += Mathf.RoundToInt(IngameMng.EU[i].RewardParticle * PU.GetParticleBuff * 0.01f);
                    }
                    IngameMng.EU[i].CurrentHealth -= DMG;
                }
            }
        }

        for (int i = 0; i < IngameMng.EBoss.Count; i++)
        {
            float Dist = Vector3.Distance(PU.transform.position, IngameMng.EBoss[i].transform.position);
            if (!IngameMng.EBoss[i].Dead && Dist <= Distance)
            {
                if (Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.EBoss[i].transform.position - PU.transform.position)) <= HalfAngle)
                {
                    IngameMng.EBoss[i].EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                    // Bosses get the same rewards, but only their Animator is turned off.
                    if (IngameMng.EBoss[i].CurrentHealth <= DMG)
                    {
                        IngameMng.EBoss[i].ItemDropBuff = PU.ItemDrop;
                        IngameMng.EBoss[i].transform.GetComponent<Animator>().enabled = false;
                        IngameMng.EBoss[i].RewardGold += Mathf.RoundToInt(IngameMng.EBoss[i].RewardGold * PU.GetGoldBuff * 0.01f);
                        IngameMng.EBoss[i].RewardParticle += Mathf.RoundToInt(IngameMng.EBoss[i].RewardParticle * PU.GetParticleBuff * 0.01f);
                    }
                    IngameMng.EBoss[i].CurrentHealth -= DMG;
                }
            }
        }

        for (int i = 0; i < IngameMng.KappaGenerator.Length; i++)
        {
            float Dist = Vector3.Distance(PU.transform.position, IngameMng.KappaGenerator[i].transform.position);
            // Generators get 3 extra units of reach and have no Dead check.
            if (Dist <= Distance + 3)
            {
                if (Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.KappaGenerator[i].transform.position - PU.transform.position)) <= HalfAngle)
                {
                    IngameMng.KappaGenerator[i].EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                    IngameMng.KappaGenerator[i].CurrentHealth -= DMG;
                }
            }
        }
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
