/*
 * Flies a pooled player bullet forward each frame and applies its trigger hits (damage, kill
 * rewards and a physics push on enemies), then returns itself to the IngameBulletPool on its
 * parent once it has flown Distance, struck a shield or spent its DamageCount.
 */
using UnityEngine;

public class Bullet_Script : MonoBehaviour
{
    IngameBulletPool IBP;

    public int Damage;
    public int ItemDrop;
    public int Distance;
    /// <summary>
    /// RewardGold and RewardParticle are percent bonuses: a target worth 50 gold, killed by a
    /// bullet with RewardGold 20, gains RoundToInt(50 * 20 * 0.01) = 10, so it ends at 60.
    /// </summary>
    public int RewardGold;
    public int RewardParticle;
    /// <summary>
    /// Number of damaging hits left; each damaging hit spends one, and at zero the bullet goes back
    /// to the pool.
    /// </summary>
    public int DamageCount = 1;
    public GameObject MotherObj;
    public GameObject hit;
    /// <summary>
    /// Flight range is measured from this point, so it has to be set when the bullet is launched.
    /// </summary>
    public Vector3 StartPosition;

    void Awake()
    {
        IBP = transform.parent.GetComponent<IngameBulletPool>();
    }

    void Update()
    {
        // Moves along local forward at 150 units per second, so the bullet follows its own
        // rotation.
        transform.Translate(Vector3.forward * 150 * Time.deltaTime);

        // Player_EndBullet zeroes Distance, so a reused bullet whose Distance is not set again
        // ends on its first frame.
        if (Vector3.Distance(StartPosition, transform.position) >= Distance)
        {
            IBP.Player_EndBullet(this);
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        if(Other.name == "Enemy_Shield")
        {
            Instantiate(hit, this.transform.position + new Vector3(0, 0, 0.25f), this.transform.rotation);
            // Renderer, collider and this script are switched off before the return, and the early
            // return skips all damage handling.
            GetComponent<Renderer>().enabled = GetComponent<Collider>().enabled = this.enabled = false;
            IBP.Player_EndBullet(this);
            return;
        }

        // Other bullets and turret objects are ignored outright, without spending a hit or
        // reaching the exit check below.
        if (Other.transform.root.CompareTag("Bullet") || Other.transform.root.CompareTag("TurretObject")) return;
        else if (Other.transform.root.CompareTag("Enemy"))
        {
            Enemy_Unit Target = Other.transform.root.GetComponent<Enemy_Unit>();
            if (DamageCount > 0 && !Target.Dead)
            {
                // The check comes before the subtraction, so it passes only on the lethal hit;
                // that is when the drop and reward bonuses are written, every child rigidbody is
                // made non-kinematic and the root collider and animator are switched off.
                if (Target.CurrentHealth <= Damage)
                {
                    Target.ItemDropBuff = ItemDrop;
                    Target.RewardGold += Mathf.RoundToInt(Target.RewardGold * RewardGold * 0.01f);
                    Target.RewardParticle += Mathf.RoundToInt(Target.RewardParticle * RewardParticle * 0.01f);
                    Component[] rigidbody = Other.transform.root.GetComponentsInChildren(typeof(Rigidbody));
                    foreach (Rigidbody r in rigidbody)
                    {
                        r.isKinematic = false;
                    }
                    Other.transform.root.GetComponent<Collider>().enabled = false;
                    Other.transform.root.GetComponent<Animator>().enabled = false;
                    if (Other.GetComponent<Rigidbody>() != null)
                    {
                        // Drones and watchers get ten times the push of other enemies: 200 against
                        // 20.
                        if (Other.name == "SD_Drone" || Other.transform.root.name == "Watcher")
                        {
                            Other.GetComponent<Rigidbody>().AddForce(transform.forward * 200);
                        }
                        else
                        {
                            Other.GetComponent<Rigidbody>().AddForce(transform.forward * 20);
                        }
                    }
                }

                Target.CurrentHealth -= Damage;
                Target.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0);
                DamageCount--;
                Instantiate(hit, transform.position + new Vector3(0, 0, 0.25f), transform.rotation);
                // Each further hit deals half, rounded: 10, then 5.
                Damage = Mathf.RoundToInt(Damage * 0.5f);
            }
        }
        else if (Other.transform.root.CompareTag("Kappa"))
        {
            Enemy_Kappa Target = Other.transform.root.GetComponent<Enemy_Kappa>();
            if (DamageCount > 0 && !Target.Dead)
            {
                if (Target.CurrentHealth <= Damage)
                {
                    Target.ItemDropBuff = ItemDrop;
                    Target.RewardGold += Mathf.RoundToInt(Target.RewardGold * RewardGold * 0.01f);
                    Target.RewardParticle += Mathf.RoundToInt(Target.RewardParticle * RewardParticle * 0.01f);
                }

                Target.CurrentHealth -= Damage;
                Target.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0);
                DamageCount--;
                Instantiate(hit, transform.position + new Vector3(0, 0, 0.25f), transform.rotation);
                Damage = Mathf.RoundToInt(Damage * 0.5f);
            }
        }
        else if (Other.transform.root.CompareTag("KappaGenerator"))
        {
            KappaGenerator Target = Other.transform.root.GetComponent<KappaGenerator>();
            // Generators have no Dead check, so hits keep landing for as long as DamageCount
            // lasts.
            if (DamageCount > 0)
            {
                Target.CurrentHealth -= Damage;
                Target.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0);
                DamageCount--;
                Instantiate(hit, transform.position + new Vector3(0, 0, 0.25f), transform.rotation);
                Damage = Mathf.RoundToInt(Damage * 0.5f);
            }
        }
        else if (!Other.transform.root.CompareTag("Player"))
        {
            DamageCount = 0;
        }

        // Shared exit for every branch, so the last damaging hit spawns a second hit effect here
        // before the bullet is returned.
        if (DamageCount <= 0)
        {
            Instantiate(hit, transform.position + new Vector3(0, 0, 0.25f), transform.rotation);
            IBP.Player_EndBullet(this);
        }
    }
}
