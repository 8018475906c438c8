/*
 * Fires homing lasers. On each shot it takes three lasers from the bullet pool and hands each one
 * every living enemy and generator inside the weapon's range and cone. WeaponAttack is called
 * again and again while the attack runs. WeaponTimer and FireBullet carry over between those calls
 * and pace the shots. WeaponChange must run first, because it fills Muzzle and firing reads
 * Muzzle[0]. The attack stops firing once Bullet shots are out or the magazine is empty, and it
 * returns true only when the animator reaches Hide.
 */
using UnityEngine;
using System.Collections.Generic;

class HommingLaser : Player_Weapon
{
    /// <summary>
    /// Copies every stat from the Equip record. Name is set only for the "Kor" and "Eng" language
    /// settings; any other value leaves Name as it was. MaxMagazine and RemainMaxMagazine start
    /// equal.
    /// </summary>
    public HommingLaser

(Equip equip, Transform T) {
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

    /// <summary>
    /// Shows the main weapon object, hides the sub weapon and marks the main weapon as held. Muzzle
    /// is filled only while it is empty, so the particle lookup runs once per weapon instance.
    /// Always returns false.
    /// </summary>
    public override bool WeaponChange(WeaponAIM AimScript)
    {
        AimScript.SubWeaponObject.SetActive(false);
        AimScript.MainWeaponObject.SetActive(true);
        AimScript.SubWeaponHold = false;
        AimScript.MainWeaponHold = true;
        if (Muzzle.Length == 0)
        {
            Muzzle = AimScript.MainWeaponObject.GetComponentsInChildren<ParticleSystem>();
        }
        return false;
    }

    public override bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
    {
        // A negative timer marks a fresh attack. The end of an attack sets the timer to -10, so
        // this setup runs once per attack.
        if (WeaponTimer < 0f)
        {
            WeaponTimer = 0f;
            PU.anim.SetTrigger("OtherTrigger");
            PU.anim.SetBool("Attack", true);
            AimScript.IsAiming = true;
        }
        CurrentBaseState = PU.anim.GetCurrentAnimatorStateInfo(0);
        WeaponTimer += Time.deltaTime;

        // Shot n fires once the timer passes the aim time plus n times BulletSpeed. For example,
        // aim 1.0 and BulletSpeed 0.2 give shots at 1.0, 1.2 and 1.4. At most one shot fires per
        // call.
        if (FireBullet < Bullet && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
        {
            if(SoundPlay == null)
            {
                SoundPlay = PU.anim.gameObject.GetComponent<AudioSource>();
                FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            else
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            if (FireBullet == 0)
            {
                AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().PlayForward();
            }

            for (int i = 0; i < Muzzle.Length; i++)
                Muzzle[i].Play();
            int DMG = 0;
            // The one-shot item buff is added here and then cleared, so only this shot's three
            // lasers get it.
            DMG = Damage + PU.DefaultDamage + PU.ItemDamageBuff + PU.MeleeWeaponDamageBuff;
            PU.ItemDamageBuff = 0;

            // The target list is built once per shot and shared by all three lasers.
            List<Transform> Targetlist = new List<Transform>();

            for (int i = 0; i < IngameMng.EU.Count; i++)
            {
                float Dist = Vector3.Distance(PU.transform.position, IngameMng.EU[i].transform.position);
                if (!IngameMng.EU[i].Dead && Dist <= Distance)
                {
                    // Cone test with half-angle (CurrentAngle - MainWeaponAngleDebuff) / 2. For
                    // example, 60 and 10 give 25 degrees either side of forward.
                    if (Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.EU[i].transform.position - PU.transform.position)) <= (CurrentAngle - PU.MainWeaponAngleDebuff) / 2f)
                    {
                        Targetlist.Add(IngameMng.EU[i].transform);
                    }
                }
            }

            for (int i = 0; i < IngameMng.KappaGenerator.Length; i++)
            {
                float Dist = Vector3.Distance(PU.transform.position, IngameMng.KappaGenerator[i].transform.position);
                // Generators get 3 extra units of range and are skipped once their health is zero
                // or below.
                if (IngameMng.KappaGenerator[i].CurrentHealth > 0 && Dist <= Distance + 3)
                {
                    if (Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.KappaGenerator[i].transform.position - PU.transform.position)) <= (CurrentAngle - PU.MainWeaponAngleDebuff) / 2f)
                    {
                        Targetlist.Add(IngameMng.KappaGenerator[i].transform);
                    }
                }
            }


            for (int i = 0; i < 3; i++)
            {
                // Yaw is picked from the widened spread and centred on forward. For example,
                // CurrentAngle 40 with a debuff of 10 gives a range of about -25 to +25 degrees.
                float fire_angle = Random.Range(0, CurrentAngle + PU.MainWeaponAngleDebuff) - (CurrentAngle + PU.MainWeaponAngleDebuff) / 2f;
                // The integer Random.Range leaves out the upper bound, so the pitch is 0 to 4
                // degrees.
                int Par_angle = Random.Range(0, 5);
                HommingLaserBullet_Script HommingLaser = IngameMng.PlayerBulletPool.Player_UseHommingBullet();
                HommingLaser.transform.position = Muzzle[0].transform.position;
                HommingLaser.StartPosition = HommingLaser.transform.position;
                HommingLaser.transform.rotation = PU.transform.rotation * Quaternion.Euler(Par_angle, fire_angle, 0);
                // Par_angle is reused as the critical roll, 0 to 99. The laser crits when the roll
                // is at most the crit total, so a total of 10 succeeds on 11 of 100 rolls.
                Par_angle = UnityEngine.Random.Range(0, 100);
                if (Par_angle <= PU.DefaultCritical + PU.CriticalBuff)
                {
                    HommingLaser.Damage = DMG * 2;
                }
                else
                {
                    HommingLaser.Damage = DMG;
                }
                HommingLaser.RewardGold = PU.GetGoldBuff;
                HommingLaser.RewardParticle = PU.GetParticleBuff;
                HommingLaser.ItemDrop = PU.ItemDrop;
                HommingLaser.Distance = Distance;
                HommingLaser.MotherObj = PU.anim.transform.root.gameObject;
                HommingLaser.DamageCount = 1;
                HommingLaser.ActiveTime = 0.5f;
                for (int k = 0; k < Targetlist.Count; k++)
                {
                    HommingLaser.TargetTransform.Add(Targetlist[k]);
                }
            }
            // NoBulletBuff is the chance to keep ammo. The roll is 1 to 100 and ammo is spent only
            // when the buff is below it, so a buff of 30 saves ammo on rolls 1 to 30.
            if (PU.NoBulletBuff < Random.Range(1, 101))
            {
                Magazine--;
            }
            FireBullet++;
        }
        if (FireBullet >= Bullet || Magazine == 0)
        {
            AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().enabled = false;
            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Other_Idle"))
            {
                AimScript.IsAiming = false;
            }
            PU.anim.SetBool("Attack", false);
            AimScript.IsAiming = false;
            PU.anim.SetTrigger("TurnEndTrigger");
            // Until the animator is in Hide, this block runs again on every call and fires
            // TurnEndTrigger again. Reaching Hide resets the timer and shot count and tells the
            // caller the attack is finished.
            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Hide"))
            {
                WeaponTimer = -10f;
                FireBullet = 0;
                return true;
            }
        }
        return false;
    }
}
