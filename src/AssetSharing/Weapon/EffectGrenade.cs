/*
 * Flies a thrown effect grenade along an arc from StartVec3 to TargetVec3, advancing by p_interval
 * each frame. On landing, Explode records the turn, looks up the thrower's reward buffs by slot
 * number, plays sound and particles, and damages enemies, bosses and generators in range. After
 * that, Update applies the EMP stop or the smoke vision debuff each frame until Timer turns have
 * passed since landing, then clears the smoke debuffs and destroys itself. The GameMng on the main
 * camera supplies the unit lists and the turn count.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 효과 수류탄 (1000505 EMP, 1000506 연막, 1000508 전기)
/// 떨어진 곳의 폭발 범위 안의 적에게 Timer 턴 동안 효과를 준다
/// </summary>
public class EffectGrenade : MonoBehaviour
{
    /// <summary>
    /// Taken from the main camera in Awake, so the main camera must carry a GameMng before this
    /// object wakes.
    /// </summary>
    GameMng IngameMng;

    public float p_interval;        // 한 프레임에 날아가는 비율 (던진 거리에 따라 다름)
    public Equip Supply;            // 보급품 정보
    public float Timer;             // 효과 지속 턴
    public string FireOnSound;
    public Vector3 StartVec3;
    public Vector3 TargetVec3;
    public int InsUnit;             // 던진 유닛의 슬롯 번호

    /// <summary>
    /// Goes from 0 at StartVec3 to 1 at TargetVec3. It is added per frame, not scaled by frame
    /// time, so with p_interval 0.05 the grenade lands after about 20 frames.
    /// </summary>
    float Progress;
    /// <summary>
    /// Set once; from then on Update skips the flight and runs the turn-based effect phase.
    /// </summary>
    bool Landed;
    int StartTurn;
    /// <summary>
    /// Enemies this grenade's smoke has blinded, kept so they can be released when they leave range
    /// or when the effect ends.
    /// </summary>
    List<Enemy_Unit> SmokeList = new List<Enemy_Unit>();

    void Awake()
    {
        IngameMng = Camera.main.GetComponent<GameMng>();
    }

    void Update()
    {
        if (!Landed)
        {
            Progress += p_interval;
            if (Progress >= 1f)
                Progress = 1f;
            // 시작점과 목표점 사이를 포물선으로 날아감
            Vector3 Top = (StartVec3 + TargetVec3) * 0.5f + new Vector3(0, Vector3.Distance(StartVec3, TargetVec3) * 0.5f, 0);
            // Quadratic Bezier curve whose control point Top is raised by half the start-target
            // distance; at Progress 0.5 the grenade is over the midpoint, lifted by a quarter of
            // that distance.
            transform.position = (1 - Progress) * (1 - Progress) * StartVec3 + 2 * (1 - Progress) * Progress * Top + Progress * Progress * TargetVec3;
            if (Progress >= 1f)
            {
                Landed = true;
                // Explode runs in the landing frame; the return below starts the effect phase on
                // the next frame.
                Explode();
            }
            return;
        }

        // 효과 지속 시간(턴)이 끝나면 효과 해제 후 삭제
        if (IngameMng.TurnCount - StartTurn >= Timer)
        {
            // With Timer 2 and a landing on turn 5, this runs on the first frame of turn 7.
            for (int i = 0; i < SmokeList.Count; i++)
                SmokeList[i].VisionDebuff = false;
            Destroy(gameObject);
            return;
        }

        for (int i = 0; i < IngameMng.EU.Count; i++)
        {
            Enemy_Unit Enemy = IngameMng.EU[i];
            // Unlike the blast in Explode, this check adds no radius allowance, so an enemy hit by
            // the blast may stand just outside the lingering effect.
            bool Inside = !Enemy.Dead && Vector3.Distance(transform.position, Enemy.transform.position) <= Supply.EquipExplosionDistance;
            if (Supply.EquipIndex == "1000505")
            {
                // EMP - 범위 안의 적은 공격과 이동을 멈춘다
                if (Inside)
                {
                    if (Enemy.MainWeapon != null)
                        Enemy.MainWeapon.AttackStop = true;
                    if (Enemy.SubWeapon != null)
                        Enemy.SubWeapon.AttackStop = true;
                    // Set again every frame while the enemy stays in range.
                    Enemy.MoveStop = true;
                }
            }
            else if (Supply.EquipIndex == "1000506")
            {
                // 연막 - 범위 안의 적은 시야가 제한되어 명중률이 떨어진다
                if (Inside)
                {
                    Enemy.VisionDebuff = true;
                    // The smoke's strength is the supply's first basic effect value.
                    Enemy.VisionDebuffAmount = Supply.EquipBasicEffect[0].Value;
                    if (!SmokeList.Contains(Enemy))
                        SmokeList.Add(Enemy);
                }
                else if (SmokeList.Contains(Enemy))
                {
                    // Leaving the cloud lifts the debuff at once rather than at expiry.
                    Enemy.VisionDebuff = false;
                    SmokeList.Remove(Enemy);
                }
            }
        }
        if (Supply.EquipIndex == "1000505")
        {
            for (int i = 0; i < IngameMng.EBoss.Count; i++)
            {
                // Bosses get half their capsule radius as allowance, and only their laser weapon
                // is stopped.
                if (!IngameMng.EBoss[i].Dead && Vector3.Distance(transform.position, IngameMng.EBoss[i].transform.position) <= Supply.EquipExplosionDistance + (IngameMng.EBoss[i].GetComponent<CapsuleCollider>().radius * 0.5f))
                    IngameMng.EBoss[i].LaserWeapon.AttackStop = true;
            }
        }
    }

    void Explode()
    {
        // The effect's duration is counted from this turn in Update.
        StartTurn = IngameMng.TurnCount;

        int ItemDrop = 0, RewardGold = 0, RewardParticle = 0;
        // If several units share the slot, the last match wins; if none match, all three buffs
        // stay 0.
        for (int i = 0; i < IngameMng.PU.Count; i++)
        {
            if (IngameMng.PU[i].SlotNum == InsUnit)
            {
                ItemDrop = IngameMng.PU[i].ItemDrop;
                RewardGold = IngameMng.PU[i].GetGoldBuff;
                RewardParticle = IngameMng.PU[i].GetParticleBuff;
            }
        }

        Ingame_Sound_Manager.Audio_Play(gameObject.GetComponent<AudioSource>(), FireOnSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
        foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
            p.Play();

        int Damage = Supply.EquipDamage;
        for (int i = 0; i < IngameMng.EU.Count; i++)
        {
            Enemy_Unit Enemy = IngameMng.EU[i];
            // Half the NavMeshAgent radius is added, so with explosion distance 3 and radius 1 an
            // enemy 3.4 away is hit.
            if (!Enemy.Dead && Vector3.Distance(transform.position, Enemy.transform.position) <= Supply.EquipExplosionDistance + (Enemy.GetComponent<NavMeshAgent>().radius * 0.5f))
            {
                if (Damage > 0)
                {
                    // Checked before the subtraction, so reward buffs apply only to the killing
                    // blow; RewardGold 100 with a 20 percent gold buff becomes 120.
                    if (Enemy.CurrentHealth <= Damage)
                    {
                        Enemy.ItemDropBuff = ItemDrop;
                        Enemy.RewardGold += Mathf.RoundToInt(Enemy.RewardGold * RewardGold * 0.01f);
                        Enemy.RewardParticle += Mathf.RoundToInt(Enemy.RewardParticle * RewardParticle * 0.01f);

                        // Makes the body a ragdoll by turning its rigidbodies non-kinematic and
                        // disabling the root collider and animator.
                        Component[] RigidComponent = Enemy.transform.root.GetComponentsInChildren(typeof(Rigidbody));
                        foreach (Component R_Component in RigidComponent) { (R_Component as Rigidbody).isKinematic = false; }
                        Enemy.transform.root.GetComponent<Collider>().enabled = false;
                        Enemy.transform.root.GetComponent<Animator>().enabled = false;
                    }
                    Enemy.CurrentHealth -= Damage;
                    Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
                }
                // 전기 - 범위 안의 적은 이동속도가 느려진다
                if (Supply.EquipIndex == "1000508")
                    Enemy.ElectricWeaponAttack(Supply.EquipBasicEffect[0].Value, Mathf.RoundToInt(Timer));
            }
        }

        // Bosses and generators only take damage; the electric slow above reaches only ordinary
        // enemies.
        if (Damage > 0)
        {
            for (int i = 0; i < IngameMng.EBoss.Count; i++)
            {
                if (!IngameMng.EBoss[i].Dead && Vector3.Distance(transform.position, IngameMng.EBoss[i].transform.position) <= Supply.EquipExplosionDistance + (IngameMng.EBoss[i].GetComponent<CapsuleCollider>().radius * 0.5f))
                {
                    Enemy_Kappa Enemy = IngameMng.EBoss[i];
                    if (Enemy.CurrentHealth <= Damage)
                    {
                        Enemy.ItemDropBuff = ItemDrop;
                        Enemy.RewardGold += Mathf.RoundToInt(Enemy.RewardGold * RewardGold * 0.01f);
                        Enemy.RewardParticle += Mathf.RoundToInt(Enemy.RewardParticle * RewardParticle * 0.01f);
                    }
                    Enemy.CurrentHealth -= Damage;
                    Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
                }
            }

            for (int i = 0; i < IngameMng.KappaGenerator.Length; i++)
            {
                // Generators use the bare explosion distance, with no Dead test.
                if (Vector3.Distance(transform.position, IngameMng.KappaGenerator[i].transform.position) <= Supply.EquipExplosionDistance)
                {
                    KappaGenerator Enemy = IngameMng.KappaGenerator[i];
                    Enemy.CurrentHealth -= Damage;
                    Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
                }
            }
        }
    }
}
