/*
 * Drops Ammo shells at random points around this object after a delay, then destroys itself.
 * Update fires at most one shell per frame, once Timer passes Aimtime plus BulletSpeed times the
 * number of shells already fired. Explode plays the sound, moves every child particle system to
 * the impact point and damages living enemy units, living bosses and Kappa generators within
 * Distance.
 */
using UnityEngine;

/// <summary>
/// 포격 보급품 - 지정한 위치 주변(ExplodeDistance)에 Aimtime 뒤부터 BulletSpeed 간격으로 Ammo 발의 포탄이 떨어진다
/// </summary>
public class MortarScript : MonoBehaviour
{
    GameMng IngameMng;

    public int Damage;
    public int Distance;            // 포탄 한 발의 폭발 범위
    public int ExplodeDistance;     // 포탄이 떨어지는 범위
    public float Aimtime;
    public float BulletSpeed;
    public int Ammo;
    public string FireOnSound;

    float Timer;
    int FireCount;

    void Awake()
    {
        IngameMng = Camera.main.GetComponent<GameMng>();
    }

    void Update()
    {
        Timer += Time.deltaTime;
        // Example: Aimtime 1, BulletSpeed 0.5 and Ammo 3 fire at 1.0, 1.5 and 2.0 seconds, and the
        // check below destroys the object at 5.5.
        if (FireCount < Ammo && Timer >= Aimtime + BulletSpeed * FireCount)
        {
            // This picks a uniform point in a disc of radius ExplodeDistance on the horizontal
            // plane around this object.
            Vector2 Spread = Random.insideUnitCircle * ExplodeDistance;
            Explode(transform.position + new Vector3(Spread.x, 0, Spread.y));
            FireCount++;
        }
        if (FireCount >= Ammo && Timer >= Aimtime + BulletSpeed * FireCount + 3f)
        {
            Destroy(gameObject);
        }
    }

    void Explode(Vector3 Point)
    {
        Ingame_Sound_Manager.Audio_Play(gameObject.GetComponent<AudioSource>(), FireOnSound, XmlSaveLoad.Status_Data.EffectSoundVolume);
        // The same child particle systems serve every shell, so each impact moves them away from
        // the previous one.
        foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
        {
            p.transform.position = Point;
            p.Play();
        }

        for (int i = 0; i < IngameMng.EU.Count; i++)
        {
            Enemy_Unit Enemy = IngameMng.EU[i];
            if (!Enemy.Dead && Vector3.Distance(Point, Enemy.transform.position) <= Distance + (Enemy.GetComponent<NavMeshAgent>().radius * 0.5f))
            {
                // A lethal hit switches the unit to ragdoll before its health drops. No thrower
                // reward buffs are applied here.
                if (Enemy.CurrentHealth <= Damage)
                {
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
            if (!IngameMng.EBoss[i].Dead && Vector3.Distance(Point, IngameMng.EBoss[i].transform.position) <= Distance + (IngameMng.EBoss[i].GetComponent<CapsuleCollider>().radius * 0.5f))
            {
                IngameMng.EBoss[i].CurrentHealth -= Damage;
                IngameMng.EBoss[i].EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
            }
        }

        for (int i = 0; i < IngameMng.KappaGenerator.Length; i++)
        {
            if (Vector3.Distance(Point, IngameMng.KappaGenerator[i].transform.position) <= Distance)
            {
                IngameMng.KappaGenerator[i].CurrentHealth -= Damage;
                IngameMng.KappaGenerator[i].EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0f);
            }
        }
    }
}
