/*
 * Flamethrower main weapon for a player unit, driven by the Player_Weapon base fields.
 * WeaponChange shows the main weapon object and caches its particle systems as muzzle effects.
 * WeaponAttack is called every frame during the unit's attack. After the aim time it fires a tick
 * every BulletSpeed seconds, and each tick damages every target in a cone in front of the unit
 * instead of spawning projectiles. It returns true only when the volley is over and the animator
 * has reached the Hide state, then resets its counters for the next turn.
 */
using UnityEngine;

class FlameThrower : Player_Weapon
{
    public FlameThrower(Equip equip, Transform T) : base(equip)
    {
    }
    public override bool WeaponChange(WeaponAIM AimScript)
    {
        AimScript.SubWeaponObject.SetActive(false);
        AimScript.MainWeaponObject.SetActive(true);
        AimScript.SubWeaponHold = false;
        AimScript.MainWeaponHold = true;
        // Muzzle is filled only while empty, so later switches reuse the particle systems found on
        // the first one.
        if (Muzzle.Length == 0)
        {
            Muzzle = AimScript.MainWeaponObject.GetComponentsInChildren<ParticleSystem>();
        }
        return false;
    }
    public override bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
    {
        // A negative timer marks a fresh attack; the end of a volley sets it to -10 so the next
        // call starts the animation again.
        if (WeaponTimer < 0.0f)
        {
            WeaponTimer = 0.0f;
            PU.anim.SetTrigger("OtherTrigger");
            PU.anim.SetBool("Attack", true);
            AimScript.IsAiming = true;
        }
        CurrentBaseState = PU.anim.GetCurrentAnimatorStateInfo(0);
        WeaponTimer += Time.deltaTime;
        // The tick count is Bullet / BulletSpeed, and tick n fires at CurrentAimtime + BulletSpeed
        // × n, at most one per frame; e.g. Bullet 3, BulletSpeed 0.25 and aim 1 s give 12 ticks at
        // 1.0, 1.25 … 3.75 s.
        if (FireBullet < Bullet / BulletSpeed && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
        {
            // Sound, barrel tween and muzzle particles start only on the first tick.
            if (FireBullet == 0)
            {
                AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().PlayForward();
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
                for (int i = 0; i < Muzzle.Length; i++)
                {
                    Muzzle[i].Play();
                }
            }

            int Temp = 0;
            // The item damage buff is cleared once added, so it counts for one tick only; e.g. 10
            // + 5 + 3 = 18, then 15 on later ticks.
            Temp = Damage + PU.DefaultDamage + PU.ItemDamageBuff;
            PU.ItemDamageBuff = 0;
            // Rolls 0 to 99 and doubles the tick when the roll is at most the critical total, so a
            // total of 10 doubles on 11 of 100 rolls.
            int SpreadAngle = Random.Range(0, 100);
            if (SpreadAngle <= PU.DefaultCritical + PU.CriticalBuff)
            {
                Temp *= 2;
            }
            for (int i = 0; i < IngameMng.EU.Count; i++)
            {
                float EnemyDistance = Vector3.Distance(PU.transform.position, IngameMng.EU[i].transform.position);
                // A hit needs a live enemy within Distance and within half the debuffed cone of
                // the unit's forward, e.g. a 60° cone less a 10° debuff reaches 25° off-axis.
                if (!IngameMng.EU[i].Dead && EnemyDistance <= Distance && Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.EU[i].transform.position - PU.transform.position)) <= (CurrentAngle - PU.MainWeaponAngleDebuff) * 0.5f)
                {
                    IngameMng.EU[i].EnemyUI.GetComponent<HUDText>().Add("-" + Temp, Color.red, 0.0f);

                    // Lethality is judged before subtracting: a lethal tick frees child
                    // rigidbodies, disables the collider and animator, and raises rewards by the
                    // percent buffs, e.g. 100 gold with a 20 buff becomes 120.
                    if (IngameMng.EU[i].CurrentHealth <= Temp)
                    {
                        IngameMng.EU[i].ItemDropBuff = PU.ItemDrop;
                        foreach (Component T in IngameMng.EU[i].gameObject.GetComponentsInChildren(typeof(Rigidbody)))
                        {
                            (T as Rigidbody).isKinematic = false;
                        }
                        IngameMng.EU[i].transform.GetComponent<Collider>().enabled = false;
                        IngameMng.EU[i].transform.GetComponent<Animator>().enabled = false;
                        IngameMng.EU[i].RewardGold += Mathf.RoundToInt(IngameMng.EU[i].RewardGold * PU.GetGoldBuff * 0.01f);
                        IngameMng.EU[i].RewardParticle += Mathf.RoundToInt(IngameMng.EU[i].RewardParticle * PU.GetParticleBuff * 0.01f);
                    }
                    IngameMng.EU[i].CurrentHealth -= Temp;
                    IngameMng.EU[i].FireWeaponAttack(Effect[0].Value, Mathf.RoundToInt(Effect[0].TurnTiming));
                }
            }

            // Bosses use the same hit test but keep their rigidbodies and collider on a lethal
            // tick and get no FireWeaponAttack call.
            for (int i = 0; i < IngameMng.EBoss.Count; i++)
            {
                float EnemyDistance = Vector3.Distance(PU.transform.position, IngameMng.EBoss[i].transform.position);
                if (!IngameMng.EBoss[i].Dead && EnemyDistance <= Distance && Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.EBoss[i].transform.position - PU.transform.position)) <= (CurrentAngle - PU.MainWeaponAngleDebuff) * 0.5f)
                {
                    IngameMng.EBoss[i].EnemyUI.GetComponent<HUDText>().Add("-" + Temp, Color.red, 0.0f);

                    if (IngameMng.EBoss[i].CurrentHealth <= Temp)
                    {
                        IngameMng.EBoss[i].ItemDropBuff = PU.ItemDrop;
                        IngameMng.EBoss[i].transform.GetComponent<Animator>().enabled = false;
                        IngameMng.EBoss[i].RewardGold += Mathf.RoundToInt(IngameMng.EBoss[i].RewardGold * PU.GetGoldBuff * 0.01f);
                        IngameMng.EBoss[i].RewardParticle += Mathf.RoundToInt(IngameMng.EBoss[i].RewardParticle * PU.GetParticleBuff * 0.01f);
                    }
                    IngameMng.EBoss[i].CurrentHealth -= Temp;
                }
            }
            for (int i = 0; i < IngameMng.KappaGenerator.Length; i++)
            {
                float EnemyDistance = Vector3.Distance(PU.transform.position, IngameMng.KappaGenerator[i].transform.position);
                // Generators are hit three units farther out, have no Dead check and only lose
                // health.
                if (EnemyDistance <= Distance + 3 && Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.KappaGenerator[i].transform.position - PU.transform.position)) <= (CurrentAngle - PU.MainWeaponAngleDebuff) * 0.5f)
                {
                    IngameMng.KappaGenerator[i].EnemyUI.GetComponent<HUDText>().Add("-" + Temp, Color.red, 0.0f);

                    IngameMng.KappaGenerator[i].CurrentHealth -= Temp;
                }
            }
            FireBullet++;
            // One round is spent every 1/BulletSpeed ticks (every 4th at 0.25), compared with a
            // tolerance because the modulo is in floats, and only when a 1 to 100 roll exceeds
            // NoBulletBuff.
            if (FireBullet % (1f / BulletSpeed) >= -0.01f && FireBullet % (1f / BulletSpeed) <= 0.01f && PU.NoBulletBuff < Random.Range(1, 101))
                Magazine--;
        }

        // Ending stops tween, sound, animation and particles on each call until the Hide state is
        // reached; only then are the counters reset and true returned.
        if (FireBullet >= Bullet / BulletSpeed || Magazine <= 0)
        {
            AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().enabled = false;
            Ingame_Sound_Manager.Audio_Off(PU.gameObject);
            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Other_Idle"))
            {
                AimScript.IsAiming = false;
            }
            PU.anim.SetBool("Attack", false);
            AimScript.IsAiming = false;
            PU.anim.SetTrigger("TurnEndTrigger");
            for (int i = 0; i < Muzzle.Length; i++)
            {
                Muzzle[i].Stop();
            }

            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Hide"))
            {
                WeaponTimer = -10.0f;
                FireBullet = 0;
                return true;
            }
        }
        return false;
    }
}
