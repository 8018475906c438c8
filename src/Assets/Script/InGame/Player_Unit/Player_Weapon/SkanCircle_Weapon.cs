/*
 * A drone scan sweep that hits once per attack in a cone whose full angle is the Bullet argument.
 * After CurrentAimtime it plays the sound and muzzle particles, applies one ConeHit and spends
 * Bullet from Magazine. Once BulletSpeed more seconds pass, it stops the particles and ends the
 * attack, returning true when the animator reaches Hide.
 */
using UnityEngine;

// 스캔 서클(드론)의 보조무기 - 탄창 수치가 한 번에 훑을 수 있는 각도이다
class SkanCircle_Weapon : Player_Weapon
{
    public SkanCircle_Weapon(Equip equip, Transform T) : base(equip)
    {
        // Muzzle holds every particle system under the child Skan_Circle_Body of the passed
        // transform.
        Muzzle = T.FindChild("Skan_Circle_Body").GetComponentsInChildren<ParticleSystem>();
    }

    public override bool WeaponChange(WeaponAIM AimScript)
    {
        AimScript.SubWeaponHold = true;
        AimScript.MainWeaponHold = false;
        return false;
    }

    // Bullet = 이번 공격으로 훑는 각도 (공격 범위 시야각과 같다)
    public override bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
    {
        if (WeaponTimer < 0f)
        {
            WeaponTimer = 0f;
            PU.anim.SetTrigger("OtherTrigger");
            PU.anim.SetBool("Attack", true);
        }
        CurrentBaseState = PU.anim.GetCurrentAnimatorStateInfo(0);
        WeaponTimer += Time.deltaTime;

        // Requiring FireBullet below 1 limits each attack to a single sweep.
        if (FireBullet < 1 && WeaponTimer >= CurrentAimtime)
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
            for (int i = 0; i < Muzzle.Length; i++)
                Muzzle[i].Play();

            int DMG = 0;
            // Unlike the shield, this adds no melee damage buff.
            DMG = Damage + PU.DefaultDamage + PU.ItemDamageBuff;
            PU.ItemDamageBuff = 0;

            int CriticalDMG = Random.Range(0, 100);
            if (CriticalDMG <= PU.DefaultCritical + PU.CriticalBuff)
            {
                DMG *= 2;
            }

            ConeHit(PU, IngameMng, DMG, Bullet / 2f);

            if (PU.NoBulletBuff < Random.Range(1, 101))
            {
                // Example: Magazine 90 and a 120-degree sweep leave -30, which is clamped to 0.
                Magazine -= Bullet;
                if (Magazine < 0)
                    Magazine = 0;
            }
            FireBullet++;
        }

        // Here BulletSpeed is the length of the sweep: the particles stop CurrentAimtime +
        // BulletSpeed seconds after the attack starts.
        if (FireBullet >= 1 && WeaponTimer >= CurrentAimtime + BulletSpeed)
        {
            for (int i = 0; i < Muzzle.Length; i++)
                Muzzle[i].Stop();
            PU.anim.SetBool("Attack", false);
            PU.anim.SetTrigger("TurnEndTrigger");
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
