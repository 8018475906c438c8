/*
 * Fires rockets. Each shot makes a new grenade prefab at the first muzzle, aimed with a random
 * spread, and passes it the damage, reward buffs, range, explosion radius and hit sound. The
 * projectile's own component then deals with the flight and the hit. WeaponAttack is called every
 * frame and keeps its progress in WeaponTimer and FireBullet. WeaponChange must run first so that
 * Muzzle[0] exists.
 */
using UnityEngine;

class Rocket : Player_Weapon
{
    /// <summary>
    /// The prefab is loaded from Resources once per weapon instance, in the constructor.
    /// </summary>
    private GameObject RocketBullet;
    private int ExplosionDistance;
    /// <summary>
    /// Copies the Equip stats, plus the explosion radius that the other weapons do not have. Name
    /// follows the "Kor" or "Eng" language setting.
    /// </summary>
    public Rocket

(Equip equip, Transform T)
    {
        RocketBullet = Resources.Load("Particles/Ingame_P_Prefab/GLgrenade") as GameObject;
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
        ExplosionDistance = equip.EquipExplosionDistance;
        FireOnSoundIndex = equip.FireOnSound;
        FireStartSoundIndex = equip.FireStartSound;
        FireOffSoundIndex = equip.FireEndSound;
    }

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
        if (WeaponTimer < 0f)
        {
            
            WeaponTimer = 0f;
            PU.anim.SetTrigger("OtherTrigger");
            PU.anim.SetBool("Attack", true);
            AimScript.IsAiming = true;
        }
        CurrentBaseState = PU.anim.GetCurrentAnimatorStateInfo(0);
        WeaponTimer += Time.deltaTime;

        if (FireBullet < Bullet && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
        {
            // The tween and the muzzle particles start only on the first shot of an attack.
            if (FireBullet == 0)
            {
                AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().PlayForward();
                for (int i = 0; i < Muzzle.Length; i++)
                    Muzzle[i].Play();
            }

            if (SoundPlay == null)
            {
                SoundPlay = PU.anim.gameObject.GetComponent<AudioSource>();
                FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }
            else
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
            }

            // Yaw falls within half the widened spread, either side of forward. A random pitch of
            // 0 to 4 degrees is added on top.
            float fire_angle = Random.Range(0, CurrentAngle + PU.MainWeaponAngleDebuff) - (CurrentAngle + PU.MainWeaponAngleDebuff) / 2f;
            int Par_angle = Random.Range(0, 5);
            // Each shot makes a new object from the loaded prefab; no pool is used.
            GameObject Bullet_Ro = Object.Instantiate(RocketBullet, Muzzle[0].transform.position, PU.transform.rotation * Quaternion.Euler(Par_angle, fire_angle, 0)) as GameObject;
            Rocket_Bullet BAB = Bullet_Ro.GetComponent<Rocket_Bullet>();

            int DMG = 0;
            DMG = Damage + PU.DefaultDamage + PU.ItemDamageBuff;
            PU.ItemDamageBuff = 0;

            // Par_angle is reused as the critical roll, 0 to 99. Damage is doubled when the roll
            // is at most the crit total.
            Par_angle = Random.Range(0, 100);
            if (Par_angle <= PU.DefaultCritical + PU.CriticalBuff)
            {
                BAB.Damage = DMG * 2;
            }
            else
            {
                BAB.Damage = DMG;
            }
            BAB.RewardGold = PU.GetGoldBuff;
            BAB.RewardParticle = PU.GetParticleBuff;
            BAB.ItemDrop = PU.ItemDrop;
            BAB.Distance = Distance;
            BAB.ExplosionDistance = ExplosionDistance;
            // The owner is the animator's own GameObject. The fire-off sound index becomes the
            // rocket's hit sound.
            BAB.MotherObj = PU.anim.gameObject;
            BAB.HitSound = FireOffSoundIndex;
            // The magazine loses one round unless the NoBulletBuff roll saves it. With a buff of
            // 20, rolls 1 to 20 keep the round.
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
            // Once the animator reaches Hide, the timer returns to -10 so the next call starts a
            // fresh attack, and true tells the caller the attack has finished.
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
