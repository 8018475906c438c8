/*
 * Keeps reusable player bullets, homing bullets, enemy bullets and SLZ shields in pairs of lists,
 * one for objects in flight and one for idle ones, so shots reuse deactivated objects instead of
 * creating new ones each time. Awake gathers the instances already placed under this object as
 * idle stock. Each Use method pops the last idle entry, or instantiates a fresh one when none is
 * left, then activates it and moves it to the in-use list. Each End method clears the object's
 * per-shot fields, deactivates it and puts it at the front of the idle list, so the most recently
 * returned object is reused last.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngameBulletPool : MonoBehaviour
{
    public GameObject EnemyBulletPrefab;
    public GameObject PlayerBulletPrefab;
    public GameObject PlayerHommingPrefab;
    public GameObject SLZShieldPrefab;

    /// <summary>
    /// Use and End move an object between the two lists of its pair.
    /// </summary>
    public List<Bullet_Script> PlayerUse_BulletPool = new List<Bullet_Script>();
    public List<Bullet_Script> PlayerNotUse_BulletPool = new List<Bullet_Script>();
    public List<HommingLaserBullet_Script> PlayerUse_HommingPool = new List<HommingLaserBullet_Script>();
    public List<HommingLaserBullet_Script> PlayerNotUse_HommingPool = new List<HommingLaserBullet_Script>();
    public List<EnemyBullet_Script> EnemyUse_BulletPool = new List<EnemyBullet_Script>();
    public List<EnemyBullet_Script> EnemyNotUse_BulletPool = new List<EnemyBullet_Script>();
    public List<SLZScript> Player_SLZPool = new List<SLZScript>();
    public List<SLZScript> PlayerNotUse_SLZPool = new List<SLZScript>();

    /// <summary>
    /// Only instances sitting under this object when Awake runs become pool stock.
    /// </summary>
    void Awake()
    {
        Bullet_Script[] PBlt = transform.GetComponentsInChildren<Bullet_Script>();
        HommingLaserBullet_Script[] HBlt = transform.GetComponentsInChildren<HommingLaserBullet_Script>();
        EnemyBullet_Script[] EBlt = transform.GetComponentsInChildren<EnemyBullet_Script>();
        SLZScript[] SLZ = transform.GetComponentsInChildren<SLZScript>();

        for (int i = 0; i < PBlt.Length; i++)
        {
            PlayerNotUse_BulletPool.Add(PBlt[i]);
            // Deactivated right after being added, so no pooled object runs its Update until it is
            // taken out.
            PlayerNotUse_BulletPool[PlayerNotUse_BulletPool.Count - 1].gameObject.SetActive(false);
        }

        for (int i = 0; i < HBlt.Length; i++)
        {
            PlayerNotUse_HommingPool.Add(HBlt[i]);
            PlayerNotUse_HommingPool[PlayerNotUse_HommingPool.Count - 1].gameObject.SetActive(false);
        }


        for (int i = 0; i < EBlt.Length; i++)
        {
            EnemyNotUse_BulletPool.Add(EBlt[i]);
            EnemyNotUse_BulletPool[EnemyNotUse_BulletPool.Count - 1].gameObject.SetActive(false);
        }

        for (int i = 0; i < SLZ.Length; i++)
        {
            PlayerNotUse_SLZPool.Add(SLZ[i]);
            PlayerNotUse_SLZPool[PlayerNotUse_SLZPool.Count - 1].gameObject.SetActive(false);
        }

        // Detaches the pool to the scene root afterwards, so it no longer moves with its former
        // parent.
        transform.SetParent(null);
    }

    public Bullet_Script Player_UseBullet()
    {
        Bullet_Script Tmp = null;
        if(PlayerNotUse_BulletPool.Count != 0)
        {
            // Takes the last idle entry; since End inserts at index 0, the object that has been
            // idle longest comes out first.
            Tmp = PlayerNotUse_BulletPool[PlayerNotUse_BulletPool.Count - 1];
            PlayerUse_BulletPool.Add(Tmp);
            Tmp.gameObject.SetActive(true);
            PlayerNotUse_BulletPool.Remove(Tmp);
        }
        else
        {
            // Pool empty: the new instance is created far above the scene, parented here and moved
            // to the origin, then handed out just like a pooled one.
            PlayerNotUse_BulletPool.Add((Instantiate(PlayerBulletPrefab, new Vector3(0, 1000, 0), Quaternion.identity) as GameObject).GetComponent<Bullet_Script>());
            PlayerNotUse_BulletPool[PlayerNotUse_BulletPool.Count - 1].transform.parent = this.transform;
            PlayerNotUse_BulletPool[PlayerNotUse_BulletPool.Count - 1].transform.position = Vector3.zero;
            Tmp = PlayerNotUse_BulletPool[PlayerNotUse_BulletPool.Count - 1];
            PlayerUse_BulletPool.Add(Tmp);
            Tmp.gameObject.SetActive(true);
            PlayerNotUse_BulletPool.Remove(Tmp);
        }
        // Never null unless the prefab lacks a Bullet_Script.
        return Tmp;
    }
    public void Player_EndBullet(Bullet_Script BS)
    {
        // Every stat goes to zero, so the caller must set Distance and the rest again after
        // Player_UseBullet, or the next Update returns the bullet at once.
        BS.Damage = BS.ItemDrop = BS.Distance = BS.RewardGold = BS.RewardParticle = BS.DamageCount = 0;
        BS.MotherObj = null;
        BS.transform.position = Vector3.zero;

        // Expects a child named RailgunEffect on every player bullet; it is switched off so the
        // next shot starts without it.
        BS.transform.FindChild("RailgunEffect").gameObject.SetActive(false);

        BS.gameObject.SetActive(false);
        PlayerNotUse_BulletPool.Insert(0, BS);
        PlayerUse_BulletPool.Remove(BS);
    }

    /// <summary>
    /// Same take-or-create pattern as Player_UseBullet, for homing laser bullets.
    /// </summary>
    public HommingLaserBullet_Script Player_UseHommingBullet()
    {
        HommingLaserBullet_Script Tmp = null;
        if (PlayerNotUse_HommingPool.Count != 0)
        {
            Tmp = PlayerNotUse_HommingPool[PlayerNotUse_HommingPool.Count - 1];
            PlayerUse_HommingPool.Add(Tmp);
            Tmp.gameObject.SetActive(true);
            PlayerNotUse_HommingPool.Remove(Tmp);
        }
        else
        {
            PlayerNotUse_HommingPool.Add((Instantiate(PlayerHommingPrefab, new Vector3(0, 1000, 0), Quaternion.identity) as GameObject).GetComponent<HommingLaserBullet_Script>());
            PlayerNotUse_HommingPool[PlayerNotUse_HommingPool.Count - 1].transform.parent = this.transform;
            PlayerNotUse_HommingPool[PlayerNotUse_HommingPool.Count - 1].transform.position = Vector3.zero;
            Tmp = PlayerNotUse_HommingPool[PlayerNotUse_HommingPool.Count - 1];
            PlayerUse_HommingPool.Add(Tmp);
            Tmp.gameObject.SetActive(true);
            PlayerNotUse_HommingPool.Remove(Tmp);
        }
        return Tmp;
    }
    public void Player_EndHommingBullet(HommingLaserBullet_Script HBS)
    {
        HBS.Damage = HBS.ItemDrop = HBS.Distance = HBS.RewardGold = HBS.RewardParticle = HBS.DamageCount = 0;
        HBS.MotherObj = null;
        HBS.transform.position = Vector3.zero;

        HBS.gameObject.SetActive(false);
        // The target list and current target are cleared, so a reused homing bullet starts with no
        // target.
        HBS.TargetTransform.Clear();
        HBS.Target = null;
        PlayerNotUse_HommingPool.Insert(0, HBS);
        PlayerUse_HommingPool.Remove(HBS);
    }

    /// <summary>
    /// Same pattern for enemy bullets, built from EnemyBulletPrefab.
    /// </summary>
    public EnemyBullet_Script Enemy_UseBullet()
    {
        EnemyBullet_Script Tmp = null;
        if (EnemyNotUse_BulletPool.Count != 0)
        {
            Tmp = EnemyNotUse_BulletPool[EnemyNotUse_BulletPool.Count - 1];
            EnemyUse_BulletPool.Add(Tmp);
            Tmp.gameObject.SetActive(true);
            EnemyNotUse_BulletPool.Remove(Tmp);
        }
        else
        {
            EnemyNotUse_BulletPool.Add((Instantiate(EnemyBulletPrefab, new Vector3(0, 1000, 0), Quaternion.identity) as GameObject).GetComponent<EnemyBullet_Script>());
            EnemyNotUse_BulletPool[EnemyNotUse_BulletPool.Count - 1].transform.parent = this.transform;
            EnemyNotUse_BulletPool[EnemyNotUse_BulletPool.Count - 1].transform.position = Vector3.zero;
            Tmp = EnemyNotUse_BulletPool[EnemyNotUse_BulletPool.Count - 1];
            EnemyUse_BulletPool.Add(Tmp);
            Tmp.gameObject.SetActive(true);
            EnemyNotUse_BulletPool.Remove(Tmp);
        }
        return Tmp;
    }
    public void Enemy_EndBullet(EnemyBullet_Script EBS)
    {
        // Enemy bullets reset fewer fields: DamageCheck, Damage, Distance and the owner.
        EBS.DamageCheck = false;
        EBS.Damage = EBS.Distance = 0;
        EBS.MotherObj = null;
        EBS.transform.position = Vector3.zero;

        EBS.gameObject.SetActive(false);
        EnemyNotUse_BulletPool.Insert(0, EBS);
        EnemyUse_BulletPool.Remove(EBS);
    }

    /// <summary>
    /// Same pattern for SLZ shields; here the in-use list is Player_SLZPool.
    /// </summary>
    public SLZScript SLZ_Use()
    {
        SLZScript SLZ = null;
        if(PlayerNotUse_SLZPool.Count > 0)
        {
            SLZ = PlayerNotUse_SLZPool[PlayerNotUse_SLZPool.Count - 1];
            Player_SLZPool.Add(SLZ);
            SLZ.gameObject.SetActive(true);
            PlayerNotUse_SLZPool.Remove(SLZ);
        }
        else
        {
            PlayerNotUse_SLZPool.Add((Instantiate(SLZShieldPrefab, new Vector3(0, 1000, 0), Quaternion.identity) as GameObject).GetComponent<SLZScript>());
            PlayerNotUse_SLZPool[PlayerNotUse_SLZPool.Count - 1].transform.parent = this.transform;
            PlayerNotUse_SLZPool[PlayerNotUse_SLZPool.Count - 1].transform.position = Vector3.zero;
            SLZ = PlayerNotUse_SLZPool[PlayerNotUse_SLZPool.Count - 1];
            Player_SLZPool.Add(SLZ);
            SLZ.gameObject.SetActive(true);
            PlayerNotUse_SLZPool.Remove(SLZ);
        }
        return SLZ;
    }
    /// <summary>
    /// Only position and ActiveTime are reset before the shield goes idle.
    /// </summary>
    public void SLZ_EndUse(SLZScript SLZS)
    {
        SLZS.transform.position = Vector3.zero;
        SLZS.ActiveTime = 0;
        SLZS.gameObject.SetActive(false);
        PlayerNotUse_SLZPool.Insert(0,SLZS);
        Player_SLZPool.Remove(SLZS);
    }
}
