/*
 * A melee shield weapon that raises the shield and strikes everything in a cone in front of the
 * unit. WeaponAttack is called each frame. It starts the attack animation, fires Bullet hits
 * spaced by BulletSpeed after CurrentAimtime, and returns true once the animator reaches the Hide
 * state.
 */
using UnityEngine;

class Shield : Player_Weapon
{
    public Shield(Equip equip, Transform T) : base(equip)
    {
    }

    public override bool WeaponChange(WeaponAIM AimScript)
    {
        AimScript.SubWeaponObject.SetActive(false);
        AimScript.MainWeaponObject.SetActive(true);
        AimScript.SubWeaponHold = false;
        AimScript.MainWeaponHold = true;
        return false;
    }

    // 방패를 조준 방향으로 들어 올리고(WeaponAIM의 Shield_01 자세) 앞의 적을 방패로 가격한다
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

        // Example: CurrentAimtime 0.5, BulletSpeed 0.3 and Bullet 2 hit at 0.5 and 0.8 seconds.
        if (FireBullet < Bullet && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
        {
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

            int DMG = 0;
            DMG = Damage + PU.DefaultDamage + PU.ItemDamageBuff + PU.MeleeWeaponDamageBuff;
            // The item damage buff is used up by this single hit.
            PU.ItemDamageBuff = 0;

            // Range(0, 100) yields 0 to 99 and the test is inclusive, so a total crit of 10
            // doubles damage on 11 of 100 rolls.
            int CriticalDMG = Random.Range(0, 100);
            if (CriticalDMG <= PU.DefaultCritical + PU.CriticalBuff)
            {
                DMG *= 2;
            }

            ConeHit(PU, IngameMng, DMG, (CurrentAngle + PU.MainWeaponAngleDebuff) / 2f);

            // The roll runs from 1 to 100. A NoBulletBuff of 30 spends a charge on rolls 31 to
            // 100, which is 70 percent of hits.
            if (PU.NoBulletBuff < Random.Range(1, 101))
            {
                Magazine--;
            }
            FireBullet++;
        }
        if (FireBullet >= Bullet || Magazine <= 0)
        {
            if (CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Other_Idle"))
            {
                AimScript.IsAiming = false;
            }
            PU.anim.SetBool("Attack", false);
            AimScript.IsAiming = false;
            PU.anim.SetTrigger("TurnEndTrigger");
            // Until the Hide state is reached this returns false, so the end branch repeats each
            // frame. The reset then lets the next attack begin at the first branch.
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
