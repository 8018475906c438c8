/*
 * Fires the main weapon as a burst of pooled bullets, stepped by repeated WeaponAttack calls.
 * WeaponTimer and FireBullet persist between calls, and each call fires at most one due shot.
 * Bullet rotation and MotherObj come from the Player_Unit's own transform, not the animator's. The
 * end block keeps re-triggering the turn end until the Hide state is sampled; it then resets the
 * burst and returns true.
 */
using UnityEngine;

class Sniper_Rifle : Player_Weapon
{
    public Sniper_Rifle(Equip equip, Transform T)
    {
        Index = equip.EquipIndex;
        // Name is set only for the "Kor" and "Eng" language settings.
        if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
            Name = equip.EquipName;
        else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
            Name = equip.EquipName_Eng;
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
    public override bool WeaponChange(WeaponAIM AimScript)
    {
        AimScript.SubWeaponObject.SetActive(false);
        AimScript.MainWeaponObject.SetActive(true);
        AimScript.SubWeaponHold = false;
        AimScript.MainWeaponHold = true;
        // Caches every particle system under the main weapon object once, while Muzzle is empty;
        // Muzzle[0] later gives the bullet spawn point.
        if (Muzzle.Length == 0)
        {
            Muzzle = AimScript.MainWeaponObject.GetComponentsInChildren<ParticleSystem>(); ;
        }
        return false;
    }
    public override bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
    {
        // A negative timer begins a new burst and starts the attack animation once.
        if (WeaponTimer < 0.0f)
        {
            WeaponTimer = 0.0f;
            PU.anim.SetTrigger("OtherTrigger");
            PU.anim.SetBool("Attack", true);
            AimScript.IsAiming = true;
        }
        CurrentBaseState = PU.anim.GetCurrentAnimatorStateInfo(0);
        WeaponTimer += Time.deltaTime;
        // Shot n is due at CurrentAimtime + BulletSpeed * n; aim 2.0 and speed 1.5 with Bullet 2
        // fire at 2.0 s and 3.5 s.
        if (FireBullet < Bullet && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
        {
            // The sound source and data are fetched on the first shot and reused.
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
  
            if (FireBullet == 0)
            {
                AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().PlayForward();
            }
            for (int i = 0; i < Muzzle.Length; i++)
            {
                Muzzle[i].Play();
            }
            // Yaw spans plus or minus half of CurrentAngle plus the debuff, so 6 plus 2 gives -4
            // to 4 degrees; pitch is an int from 0 to 4.
            float Angle = Random.Range(0.0f, CurrentAngle + PU.MainWeaponAngleDebuff) - (CurrentAngle + PU.MainWeaponAngleDebuff) * 0.5f;
            int SpreadAngle = Random.Range(0, 5);

            Bullet_Script Bullet_Instance = IngameMng.PlayerBulletPool.Player_UseBullet() as Bullet_Script;
            Bullet_Instance.transform.position = Muzzle[0].transform.position;
            Bullet_Instance.StartPosition = Bullet_Instance.transform.position;
            Bullet_Instance.transform.rotation = PU.transform.rotation * Quaternion.Euler(SpreadAngle, Angle, 0.0f);

            int Temp = 0;
            // ItemDamageBuff goes into this bullet only and is then cleared.
            Temp = Damage + PU.DefaultDamage + PU.ItemDamageBuff;
            PU.ItemDamageBuff = 0;
            // A 0 to 99 critical roll doubles damage when it does not exceed the combined critical
            // value.
            SpreadAngle = Random.Range(0, 100);
            if (SpreadAngle <= PU.DefaultCritical + PU.CriticalBuff)
            {
                Bullet_Instance.Damage = Temp * 2;
            }
            else
            {
                Bullet_Instance.Damage = Temp;
            }
            Bullet_Instance.RewardGold = PU.GetGoldBuff;
            Bullet_Instance.RewardParticle = PU.GetParticleBuff;
            Bullet_Instance.ItemDrop = PU.ItemDrop;
            Bullet_Instance.Distance = Distance;
            Bullet_Instance.MotherObj = PU.transform.root.gameObject;
            Bullet_Instance.DamageCount = 1;

            // The round is kept when the 1 to 100 roll is at most NoBulletBuff.
            if (PU.NoBulletBuff < Random.Range(1, 101))
                Magazine--;
            FireBullet++;
        }
        // Runs on every call after the burst ends, until the state sampled this call is Hide.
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

            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Hide"))
            {
                // Resetting the timer to a negative value and the count to zero lets the next call
                // start over.
                WeaponTimer = -10.0f;
                FireBullet = 0;
                return true;
            }
        }
        return false;
    }
}
