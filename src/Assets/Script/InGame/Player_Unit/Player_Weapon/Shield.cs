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
            PU.ItemDamageBuff = 0;

            int CriticalDMG = Random.Range(0, 100);
            if (CriticalDMG <= PU.DefaultCritical + PU.CriticalBuff)
            {
                DMG *= 2;
            }

            for (int i = 0; i < IngameMng.EU.Count; i++)
            {
                float Dist = Vector3.Distance(PU.transform.position, IngameMng.EU[i].transform.position);
                if (!IngameMng.EU[i].Dead && Dist <= Distance)
                {
                    if (Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.EU[i].transform.position - PU.transform.position)) <= (CurrentAngle + PU.MainWeaponAngleDebuff) / 2f)
                    {
                        IngameMng.EU[i].EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                        if (IngameMng.EU[i].CurrentHealth <= DMG)
                        {
                            IngameMng.EU[i].ItemDropBuff = PU.ItemDrop;
                            foreach (var item in IngameMng.EU[i].gameObject.GetComponentsInChildren(typeof(Rigidbody)))
                                (item as Rigidbody).isKinematic = false;
                            IngameMng.EU[i].transform.GetComponent<Collider>().enabled = false;
                            IngameMng.EU[i].transform.GetComponent<Animator>().enabled = false;
                            IngameMng.EU[i].RewardGold += Mathf.RoundToInt(IngameMng.EU[i].RewardGold * PU.GetGoldBuff * 0.01f);
                            IngameMng.EU[i].RewardParticle += Mathf.RoundToInt(IngameMng.EU[i].RewardParticle * PU.GetParticleBuff * 0.01f);
                        }
                        IngameMng.EU[i].CurrentHealth -= DMG;
                    }
                }
            }

            for (int i = 0; i < IngameMng.EBoss.Count; i++)
            {
                float Dist = Vector3.Distance(PU.transform.position, IngameMng.EBoss[i].transform.position);
                if (!IngameMng.EBoss[i].Dead && Dist <= Distance)
                {
                    if (Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.EBoss[i].transform.position - PU.transform.position)) <= (CurrentAngle + PU.MainWeaponAngleDebuff) / 2f)
                    {
                        IngameMng.EBoss[i].EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                        if (IngameMng.EBoss[i].CurrentHealth <= DMG)
                        {
                            IngameMng.EBoss[i].ItemDropBuff = PU.ItemDrop;
                            IngameMng.EBoss[i].transform.GetComponent<Animator>().enabled = false;
                            IngameMng.EBoss[i].RewardGold += Mathf.RoundToInt(IngameMng.EBoss[i].RewardGold * PU.GetGoldBuff * 0.01f);
                            IngameMng.EBoss[i].RewardParticle += Mathf.RoundToInt(IngameMng.EBoss[i].RewardParticle * PU.GetParticleBuff * 0.01f);
                        }
                        IngameMng.EBoss[i].CurrentHealth -= DMG;
                    }
                }
            }

            for (int i = 0; i < IngameMng.KappaGenerator.Length; i++)
            {
                float Dist = Vector3.Distance(PU.transform.position, IngameMng.KappaGenerator[i].transform.position);
                if (Dist <= Distance + 3)
                {
                    if (Vector3.Angle(PU.transform.forward, Vector3.Normalize(IngameMng.KappaGenerator[i].transform.position - PU.transform.position)) <= (CurrentAngle + PU.MainWeaponAngleDebuff) / 2f)
                    {
                        IngameMng.KappaGenerator[i].EnemyUI.GetComponent<HUDText>().Add("-" + DMG, Color.red, 0f);
                        IngameMng.KappaGenerator[i].CurrentHealth -= DMG;
                    }
                }
            }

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
