/*
 * Defines five enemy weapon behaviours on top of Enemy_Weapon: a sniper, a turret minigun, a
 * self-destructing bomb, a flamethrower and an electric area attack. Each constructor finds the
 * transforms it needs under the enemy's root. It then reads its stats from the Weapon element
 * whose Index matches, in an XML text asset chosen by XmlSaveLoad.InfinityModeCheck. WeaponAttack
 * is called repeatedly, adds Time.deltaTime to WeaponTimer on each call, and returns true when the
 * attack has ended; a negative WeaponTimer marks the start of a new attack, and finishing sets it
 * back to -10. The sniper and turret fire pooled EnemyBullet_Script bullets, while the bomb, flame
 * and electric weapons add damage directly to the units in the GameMng's PU list that are within
 * Distance.
 */
using System;
using System.Xml;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Volley weapon that plays an aim animation, then fires a random number of pooled bullets spread
/// across a horizontal arc of Angle degrees.
/// </summary>
class Enemy_Sniper : Enemy_Weapon
{
    /// <summary>
    /// T is the enemy's root transform; AttackObj and the muzzle particle systems are looked up by
    /// fixed child paths, so a renamed bone makes FindChild return null and the following calls
    /// throw.
    /// </summary>
    public Enemy_Sniper(string Index, Transform T)
    {
        AttackObj = T.FindChild("Attack_Object");

        // Enemy index 1000229 uses a rig rooted at Bip001 instead of Bip002; otherwise the muzzle
        // path is identical.
        if (Index != "1000229")
            Muzzle = T.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Sniper_01").GetComponentsInChildren<ParticleSystem>();
        else
            Muzzle = T.transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Sniper_01").GetComponentsInChildren<ParticleSystem>();




        TextAsset SavedData;
        // Normal play and infinity mode read different weapon tables, but both go through the same
        // parsing loop below.
        if (XmlSaveLoad.InfinityModeCheck == false)
            SavedData = Resources.Load("XML/Enemy/Ingame_Enemy_Weapon") as TextAsset;
        else
            SavedData = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon") as TextAsset;

        XmlDocument Weapon_Load = new XmlDocument();
        Weapon_Load.LoadXml(SavedData.text);

        XmlNodeList xmlnodelist_Weapon;
        xmlnodelist_Weapon = Weapon_Load.GetElementsByTagName("Weapon");

        foreach (XmlNode xmlnode_Weapon in xmlnodelist_Weapon)
        {
            // The first Weapon element whose Index text equals the argument wins and the loop
            // breaks; if none matches, every stat keeps its previous value.
            if (xmlnode_Weapon["Index"].InnerText == Index)
            {
                this.Index = xmlnode_Weapon["Index"].InnerText;
                // WeaponBullet is the upper bound for the random shot count chosen at the start of
                // each volley in WeaponAttack.
                Magazine = int.Parse(xmlnode_Weapon["WeaponBullet"].InnerText);
                // Floats are parsed with the invariant culture so a decimal point in the XML is
                // read the same on any device locale; the int.Parse calls use the current culture.
                Aimtime = float.Parse(xmlnode_Weapon["AimTime"].InnerText, CultureInfo.InvariantCulture);
                BulletSpeed = float.Parse(xmlnode_Weapon["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                // MaxAngle and Angle both start at the table value; Angle is the width of the
                // firing arc used for bullet spread.
                MaxAngle = Angle = int.Parse(xmlnode_Weapon["Angle"].InnerText);
                Distance = int.Parse(xmlnode_Weapon["Distance"].InnerText);

                // Damage grows linearly with play distance and difficulty: base 10,
                // IncreaseDamageFactor 0.5, PlayDistance 4 and DifficultFactor 1 give 10 +
                // RoundToInt(10 × 0.5 × 4 × 1) = 30.
                Damage = int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    + Mathf.RoundToInt(int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    * float.Parse(xmlnode_Weapon["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture)
                    * XmlSaveLoad.Game_Data.PlayDistance
                    * XmlSaveLoad.Game_Data.DifficultFactor);

                // The three break values are copied onto every bullet as Panic, Fracture and Bleed
                // in that order.
                StatusEffect[0] = int.Parse(xmlnode_Weapon["IncreaseBreakType01"].InnerText);
                StatusEffect[1] = int.Parse(xmlnode_Weapon["IncreaseBreakType02"].InnerText);
                StatusEffect[2] = int.Parse(xmlnode_Weapon["IncreaseBreakType03"].InnerText);

                FireOnSoundIndex = xmlnode_Weapon["FireOnSoundIndex"].InnerText;
                FireStartSoundIndex = xmlnode_Weapon["FireStartSoundIndex"].InnerText;
                FireOffSoundIndex = xmlnode_Weapon["FireOffSoundIndex"].InnerText;
                break;
            }
        }

        // Turns AttackObj left by half the arc so that the random yaw of 0 to Angle-1 added per
        // bullet spreads around the original facing; with Angle 45, -45/2 is -22 in integer
        // division, and shots land from -22 to +22 degrees.
        AttackObj.transform.rotation *= Quaternion.Euler(0f, -Angle / 2, 0f);
    }


    /// <summary>
    /// Each call advances one frame of the volley; the method returns true once, when the volley is
    /// complete or AttackStop is set, after which WeaponTimer is -10 and the next call starts a
    /// fresh volley.
    /// </summary>
    public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
    {
        /********************************************************/
        // if weapon aim start before reset.
        if (WeaponTimer < 0)
        {
            // Start of a volley: clear any stale stop request, enter the attack animation and let
            // the aim script track the target.
            AttackStop = false;
            anim.SetBool("Attack", true);
            // Random.Range on ints excludes the upper bound, so Magazine 10 gives 5 to 9 shots;
            // Magazine 1 rounds 0.5 down to 0 and gives 0 shots, ending the volley on this same
            // call.
            FireBullet = UnityEngine.Random.Range(Mathf.RoundToInt(Magazine * 0.5f), Magazine);
            WeaponTimer = 0;
            AimScript.IsAiming = true;
        }

        /********************************************************/
        // Base Layer State Information Assignment
        CurrentBaseState = anim.GetCurrentAnimatorStateInfo(0);
        // Shot n fires once WeaponTimer reaches Aimtime + BulletSpeed × n, so Aimtime 1 and
        // BulletSpeed 0.2 fire at 1.0, 1.2, 1.4 seconds; at most one shot is fired per call, so
        // slow frames delay later shots.
        WeaponTimer += Time.deltaTime;


        /********************************************************/
        // weapon of the bullet sprayed to the front.
        if (CurrentFireBullet < FireBullet && WeaponTimer >= Aimtime + BulletSpeed * CurrentFireBullet)
        {
            // The AudioSource and the resolved fire sound are fetched once, on the first shot, and
            // reused for every later shot.
            if (SoundPlay == null)
            {
                SoundPlay = anim.gameObject.GetComponent<AudioSource>();
                FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            else
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }

            // The TweenPosition on the aim script's weapon position is enabled only for the first
            // shot and stays on until the volley ends.
            if (CurrentFireBullet == 0)
            {
                AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().enabled = true;
            }

            // Every muzzle particle system plays on every shot; Muzzle[0] is also the spawn point
            // below, so at least one must exist.
            for (int i = 0; i < Muzzle.Length; i++)
            {
                Muzzle[i].Play();
            }

            // Yaw offset within the arc and a small upward pitch of 2 to 5 degrees, both integer
            // because the int overload of Random.Range is used.
            int Angle_Tmp = UnityEngine.Random.Range ( 0 , Angle );
            int ranX = UnityEngine.Random.Range(2, 6);
            // Bullets come from the shared pool, so every field they read is overwritten here
            // rather than relying on defaults.
            EnemyBullet_Script Bullet = IBP.Enemy_UseBullet();
            Bullet.transform.position = Muzzle[0].transform.position;
            Bullet.StartPosition = Bullet.transform.position;
            // The spread is applied on top of AttackObj's rotation, which the constructor already
            // turned by half the arc.
            Bullet.transform.rotation = AttackObj.rotation * Quaternion.Euler(ranX, Angle_Tmp, 0);
            Bullet.Panic = StatusEffect[0];
            Bullet.Fracture = StatusEffect[1];
            Bullet.Bleed = StatusEffect[2];
            Bullet.Damage = Damage;
            Bullet.Distance = Distance;
            // MotherObj is the root of the firing enemy, taken from the animator's transform.
            Bullet.MotherObj = anim.transform.root.gameObject;

            // Counting after the shot makes the next shot wait one more BulletSpeed interval.
            CurrentFireBullet++;
        }
        // Runs on the same call as the last shot, so the volley ends as soon as the final bullet
        // leaves.
        if (CurrentFireBullet >= FireBullet || AttackStop)
        {
            AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().enabled = false;

            // Aiming is switched off only if the animator is still in the Other_Aim state; in any
            // other state IsAiming stays as it is.
            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Other_Aim"))
            {
                AimScript.IsAiming = false;
            }

            anim.SetBool("Attack", false);
            anim.SetTrigger("TurnEndTrigger");
            AttackStop = false;
            // -10 rather than 0 so the next call takes the start branch and rolls a new shot
            // count.
            WeaponTimer = -10f;
            FireBullet = CurrentFireBullet = 0;
            return true;
        }
        return false;
        /********************************************************/
    }
}
/// <summary>
/// Turret version of the volley weapon: same shot timing and bullet spread as the sniper, but
/// without animator parameters or aim flags.
/// </summary>
class Enemy_TurretMinigun : Enemy_Weapon
{
    public Enemy_TurretMinigun(string Index, Transform T)
    {
        // AttackObj and the muzzle both sit under the upper turret, so bullets inherit the
        // turret's current rotation.
        AttackObj = T.FindChild("Center/Center 1/Object010/Upper_Turret/Attack_Object");

        TextAsset SavedData;
        if (XmlSaveLoad.InfinityModeCheck == false)
            SavedData = Resources.Load("XML/Enemy/Ingame_Enemy_Weapon") as TextAsset;
        else
            SavedData = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon") as TextAsset;

        Muzzle = T.transform.FindChild("Center/Center 1/Object010/Upper_Turret/BulletShoot").GetComponentsInChildren<ParticleSystem>();

        XmlDocument Weapon_Load = new XmlDocument();
        Weapon_Load.LoadXml(SavedData.text);

        XmlNodeList xmlnodelist_Weapon;
        xmlnodelist_Weapon = Weapon_Load.GetElementsByTagName("Weapon");

        foreach (XmlNode xmlnode_Weapon in xmlnodelist_Weapon)
        {
            if (xmlnode_Weapon["Index"].InnerText == Index)
            {
                this.Index = xmlnode_Weapon["Index"].InnerText;
                Magazine = int.Parse(xmlnode_Weapon["WeaponBullet"].InnerText);
                Aimtime = float.Parse(xmlnode_Weapon["AimTime"].InnerText, CultureInfo.InvariantCulture);
                BulletSpeed = float.Parse(xmlnode_Weapon["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                MaxAngle = Angle = int.Parse(xmlnode_Weapon["Angle"].InnerText);

                // TriggerTurnAngle is stored as TurnSpeed; nothing in this class reads it.
                TurnSpeed = int.Parse( xmlnode_Weapon["TriggerTurnAngle"].InnerText);

                Distance = int.Parse(xmlnode_Weapon["Distance"].InnerText);

                Damage = int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    + Mathf.RoundToInt(int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    * float.Parse(xmlnode_Weapon["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture)
                    * XmlSaveLoad.Game_Data.PlayDistance
                    * XmlSaveLoad.Game_Data.DifficultFactor);

                StatusEffect[0] = int.Parse(xmlnode_Weapon["IncreaseBreakType01"].InnerText);
                StatusEffect[1] = int.Parse(xmlnode_Weapon["IncreaseBreakType02"].InnerText);
                StatusEffect[2] = int.Parse(xmlnode_Weapon["IncreaseBreakType03"].InnerText);

                FireOnSoundIndex = xmlnode_Weapon["FireOnSoundIndex"].InnerText;
                FireStartSoundIndex = xmlnode_Weapon["FireStartSoundIndex"].InnerText;
                FireOffSoundIndex = xmlnode_Weapon["FireOffSoundIndex"].InnerText;
                break;
            }
        }

        // Same half-arc offset as the sniper, so random yaw from 0 to Angle-1 spreads around the
        // turret's forward direction.
        AttackObj.transform.rotation *= Quaternion.Euler(0f, -Angle / 2, 0f);

        // The laser effect under the turret is given the weapon's range so its length matches
        // Distance.
        T.FindChild("Center/Center 1/Object010/Upper_Turret/Laser Particle/Gun").GetComponent<Ingame_LaserScript>().Distance = Distance;

    } 

    /// <summary>
    /// Returns true once per volley; unlike the sniper it leaves the Attack bool, IsAiming and the
    /// tween untouched.
    /// </summary>
    public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
    {
        /********************************************************/
        // if weapon aim start before reset.

        if (WeaponTimer < 0)
        {
            AttackStop = false;
            // Shot count from half the magazine, rounded, up to Magazine - 1; Magazine 8 gives 4
            // to 7 shots.
            FireBullet = UnityEngine.Random.Range(Mathf.RoundToInt(Magazine * 0.5f), Magazine);
            WeaponTimer = 0;
        }

        /********************************************************/

        WeaponTimer += Time.deltaTime;

        /********************************************************/
        // weapon of the bullet sprayed to the front.

        if (CurrentFireBullet < FireBullet && WeaponTimer >= Aimtime + BulletSpeed * CurrentFireBullet)
        {
            // Sound handling matches the sniper: the AudioSource and sound are resolved on the
            // first shot only.
            if (SoundPlay == null)
            {
                SoundPlay = anim.gameObject.GetComponent<AudioSource>();
                FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            else
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }

            for (int i = 0; i < Muzzle.Length; i++)
            {
                Muzzle[i].Play();
            }

            int Angle_Tmp = UnityEngine.Random.Range(0, Angle);
            int ranX = UnityEngine.Random.Range(2, 6);
            EnemyBullet_Script Bullet = IBP.Enemy_UseBullet();
            // Muzzle[0] is the spawn point, so the BulletShoot object must contain at least one
            // particle system.
            Bullet.transform.position = Muzzle[0].transform.position;
            Bullet.StartPosition = Bullet.transform.position;
            Bullet.transform.rotation = AttackObj.rotation * Quaternion.Euler(ranX, Angle_Tmp, 0);
            Bullet.Panic = StatusEffect[0];
            Bullet.Fracture = StatusEffect[1];
            Bullet.Bleed = StatusEffect[2];
            Bullet.Damage = Damage;
            Bullet.Distance = Distance;
            Bullet.MotherObj = anim.transform.root.gameObject;
            CurrentFireBullet++;
        }

        if (CurrentFireBullet >= FireBullet || AttackStop)
        {
            AttackStop = false;
            // Resetting to -10 makes the next call roll a new shot count and restart the aim
            // delay.
            WeaponTimer = -10f;
            CurrentFireBullet = FireBullet = 0;
            return true;
        }
        return false;
        /********************************************************/
    }
}

/// <summary>
/// Suicide bomb: after Aimtime it damages every living unit in range once, spawns an explosion and
/// disables its own enemy.
/// </summary>
class Enemy_Boom : Enemy_Weapon
{
    /// <summary>
    /// Reference to the GameMng on the main camera, whose PU list supplies the units that can be
    /// hit.
    /// </summary>
    private GameMng IngameMng;

    public Enemy_Boom(string Index, Transform T)
    {
        AttackObj = T.FindChild("Attack_Object");
        // Camera.main is looked up once here; if it has no GameMng, WeaponAttack throws when it
        // reads PU.
        IngameMng = Camera.main.GetComponent<GameMng>();

        TextAsset SavedData;
        if (XmlSaveLoad.InfinityModeCheck == false)
            SavedData = Resources.Load("XML/Enemy/Ingame_Enemy_Weapon") as TextAsset;
        else
            SavedData = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon") as TextAsset;

        XmlDocument Weapon_Load = new XmlDocument();
        Weapon_Load.LoadXml(SavedData.text);

        XmlNodeList xmlnodelist_Weapon;
        xmlnodelist_Weapon = Weapon_Load.GetElementsByTagName("Weapon");

        foreach (XmlNode xmlnode_Weapon in xmlnodelist_Weapon)
        {
            if (xmlnode_Weapon["Index"].InnerText == Index)
            {
                this.Index = xmlnode_Weapon["Index"].InnerText;
                Magazine = int.Parse(xmlnode_Weapon["WeaponBullet"].InnerText);
                Aimtime = float.Parse(xmlnode_Weapon["AimTime"].InnerText, CultureInfo.InvariantCulture);
                BulletSpeed = float.Parse(xmlnode_Weapon["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                MaxAngle = Angle = int.Parse(xmlnode_Weapon["Angle"].InnerText);
                Distance = int.Parse(xmlnode_Weapon["Distance"].InnerText);

                Damage = int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    + Mathf.RoundToInt(int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    * float.Parse(xmlnode_Weapon["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture)
                    * XmlSaveLoad.Game_Data.PlayDistance
                    * XmlSaveLoad.Game_Data.DifficultFactor);

                StatusEffect[0] = int.Parse(xmlnode_Weapon["IncreaseBreakType01"].InnerText);
                StatusEffect[1] = int.Parse(xmlnode_Weapon["IncreaseBreakType02"].InnerText);
                StatusEffect[2] = int.Parse(xmlnode_Weapon["IncreaseBreakType03"].InnerText);

                FireOnSoundIndex = xmlnode_Weapon["FireOnSoundIndex"].InnerText;
                FireStartSoundIndex = xmlnode_Weapon["FireStartSoundIndex"].InnerText;
                FireOffSoundIndex = xmlnode_Weapon["FireOffSoundIndex"].InnerText;
                break;
            }
        }
    }

    /// <summary>
    /// Returns true on the call that detonates, or when AttackStop cancels the attack before
    /// Aimtime is reached.
    /// </summary>
    public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
    {
        /********************************************************/
        // if weapon aim start before reset.

        if (WeaponTimer < 0)
        {
            // A new attack starts the arming animation and restarts the countdown toward Aimtime.
            AttackStop = false;
            WeaponTimer = 0f;
            anim.SetBool("Attack", true);
        }

        /********************************************************/

        WeaponTimer += Time.deltaTime;

        // Detonation happens once: the enemy disables its own animator below, and the method
        // returns straight away.
        if (WeaponTimer >= Aimtime)
        {
            if (SoundPlay == null)
            {
                SoundPlay = anim.gameObject.GetComponent<AudioSource>();
                FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            else
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }

            // Every unit in PU is checked, with no facing test, so the blast covers a full sphere
            // of radius Distance around the enemy.
            for (int i = 0; i < IngameMng.PU.Count; i++)
            {
                if (!IngameMng.PU[i].Dead && Vector3.Distance(IngameMng.PU[i].transform.position, anim.transform.position) <= Distance)
                {
                    // Dodge roll from 1 to 100: a unit with DefaultDodge + DodgeBuff of 30 dodges
                    // on rolls 1 to 29, a 29 percent chance; a dodged unit gets neither damage nor
                    // status.
                    int dam_dodge = UnityEngine.Random.Range(1, 101);

                    if ( dam_dodge < IngameMng.PU[i].DefaultDodge + IngameMng.PU[i].DodgeBuff )
                    {
                        IngameMng.PU[i].UnitUI.GetComponent<HUDText>().Add("Dodge!", Color.red, 0f);
                        continue;
                    }

                    // Only a unit whose CurrentHealth is already at or below zero here is switched
                    // to ragdoll: its rigidbodies go non-kinematic and its collider and animator
                    // are turned off.
                    if (IngameMng.PU[i].CurrentHealth <= 0)
                    {
                        Component[] RB = IngameMng.PU[i].GetComponentsInChildren(typeof(Rigidbody));
                        foreach (Rigidbody rb in RB)
                        {
                            rb.isKinematic = false;
                        }
                        IngameMng.PU[i].GetComponent<Collider>().enabled = false;
                        IngameMng.PU[i].GetComponent<Animator>().enabled = false;
                        // The second rigidbody under the unit gets an instant 100-unit velocity
                        // change away from the bomb, so the unit needs at least two rigidbodies.
                        IngameMng.PU[i].GetComponentsInChildren(typeof(Rigidbody))[1].GetComponent<Rigidbody>().AddForce(Vector3.Normalize(IngameMng.PU[i].transform.position - anim.transform.position) * 100f, ForceMode.VelocityChange);
                    }

                    // Damage is added to ShieldDamage while the unit has any shield and to Damage
                    // otherwise; this method does not subtract health itself.
                    if (IngameMng.PU[i].CurrentShield != 0)
                    {
                        IngameMng.PU[i].ShieldDamage += Damage;
                    }
                    else
                    {
                        IngameMng.PU[i].Damage += Damage;
                    }
                    // Status effects are added whatever the shield state.
                    IngameMng.PU[i].PanicStatus += StatusEffect[0];
                    IngameMng.PU[i].FractureStatus += StatusEffect[1];
                    IngameMng.PU[i].BleedStatus += StatusEffect[2];
                }
            }

            // The explosion prefab is loaded from Resources each time the bomb detonates.
            GameObject Obj = Resources.Load("Particles/Ingame_P_Prefab/DroneBomb") as GameObject;

            // The effect spawns 7 units above the enemy and is destroyed after one second.
            GameObject Boom = UnityEngine.Object.Instantiate(Obj, anim.transform.position + new Vector3(0, 7, 0), Quaternion.identity) as GameObject;

            UnityEngine.Object.Destroy(Boom, 1.0f);

            // The bomber takes 1000 damage and has its animator, drone model and mesh renderer
            // turned off, while its collider body goes non-kinematic and drops under physics.
            anim.GetComponent<Enemy_Unit>().CurrentHealth -= 1000;
            anim.GetComponent<Animator>().enabled = false;
            anim.transform.FindChild("SD_Drone").gameObject.SetActive(false);
            anim.transform.FindChild("Collider").GetComponent<Rigidbody>().isKinematic = false;
            anim.GetComponentInChildren<MeshRenderer>().enabled = false;

            return true;
        }

        // A cancel before detonation ends the attack without damage and resets the timer for the
        // next attempt.
        if (AttackStop)
        {
            WeaponTimer = -10f;
            anim.SetBool("Attack", false);
            AttackStop = false;
            return true;
        }
        return false;
    }
}

/// <summary>
/// Flamethrower that damages units inside a horizontal cone in front of AttackObj at fixed
/// intervals while the animator is in the Fire state.
/// </summary>
class Enemy_Flame : Enemy_Weapon
{
    private GameMng IngameMng;

    public Enemy_Flame(string Index, Transform T)
    {
        // AttackObj sits on the left forearm, so the cone follows the arm's animation.
        AttackObj = T.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Bip002 Neck/Bip002 L Clavicle/Bip002 L UpperArm/Bip002 L Forearm/Attack_Object");
        IngameMng = Camera.main.GetComponent<GameMng>();

        TextAsset SavedData;
        if (XmlSaveLoad.InfinityModeCheck == false)
            SavedData = Resources.Load("XML/Enemy/Ingame_Enemy_Weapon") as TextAsset;
        else
            SavedData = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon") as TextAsset;


        XmlDocument Weapon_Load = new XmlDocument();
        Weapon_Load.LoadXml(SavedData.text);

        XmlNodeList xmlnodelist_Weapon;
        xmlnodelist_Weapon = Weapon_Load.GetElementsByTagName("Weapon");

        foreach (XmlNode xmlnode_Weapon in xmlnodelist_Weapon)
        {
            if (xmlnode_Weapon["Index"].InnerText == Index)
            {
                this.Index = xmlnode_Weapon["Index"].InnerText;
                Magazine = int.Parse(xmlnode_Weapon["WeaponBullet"].InnerText);
                Aimtime = float.Parse(xmlnode_Weapon["AimTime"].InnerText, CultureInfo.InvariantCulture);
                BulletSpeed = float.Parse(xmlnode_Weapon["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                MaxAngle = Angle = int.Parse(xmlnode_Weapon["Angle"].InnerText);
                Distance = int.Parse(xmlnode_Weapon["Distance"].InnerText);

                Damage = int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    + Mathf.RoundToInt(int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    * float.Parse(xmlnode_Weapon["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture)
                    * XmlSaveLoad.Game_Data.PlayDistance
                    * XmlSaveLoad.Game_Data.DifficultFactor);

                StatusEffect[0] = int.Parse(xmlnode_Weapon["IncreaseBreakType01"].InnerText);
                StatusEffect[1] = int.Parse(xmlnode_Weapon["IncreaseBreakType02"].InnerText);
                StatusEffect[2] = int.Parse(xmlnode_Weapon["IncreaseBreakType03"].InnerText);

                FireOnSoundIndex = xmlnode_Weapon["FireOnSoundIndex"].InnerText;
                FireStartSoundIndex = xmlnode_Weapon["FireStartSoundIndex"].InnerText;
                FireOffSoundIndex = xmlnode_Weapon["FireOffSoundIndex"].InnerText;
                break;
            }
        }
    }

    public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
    {
        /********************************************************/
        // if weapon aim start before reset.

        if (WeaponTimer < 0)
        {
            AttackStop = false;
            WeaponTimer = 0f;
            anim.SetBool("Attack", true);

            // All three sound entries are resolved on the first attack and cached; the fire-on
            // sound plays each time an attack begins.
            if (SoundPlay == null)
            {
                SoundPlay = anim.gameObject.GetComponent<AudioSource>();
                FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                FireStartSoundStatus = Ingame_Sound_Manager.AudioInjection(FireStartSoundIndex);
                FIreOffSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOffSoundIndex);

                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            else
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
        }

        /********************************************************/
        // Weapon Attack

        CurrentBaseState = anim.GetCurrentAnimatorStateInfo(0);

        // Draws the reach of the flame in the scene view.
        Debug.DrawRay(AttackObj.position, AttackObj.forward * Distance, Color.red);

        // Time is counted only in the Fire state, so the wind-up animation before it does not use
        // up damage ticks.
        if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Fire"))
        {
            WeaponTimer += Time.deltaTime;
            // Tick n happens at BulletSpeed × n seconds in the Fire state, so the first tick comes
            // on the first Fire-state call; BulletSpeed 0.25 ticks at 0, 0.25, 0.5 seconds.
            if (WeaponTimer >= BulletSpeed * CurrentFireBullet)
            {
                // The flame particles and start sound begin on the first tick and run until the
                // attack ends.
                if (CurrentFireBullet == 0)
                {
                    Ingame_Sound_Manager.Audio_Play(SoundPlay, FireStartSoundStatus);
                    AttackObj.GetComponentInChildren<ParticleSystem>().Play(true);
                }

                for (int i = 0; i < IngameMng.PU.Count; i++)
                {
                    if (!IngameMng.PU[i].Dead && Vector3.Distance(IngameMng.PU[i].transform.position, anim.transform.position) <= Distance)
                    {
                        // Compares the flattened forward with the direction to the unit; a unit
                        // hits only within half of Angle on either side, so Angle 60 covers 30
                        // degrees each way.
                        if (Vector3.Angle(new Vector3(AttackObj.forward.x, 0, AttackObj.forward.z), Vector3.Normalize(IngameMng.PU[i].transform.position - new Vector3(anim.transform.position.x, 0, anim.transform.position.z))) <= Angle * 0.5f)
                        {
                            // Same dodge rule as the bomb: a roll of 1 to 100 below the unit's
                            // total dodge skips it for this tick only.
                            int dam_dodge = UnityEngine.Random.Range(1, 101);

                            if (dam_dodge < IngameMng.PU[i].DefaultDodge + IngameMng.PU[i].DodgeBuff)
                            {
                                IngameMng.PU[i].UnitUI.GetComponent<HUDText>().Add("Dodge!", Color.red, 0f);
                                continue;
                            }

                            // Ragdoll is triggered when the unit has no shield and this hit's
                            // Damage would take its health to zero or below.
                            if (IngameMng.PU[i].CurrentShield == 0 && IngameMng.PU[i].CurrentHealth <= Damage)
                            {
                                Component[] RB = IngameMng.PU[i].GetComponentsInChildren(typeof(Rigidbody));
                                foreach (Rigidbody rb in RB)
                                {
                                    rb.isKinematic = false;
                                }
                                IngameMng.PU[i].GetComponent<Collider>().enabled = false;
                                IngameMng.PU[i].GetComponent<Animator>().enabled = false;
                            }

                            if (IngameMng.PU[i].CurrentShield != 0)
                            {
                                IngameMng.PU[i].ShieldDamage += Damage;
                            }
                            else
                            {
                                IngameMng.PU[i].Damage += Damage;
                            }
                            IngameMng.PU[i].PanicStatus += StatusEffect[0];
                            IngameMng.PU[i].FractureStatus += StatusEffect[1];
                            IngameMng.PU[i].BleedStatus += StatusEffect[2];
                        }
                    }
                }
                CurrentFireBullet++;
            }
        }
        // Because && binds tighter than ||, the attack ends either when at least one tick has
        // happened and the animator is back in Idle, or whenever AttackStop is set.
        if (CurrentFireBullet != 0 && CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Idle") || AttackStop)
        {
            AttackObj.GetComponentInChildren<ParticleSystem>().Stop(true);
            // Stops the particles and switches off the enemy's audio before the reset.
            Ingame_Sound_Manager.Audio_Off(anim.gameObject);

            WeaponTimer = -10f;
            CurrentFireBullet = 0;
            anim.SetBool("Attack", false);
            AttackStop = false;
            return true;
        }
        return false;
    }
}

/// <summary>
/// Area pulse weapon that damages every living unit within Distance at fixed intervals, with no
/// facing test.
/// </summary>
class Enemy_Electric : Enemy_Weapon
{
    private GameMng IngameMng;

    public Enemy_Electric(string Index, Transform T)
    {
        AttackObj = T.FindChild("Attack_Object");
        IngameMng = Camera.main.GetComponent<GameMng>();

        TextAsset SavedData;
        if (XmlSaveLoad.InfinityModeCheck == false)
            SavedData = Resources.Load("XML/Enemy/Ingame_Enemy_Weapon") as TextAsset;
        else
            SavedData = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon") as TextAsset;

        XmlDocument Weapon_Load = new XmlDocument();
        Weapon_Load.LoadXml(SavedData.text);

        XmlNodeList xmlnodelist_Weapon;
        xmlnodelist_Weapon = Weapon_Load.GetElementsByTagName("Weapon");

        foreach (XmlNode xmlnode_Weapon in xmlnodelist_Weapon)
        {
            if (xmlnode_Weapon["Index"].InnerText == Index)
            {
                this.Index = xmlnode_Weapon["Index"].InnerText;
                Magazine = int.Parse(xmlnode_Weapon["WeaponBullet"].InnerText);
                Aimtime = float.Parse(xmlnode_Weapon["AimTime"].InnerText, CultureInfo.InvariantCulture);
                BulletSpeed = float.Parse(xmlnode_Weapon["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
                MaxAngle = Angle = int.Parse(xmlnode_Weapon["Angle"].InnerText);
                Distance = int.Parse(xmlnode_Weapon["Distance"].InnerText);

                Damage = int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    + Mathf.RoundToInt(int.Parse(xmlnode_Weapon["Damage"].InnerText)
                    * float.Parse(xmlnode_Weapon["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture)
                    * XmlSaveLoad.Game_Data.PlayDistance
                    * XmlSaveLoad.Game_Data.DifficultFactor);

                StatusEffect[0] = int.Parse(xmlnode_Weapon["IncreaseBreakType01"].InnerText);
                StatusEffect[1] = int.Parse(xmlnode_Weapon["IncreaseBreakType02"].InnerText);
                StatusEffect[2] = int.Parse(xmlnode_Weapon["IncreaseBreakType03"].InnerText);

                FireOnSoundIndex = xmlnode_Weapon["FireOnSoundIndex"].InnerText;
                FireStartSoundIndex = xmlnode_Weapon["FireStartSoundIndex"].InnerText;
                FireOffSoundIndex = xmlnode_Weapon["FireOffSoundIndex"].InnerText;
                break;
            }
        }
    }

    public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
    {
        /********************************************************/
        // if weapon aim start before reset.

        if (WeaponTimer < 0)
        {
            // Only a negative timer is reset; nothing in this class sets it negative again, so the
            // tick count keeps running across calls.
            WeaponTimer = 0f;
        }

        /********************************************************/
        // Weapon Attack
        WeaponTimer += Time.deltaTime;

        // Pulse n fires once WeaponTimer reaches BulletSpeed × n; the first fires at once, and
        // BulletSpeed 0.5 pulses at 0, 0.5, 1.0 seconds.
        if ( WeaponTimer >= BulletSpeed * CurrentFireBullet)
        {
            if (SoundPlay == null)
            {
                SoundPlay = anim.gameObject.GetComponent<AudioSource>();
                FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            else
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }

            for (int i = 0; i < IngameMng.PU.Count; i++)
            {
                // Range is measured from the enemy's own position; Angle is not used, so units
                // behind the enemy are hit too.
                if (!IngameMng.PU[i].Dead && Vector3.Distance(anim.transform.position, IngameMng.PU[i].transform.position) <= Distance)
                {
                    int dam_dodge = UnityEngine.Random.Range(1, 101);

                    if (dam_dodge < IngameMng.PU[i].DefaultDodge + IngameMng.PU[i].DodgeBuff)
                    {
                        IngameMng.PU[i].UnitUI.GetComponent<HUDText>().Add("Dodge!", Color.red, 0f);
                        continue;
                    }

                    // As with the bomb, only units already at or below zero health are ragdolled
                    // and pushed away.
                    if (IngameMng.PU[i].CurrentHealth <= 0)
                    {
                        Component[] RB = IngameMng.PU[i].GetComponentsInChildren(typeof(Rigidbody));
                        foreach (Rigidbody rb in RB)
                        {
                            rb.isKinematic = false;
                        }
                        IngameMng.PU[i].GetComponent<Collider>().enabled = false;
                        IngameMng.PU[i].GetComponent<Animator>().enabled = false;
                        IngameMng.PU[i].GetComponentsInChildren(typeof(Rigidbody))[1].GetComponent<Rigidbody>().AddForce(Vector3.Normalize(IngameMng.PU[i].transform.position - anim.transform.position) * 100f, ForceMode.VelocityChange);
                    }

                    if (IngameMng.PU[i].CurrentShield != 0)
                    {
                        IngameMng.PU[i].ShieldDamage += Damage;
                    }
                    else
                    {
                        IngameMng.PU[i].Damage += Damage;
                    }
                    IngameMng.PU[i].PanicStatus += StatusEffect[0];
                    IngameMng.PU[i].FractureStatus += StatusEffect[1];
                    IngameMng.PU[i].BleedStatus += StatusEffect[2];
                }
            }
            // One pulse per call at most, even if several intervals passed since the last call.
            CurrentFireBullet++;
        }
        // Every path returns false, so this method never signals the end of the attack to its
        // caller.
        return false;
    }
}
