/*
 * Flies a thrown explosive along a curved arc from StartVec3 to TargetVec3 and, once it lands,
 * damages every living enemy unit, living boss and Kappa generator within reach. Update advances
 * Progress by p_interval each frame and sets Landed at 1. For ObjIndex "1000501" it only tags the
 * object "Mine"; for any other index it starts the Activate coroutine. Activate reads the reward
 * buffs of the thrower, found by InsUnit in GameMng.PU, applies the damage, hides the renderer and
 * destroys the object three seconds later. Landed and Check are shared so that a detonation waits
 * for landing and runs once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 던져서 설치하는 폭발물 (C4, 파편 수류탄)
/// 파편 수류탄은 떨어지면 바로 터지고, C4는 떨어진 뒤 클릭(GameMng)하면 Activate로 터진다
/// </summary>
public class Mine : MonoBehaviour
{
    GameMng IngameMng;

    public float p_interval;        // 한 프레임에 날아가는 비율 (던진 거리에 따라 다름)
    public string ObjIndex;         // 보급품 인덱스 (1000501 C4, 1000503 파편 수류탄)
    public int Damage;
    public int Distance;            // 폭발 범위
    public string FireOnSound;
    public Vector3 StartVec3;
    public Vector3 TargetVec3;
    public int InsUnit;             // 던진 유닛의 슬롯 번호

    float Progress;
    bool Landed, Check;

    void Awake()
    {
        IngameMng = Camera.main.GetComponent<GameMng>();
    }

    void Update()
    {
        if (Landed)
            return;

        // Progress grows by a fixed step per frame rather than per second, so flight time depends
        // on frame rate: with p_interval 0.02 the landing takes 50 frames.
        Progress += p_interval;
        if (Progress >= 1f)
        {
            Progress = 1f;
            Landed = true;
        }
        // 시작점과 목표점 사이를 포물선으로 날아감
        Vector3 Top = (StartVec3 + TargetVec3) * 0.5f + new Vector3(0, Vector3.Distance(StartVec3, TargetVec3) * 0.5f, 0);
        // This is a quadratic Bezier curve through Top, which sits half the throw distance above
        // the midpoint. At Progress 0.5 the object is a quarter of the distance above the
        // midpoint, for example 2.5 units for a 10-unit throw.
        transform.position = (1 - Progress) * (1 - Progress) * StartVec3 + 2 * (1 - Progress) * Progress * Top + Progress * Progress * TargetVec3;

        if (Landed)
        {
            if (ObjIndex == "1000501")
                tag = "Mine";
            else
                StartCoroutine("Activate");
        }
    }

    IEnumerator Activate()
    {
        // If the coroutine is started before landing, it waits here. Check then makes any later
        // start return without exploding again.
        while (!Landed)
            yield return null;
        if (Check)
            yield break;
        Check = true;

        int ItemDrop = 0, RewardGold = 0, RewardParticle = 0;
        // If several units share the slot number, the last match supplies the buffs; if none
        // matches, all three stay 0.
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

        for (int i = 0; i < IngameMng.EU.Count; i++)
        {
            if (!IngameMng.EU[i].Dead && Vector3.Distance(transform.position, IngameMng.EU[i].transform.position) <= Distance + (IngameMng.EU[i].GetComponent<NavMeshAgent>().radius * 0.5f))
            {
                Enemy_Unit Enemy = IngameMng.EU[i];
                // The lethal check runs before the subtraction, so a killing hit can switch the
                // unit to ragdoll and raise its rewards: RewardGold 100 with a 20 gold buff
                // becomes 100 + round(20) = 120.
                if (Enemy.CurrentHealth <= Damage)
                {
                    Enemy.ItemDropBuff = ItemDrop;
                    Enemy.RewardGold += Mathf.RoundToInt(Enemy.RewardGold * RewardGold * 0.01f);
                    Enemy.RewardParticle += Mathf.RoundToInt(Enemy.RewardParticle * RewardParticle * 0.01f);

                    Component[] RigidComponent = Enemy.transform.root.GetComponentsInChildren(typeof(Rigidbody));
                    foreach (Component R_Component in RigidComponent) { (R_Component as Rigidbody).isKinematic = false; }
                    Enemy.transform.root.GetComponent<Collider>().enabled = false;
                    Enemy.transform.root.GetComponent<Animator>().enabled = false;
                }
                Enemy.CurrentHealth -= Damage;
                Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
            }
        }

        for (int i = 0; i < IngameMng.EBoss.Count; i++)
        {
            if (!IngameMng.EBoss[i].Dead && Vector3.Distance(transform.position, IngameMng.EBoss[i].transform.position) <= Distance + (IngameMng.EBoss[i].GetComponent<CapsuleCollider>().radius * 0.5f))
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
            if (Vector3.Distance(transform.position, IngameMng.KappaGenerator[i].transform.position) <= Distance)
            {
                KappaGenerator Enemy = IngameMng.KappaGenerator[i];
                Enemy.CurrentHealth -= Damage;
                Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
            }
        }

        // Clearing the tag and hiding the renderer, then waiting three seconds before Destroy,
        // lets the sound and particles started above keep running.
        tag = "Untagged";
        if (GetComponent<Renderer>() != null)
            GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
