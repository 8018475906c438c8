/*
 * Moves a rocket straight ahead each frame and detonates it either when it has flown Distance from
 * where it spawned or when its trigger touches something whose root is not tagged Bullet,
 * TurretObject or Player. Both paths run the same splash pass over the enemy unit list, boss list
 * and generator array held by the GameMng on the main camera. In range, each target loses Damage,
 * and a hit that will kill it boosts its rewards and, for units, turns them into a ragdoll. The
 * rocket then spawns its hit effect, hides itself and is destroyed three seconds later. Check,
 * CollisionCheck and the disabled collider keep the splash from running twice.
 */
using UnityEngine;

public class Rocket_Bullet : MonoBehaviour
{
    //총알 스크립트
    GameMng IngameMng;
    /// <summary>
    /// Captured in Awake, and Update measures travel from here to decide when to detonate.
    /// </summary>
    Vector3 start_position;

    /// <summary>
    /// Subtracted once from each target inside the blast. A target whose CurrentHealth is at or
    /// below it counts as killed for rewards and ragdoll.
    /// </summary>
    public int Damage;
    /// <summary>
    /// ExplosionDistance is the splash radius around the rocket. Distance is how far it flies from
    /// start_position before it detonates on its own.
    /// </summary>
    public float ExplosionDistance, Distance;
    public GameObject MotherObj, hit;

    /// <summary>
    /// Copied onto a killed target's ItemDropBuff.
    /// </summary>
    public int ItemDrop;
    // 맞추면 보상이 증가하는 debuff(비율(%)로 중가)
    public int RewardGold;
    // 상동
    public int RewardParticle;

    public float effect_value;
    public int effect_timing;
    public string HitSound;

    /// <summary>
    /// Check is set once the range detonation in Update has run, and CollisionCheck once a trigger
    /// hit has exploded. Either one ends movement and further detonation in Update.
    /// </summary>
    bool Check, CollisionCheck;

    void Awake()
    {
        // Requires a main camera carrying GameMng. Its EU, EBoss and KappaGenerator collections
        // are the splash targets.
        IngameMng = Camera.main.GetComponent<GameMng>();
        start_position = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Travel is a straight-line distance from the spawn point. With Distance 50 and a speed of
        // 100, the rocket detonates about half a second after spawning.
        if (Vector3.Distance(start_position, transform.position) >= Distance)
        {
            if (!CollisionCheck)
            {
                if (!Check)
                {
                    // Range detonation: the same splash as OnTriggerEnter. Check lets it run only
                    // once.
                    Ingame_Sound_Manager.Audio_Play(gameObject.GetComponent<AudioSource>(), HitSound, XmlSaveLoad.Status_Data.EffectSoundVolume);

                    for (int i = 0; i < IngameMng.EU.Count; i++)
                    {
                        // Reach is padded by half the unit's NavMeshAgent radius. With
                        // ExplosionDistance 5 and radius 1, a unit whose pivot is up to 5.5 away
                        // is hit.
                        if (Vector3.Distance(transform.position, IngameMng.EU[i].transform.position) <= ExplosionDistance + (IngameMng.EU[i].GetComponent<NavMeshAgent>().radius * 0.5f))
                        {
                            Enemy_Unit Enemy = IngameMng.EU[i];
                            // The lethal test uses health before the hit, so a unit with 40 health
                            // hit for 40 is treated as killed.
                            if (Enemy.CurrentHealth <= Damage)
                            {
                                Enemy.ItemDropBuff = ItemDrop;
                                // Rewards grow by a percentage. RewardGold 50 with a 20 percent
                                // buff becomes 50 + round(50 * 20 * 0.01) = 60, and RewardParticle
                                // is raised the same way.
                                Enemy.RewardGold += Mathf.RoundToInt(Enemy.RewardGold * RewardGold * 0.01f);
                                Enemy.RewardParticle += Mathf.RoundToInt(Enemy.RewardParticle * RewardParticle * 0.01f);

                                // Ragdoll: every Rigidbody under the unit's root becomes
                                // physics-driven, and the root collider and animator are turned
                                // off.
                                Component[] RigidComponent = Enemy.transform.root.GetComponentsInChildren(typeof(Rigidbody));
                                foreach (Component R_Component in RigidComponent) { (R_Component as Rigidbody).isKinematic = false; }
                                Enemy.transform.root.GetComponent<Collider>().enabled = false;
                                Enemy.transform.root.GetComponent<Animator>().enabled = false;

                                if (Enemy.GetComponent<Rigidbody>() != null)
                                {
                                    // A unit named exactly SD_Drone is pushed along the rocket's
                                    // forward twenty times harder than other units.
                                    if (Enemy.name == "SD_Drone") { Enemy.GetComponent<Rigidbody>().AddForce(transform.forward * 200f); }
                                    else { Enemy.GetComponent<Rigidbody>().AddForce(transform.forward * 10f); }
                                }
                            }
                            // Damage is applied and shown as red floating text on the target's
                            // HUD, whether or not the hit was lethal.
                            Enemy.CurrentHealth -= Damage;
                            Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
                        }
                    }

                    // 보스 스플래시 데미지
                    for (int i = 0; i < IngameMng.EBoss.Count; i++)
                    {
                        // Bosses pad the radius with half their CapsuleCollider radius. They get
                        // the reward boost but no ragdoll.
                        if (Vector3.Distance(transform.position, IngameMng.EBoss[i].transform.position) <= ExplosionDistance + (IngameMng.EBoss[i].GetComponent<CapsuleCollider>().radius * 0.5f))
                        {
                            Enemy_Kappa Enemy = IngameMng.EBoss[i].GetComponent<Enemy_Kappa>();
                            if (Enemy.CurrentHealth <= Damage)
                            {
                                // 맞추면 보상이 증가하는 debuff 작동
                                Enemy.ItemDropBuff = ItemDrop;
                                Enemy.RewardGold += Mathf.RoundToInt(Enemy.RewardGold * RewardGold * 0.01f);
                                Enemy.RewardParticle += Mathf.RoundToInt(Enemy.RewardParticle * RewardParticle * 0.01f);
                            }
                            Enemy.CurrentHealth -= Damage;
                            Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
                        }
                    }

                    // <<<미션 수정>>> OP_S1< 카파 시나리오 미션 (Ver.0.76 수정안)
                    // 카파 시나리오 진행 중 카파 생성기 스플래시 데미지
                    for (int i = 0; i < IngameMng.KappaGenerator.Length; i++)
                    {
                        // Generators use the bare ExplosionDistance with no size padding, and take
                        // damage with no reward change.
                        if (Vector3.Distance(transform.position, IngameMng.KappaGenerator[i].transform.position) <= ExplosionDistance)
                        {
                            KappaGenerator Enemy = IngameMng.KappaGenerator[i].GetComponent<KappaGenerator>();
                            Enemy.CurrentHealth -= Damage;
                            Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
                        }
                    }
                    // <<<미션 수정>>> OP_S1> 카파 시나리오 미션 (Ver.0.76 수정안)

                    GameObject HitEffect = Instantiate(hit, transform.position + new Vector3(0, 0, 0.25f), transform.rotation) as GameObject;
                    // The effect is spawned 0.25 units along world z from the rocket and removed
                    // after 3 seconds.
                    Destroy(HitEffect, 3f);
                    // Hiding the renderer and disabling the collider end the rocket's visible and
                    // trigger presence at once, while the object lingers 3 seconds before it is
                    // destroyed.
                    GetComponent<Renderer>().enabled = false;
                    GetComponent<Collider>().enabled = false;
                    Destroy(gameObject, 3f);
                    Check = true;
                }
            }
        }else
        {
            if (!CollisionCheck)
            {
                // Flies along its own forward axis at 100 units per second, scaled by deltaTime.
                // It stops once a trigger hit sets CollisionCheck.
                transform.Translate(Vector3.forward * 100 * Time.deltaTime);
            }

        }
    }

    void OnTriggerEnter(Collider Other)
    {
        // The hit sound plays before the tag filter, so touching an ignored object still plays it.
        Ingame_Sound_Manager.Audio_Play(gameObject.GetComponent<AudioSource>(), HitSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
        // Tags are read from the other collider's root, so any child of a bullet, turret or player
        // hierarchy is ignored as well.
        if (Other.transform.root.CompareTag("Bullet") || Other.transform.root.CompareTag("TurretObject") || Other.transform.root.CompareTag("Player")) { return; }
        // The splash is centred where the rocket touched and follows the same reach and lethal
        // rules as the range detonation in Update.
        for (int i = 0; i < IngameMng.EU.Count; i++)
        {
            if (Vector3.Distance(transform.position, IngameMng.EU[i].transform.position) <= ExplosionDistance + (IngameMng.EU[i].GetComponent<NavMeshAgent>().radius * 0.5f))
            {
                Enemy_Unit Enemy = IngameMng.EU[i];
                if (Enemy.CurrentHealth <= Damage)
                {
                    Enemy.ItemDropBuff = ItemDrop;
                    Enemy.RewardGold += Mathf.RoundToInt(Enemy.RewardGold * RewardGold * 0.01f);
                    Enemy.RewardParticle += Mathf.RoundToInt(Enemy.RewardParticle * RewardParticle * 0.01f);

                    Component[] RigidComponent = Enemy.transform.root.GetComponentsInChildren(typeof(Rigidbody));
                    foreach (Component R_Component in RigidComponent) { (R_Component as Rigidbody).isKinematic = false; }
                    Enemy.transform.root.GetComponent<Collider>().enabled = false;
                    Enemy.transform.root.GetComponent<Animator>().enabled = false;

                    if (Enemy.GetComponent<Rigidbody>() != null)
                    {
                        if (Enemy.name == "SD_Drone") { Enemy.GetComponent<Rigidbody>().AddForce(transform.forward * 200f); }
                        else { Enemy.GetComponent<Rigidbody>().AddForce(transform.forward * 10f); }
                    }
                }
                Enemy.CurrentHealth -= Damage;
                Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
            }
        }

        // 보스 스플래시 데미지
        for (int i = 0; i < IngameMng.EBoss.Count; i++)
        {
            if (Vector3.Distance(transform.position, IngameMng.EBoss[i].transform.position) <= ExplosionDistance + (IngameMng.EBoss[i].GetComponent<CapsuleCollider>().radius * 0.5f))
            {
                Enemy_Kappa Enemy = IngameMng.EBoss[i].GetComponent<Enemy_Kappa>();
                if (Enemy.CurrentHealth <= Damage)
                {
                    // 맞추면 보상이 증가하는 debuff 작동
                    Enemy.ItemDropBuff = ItemDrop;
                    Enemy.RewardGold += Mathf.RoundToInt(Enemy.RewardGold * RewardGold * 0.01f);
                    Enemy.RewardParticle += Mathf.RoundToInt(Enemy.RewardParticle * RewardParticle * 0.01f);
                }
                Enemy.CurrentHealth -= Damage;
                Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
            }
        }

        // <<<미션 수정>>> OP_S1< 카파 시나리오 미션 (Ver.0.76 수정안)
        // 카파 시나리오 진행 중 카파 생성기 스플래시 데미지
        for (int i = 0; i < IngameMng.KappaGenerator.Length; i++)
        {
            if (Vector3.Distance(transform.position, IngameMng.KappaGenerator[i].transform.position) <= ExplosionDistance)
            {
                KappaGenerator Enemy = IngameMng.KappaGenerator[i].GetComponent<KappaGenerator>();
                Enemy.CurrentHealth -= Damage;
                Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
            }
        }
        // <<<미션 수정>>> OP_S1> 카파 시나리오 미션 (Ver.0.76 수정안)

        CollisionCheck = true;
        // CollisionCheck, set just above, freezes Update so the rocket neither moves nor runs the
        // range detonation afterwards.
        GameObject HitEffect = Instantiate(hit, transform.position + new Vector3(0, 0, 0.25f), transform.rotation) as GameObject;
        Destroy(HitEffect, 3f);
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        Destroy(gameObject, 3f);
    }
}
