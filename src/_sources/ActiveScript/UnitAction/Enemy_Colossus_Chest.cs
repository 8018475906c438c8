/*
 * Builds the Colossus chest gun from the enemy weapon XML row that matches the given index, then
 * fires it in bursts. Each WeaponAttack call advances a timer and fires at most one paired volley
 * when the next shot time is reached. It returns true when the burst is over, so the caller can
 * reload. Bullets come from the IngameBulletPool, so the pool must not be null whenever a volley
 * fires.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;




internal class Enemy_Colossus_Chest : Enemy_Weapon
{




	
	public Enemy_Colossus_Chest(string Index, Transform T)
	{
		AttackObj = T.FindChild ("Attack_Object");
		Muzzle = T.transform.FindChild ("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1").GetComponentsInChildren<ParticleSystem>();
		
		TextAsset Parsing;
		
		// Infinity mode reads its own weapon table; the rest of the parsing is the same for both
		// files.
		if(!XmlSaveLoad.InfinityModeCheck) Parsing = Resources.Load("XML/Enemy/Ingame_Enemy_Weapon") as TextAsset;
		else Parsing = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon") as TextAsset;
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(Parsing.text);
		
		XmlNodeList nodes = xmlDoc.GetElementsByTagName("Weapon");
		foreach(XmlNode node in nodes)
		{
			// Only the first row whose Index matches is read; if no row matches, none of the
			// fields below are set.
			if(node["Index"].InnerText == Index)
			{
				this.Index = node["Index"].InnerText;
				
				Magazine = int.Parse(node["WeaponBullet"].InnerText);
				
				Aimtime = float.Parse(node["AimTime"].InnerText, CultureInfo.InvariantCulture);
				
				BulletSpeed = float.Parse(node["WeaponBulletSpeed"].InnerText, CultureInfo.InvariantCulture);
				
				MaxAngle = Angle = int.Parse(node["Angle"].InnerText);
				
				Distance = int.Parse(node["Distance"].InnerText);
				//PlayerDistance는 거리 XML를 불러올때 실행된다.
				Damage = int.Parse(node["Damage"].InnerText) + Mathf.RoundToInt(int.Parse(node["Damage"].InnerText)*float.Parse(node["IncreaseDamageFactor"].InnerText, CultureInfo.InvariantCulture)*XmlSaveLoad.Game_Data.PlayDistance*XmlSaveLoad.Game_Data.DifficultFactor);
				
				// Damage, set just above, is the base value plus round(base × IncreaseDamageFactor
				// × PlayDistance × DifficultFactor). For example, base 10, factor 0.1, distance 5
				// and difficulty 2 give 10 + 10 = 20.
				StatusEffect[0] = int.Parse(node["IncreaseBreakType01"].InnerText);
				
				StatusEffect[1] = int.Parse(node["IncreaseBreakType02"].InnerText);
				
				StatusEffect[2] = int.Parse(node["IncreaseBreakType03"].InnerText);


				//인게임 사운드 데이터를 가져와서 입력한다.
				FireOnSoundIndex = node["FireOnSoundIndex"].InnerText;
				
				FireStartSoundIndex = node["FireStartSoundIndex"].InnerText;
				
				FireOffSoundIndex = node["FireOffSoundIndex"].InnerText;

				break;
			}
		}

		//콜로서스를 위한 세팅. 공격각도를 기준으로 각도를 정해준다.
		AttackObj.transform.rotation *= Quaternion.Euler(0, (float)(-Angle/2), 0);
	}





	/// <summary>
	/// The constructor turns AttackObj by minus half of Angle in yaw, using integer division, so 45
	/// gives -22. The random yaw of 0 to Angle-1 below therefore spreads shots across a cone around
	/// AttackObj's first facing.
	/// </summary>
	public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
	{
		if(WeaponTimer < 0)
		{
			// A negative timer marks a new burst. Random.Range with ints excludes its upper bound,
			// so Magazine 10 gives a burst of 5 to 9 volleys.
			AttackStop = false;

			//발사 탄창을 정한다.
			FireBullet = Random.Range(Mathf.RoundToInt((float)Magazine*0.5f), Magazine);

			WeaponTimer = 0;
		}
		
		//base layer(Breathe)의 정보를 가져온다.
		CurrentBaseState = anim.GetCurrentAnimatorStateInfo(0);

		WeaponTimer += Time.deltaTime;
		
		// Volley n, counting from 0, is due at Aimtime + BulletSpeed*n. With Aimtime 1 and
		// BulletSpeed 0.2, volleys fire at 1.0, 1.2 and 1.4 seconds, and at most one fires per
		// call.
		if(WeaponTimer >= Aimtime + BulletSpeed*CurrentFireBullet)
		{
			for(int ii = 0; ii < Muzzle.Length; ii ++)
			{
				Muzzle[ii].Play();
			}
			
			if(SoundPlay == null)
			{
				// The AudioSource and the fire sound are fetched on the first volley and reused on
				// later ones.
				SoundPlay = anim.gameObject.GetComponent<AudioSource>();
				FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
				Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
			}
			
			else Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);

			// Both bullets of a volley share one random yaw and a pitch of 2 to 5 degrees, so they
			// leave the two spine points in the same direction.
			int RandArray = Random.Range(0, Angle);
			int Rnd = Random.Range(2,6);

			EnemyBullet_Script K = IBP.Enemy_UseBullet();
			K.transform.position = anim.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/BulletShoot_1").transform.position;
			K.StartPosition = K.transform.position;
			K.transform.rotation = AttackObj.rotation * Quaternion.Euler(Rnd, RandArray, 0);
			K.Panic = StatusEffect[0];
			K.Fracture = StatusEffect[1];
			K.Bleed = StatusEffect[2];
			K.Damage = Damage;
			K.Distance = Distance;
			K.MotherObj = anim.transform.root.gameObject;

			K = IBP.Enemy_UseBullet();
			K.transform.position = anim.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/BulletShoot_2").transform.position;
			K.StartPosition = K.transform.position;
			K.transform.rotation = AttackObj.rotation * Quaternion.Euler(Rnd, RandArray, 0);
			K.Panic = StatusEffect[0];
			K.Fracture = StatusEffect[1];
			K.Bleed = StatusEffect[2];
			K.Damage = Damage;
			K.Distance = Distance;
			K.MotherObj = anim.transform.root.gameObject;

			CurrentFireBullet++;
		}
		// The burst also ends early when the caller sets AttackStop. The timer of -10 makes the
		// next call start a new burst.
		if(CurrentFireBullet >= FireBullet || AttackStop)
		{
			AttackStop = false;
			
			//Reload Section
			WeaponTimer = -10;
			CurrentFireBullet = FireBullet = 0;
			
			return true; //Do Reload
		}
		
		return false; //Do not Reload
	}


}
