/*
 * Builds a melee sword attack from the enemy weapon XML row that matches the given index. Hits are
 * applied directly to player units instead of spawning bullets. Each WeaponAttack call advances a
 * timer; after Aimtime it sets the Attack animator flag and lands two strikes. Each strike tests
 * every living unit in GameMng.PU for distance and for the cone. The swing ends, returning true,
 * once the timer passes the current base-layer state length plus Aimtime, or when AttackStop is
 * set.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

internal class Enemy_Sword : Enemy_Weapon
{



	public Enemy_Sword(string Index, Transform T)
	{
		AttackObj = T.FindChild ("Attack_Object");

		// The main camera's GameMng is needed here because hits are resolved against its PU list.
		IngameMng = Camera.main.GetComponent<GameMng>();

		TextAsset Parsing;

		if(!XmlSaveLoad.InfinityModeCheck) Parsing = Resources.Load("XML/Enemy/Ingame_Enemy_Weapon") as TextAsset;
		else Parsing = Resources.Load("XML/Infinity/Infinite_Ingame_Enemy_Weapon") as TextAsset;
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(Parsing.text);
		
		XmlNodeList nodes = xmlDoc.GetElementsByTagName("Weapon");
		foreach(XmlNode node in nodes)
		{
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

				StatusEffect[0] = int.Parse(node["IncreaseBreakType01"].InnerText);

				StatusEffect[1] = int.Parse(node["IncreaseBreakType02"].InnerText);

				StatusEffect[2] = int.Parse(node["IncreaseBreakType03"].InnerText);

				FireOnSoundIndex = node["FireOnSoundIndex"].InnerText;
				
				FireStartSoundIndex = node["FireStartSoundIndex"].InnerText;
				
				FireOffSoundIndex = node["FireOffSoundIndex"].InnerText;
				
				break;
			}
		}

		//첫발을 미리 장전
		CurrentFireBullet = 1;
	}



	GameMng IngameMng;



	public override bool WeaponAttack(WeaponAIM AimScript, Animator anim, IngameBulletPool IBP)
	{
		if(WeaponTimer < 0)
		{
			AttackStop = false;
			WeaponTimer = 0;
		}

		//base layer(Breathe)의 정보를 가져온다.
		CurrentBaseState = anim.GetCurrentAnimatorStateInfo(0);

		WeaponTimer += Time.deltaTime;

		// CurrentFireBullet starts at 1, so strikes land at Aimtime + 0.35 and at Aimtime + 0.70
		// seconds. After the second strike the count is 3, and this block stops running.
		if(WeaponTimer >= Aimtime && CurrentFireBullet <= 2)
		{
			anim.SetBool("Attack", true);

			if(WeaponTimer >= Aimtime + CurrentFireBullet * 0.35f)
			{	
				if(SoundPlay == null)
				{
					SoundPlay = anim.gameObject.GetComponent<AudioSource>();
					FireOnSoundStatus = Ingame_Sound_Manager.AudioInjection(FireOnSoundIndex);
					Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);
				}

				else Ingame_Sound_Manager.Audio_Play(SoundPlay, FireOnSoundStatus);

				for(int ii = 0; ii < IngameMng.PU.Count; ii ++)
				{
					// A unit is hit when it is alive, within Distance of the attacker and within
					// half of Angle of AttackObj's forward, so Angle 90 gives a 45 degree
					// half-cone.
					if(!IngameMng.PU[ii].Dead && Vector3.Distance(IngameMng.PU[ii].transform.position, anim.transform.position) <= Distance
					   && Vector3.Angle(AttackObj.forward, Vector3.Normalize(IngameMng.PU[ii].transform.position-anim.transform.position)) <= Angle*0.5f)
					{
						//Dodge Damage
						int DodgeRnd = Random.Range(1,101);
						// DodgeRnd runs from 1 to 100, so a total dodge of 30 dodges on rolls 1 to
						// 29, a 29% chance. A unit that dodges takes no damage and no status.
						if(DodgeRnd < IngameMng.PU[ii].DefaultDodge + IngameMng.PU[ii].DodgeBuff)
						{
							IngameMng.PU[ii].UnitUI.GetComponent<HUDText>().Add("Dodge!", Color.red, 0f);
							continue;
						}


						// A hit that will use up the last health of a unit with no shield switches
						// it to ragdoll before the damage is queued. Child rigidbodies become
						// non-kinematic, the collider and animator are turned off, and the second
						// rigidbody found is pushed away from the attacker.
						if(IngameMng.PU[ii].CurrentShield == 0 && IngameMng.PU[ii].CurrentHealth <= Damage)
						{
							Component[] CH = IngameMng.PU[ii].GetComponentsInChildren(typeof(Rigidbody));
							foreach(Component c in CH)
							{
								(c as Rigidbody).isKinematic = false;
							}
							
							IngameMng.PU[ii].GetComponent<Collider>().enabled = false;
							IngameMng.PU[ii].GetComponent<Animator>().enabled = false;
							IngameMng.PU[ii].GetComponentsInChildren(typeof(Rigidbody))[1].GetComponent<Rigidbody>().AddForce(Vector3.Normalize(IngameMng.PU[ii].transform.position-anim.transform.position)*50, ForceMode.VelocityChange);
						}

						// Damage is added into the ShieldDamage or Damage fields, not taken from
						// health here, and the status values add up on every hit.
						if(IngameMng.PU[ii].CurrentShield != 0) IngameMng.PU[ii].ShieldDamage += Damage;
						else IngameMng.PU[ii].Damage += Damage;

						IngameMng.PU[ii].PanicStatus += StatusEffect[0];
						IngameMng.PU[ii].FractureStatus += StatusEffect[1];
						IngameMng.PU[ii].BleedStatus += StatusEffect[2];
					}
				}

				CurrentFireBullet++;
			}
		}
		// The state length is read on every call, so the swing end depends on whichever base-layer
		// state is playing at that moment.
		if(WeaponTimer >= CurrentBaseState.length+Aimtime || AttackStop)
		{
			AttackStop = false;

			//Reload Section
			WeaponTimer = -10;
			// Resetting the count to 1 preloads the first strike for the next swing.
			CurrentFireBullet = 1;	

			anim.SetBool("Attack", false);

			return true; //Do Reload
		}
		
		return false; //Do not Reload
	}
}
