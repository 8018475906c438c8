/*
 * A player weapon that fires one wide beam per attack. When an attack starts it plays a sound.
 * Once the aim time has passed, it places two helper transforms ahead of the unit, spread left and
 * right, and stretches a pooled SLZScript object between them. Afterwards it stops the attack
 * animation and reports completion only when the animator reaches the Hide state.
 */
using UnityEngine;

class SLZ : Player_Weapon
{
	Transform LeftTransform;
	Transform RightTransform;

	public	SLZ(Equip equip, Transform T)
	{
		Index = equip.EquipIndex;
		
		if(XmlSaveLoad.Status_Data.GameLanguage == "Kor")
		{
			// Name is set only for the "Kor" and "Eng" languages; any other value leaves it unset.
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

		// These child paths must exist under T; otherwise the helper transforms are null and
		// firing fails.
		LeftTransform = T.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/SLZ/LeftForward");
		RightTransform = T.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/SLZ/RightForward");
	}

	public override bool WeaponChange(WeaponAIM AimScript)
	{
		AimScript.SubWeaponObject.SetActive(false);
		AimScript.MainWeaponObject.SetActive(true);
		AimScript.SubWeaponHold = false;
		AimScript.MainWeaponHold = true;

		return false;
	}

	public override bool WeaponAttack(WeaponAIM AimScript, Player_Unit PU, int Bullet, GameMng IngameMng)
	{
		// A negative WeaponTimer marks a fresh attack. The timer is reset to -10 when an attack
		// completes, so the next call starts over.
		if(WeaponTimer < 0.0f)
		{
			WeaponTimer = 0.0f;
			PU.anim.SetTrigger("OtherTrigger");
			PU.anim.SetBool("Attack", true);
			AimScript.IsAiming = true;

			// The AudioSource and the three sound entries are looked up only on the first attack
			// and reused on later ones.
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
		
		WeaponTimer += Time.deltaTime;

		// FireBullet limits each attack to one shot. Because FireBullet is 0 here, the shot fires
		// once WeaponTimer reaches CurrentAimtime.
		if(FireBullet < 1 && WeaponTimer >= CurrentAimtime + BulletSpeed * FireBullet)
		{
			Ingame_Sound_Manager.Audio_Play(SoundPlay, FireStartSoundStatus);

			LeftTransform.position = RightTransform.position = PU.transform.position;
			// Bullet / 2 is integer division, so a spread of 45 turns each side by 22 degrees.
			LeftTransform.rotation = PU.transform.localRotation * Quaternion.Euler (0, -Bullet / 2 , 0);
			RightTransform.rotation = PU.transform.localRotation * Quaternion.Euler (0, Bullet / 2, 0);
			LeftTransform.position = LeftTransform.position + LeftTransform.forward * Distance;
			RightTransform.position = RightTransform.position + RightTransform.forward * Distance;
			
			// Facing Left toward Right lets the next lines reach the midpoint by moving half the
			// Left-Right distance along Left's forward, raised 3 units. The beam's x scale equals
			// that distance.
			LeftTransform.LookAt(RightTransform);
			
			SLZScript s = IngameMng.PlayerBulletPool.SLZ_Use();
			s.transform.rotation = PU.transform.rotation;
			s.transform.position = LeftTransform.position + new Vector3(0, 3.0f, 0) + LeftTransform.forward * Vector3.Distance(LeftTransform.position, RightTransform.position) * 0.5f;
			s.transform.localScale = new Vector3(Vector3.Distance(LeftTransform.position, RightTransform.position), 6.0f, 1.0f);
			s.ActiveTime = Damage;
			FireBullet++;
		}

		// Until the animator reaches Hide, every call repeats these stop steps and returns false.
		if(FireBullet >= 1)
		{		
			Ingame_Sound_Manager.Audio_Off(PU.gameObject);
			Ingame_Sound_Manager.Audio_Play(SoundPlay, FIreOffSoundStatus);
			AimScript.MainWeaponEPosition.GetComponent<TweenPosition> ().enabled = false;
			if (CurrentBaseState.fullPathHash == Animator.StringToHash ("Base Layer.Other_Idle")) {
					AimScript.IsAiming = false;
			}
			PU.anim.SetBool("Attack", false);
			AimScript.IsAiming = false;
			PU.anim.SetTrigger ("TurnEndTrigger");
			if(CurrentBaseState.fullPathHash == Animator.StringToHash("Base Layer.Hide"))
			{
				WeaponTimer = -10.0f;
				FireBullet = 0;
				return true;
			}
		}

		return false;
	}
}
