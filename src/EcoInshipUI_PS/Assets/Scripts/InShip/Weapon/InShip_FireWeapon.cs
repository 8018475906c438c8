/*
 * Drives one mounted ship weapon for a skill slot, as one of five kinds chosen by the fifth
 * character of its index: pooled bullets, raycast lasers, homing missiles, projected shields with
 * beams, and a beam that moves power between ships. The constructor finds the turret parts, tweens
 * and muzzles under the given transform and loads stats, from the mounted-weapon list or, for
 * missiles, the weapon XML. Weapon_Attack runs the burst clock, deploys or stows the turret, aims
 * Body and Barrel and calls LoadWeaponFunction when a shot is due. SpecialWeaponFunction runs on
 * each call after that, releasing staggered projectiles and keeping beams and shields on target.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// Holds all per-weapon state for one skill slot. The five weapon kinds share these fields, but
/// each kind fills only the lists it uses. For example, Fire_Point stays null for lasers, so list
/// access is only valid inside the matching WeaponType case.
/// </summary>
public class InShip_FireWeapon : UserShip_Weapon
{
    /// <summary>
    /// Every TweenPosition under the weapon's transform at construction. Playing them forward
    /// deploys the weapon and playing them in reverse stows it. The first one's position decides
    /// when deployment counts as finished.
    /// </summary>
    private List<TweenPosition> TP_List = new List<TweenPosition>();

    /// <summary>
    /// attack_start_time adds up frame time within one burst cycle and is rewound to the last
    /// shot's slot after each shot. AimSpeed scales the per-frame Slerp factor: 5 at 60 fps moves
    /// Body and Barrel about 8% of the remaining angle each frame.
    /// </summary>
    private float attack_start_time, AimSpeed = 5f;
    /// <summary>
    /// Shots fired in the current burst. The burst stops once this reaches the effective
    /// Weapon_Time. It returns to 0 when the cycle time runs out or the skill toggle is set.
    /// </summary>
    private int attack_count;

    /// <summary>
    /// Status of the ship carrying this weapon. Its skill table, power and tag decide pool choice,
    /// power costs and deploy state.
    /// </summary>
    private InShip_Status IS;
    /// <summary>
    /// Owner name read once and passed to every bullet and missile set-up call.
    /// </summary>
    private string IS_Name;

    /// <summary>
    /// Index into the owner's _SetSkill array; every toggle check, power cost and indexCode test in
    /// this class reads that entry.
    /// </summary>
    private int skillNum;

    /// <summary>
    /// Sound manager handed on to each projectile and used directly for fire and laser hit sounds.
    /// </summary>
    private InShip_SoundManager SM;
    /// <summary>
    /// Base is the transform passed to the constructor. Body yaws about Base's up axis and Barrel
    /// pitches on its local X axis. Either may be null, and then aiming skips that part.
    /// </summary>
    private Transform Base, Body, Barrel;
    /// <summary>
    /// RandomAimPoint is a target-local offset re-rolled after each shot, and CorrectionAimPoint is
    /// a forward lead used only by bullets. SynthesisAimPoint is the world point they combine into;
    /// laser raycasts also aim at it.
    /// </summary>
    private Vector3 CorrectionAimPoint = Vector3.zero, RandomAimPoint = Vector3.zero, SynthesisAimPoint = Vector3.zero;

    /// <summary>
    /// True once the weapon is deployed. Shots fire only while it is set, and clearing it makes
    /// Body and Barrel ease back to their rest rotation.
    /// </summary>
    private bool WeaponPlay;

    /// <summary>
    /// 1 bullets, 2 raycast laser, 3 missiles, 4 shields with beams, 5 power beam. It stays 0 when
    /// the index character matches none of these, and then every switch below does nothing.
    /// </summary>
    private int WeaponType;
    /// <summary>
    /// Per-muzzle scheduled fire time for bullets and missiles, parallel to Fire_Point or
    /// Runch_Point. 0 means idle; any other value is the Time.time after which that muzzle fires.
    /// </summary>
    private List<float> MultiFireSequence;

    //// 일반 무기 ////
    private InShip_Status LastTarget_IS;
    //발사체
    private Bullet_ObjectPool_User BOPU;
    /// <summary>
    /// Bullet pools found by scene object name. The user pool is used when the owner's tag is
    /// Player and the enemy pool otherwise; only one is assigned, and only for bullet weapons.
    /// </summary>
    private Bullet_ObjectPool_Enemy BOPE;
    //발사위치
    private List<Transform> Fire_Point;

    //// 레이저 무기 ////
    //발사체
    private List<LaserScript> LS_Point;
    private InShip_Status L_Target;

    //// 미사일 무기 ////
    //발사체
    private Missile_ObjectPool_User MOP;
    /// <summary>
    /// Missile pools found by a fixed scene path and chosen by the tag on Base; only missile
    /// weapons assign one.
    /// </summary>
    private Missile_ObjectPool_Enemy MOE;
    //발사 위치
    private List<Transform> Runch_Point;
    //공격 대상
    private InShip_Status M_Target;

    //// 쉴드 ////
    private List<Transform> Shield_Point;

    //// 수치변경 ////
    private float tempWeapon_Aimtime;
    /// <summary>
    /// These effective values are recomputed at the start of every Weapon_Attack from base stat,
    /// upgrade and buff, so a changed buff applies on the next frame without restarting the burst.
    /// </summary>
    private float tempBullet_to_Bullet_Speed;
    private float tempWeapon_Time;

    //// 생성자 ////
    public InShip_FireWeapon(Transform attack_transform, string Index, InShip_LoadDB LDB, InShip_Status IS, int skillNum, InShip_SoundManager SM, List<User_Ship_Weapon_Data> MountedWeaponDataList, float DifficultyLevel)
    {
        // IS.SC must already be set up, because its ThisName is read here and its ThisTag below.
        this.IS = IS;
        this.IS_Name = IS.SC.ThisName;

        this.skillNum = skillNum;

        this.SM = SM;

        // One specific ship code aims at speed 1 instead of the default 5, so its turret closes
        // the angle about five times slower.
        if (IS.shipCode == "20201")
        {
            AimSpeed = 1;
        }

        // Searches every active descendant, Base included, for parts named Body and Barrel. When
        // several share a name the last one found wins, and a missing part stays null.
        Base = attack_transform;
        foreach (Transform child in Base.GetComponentsInChildren<Transform>())
        {
            if (child.name.Equals("Body"))
            {
                Body = child;
            }
            if (child.name.Equals("Barrel"))
            {
                Barrel = child;
            }
        }

        // GetComponentsInChildren skips inactive objects by default, so only tweens active now are
        // collected. An empty list means the weapon counts as deployed at once.
        foreach (TweenPosition TP in Base.GetComponentsInChildren<TweenPosition>())
        {
            TP_List.Add(TP);
        }

        MultiFireSequence = new List<float>();
        
        // The fifth character of the index selects the weapon kind, so the index needs at least
        // five characters. Any other character leaves WeaponType at 0 and loads no stats.
        switch (Index[4].ToString())
        {
            case "1":
                WeaponType = 1;

                // Each descendant named Attack becomes a muzzle with its own idle slot in
                // MultiFireSequence, kept in the same order.
                Fire_Point = new List<Transform>();

                foreach (Transform child in Base.GetComponentsInChildren<Transform>())
                {
                    if (child.name.Equals("Attack"))
                    {
                        Fire_Point.Add(child);

                        MultiFireSequence.Add(0);
                    }
                }

                // The pool follows the owner's ThisTag, and SpecialWeaponFunction checks the same
                // tag before taking bullets, so both sides agree on which pool exists.
                if (IS.SC.ThisTag.Equals("Player"))
                {
                    BOPU = GameObject.Find("Bullet_Pool_User").GetComponent<Bullet_ObjectPool_User>();
                }
                else
                {
                    BOPE = GameObject.Find("Bullet_Pool_Enemy").GetComponent<Bullet_ObjectPool_Enemy>();
                }

                // Stats come from the first mounted entry whose index equals Index; with no match,
                // every stat keeps its default.
                foreach (User_Ship_Weapon_Data item in MountedWeaponDataList)
                {
                    if (item.Weapon_Index == Index)
                    {
                        Weapon_Index = item.Weapon_Index;
                        Weapon_Aimtime = item.Weapon_Aimtime;
                        Bullet_to_Bullet_Speed = item.Bullet_to_Bullet_Speed;
                        Weapon_Time = item.Weapon_Time;
                        // Difficulty scales damage linearly: base 10, DifficultyLevel 2 and factor
                        // 0.1 give 10 + 0.2 * 10 = 12.
                        Weapon_Damage = item.Weapon_Damage + (DifficultyLevel * item.Weapon_IncreaseDamgeFactor) * item.Weapon_Damage;
                        Weapon_View_Distance = item.Weapon_View_Distance;
                        Weapon_HAngle = item.Weapon_HAngle;
                        Weapon_Angle_Speed = item.Weapon_Angle_Speed;
                        Bullet_Speed = item.Bullet_Speed;
                        Destroy_Time = 0;
                        // Bullet lifetime is the time needed to cross the view range; range 300 at
                        // speed 100 lives 3 seconds. Zero speed leaves it at 0 and avoids dividing
                        // by zero.
                        if (item.Bullet_Speed != 0)
                        {
                            Destroy_Time = item.Weapon_View_Distance / item.Bullet_Speed;
                        }
                        DestroyPower = item.DestroyPower;
                        BreakeType01 = item.BreakeType01;
                        BreakeType02 = item.BreakeType02;
                        BreakeType03 = item.BreakeType03;
                        FireOnSoundIndex = item.FireOnSoundIndex;
                        HitNormalSoundIndex = item.HitNormalSoundIndex;
                        HitCrackSoundIndex = item.HitCrackSoundIndex;
                        HitShieldSoundIndex = item.HitShieldSoundIndex;
                        MissileIdleSoundIndex = item.MissileIdleSoundIndex;
                        break;
                    }
                }
                //무기강화
                Weapon_Aimtime_Upgrade = 0;
                // Upgrades and buffs start at zero here; they only enter the numbers when
                // Weapon_Attack computes the effective values.
                Weapon_Time_Upgrade = 0;
                Weapon_Damage_Upgrade = 0;
                Weapon_View_Distance_Upgrade = 0;
                //무기버프
                Weapon_Aimtime_Buff = 0;
                Bullet_to_Bullet_Speed_Buff = 0;
                Weapon_Time_Buff = 0;
                Weapon_Damage_Buff = 0;
                Weapon_View_Distance_Buff = 0;
                break;

            case "2":
                WeaponType = 2;

                LS_Point = new List<LaserScript>();

                // Beam emitters start switched off, and LoadWeaponFunction lights one only when
                // its raycast finds a valid hit.
                foreach (LaserScript child in Base.GetComponentsInChildren<LaserScript>())
                {
                    child.laserOn = false;
                    LS_Point.Add(child);
                }

                foreach (User_Ship_Weapon_Data item in MountedWeaponDataList)
                {
                    if (item.Weapon_Index == Index)
                    {
                        Weapon_Index = item.Weapon_Index;
                        Weapon_Aimtime = item.Weapon_Aimtime;
                        Bullet_to_Bullet_Speed = item.Bullet_to_Bullet_Speed;
                        Weapon_Time = item.Weapon_Time;
                        Weapon_Damage = item.Weapon_Damage + (DifficultyLevel * item.Weapon_IncreaseDamgeFactor) * item.Weapon_Damage;
                        Weapon_View_Distance = item.Weapon_View_Distance;
                        Weapon_HAngle = item.Weapon_HAngle;
                        Weapon_Angle_Speed = item.Weapon_Angle_Speed;
                        Bullet_Speed = item.Bullet_Speed;
                        // Unlike bullets, lasers take their lifetime from the data entry
                        // unchanged.
                        Destroy_Time = item.Destroy_Time;
                        DestroyPower = item.DestroyPower;
                        BreakeType01 = item.BreakeType01;
                        BreakeType02 = item.BreakeType02;
                        BreakeType03 = item.BreakeType03;
                        FireOnSoundIndex = item.FireOnSoundIndex;
                        HitNormalSoundIndex = item.HitNormalSoundIndex;
                        HitCrackSoundIndex = item.HitCrackSoundIndex;
                        HitShieldSoundIndex = item.HitShieldSoundIndex;
                        MissileIdleSoundIndex = item.MissileIdleSoundIndex;
                        break;
                    }
                }
                //무기강화
                Weapon_Aimtime_Upgrade = 0;
                Weapon_Time_Upgrade = 0;
                Weapon_Damage_Upgrade = 0;
                Weapon_View_Distance_Upgrade = 0;
                //무기버프
                Weapon_Aimtime_Buff = 0;
                Bullet_to_Bullet_Speed_Buff = 0;
                Weapon_Time_Buff = 0;
                Weapon_Damage_Buff = 0;
                Weapon_View_Distance_Buff = 0;
                break;

            case "3":
                WeaponType = 3;

                Runch_Point = new List<Transform>();

                // Each descendant named Missile Launcher becomes a launch point with its own idle
                // slot in MultiFireSequence.
                foreach (Transform child in Base.GetComponentsInChildren<Transform>())
                {
                    if (child.name.Equals("Missile Launcher"))
                    {
                        Runch_Point.Add(child);

                        MultiFireSequence.Add(0);
                    }
                }

                // With no stored target, SpecialWeaponFunction releases no missiles until the
                // first shot records one.
                M_Target = null;

                XmlNodeList xnl;

                // The missile pool and stat source follow the tag on Base, while launching in
                // SpecialWeaponFunction checks the owner's ThisTag. Base must therefore carry the
                // Player tag exactly when the owner does, or the pool used at launch is
                // unassigned.
                if (Base.transform.CompareTag("Player"))
                {
                    MOP = GameObject.Find("Load DB/Pools_OBJ/Missile_Pool_User").GetComponent<Missile_ObjectPool_User>();
                    xnl = LDB._WeaponDB.elem_UserWeapon;
                }
                else
                {
                    MOE = GameObject.Find("Load DB/Pools_OBJ/Missile_Pool_Enemy").GetComponent<Missile_ObjectPool_Enemy>();
                    xnl = LDB._WeaponDB.elem_EnemyWeapon;
                }

                // Every XML node whose Index matches is applied in turn, so a later duplicate
                // overrides earlier values. Elements missing from a node leave their field
                // unchanged.
                foreach (XmlNode node in xnl)
                {
                    if (node["Index"].InnerText == Index)
                    {
                        // Walks the child elements and parses known names. Float values use the
                        // invariant culture, so a decimal point reads the same on every locale;
                        // the sound indices use int.Parse with the current culture. Unknown
                        // element names are ignored.
                        for (int n = 0; n < node.ChildNodes.Count; n++)
                        {
                            switch (node.ChildNodes[n].Name)
                            {
                                case ("Index"):
                                    Weapon_Index = node["Index"].InnerText;
                                    break;
                                case ("AimTime"):
                                    Weapon_Aimtime = float.Parse(node["AimTime"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("WeaponBulletSpeed"):
                                    Bullet_to_Bullet_Speed = float.Parse(node["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("WeaponTime"):
                                    Weapon_Time = float.Parse(node["WeaponTime"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("UseDamage"):
                                    Weapon_Damage = float.Parse(node["UseDamage"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("IncreaseDamgeFactor"):
                                    Weapon_IncreaseDamgeFactor = float.Parse(node["IncreaseDamgeFactor"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("ViewRange"):
                                    Weapon_View_Distance = float.Parse(node["ViewRange"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("MaxAngle"):
                                    Weapon_HAngle = float.Parse(node["MaxAngle"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("BulletRotate"):
                                    Weapon_Angle_Speed = float.Parse(node["BulletRotate"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("BulletSpeed"):
                                    Bullet_Speed = float.Parse(node["BulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("BulletInduce"):
                                    // BulletInduce becomes Guide_Time, which each missile receives
                                    // and which also enters the lifetime formula below.
                                    Guide_Time = float.Parse(node["BulletInduce"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("BulletLifeTime"):
                                    Destroy_Time = float.Parse(node["BulletLifeTime"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("DestroyPower"):
                                    DestroyPower = float.Parse(node["DestroyPower"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("BreakeType01"):
                                    BreakeType01 = float.Parse(node["BreakeType01"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("BreakeType02"):
                                    BreakeType02 = float.Parse(node["BreakeType02"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("BreakeType03"):
                                    BreakeType03 = float.Parse(node["BreakeType03"].InnerText, CultureInfo.InvariantCulture);
                                    break;
                                case ("FireOnSoundIndex"):
                                    FireOnSoundIndex = int.Parse(node["FireOnSoundIndex"].InnerText);
                                    break;
                                case ("HitNormalSoundIndex"):
                                    HitNormalSoundIndex = int.Parse(node["HitNormalSoundIndex"].InnerText);
                                    break;
                                case ("HitCrackSoundIndex"):
                                    HitCrackSoundIndex = int.Parse(node["HitCrackSoundIndex"].InnerText);
                                    break;
                                case ("HitShieldSoundIndex"):
                                    HitShieldSoundIndex = int.Parse(node["HitShieldSoundIndex"].InnerText);
                                    break;
                                case ("MissileIdleSoundIndex"):
                                    MissileIdleSoundIndex = int.Parse(node["MissileIdleSoundIndex"].InnerText);
                                    break;
                            }
                        }

                        // Lifetime is recomputed here, replacing any BulletLifeTime read above.
                        Destroy_Time = 0;
                        if (Bullet_Speed != 0)
                        {
                            // Lifetime = (range - guide/4 * speed) / speed + guide/4. With range
                            // 100, guide 4 and speed 20 this gives (100 - 20) / 20 + 1 = 5
                            // seconds, the same as 100 / 20.
                            Destroy_Time = ((Weapon_View_Distance - (Guide_Time * 0.25f) * Bullet_Speed) / Bullet_Speed) + (Guide_Time * 0.25f);
                        }

                        // Difficulty scaling runs after parsing and uses the factor read from the
                        // same node.
                        Weapon_Damage = Weapon_Damage + (DifficultyLevel * Weapon_IncreaseDamgeFactor) * Weapon_Damage;
                        //무기강화
                        Weapon_Aimtime_Upgrade = 0;
                        Weapon_Time_Upgrade = 0;
                        Weapon_Damage_Upgrade = 0;
                        Weapon_View_Distance_Upgrade = 0;
                        //무기버프
                        Weapon_Aimtime_Buff = 0;
                        Bullet_to_Bullet_Speed_Buff = 0;
                        Weapon_Time_Buff = 0;
                        Weapon_Damage_Buff = 0;
                        Weapon_View_Distance_Buff = 0;
                    }
                }
                break;

            case "4":
                WeaponType = 4;

                LS_Point = new List<LaserScript>();

                // Emitters start off; this kind lights them itself when it fires, without a
                // raycast.
                foreach (LaserScript child in Base.GetComponentsInChildren<LaserScript>())
                {
                    child.laserOn = false;
                    LS_Point.Add(child);
                }

                Shield_Point = new List<Transform>();

                // Descendants named Shield are the projected fields, reparented onto the owner
                // ship each time the weapon fires.
                foreach (Transform child in Base.GetComponentsInChildren<Transform>())
                {
                    if (child.name.Equals("Shield"))
                    {
                        Shield_Point.Add(child);
                    }
                }

                foreach (User_Ship_Weapon_Data item in MountedWeaponDataList)
                {
                    if (item.Weapon_Index == Index)
                    {
                        Weapon_Index = item.Weapon_Index;
                        Weapon_Aimtime = item.Weapon_Aimtime;
                        Bullet_to_Bullet_Speed = item.Bullet_to_Bullet_Speed;
                        Weapon_Time = item.Weapon_Time;
                        Weapon_Damage = item.Weapon_Damage + (DifficultyLevel * item.Weapon_IncreaseDamgeFactor) * item.Weapon_Damage;
                        Weapon_View_Distance = item.Weapon_View_Distance;
                        Weapon_HAngle = item.Weapon_HAngle;
                        Weapon_Angle_Speed = item.Weapon_Angle_Speed;
                        Bullet_Speed = item.Bullet_Speed;
                        Destroy_Time = item.Destroy_Time;
                        DestroyPower = item.DestroyPower;
                        BreakeType01 = item.BreakeType01;
                        BreakeType02 = item.BreakeType02;
                        BreakeType03 = item.BreakeType03;
                        FireOnSoundIndex = item.FireOnSoundIndex;
                        HitNormalSoundIndex = item.HitNormalSoundIndex;
                        HitCrackSoundIndex = item.HitCrackSoundIndex;
                        HitShieldSoundIndex = item.HitShieldSoundIndex;
                        MissileIdleSoundIndex = item.MissileIdleSoundIndex;
                        break;
                    }
                }
                //무기강화
                Weapon_Aimtime_Upgrade = 0;
                Weapon_Time_Upgrade = 0;
                Weapon_Damage_Upgrade = 0;
                Weapon_View_Distance_Upgrade = 0;
                //무기버프
                Weapon_Aimtime_Buff = 0;
                Bullet_to_Bullet_Speed_Buff = 0;
                Weapon_Time_Buff = 0;
                Weapon_Damage_Buff = 0;
                Weapon_View_Distance_Buff = 0;
                break;

            case "5":
                WeaponType = 5;

                LS_Point = new List<LaserScript>();

                // Emitters start off until the first shot lights them toward the target.
                foreach (LaserScript child in Base.GetComponentsInChildren<LaserScript>())
                {
                    child.laserOn = false;
                    LS_Point.Add(child);
                }

                foreach (User_Ship_Weapon_Data item in MountedWeaponDataList)
                {
                    if (item.Weapon_Index == Index)
                    {
                        Weapon_Index = item.Weapon_Index;
                        Weapon_Aimtime = item.Weapon_Aimtime;
                        Bullet_to_Bullet_Speed = item.Bullet_to_Bullet_Speed;
                        Weapon_Time = item.Weapon_Time;
                        Weapon_Damage = item.Weapon_Damage + (DifficultyLevel * item.Weapon_IncreaseDamgeFactor) * item.Weapon_Damage;
                        Weapon_View_Distance = item.Weapon_View_Distance;
                        Weapon_HAngle = item.Weapon_HAngle;
                        Weapon_Angle_Speed = item.Weapon_Angle_Speed;
                        Bullet_Speed = item.Bullet_Speed;
                        Destroy_Time = item.Destroy_Time;
                        DestroyPower = item.DestroyPower;
                        BreakeType01 = item.BreakeType01;
                        BreakeType02 = item.BreakeType02;
                        BreakeType03 = item.BreakeType03;
                        FireOnSoundIndex = item.FireOnSoundIndex;
                        HitNormalSoundIndex = item.HitNormalSoundIndex;
                        HitCrackSoundIndex = item.HitCrackSoundIndex;
                        HitShieldSoundIndex = item.HitShieldSoundIndex;
                        MissileIdleSoundIndex = item.MissileIdleSoundIndex;
                        break;
                    }
                }
                //무기강화
                Weapon_Aimtime_Upgrade = 0;
                Weapon_Time_Upgrade = 0;
                Weapon_Damage_Upgrade = 0;
                Weapon_View_Distance_Upgrade = 0;
                //무기버프
                Weapon_Aimtime_Buff = 0;
                Bullet_to_Bullet_Speed_Buff = 0;
                Weapon_Time_Buff = 0;
                Weapon_Damage_Buff = 0;
                Weapon_View_Distance_Buff = 0;
                break;
            // An unrecognised kind loads nothing, so every stat field keeps its default.
            default:
                break;
        }
    }

    //// 함수 ////
    public override void Weapon_Attack(InShip_Status target_IS)
    {
        // Remembers the last real target, so the raycast laser can keep tracking when later calls
        // pass null.
        if (target_IS != null)
        {
            LastTarget_IS = target_IS;
        }

        // Effective values for this frame. Aim time shrinks by upgrade and buff, and the shot
        // count grows by them. The interval shrinks by a percentage: 0.5 with buff 20 gives 0.5 -
        // 0.5 * 20 / 100 = 0.4.
        tempWeapon_Aimtime = Weapon_Aimtime - Weapon_Aimtime_Upgrade - Weapon_Aimtime_Buff;
        tempBullet_to_Bullet_Speed = Bullet_to_Bullet_Speed - ((Bullet_to_Bullet_Speed * Bullet_to_Bullet_Speed_Buff) / 100);
        tempWeapon_Time = Weapon_Time + Weapon_Time_Upgrade + Weapon_Time_Buff;

        // While the skill toggle is set, the burst is held at its start on every frame; otherwise
        // the cycle clock advances by frame time.
        if (IS._InShip_Skill._SetSkill[skillNum].toggleCondition)
        {
            attack_start_time = attack_count = 0;
        }
        else
        {
            attack_start_time += Time.deltaTime;
        }

        // A full cycle is aim time plus one interval per shot. With aim 1, interval 0.5 and 3
        // shots it restarts after 2.5 seconds, so a finished burst can fire again.
        if (attack_start_time > (tempWeapon_Aimtime) + tempBullet_to_Bullet_Speed * tempWeapon_Time)
        {
            attack_start_time = attack_count = 0;
        }

        // Deploy step: with the toggle clear, tweens play forward each frame and the weapon
        // becomes ready once the first tween sits exactly at its to position. With no tweens it is
        // ready at once.
        if (!WeaponPlay)
        {
            if (!IS._InShip_Skill._SetSkill[skillNum].toggleCondition)
            {
                if (TP_List.Count == 0)
                {
                    WeaponPlay = true;
                }
                else
                {
                    for (int i = 0; i < TP_List.Count; i++)
                    {
                        TP_List[i].PlayForward();
                    }
                    if (TP_List[0].transform.localPosition == TP_List[0].to)
                    {
                        WeaponPlay = true;
                    }
                }
            }
        }
        else
        {
            // Stow step: whenever the toggle is set while deployed, firing stops and all deploy
            // tweens reverse. Each branch of the Body and Barrel angle checks below ends the same
            // way.
            if (IS._InShip_Skill._SetSkill[skillNum].toggleCondition)
            {
                if (Body != null)
                {
                    if (Vector3.Angle(Base.forward, Body.forward) < 0.5f)
                    {
                        if (Barrel != null)
                        {
                            if (Vector3.Angle(Body.forward, Barrel.forward) < 0.5f)
                            {
                                WeaponPlay = false;

                                for (int i = 0; i < TP_List.Count; i++)
                                {
                                    TP_List[i].PlayReverse();
                                }
                            }
                            else
                            {
                                WeaponPlay = false;

                                for (int i = 0; i < TP_List.Count; i++)
                                {
                                    TP_List[i].PlayReverse();
                                }
                            }
                        }
                        else
                        {
                            WeaponPlay = false;

                            for (int i = 0; i < TP_List.Count; i++)
                            {
                                TP_List[i].PlayReverse();
                            }
                        }
                    }
                    else
                    {
                        WeaponPlay = false;

                        for (int i = 0; i < TP_List.Count; i++)
                        {
                            TP_List[i].PlayReverse();
                        }
                    }
                }
                else
                {
                    WeaponPlay = false;

                    for (int i = 0; i < TP_List.Count; i++)
                    {
                        TP_List[i].PlayReverse();
                    }
                }
            }
        }

        // Shots need both deployment and a target; without them Body and Barrel ease back to rest.
        if (WeaponPlay && target_IS != null)
        {
            bool AttackSpeed = true;
            bool AttackTime = true;
            bool Aim = true;

            // Rate limit: shot n, counting from 0, may fire only once the cycle clock exceeds n *
            // interval. The first shot needs any positive time, and the third needs more than two
            // intervals.
            if (attack_start_time <= tempBullet_to_Bullet_Speed * attack_count)
            {
                AttackSpeed = false;
            }

            // Burst limit: no further shots once the count reaches the effective Weapon_Time.
            if (tempWeapon_Time <= attack_count)
            {
                AttackTime = false;
            }
            
            if (WeaponType == 1)
            {
                // Bullets lead along the target's forward direction by a random amount up to a
                // fifth of its max_Volume, re-rolled every frame; max_Volume 50 gives a lead of up
                // to 10 units.
                CorrectionAimPoint = target_IS.transform.forward * UnityEngine.Random.Range(0, target_IS.max_Volume) * .2f; //수동적 유도
            }

            // Aim point = the target-local random offset turned into world space, plus the bullet
            // lead. Laser raycasts aim at this same point.
            SynthesisAimPoint = target_IS.transform.TransformPoint(RandomAimPoint) + CorrectionAimPoint;

            if (Body != null)
            {
                // Aim is worked out in Base's local space and measured from the barrel pivot when
                // there is one, so Body's yaw stays relative to the mount.
                Vector3 relativePos = Base.InverseTransformPoint(SynthesisAimPoint);
                if (Barrel != null)
                {
                    relativePos -= Base.InverseTransformPoint(Barrel.position);
                }
                Vector3 temp_relativePos = relativePos;
                // Dropping the height leaves a pure yaw direction. A target straight above or
                // below keeps identity, because LookRotation needs a non-zero vector.
                temp_relativePos.y = 0;
                Quaternion rotation = Quaternion.identity;
                if (temp_relativePos != Vector3.zero)
                {
                    rotation = Quaternion.LookRotation(temp_relativePos);
                }
                Body.localRotation = Quaternion.Slerp(Body.localRotation, rotation, Time.deltaTime * AimSpeed);

                if (Barrel != null)
                {
                    // Pitch is the angle between the full and the flattened direction. It is
                    // negated for targets above, because a positive X rotation tips forward
                    // downward, and negated again when the target lies behind Body.
                    float angle = Vector3.Angle(relativePos, temp_relativePos);
                    if (relativePos.y > 0)
                    {
                        angle *= -1;
                    }
                    if (Body.InverseTransformPoint(SynthesisAimPoint).z < 0)
                    {
                        angle *= -1;
                    }
                    Barrel.localRotation = Quaternion.Slerp(Barrel.localRotation, Quaternion.Euler(new Vector3(angle, 0, 0)), Time.deltaTime * AimSpeed);

                    // Firing needs the barrel, or Body when there is no barrel, to point within 3
                    // degrees of the aim point. With neither part, Aim stays true and the weapon
                    // fires without turning.
                    if (Vector3.Angle(Barrel.forward, SynthesisAimPoint - Barrel.position) > 3f)
                    {
                        Aim = false;
                    }
                }
                else
                {
                    if (Vector3.Angle(Body.forward, SynthesisAimPoint - Body.position) > 3f)
                    {
                        Aim = false;
                    }
                }
            }

            // The clock is rewound to this shot's slot before counting, so the next shot comes one
            // interval after this one even if aiming delayed it. A second shot at 0.9 s with
            // interval 0.5 resets the clock to 0.5, so the third needs more than 1.0.
            if (Aim && AttackSpeed && AttackTime)
            {
                attack_start_time = tempBullet_to_Bullet_Speed * (attack_count);
                attack_count++;

                LoadWeaponFunction(target_IS);

                // After each shot a new offset is picked within 40% of the target collider's
                // bounds extents, so the next shot aims at a different spot. The target must have
                // a Collider.
                var tempSize = target_IS.GetComponent<Collider>().bounds.extents; //랜덤 조준
                RandomAimPoint = new Vector3(UnityEngine.Random.Range(-tempSize.x, tempSize.x), 
                                            UnityEngine.Random.Range(-tempSize.y, tempSize.y),
                                            UnityEngine.Random.Range(-tempSize.z, tempSize.z))
                                            * .4f;
            }
        }
        else
        {
            // With no shot possible, both parts Slerp toward their local identity at the same aim
            // speed.
            if (Body != null)
            {
                Body.localRotation = Quaternion.Slerp(Body.localRotation, Quaternion.identity, Time.deltaTime * AimSpeed);
                if (Barrel != null)
                {
                    Barrel.localRotation = Quaternion.Slerp(Barrel.localRotation, Quaternion.identity, Time.deltaTime * AimSpeed);
                }
            }
        }

        // Runs every frame whatever the deployment or target state, because projectiles already
        // scheduled and beams already lit must still be released or updated.
        SpecialWeaponFunction(target_IS);

        // Weapon_EndCheck is reported true on every frame from the last shot until the cycle
        // resets the count.
        if (tempWeapon_Time <= attack_count)
        {
            EndWeaponFunction();
            Weapon_EndCheck = true;
        }
        else
        {
            Weapon_EndCheck = false;
        }
    }

    //1. 무기 조준 후 발사 명령 이후 일정 시간 이후 사격
    public void LoadWeaponFunction(InShip_Status target_IS)
    {
        // Called once per shot from Weapon_Attack with a non-null target. Bullets and missiles are
        // only scheduled here, while beams and shields act at once.
        switch (WeaponType)
        {
            case 1:
                for (int i = 0; i < Fire_Point.Count; i++)
                {
                    // Only idle muzzles are scheduled. A muzzle still waiting keeps its time, and
                    // later muzzles chain their times from it.
                    if (MultiFireSequence[i] == 0)
                    {
                        // For one specific skill code only the first idle muzzle is used. Its
                        // particles and the loader tween start now over 5 seconds, and it fires
                        // after that delay. The break leaves the muzzle loop, so the other muzzles
                        // stay idle.
                        if (IS._InShip_Skill._SetSkill[skillNum].indexCode == 71103)
                        {
                            MultiFireSequence[i] = Time.time + 5f;

                            foreach (ParticleSystem go in Fire_Point[i].GetComponentsInChildren<ParticleSystem>())
                            {
                                go.Play();
                            }
                            for (int c = 0; c < Base.childCount; c++)
                            {
                                if (Base.GetChild(c).name.Equals("c_Railgun_Loader"))
                                {
                                    TweenPosition TP = Base.GetChild(c).GetComponent<TweenPosition>();

                                    TP.enabled = true;
                                    TP.duration = 5f;

                                    TP.PlayForward();
                                    break;
                                }
                            }
                            break;
                        }

                        // Muzzles are staggered: the first fires now and each next one a fraction
                        // of the interval later. With 4 muzzles and interval 0.4 the step is 0.4 *
                        // 0.3 / 4 = 0.03, giving t, t+0.03, t+0.06 and t+0.09.
                        if (i == 0)
                        {
                            MultiFireSequence[i] = Time.time;
                        }
                        else
                        {
                            MultiFireSequence[i] = MultiFireSequence[i - 1] + (tempBullet_to_Bullet_Speed * 0.3f) / MultiFireSequence.Count;
                        }
                    }
                }
                break;
            case 2:
                // Each emitter casts the same ray from Base to the aim point, capped at the aim
                // distance, so all emitters hit the same object.
                for (int i = 0; i < LS_Point.Count; i++)
                {
                    Vector3 dir = SynthesisAimPoint - Base.position;
                    float dis = dir.magnitude;
                    Ray ray = new Ray(Base.position, dir);
                    RaycastHit[] TempHits = Physics.RaycastAll(ray, dis);
                    int DirectIndex = -1;
                    // RaycastAll returns hits in no set order, so the nearest valid hit is kept by
                    // shrinking dis. It starts at the full aim distance, so only hits strictly
                    // nearer qualify. Valid hits are the target body or its direct children, a
                    // shield whose parent's tag differs from Base's, and Mission-tagged objects
                    // not named Gas.
                    for (int j = 0; j < TempHits.Length; j++)
                    {
                        if (TempHits[j].transform == target_IS.shipBody.transform || TempHits[j].transform.parent == target_IS.shipBody.transform)
                        {
                            float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                            if (dis > temp_distance)
                            {
                                dis = Vector3.Distance(TempHits[j].point, Base.position);
                                DirectIndex = j;
                            }
                        }
                        else if (TempHits[j].transform.CompareTag("Shield"))
                        {
                            if (!TempHits[j].transform.parent.CompareTag(Base.tag))
                            {
                                float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                                if (dis > temp_distance)
                                {
                                    dis = temp_distance;
                                    DirectIndex = j;
                                    continue;
                                }
                            }
                        }
                        else if (TempHits[j].transform.CompareTag("Mission"))
                        {
                            if (!TempHits[j].transform.name.Equals("Gas"))
                            {
                                float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                                if (dis > temp_distance)
                                {
                                    dis = temp_distance;
                                    DirectIndex = j;
                                }
                            }
                        }
                    }

                    // No valid hit switches this emitter off and deals no damage.
                    if (DirectIndex < 0)
                    {
                        LS_Point[i].laserOn = false;
                    }
                    else
                    {
                        LS_Point[i].target = TempHits[DirectIndex].transform;
                        LS_Point[i].laserOn = true;
                        // The beam stays lit for 70% of the shot interval, while
                        // SpecialWeaponFunction keeps its end point on the hit.
                        LS_Point[i].localTime = Time.time + (tempBullet_to_Bullet_Speed * 0.7f);

                        LS_Point[i].EndPos = TempHits[DirectIndex].point;

                        // Climbs the parent chain from the hit object until a transform with
                        // InShip_Status is found or the root is reached.
                        Transform temp_T = TempHits[DirectIndex].transform;
                        InShip_Status temp_IS = null;
                        while (true)
                        {
                            temp_IS = temp_T.GetComponent<InShip_Status>();
                            if (temp_IS == null)
                            {
                                if (temp_T == temp_T.root)
                                {
                                    break;
                                }
                                else
                                {
                                    temp_T = temp_T.parent;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }

                        if (TempHits[DirectIndex].transform.CompareTag("Shield"))
                        {
                            // Shield hits drain shield power reduced by the victim's resistance
                            // percentage. DestroyPower 20 with resistance 25 costs 20 - 20 * 25 *
                            // 0.01 = 15. The forcefield effect and shield sound then play at the
                            // shield.
                            temp_IS.ShieldPowerCost(-(DestroyPower - ((DestroyPower * temp_IS.SC.ShieldDamageResist) * 0.01f)));
                            forcefield_cs temp_FF = TempHits[DirectIndex].transform.GetComponent<forcefield_cs>();
                            temp_FF.TriggerSetting(TempHits[DirectIndex].transform.position);
                            SM._SoundDB.SoundUse(HitShieldSoundIndex, TempHits[DirectIndex].transform);
                        }
                        else
                        {
                            // Mission objects only lose hull, while ships also take the three
                            // break values. Two specific ship codes use the crack hit sound
                            // instead of the normal one.
                            if (temp_IS.SC.ThisTag.Equals("Mission"))
                            {
                                temp_IS.ChangedHull(-1 * (Weapon_Damage + Weapon_Damage_Upgrade + Weapon_Damage_Buff));

                                SM._SoundDB.SoundUse(HitNormalSoundIndex, TempHits[DirectIndex].transform);
                            }
                            else
                            {
                                temp_IS.ChangedHull(-1 * (Weapon_Damage + Weapon_Damage_Upgrade + Weapon_Damage_Buff));
                                temp_IS.ChangeBreak(BreakeType01, BreakeType02, BreakeType03);

                                if (temp_IS.shipCode == "20108" || temp_IS.shipCode == "10105")
                                {
                                    SM._SoundDB.SoundUse(HitCrackSoundIndex, TempHits[DirectIndex].transform);
                                }
                                else
                                {
                                    SM._SoundDB.SoundUse(HitNormalSoundIndex, TempHits[DirectIndex].transform);
                                }
                            }
                        }

                        // The fire sound and the owner's power cost are paid once per emitter that
                        // hit, not once per shot.
                        SM._SoundDB.SoundUse(FireOnSoundIndex, Base);

                        IS.ChangedPower(-IS._InShip_Skill._SetSkill[skillNum].usePowerInterval);
                    }
                }
                break;
            case 3:
                // The target is stored so that missiles released later home on the target of the
                // most recent shot.
                M_Target = target_IS;
                // Launch points are scheduled with the same idle check and stagger as bullet
                // muzzles.
                for (int i = 0; i < Runch_Point.Count; i++)
                {
                    if (MultiFireSequence[i] == 0)
                    {
                        if (i == 0)
                        {
                            MultiFireSequence[i] = Time.time;
                        }
                        else
                        {
                            MultiFireSequence[i] = MultiFireSequence[i - 1] + (tempBullet_to_Bullet_Speed * 0.3f) / MultiFireSequence.Count;
                        }
                    }
                }
                break;
            case 4:
                // Each shield moves under the owner ship, takes the owner body's tag, is centred
                // and rotated on the target and scaled to three times its max_Volume. Every shield
                // costs power.
                for (int i = 0; i < Shield_Point.Count; i++)
                {
                    Shield_Point[i].parent = IS.transform;
                    Shield_Point[i].tag = IS.shipBody.tag;
                    Shield_Point[i].position = target_IS.transform.position;
                    Shield_Point[i].rotation = target_IS.transform.rotation;
                    Shield_Point[i].localScale = (Vector3.one * target_IS.max_Volume) * 3;
                    Shield_Point[i].gameObject.SetActive(true);
                    IS.ChangedPower(-IS._InShip_Skill._SetSkill[skillNum].usePowerInterval);
                }
                for (int i = 0; i < LS_Point.Count; i++)
                {
                    LS_Point[i].target = target_IS.shipBody.transform;
                    LS_Point[i].laserOn = true;
                    // Beams stay lit for the aim time plus one interval from now.
                    LS_Point[i].localTime = Time.time + tempWeapon_Aimtime + tempBullet_to_Bullet_Speed;

                    Vector3 tempDir = LS_Point[i].target.position - LS_Point[i].transform.position;
                    // The beam stops short of the target centre by 1.5 times its max_Volume; at
                    // 100 units away with max_Volume 10 it ends 85 units along the direction.
                    LS_Point[i].EndPos = LS_Point[i].transform.position + tempDir.normalized * (tempDir.magnitude - (target_IS.max_Volume * 1.5f));

                    SM._SoundDB.SoundUse(FireOnSoundIndex, Base);
                }
                break;
            case 5:
                // Each emitter costs the owner usePowerInterval and changes the target's power by
                // the skill's effValue01.
                for (int i = 0; i < LS_Point.Count; i++)
                {
                    LS_Point[i].target = target_IS.shipBody.transform;
                    LS_Point[i].laserOn = true;
                    LS_Point[i].localTime = Time.time + (tempBullet_to_Bullet_Speed * 0.7f);
                    IS.ChangedPower(-IS._InShip_Skill._SetSkill[skillNum].usePowerInterval);
                    target_IS.ChangedPower(IS._InShip_Skill._SetSkill[skillNum].effValue01);
                    SM._SoundDB.SoundUse(FireOnSoundIndex, Base);
                }
                break;
            default:
                break;
        }
    }

    //2. 무기 발사 후 적중 이전에 이동가능한 명령 수행
    public void SpecialWeaponFunction(InShip_Status target_IS)
    {
        // Runs every frame after the firing logic, possibly with a null target.
        switch (WeaponType)
        {
            case 1:
                // Idle muzzles are skipped. A muzzle whose scheduled time has passed fires now and
                // returns to idle.
                for (int i = 0; i < Fire_Point.Count; i++)
                {
                    if (MultiFireSequence[i] == 0)
                    {
                        continue;
                    }

                    if (MultiFireSequence[i] < Time.time)
                    {
                        MultiFireSequence[i] = 0;
                        // A bullet is taken from the pool picked in the constructor and placed on
                        // the muzzle. It gets the sounds, owner name, speed, summed damage,
                        // lifetime, shield damage and break values.
                        if (IS.SC.ThisTag.Equals("Player"))
                        {
                            User_Bullet UB;
                            UB = BOPU.UseBullet();
                            Transform temp_T = UB.transform;
                            temp_T.position = Fire_Point[i].position;
                            temp_T.rotation = Fire_Point[i].rotation;

                            UB.SM = SM;
                            UB.HitNormalSoundIndex = HitNormalSoundIndex;
                            UB.HitCrackSoundIndex = HitCrackSoundIndex;
                            UB.HitShieldSoundIndex = HitShieldSoundIndex;

                            UB.BulletSetUp(true, IS_Name);
                            UB.speed = Bullet_Speed;
                            UB.Damage = Weapon_Damage + Weapon_Damage_Upgrade + Weapon_Damage_Buff;
                            UB.destroy_time = Destroy_Time;
                            UB.shieldDamage = DestroyPower;
                            UB.varBreakType01 = BreakeType01;
                            UB.varBreakType02 = BreakeType02;
                            UB.varBreakType03 = BreakeType03;
                        }
                        else
                        {
                            Enemy_Bullet EB;
                            EB = BOPE.UseBullet();
                            Transform temp_T = EB.transform;
                            temp_T.position = Fire_Point[i].position;
                            temp_T.rotation = Fire_Point[i].rotation;

                            EB.SM = SM;
                            EB.HitNormalSoundIndex = HitNormalSoundIndex;
                            EB.HitCrackSoundIndex = HitCrackSoundIndex;
                            EB.HitShieldSoundIndex = HitShieldSoundIndex;

                            // For one ship code the enemy bullet is set up with the name Normal
                            // instead of the owner's name, unless the skill has the wind-up code.
                            if (IS.shipCode == "20203")
                            {
                                if (IS._InShip_Skill._SetSkill[skillNum].indexCode != 71103)
                                {
                                    EB.BulletSetUp(true, "Normal");
                                }
                                else
                                {
                                    EB.BulletSetUp(true, IS_Name);
                                }
                            }
                            else
                            {
                                EB.BulletSetUp(true, IS_Name);
                            }
                            EB.speed = Bullet_Speed;
                            EB.Damage = Weapon_Damage + Weapon_Damage_Upgrade + Weapon_Damage_Buff;
                            EB.destroy_time = Destroy_Time;
                            EB.shieldDamage = DestroyPower;
                            EB.varBreakType01 = BreakeType01;
                            EB.varBreakType02 = BreakeType02;
                            EB.varBreakType03 = BreakeType03;
                        }
                        
                        SM._SoundDB.SoundUse(FireOnSoundIndex, Fire_Point[i]);

                        // Normal shots play the muzzle particles; the wind-up skill instead pulls
                        // the loader tween back over 0.3 seconds.
                        if (IS._InShip_Skill._SetSkill[skillNum].indexCode != 71103)
                        {
                            foreach (ParticleSystem go in Fire_Point[i].GetComponentsInChildren<ParticleSystem>())
                            {
                                go.Play();
                            }
                        }
                        else
                        {
                            for(int c = 0; c < Base.childCount; c++)
                            {
                                if (Base.GetChild(c).name.Equals("c_Railgun_Loader"))
                                {
                                    TweenPosition TP = Base.GetChild(c).GetComponent<TweenPosition>();

                                    TP.enabled = true;
                                    TP.duration = 0.3f;

                                    TP.PlayReverse();
                                    break;
                                }
                            }
                        }

                        // Power is paid once per bullet released.
                        IS.ChangedPower(-IS._InShip_Skill._SetSkill[skillNum].usePowerInterval);
                    }
                }
                break;
            case 2:
                // Falls back to the remembered target so lit beams keep updating.
                // SynthesisAimPoint is refreshed only while deployed with a target, so the ray
                // reuses the last aim point.
                if (target_IS == null)
                {
                    target_IS = LastTarget_IS;
                }
                for (int i = 0; i < LS_Point.Count; i++)
                {
                    // Uses the same nearest-valid-hit search as LoadWeaponFunction, but here it
                    // only moves the beam end; damage was dealt when the beam was lit.
                    if (LS_Point[i].laserOn)
                    {
                        Vector3 dir = SynthesisAimPoint - Base.position;
                        float dis = dir.magnitude;
                        Ray ray = new Ray(Base.position, dir);
                        RaycastHit[] TempHits = Physics.RaycastAll(ray, dis);
                        int DirectIndex = -1;
                        for (int j = 0; j < TempHits.Length; j++)
                        {
                            if (TempHits[j].transform == target_IS.shipBody.transform || TempHits[j].transform.parent == target_IS.shipBody.transform)
                            {
                                float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                                if (dis > temp_distance)
                                {
                                    dis = Vector3.Distance(TempHits[j].point, Base.position);
                                    DirectIndex = j;
                                }
                            }
                            else if (TempHits[j].transform.CompareTag("Shield"))
                            {
                                if (!TempHits[j].transform.parent.CompareTag(Base.tag))
                                {
                                    float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                                    if (dis > temp_distance)
                                    {
                                        dis = temp_distance;
                                        DirectIndex = j;
                                        continue;
                                    }
                                }
                            }
                            else if (TempHits[j].transform.CompareTag("Mission"))
                            {
                                if (!TempHits[j].transform.name.Equals("Gas"))
                                {
                                    float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                                    if (dis > temp_distance)
                                    {
                                        dis = temp_distance;
                                        DirectIndex = j;
                                    }
                                }
                            }
                        }

                        // With no valid hit this frame, the beam keeps its previous end point.
                        if (DirectIndex < 0)
                        {
                            continue;
                        }

                        LS_Point[i].EndPos = TempHits[DirectIndex].point;
                    }
                }
                break;
            case 3:
                // Nothing happens before a shot has stored a target. Once M_Target is set,
                // scheduled missiles are still released after the caller stops passing a target.
                if (target_IS == null)
                {
                    if (M_Target == null)
                    {
                        return;
                    }
                }
                for (int i = 0; i < Runch_Point.Count; i++)
                {
                    if (MultiFireSequence[i] == 0)
                    {
                        continue;
                    }

                    if (MultiFireSequence[i] < Time.time)
                    {
                        MultiFireSequence[i] = 0;
                        Transform temp_T;
                        // Missile launch follows the bullet path and adds homing data: the stored
                        // target, turn speed, guide time and lifetime.
                        if (IS.SC.ThisTag.Equals("Player"))
                        {
                            User_Missile UM;
                            UM = MOP.UseMissile();
                            temp_T = UM.transform;
                            temp_T.position = Runch_Point[i].position;
                            temp_T.rotation = Runch_Point[i].rotation;

                            UM.SM = SM;
                            UM.HitNormalSoundIndex = HitNormalSoundIndex;
                            UM.HitCrackSoundIndex = HitCrackSoundIndex;
                            UM.HitShieldSoundIndex = HitShieldSoundIndex;

                            UM.MissileSetUp(true, IS_Name);
                            UM.target_Ship = M_Target.transform;
                            UM.angle_speed = Weapon_Angle_Speed;
                            UM.speed = Bullet_Speed;
                            UM.guide_time = Guide_Time;
                            UM.destroy_time = Destroy_Time;
                            UM.Damage = Weapon_Damage + Weapon_Damage_Upgrade + Weapon_Damage_Buff;
                            UM.shieldDamage = DestroyPower;
                            UM.varBreakType01 = BreakeType01;
                            UM.varBreakType02 = BreakeType02;
                            UM.varBreakType03 = BreakeType03;
                            
                        }
                        else
                        {
                            Enemy_Missile EM;
                            EM = MOE.UseMissile();
                            temp_T = EM.transform;
                            temp_T.position = Runch_Point[i].position;
                            temp_T.rotation = Runch_Point[i].rotation;

                            EM.SM = SM;
                            EM.HitNormalSoundIndex = HitNormalSoundIndex;
                            EM.HitCrackSoundIndex = HitCrackSoundIndex;
                            EM.HitShieldSoundIndex = HitShieldSoundIndex;

                            EM.MissileSetUp(true, IS_Name);
                            EM.target_Ship = M_Target.transform;
                            EM.angle_speed = Weapon_Angle_Speed;
                            EM.speed = Bullet_Speed;
                            EM.guide_time = Guide_Time;
                            EM.destroy_time = Destroy_Time;
                            EM.Damage = Weapon_Damage + Weapon_Damage_Upgrade + Weapon_Damage_Buff;
                            EM.shieldDamage = DestroyPower;
                            EM.varBreakType01 = BreakeType01;
                            EM.varBreakType02 = BreakeType02;
                            EM.varBreakType03 = BreakeType03;
                        }
                        SM._SoundDB.SoundUse(FireOnSoundIndex, Runch_Point[i]);
                        // The idle sound is attached to the missile itself, so it follows the
                        // missile in flight.
                        SM._SoundDB.SoundUse(MissileIdleSoundIndex, temp_T);
                        foreach (ParticleSystem go in Runch_Point[i].GetComponentsInChildren<ParticleSystem>())
                        {
                            go.Play();
                        }

                        IS.ChangedPower(-IS._InShip_Skill._SetSkill[skillNum].usePowerInterval);
                    }
                }
                break;
            case 4:
                // While a target is present and the toggle is clear, shields follow the target and
                // beams are shortened again. LS_Point is indexed by the shield counter and each
                // beam's target comes from the last shot. So there must be at least as many
                // emitters as shields, and a shot must already have happened.
                if (target_IS != null && !IS._InShip_Skill._SetSkill[skillNum].toggleCondition)
                {
                    for (int i = 0; i < Shield_Point.Count; i++)
                    {
                        Shield_Point[i].position = target_IS.transform.position;
                        Shield_Point[i].rotation = target_IS.transform.rotation;

                        Vector3 tempDir = LS_Point[i].target.position - LS_Point[i].transform.position;
                        LS_Point[i].EndPos = LS_Point[i].transform.position + tempDir.normalized * (tempDir.magnitude - (target_IS.max_Volume * 1.5f));
                    }
                }
                else
                {
                    // Otherwise the shields are hidden and each beam's end time is set one second
                    // in the past.
                    for (int i = 0; i < Shield_Point.Count; i++)
                    {
                        Shield_Point[i].gameObject.SetActive(false);
                    }
                    for (int i = 0; i < LS_Point.Count; i++)
                    {
                        LS_Point[i].localTime = Time.time - 1;
                    }
                }
                break;
            case 5:
                // Same beam tracking as the raycast laser but without the last-target fallback;
                // with no target, every lit beam switches off at once.
                if (target_IS != null)
                {
                    for (int i = 0; i < LS_Point.Count; i++)
                    {
                        if (LS_Point[i].laserOn)
                        {
                            Vector3 dir = SynthesisAimPoint - Base.position;
                            float dis = dir.magnitude;
                            Ray ray = new Ray(Base.position, dir);
                            RaycastHit[] TempHits = Physics.RaycastAll(ray, dis);
                            int DirectIndex = -1;
                            for (int j = 0; j < TempHits.Length; j++)
                            {
                                if (TempHits[j].transform == target_IS.shipBody.transform || TempHits[j].transform.parent == target_IS.shipBody.transform)
                                {
                                    float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                                    if (dis > temp_distance)
                                    {
                                        dis = Vector3.Distance(TempHits[j].point, Base.position);
                                        DirectIndex = j;
                                    }
                                }
                                else if (TempHits[j].transform.CompareTag("Shield"))
                                {
                                    if (!TempHits[j].transform.parent.CompareTag(Base.tag))
                                    {
                                        float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                                        if (dis > temp_distance)
                                        {
                                            dis = temp_distance;
                                            DirectIndex = j;
                                            continue;
                                        }
                                    }
                                }
                                else if (TempHits[j].transform.CompareTag("Mission"))
                                {
                                    if (!TempHits[j].transform.name.Equals("Gas"))
                                    {
                                        float temp_distance = Vector3.Distance(TempHits[j].point, Base.position);
                                        if (dis > temp_distance)
                                        {
                                            dis = temp_distance;
                                            DirectIndex = j;
                                        }
                                    }
                                }
                            }

                            if (DirectIndex < 0)
                            {
                                continue;
                            }

                            LS_Point[i].EndPos = TempHits[DirectIndex].point;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < LS_Point.Count; i++)
                    {
                        if (LS_Point[i].laserOn)
                        {
                            LS_Point[i].laserOn = false;
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    //3. 무기 발사 종료 후 정해진 명령 수행
    public void EndWeaponFunction()
    {
        // Every case is empty, so the call from Weapon_Attack changes no state for any weapon
        // kind.
        switch (WeaponType)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            default:
                break;
        }
    }
}
