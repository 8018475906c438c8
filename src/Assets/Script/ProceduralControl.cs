/*
 * Two weapon types built from an Equip record. Each copies magazine, timing, spread, range, damage
 * and sound settings from it. WeaponChange switches which weapon object is shown and held.
 * WeaponAttack runs the firing sequence frame by frame: it spaces shots in time, takes bullets
 * from the game's pool, sets their spread, damage, crits and rewards, and uses ammo. Pistol fires
 * one bullet per shot; Shotgun fires a spread of pellets per shot.
 */
using UnityEngine;

class Pistol : Player_Weapon
{
    public Pistol(Equip equip, Transform T)
    {
		// Muzzle particles are looked up by a fixed bone path under T, so the model must have that
		// hierarchy or FindChild returns null and this line throws.
		Muzzle = T.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Pistol_01").GetComponentsInChildren<ParticleSystem>();
		
        Index = equip.EquipIndex;
	
		// Only "Kor" and "Eng" set Name; any other language leaves it unchanged.
		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
		{
			Name = equip.EquipName;
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
		{
			Name = equip.EquipName_Eng;
		}
		
        // RemainMaxMagazine starts equal to MaxMagazine.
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
    /// Shows the sub weapon and marks it held. MainWeaponObject may be absent. The result is always
    /// false.
    /// </summary>
    public override bool WeaponChange(WeaponAIM AimScript)
	{
		AimScript.SubWeaponObject.SetActive(true);
		if(AimScript.MainWeaponObject != null)
		{
				AimScript.MainWeaponObject.SetActive(false);
		}
		AimScript.SubWeaponHold = true;
		AimScript.MainWeaponHold = false;

		return false;
	}

    public override bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
	{
		// A negative timer means no attack is in progress. The first call starts the animation,
		// and the timer is set back to −10 only when the attack finishes.
		if(WeaponTimer < 0f)
		{
			WeaponTimer = 0f;
			PU.anim.SetTrigger("PistolTrigger");
			PU.anim.SetBool("Attack", true);
			AimScript.IsAiming = true;
		}

		CurrentBaseState = PU.anim.GetCurrentAnimatorStateInfo (0);		
		WeaponTimer += Time.deltaTime;
		// At most one shot per call. Shot n fires once the timer reaches CurrentAimtime +
		// BulletSpeed × n: with aim 1.0, speed 0.2 and Bullet 3, shots fire at 1.0, 1.2 and 1.4
		// seconds.
		if(FireBullet < Bullet && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
		{
			// The AudioSource and sound status are cached on the first shot and replayed for later
			// shots.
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
		    
			if(FireBullet == 0)
			{
				AimScript.SubWeaponEPosition.GetComponent<TweenPosition>().PlayForward();
			}                                                           
			for(int i=0;i<Muzzle.Length;i++)
			{
				Muzzle[i].Play();
			}

			// Random yaw spread centred on zero: a total angle of 10 gives a value between −5 and
			// 5.
			float TempDegree = Random.Range(0f, CurrentAngle + PU.SubWeaponAngleDebuff) - (CurrentAngle + PU.SubWeaponAngleDebuff) * 0.5f;

			// The int overload excludes the upper bound, so pitch is a whole number from 0 to 4.
			int Temp = UnityEngine.Random.Range(0, 5);


			Bullet_Script BBS = IngameMng.PlayerBulletPool.Player_UseBullet();
			
			BBS.transform.position = Muzzle[0].transform.position;
			BBS.StartPosition = BBS.transform.position;
			BBS.transform.rotation = PU.anim.transform.rotation * Quaternion.Euler((float)Temp, TempDegree, 0f);

			int CurrentDamage = 0;

			CurrentDamage = Damage + PU.DefaultDamage + PU.ItemDamageBuff + PU.MeleeWeaponDamageBuff;
			// ItemDamageBuff is used up by the first shot, so only that shot gets it.
			PU.ItemDamageBuff = 0;

            //데미지 
            Temp = UnityEngine.Random.Range(0,100);
            // The roll is 0–99 and a crit needs a roll at most the crit total. A crit doubles the
            // damage.
            if(Temp <= (PU.DefaultCritical + PU.CriticalBuff))
            {
                BBS.Damage = CurrentDamage * 2;
            }
            else
            {
                BBS.Damage = CurrentDamage;
            }

			BBS.RewardGold = PU.GetGoldBuff;
			BBS.RewardParticle = PU.GetParticleBuff;
			BBS.ItemDrop = PU.ItemDrop;
			BBS.Distance = Distance;

			BBS.MotherObj = PU.anim.transform.root.gameObject;
			
			BBS.DamageCount = 1;

			// The roll is 1–100, so ammo is kept when the roll is at most NoBulletBuff: with a
			// buff of 20, rolls 1–20 (20%) keep the bullet.
			if(PU.NoBulletBuff < UnityEngine.Random.Range(1,101))
			{
				Magazine--;
			}

			FireBullet++;
		}

		// Ending stops the tween and sends TurnEndTrigger. The method returns true and resets the
		// timer and count only once the animator is in Hide, so the caller keeps calling until it
		// gets true.
		if(FireBullet >= Bullet || Magazine == 0)
		{
			AimScript.SubWeaponEPosition.GetComponent<TweenPosition>().enabled = false;
			if(CurrentBaseState.fullPathHash == Animator.StringToHash ("Base Layer.Pistol_Idle"))
			{
				AimScript.IsAiming = false;
			}

			PU.anim.SetBool("Attack", false);

			AimScript.IsAiming = false;

			PU.anim.SetTrigger("TurnEndTrigger");

			if(CurrentBaseState.fullPathHash == Animator.StringToHash ("Base Layer.Hide"))
			{
			    WeaponTimer = -10f;
			    FireBullet = 0;		
			    return true;
			}
		}

		return false;
    }
}

class Shotgun : Player_Weapon
{
    public Shotgun(Equip equip, Transform T)
    {
        Index = equip.EquipIndex;

		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
		{
			Name = equip.EquipName;
		}
		else if(XmlSaveLoad.Status_Data.GameLanguage == "Eng")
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
        // Muzzle particles are found lazily from the main weapon object the first time it is
        // shown.
        if (Muzzle.Length == 0)
        {
            Muzzle = AimScript.MainWeaponObject.GetComponentsInChildren<ParticleSystem>();
        }
		
		return false;
    }

    public override bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
    {
		if(WeaponTimer < 0f)
		{
			WeaponTimer = 0f;
			PU.anim.SetTrigger("OtherTrigger");
			PU.anim.SetBool("Attack", true);
			AimScript.IsAiming = true;
		}

		CurrentBaseState = PU.anim.GetCurrentAnimatorStateInfo (0);		
		WeaponTimer += Time.deltaTime;
		if(FireBullet < Bullet && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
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
		    
			if(FireBullet == 0)
			{
				AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().PlayForward();
			}                                                           
			for(int i=0;i<Muzzle.Length;i++)
			{
				Muzzle[i].Play();
			}

			int CurrentDamage = 0;

			CurrentDamage = Damage + PU.DefaultDamage + PU.ItemDamageBuff + PU.MeleeWeaponDamageBuff;
			PU.ItemDamageBuff = 0;

			// Each shot spawns 8 + ShotgunFireBuff pellets. Each pellet gets its own spread, pitch
			// and crit roll, but all share one damage total.
			for(int i=0;i<8 + PU.ShotgunFireBuff;i++)
			{
                int Temp = 0;
                float TempDegree = Random.Range(0f, CurrentAngle + PU.MainWeaponAngleDebuff) - (CurrentAngle + PU.MainWeaponAngleDebuff) * 0.5f;

				Temp = UnityEngine.Random.Range(0, 5);

				Bullet_Script BBS = IngameMng.PlayerBulletPool.Player_UseBullet();
				
				BBS.transform.position = Muzzle[0].transform.position;
				BBS.StartPosition = BBS.transform.position;
				BBS.transform.rotation = PU.transform.rotation * Quaternion.Euler((float)Temp, TempDegree, 0f);

                //데미지 
                Temp = UnityEngine.Random.Range(0, 100);
                if (Temp <= (PU.DefaultCritical + PU.CriticalBuff))
                {
                    BBS.Damage = CurrentDamage * 2;
                }
                else
                {
                   BBS.Damage = CurrentDamage;
                }
		        

				BBS.RewardGold = PU.GetGoldBuff;
				BBS.RewardParticle = PU.GetParticleBuff;
				BBS.ItemDrop = PU.ItemDrop;
				BBS.Distance = Distance;

				BBS.MotherObj = PU.anim.transform.root.gameObject;
				
				BBS.DamageCount = 1;
			}

			// Ammo is used once per shot, not once per pellet.
			if(PU.NoBulletBuff < UnityEngine.Random.Range(1,101))
			{
				Magazine--;
			}

			FireBullet++;
		}

		if(FireBullet >= Bullet || Magazine == 0)
		{
		  	AimScript.MainWeaponEPosition.GetComponent<TweenPosition>().enabled = false;

			if(CurrentBaseState.fullPathHash == Animator.StringToHash ("Base Layer.Other_Idle"))
			{
				AimScript.IsAiming = false;
			}

			PU.anim.SetBool("Attack", false);

			AimScript.IsAiming = false;

			PU.anim.SetTrigger("TurnEndTrigger");

			if(CurrentBaseState.fullPathHash == Animator.StringToHash ("Base Layer.Hide"))
			{
			    WeaponTimer = -10f;
			    FireBullet = 0;			
			    return true;
			}
		}

		return false;
    }
}
