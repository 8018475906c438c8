/*
 * Fires a continuous beam through the child laser script LS. It deals damage in ticks spaced
 * BulletSpeed seconds apart, to whatever the beam is hitting at that tick. WeaponChange must run
 * before WeaponAttack, because it finds LS. WeaponAttack is called again and again, and it carries
 * its progress in WeaponTimer and FireBullet. A tick hit is sorted by the root tag of the hit
 * object into Enemy, Kappa or KappaGenerator, and each kind gets its own damage and kill handling.
 * The beam stops after Bullet / BulletSpeed ticks or when the magazine runs dry. The fire-off
 * sound plays only if the beam was actually switched on.
 */
using UnityEngine;

class Laser : Player_Weapon
{
    /// <summary>
    /// Found once in WeaponChange. It supplies the beam's on state, hit flag and hit data.
    /// </summary>
    private Ingame_LaserScript LS;

    /// <summary>
    /// Copies the Equip stats. The name depends on the "Kor" or "Eng" language setting, and any
    /// other setting leaves Name as it was.
    /// </summary>
    public Laser

(Equip equip, Transform T)
    {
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

    public override bool WeaponChange(WeaponAIM AimScript)
    {
        AimScript.SubWeaponObject.SetActive(false);
        AimScript.MainWeaponObject.SetActive(true);
        AimScript.SubWeaponHold = false;
        AimScript.MainWeaponHold = true;
        // LS is looked up only while it is null, so one search per weapon instance.
        if (LS == null)
        {
            LS = AimScript.MainWeaponObject.GetComponentInChildren<Ingame_LaserScript>();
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
            // The beam length is pushed to LS at the start of each attack.
            LS.Distance = Distance;

            // All three clips are resolved the first time the AudioSource is fetched. The fire-on
            // clip plays at the start of the attack, before the aim delay ends.
            if(SoundPlay == null)
            {
                SoundPlay = PU.anim.gameObject.GetComponent<AudioSource>();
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
        CurrentBaseState = PU.anim.GetCurrentAnimatorStateInfo(0);
        WeaponTimer += Time.deltaTime;

        // The tick count is Bullet / BulletSpeed. For example, Bullet 3 and BulletSpeed 0.1 give
        // 30 ticks, one every 0.1 s after the aim time.
        if (FireBullet < Bullet / BulletSpeed && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
        {
            // The first tick starts the tween, plays the fire-start clip and switches the beam on.
            if (FireBullet == 0)
            {
                AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().PlayForward();
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FireStartSoundStatus);
                LS.laserOn = true;
            }
            if (LS.hit_check)
            {
                if (LS.hit.transform.root.CompareTag("Enemy"))
                {
                    Enemy_Unit Enemy = LS.hit.transform.root.GetComponent<Enemy_Unit>();
                    int DMG = 0;
                    // Damage is rolled each tick. The one-shot item buff is spent on the first
                    // tick that hits a tagged target.
                    DMG = Damage + PU.DefaultDamage + PU.ItemDamageBuff;
                    PU.ItemDamageBuff = 0;

                    int CriticalDMG = Random.Range(0, 100);
                    if (CriticalDMG <= PU.DefaultCritical + PU.CriticalBuff)
                    {
                        DMG *= 2;
                    }
                    // The kill check runs before health is reduced. A lethal hit frees the
                    // rigidbodies and turns off the collider. It also raises the rewards by the
                    // buff percent: RewardGold 50 with GetGoldBuff 20 adds 10, giving 60.
                    if (Enemy.CurrentHealth <= DMG)
                    {
                        Enemy.ItemDropBuff = PU.ItemDrop;
                        foreach (var item in Enemy.gameObject.GetComponentsInChildren(typeof(Rigidbody)))
                            (item as Rigidbody).isKinematic = false;
                        // Enemies with either of these two Index values keep their animator and
                        // are not pushed.
                        if (LS.hit.transform.root.GetComponent<Enemy_Unit>().Index != "5000301" && LS.hit.transform.root.GetComponent<Enemy_Unit>().Index != "5000302")
                        {
                            // Hits named "Droid" or "Assassin" push a child rigidbody as a
                            // velocity change. Any other hit pushes the hit rigidbody with the
                            // default force mode.
                            if (LS.hit.transform.name != "Droid" && LS.hit.transform.name != "Assassin")
                            {
                                LS.hit.rigidbody.AddForce(LS.transform.forward * 10f);
                            }
                            else { LS.hit.transform.GetComponentInChildren<Rigidbody>().AddForce(LS.transform.forward * 10f, ForceMode.VelocityChange); }
                            Enemy.GetComponent<Animator>().enabled = false;
                        }
                        Enemy.transform.GetComponent<Collider>().enabled = false;

                        Enemy.RewardGold += Mathf.RoundToInt(Enemy.RewardGold * PU.GetGoldBuff * 0.01f);
                        Enemy.RewardParticle += Mathf.RoundToInt(Enemy.RewardParticle * PU.GetParticleBuff * 0.01f);
                    }

                    Enemy.CurrentHealth -= DMG;
                    Enemy.EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                }
                else if (LS.hit.transform.root.CompareTag("Kappa"))
                {
                    Enemy_Kappa K = LS.hit.transform.root.GetComponent<Enemy_Kappa>();

                    int DMG = 0;
                    DMG = Damage + PU.DefaultDamage + PU.ItemDamageBuff;
                    PU.ItemDamageBuff = 0;

                    int CriticalDMG = Random.Range(0, 100);
                    if (CriticalDMG <= PU.DefaultCritical + PU.CriticalBuff)
                    {
                        DMG *= 2;
                    }
                    if (K.CurrentHealth <= DMG)
                    {
                        K.ItemDropBuff = PU.ItemDrop;
                        K.RewardGold += Mathf.RoundToInt(K.RewardGold * PU.GetGoldBuff * 0.01f);
                        K.RewardParticle += Mathf.RoundToInt(K.RewardParticle * PU.GetParticleBuff * 0.01f);
                    }
                    K.CurrentHealth -= DMG;
                    K.EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                }
                else if (LS.hit.transform.root.CompareTag("KappaGenerator"))
                {
                    KappaGenerator KG = LS.hit.transform.root.GetComponent<KappaGenerator>();

                    int DMG = 0;
                    DMG = Damage + PU.DefaultDamage + PU.ItemDamageBuff;
                    PU.ItemDamageBuff = 0;

                    int CriticalDMG = Random.Range(0, 100);
                    if (CriticalDMG <= PU.DefaultCritical + PU.CriticalBuff)
                    {
                        DMG *= 2;
                    }
                    KG.CurrentHealth -= DMG;
                    KG.EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                }
            }
            FireBullet++;
            // Ammo is spent once every 1/BulletSpeed ticks, which is about once per second of
            // beam. With BulletSpeed 0.1, ticks 10, 20 and 30 give a remainder within 0.01 of
            // zero. The NoBulletBuff roll can still save that round.
            if (FireBullet % (1f / BulletSpeed) >= -0.01f && FireBullet % (1f / BulletSpeed) <= 0.01f && PU.NoBulletBuff < Random.Range(1, 101))
            {
                Magazine--;
            }
        }
        if (FireBullet >= Bullet / BulletSpeed || Magazine <= 0)
        {
            AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().enabled = false;
            // Audio_Off is called on the player object before the fire-off clip is considered.
            Ingame_Sound_Manager.Audio_Off(PU.gameObject);
            if(LS.laserOn)
            {
                Ingame_Sound_Manager.Audio_Play(SoundPlay, FIreOffSoundStatus);
            }
            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Other_Idle"))
            {
                AimScript.IsAiming = false;
            }
            PU.anim.SetBool("Attack", false);
            AimScript.IsAiming = false;
            PU.anim.SetTrigger("TurnEndTrigger");
            // laserOn is cleared here, so later calls that wait for Hide do not play the fire-off
            // clip again.
            LS.laserOn = false;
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
