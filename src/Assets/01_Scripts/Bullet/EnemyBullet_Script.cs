/*
 * Moves a pooled enemy bullet straight ahead, applies its hit to the first thing it touches, and
 * then hands itself back to IngameBulletPool. Awake caches the pool from the parent. Update
 * advances the bullet and ends it once it is Distance or more from StartPosition. OnTriggerEnter
 * resolves one hit per flight through the DamageCheck flag. It ignores roots tagged Enemy or
 * Bullet, and gives shields, mission objects, turrets and players each their own effect.
 */
using UnityEngine;

public class EnemyBullet_Script : MonoBehaviour 
{
	private IngameBulletPool IBP;
	//AttackObject
	public int Damage;

	public int Distance;
	
	public GameObject MotherObj;

	public GameObject hit;

	public int Panic, Fracture, Bleed;

	public string HitMetalSoundIndex;

	public string HitUserUnitSoundIndex;

	public Vector3 StartPosition;
	
	//------Default------
	
	//Check DamageCheck
	public bool DamageCheck;

	void Awake()
	{
		IBP = transform.parent.GetComponent<IngameBulletPool>();
	}

	//------Update------
	
	void Update ()
	{
		// Fixed speed of 150 units per second along the bullet's own forward axis, scaled by frame
		// time.
		transform.Translate(Vector3.forward * 150 * Time.deltaTime);

		//------Distance End------
		if (Vector3.Distance(StartPosition, transform.position) >= Distance)
		{
			IBP.Enemy_EndBullet(this);
		}
	}
	
	//------Attack Script------
	
	void OnTriggerEnter(Collider Other)
	{
		//------Return Area------

		if (Other.transform.root.CompareTag("Enemy") || Other.transform.root.CompareTag("Bullet"))
		{
			return;
		}
    
		//------DamageCheck------

		if (!DamageCheck)
		{
			//------Shield------
			if (Other.name == "Shield_01")
			{
				Other.transform.FindChild("Shield_Hit").GetComponent<ParticleSystem>().Play();
				DamageCheck = true;
			}

			//------Get MissionObject(Command Center, EMP Generator)------
			else if (Other.CompareTag("MissionCollider"))
			{
				IngameMissionObject IMO = Other.transform.GetComponent<IngameMissionObject>();
				MissionObjectHP M_HP = Other.transform.GetComponent<MissionObjectHP>();

				if (IMO != null)
				{
					IMO.DamageActive(Damage);
				}
				else if (M_HP != null)
				{
					M_HP.DamageActive(Damage);
				}
				DamageCheck = true;
			}
			//------Turret Object------
			else if (Other.CompareTag("TurretObject"))
			{
				Unit_Turret UT = Other.transform.root.GetComponent<Unit_Turret>();
				
				Ingame_Sound_Manager.Audio_Play(gameObject.GetComponent<AudioSource>(), HitMetalSoundIndex, XmlSaveLoad.Status_Data.EffectSoundVolume);
				UT.GainDamage = Damage;
				DamageCheck = true;
			}
			//------Player------
			else if (Other.CompareTag("Player"))
			{
				Player_Unit PU = Other.transform.root.GetComponent<Player_Unit>();

				Ingame_Sound_Manager.Audio_Play(gameObject.GetComponent<AudioSource>(), HitMetalSoundIndex, XmlSaveLoad.Status_Data.EffectSoundVolume);
				
				//Dodge
				int DRandom = Random.Range(1,101);
				if (DRandom < PU.DefaultDodge + PU.DodgeBuff)
				{
					PU.UnitUI.GetComponent<HUDText>().Add("Dodge!", Color.red, 0);
					DamageCheck = true;
					return;
				}

				PU.Damage = Damage;

				PU.PanicStatus += Panic;

				PU.FractureStatus += Fracture;

				PU.BleedStatus += Bleed;
				if (PU.CurrentHealth <= Damage)
				{
					GetComponent<Rigidbody>().AddForce(transform.forward * 10);
				}
			}
			// Any other contact that is not an Enemy or Bullet root also counts as the hit, so the
			// block below ends the bullet.
			DamageCheck = true;
		}

		//------Enemy------
		
		if (Other.CompareTag("Enemy") || DamageCheck)
		{
			Ingame_Sound_Manager.Audio_Play(gameObject.GetComponent<AudioSource>(), HitMetalSoundIndex, XmlSaveLoad.Status_Data.EffectSoundVolume);
			Instantiate(hit, transform.position + new Vector3(0,0,0.25f),transform.rotation);
			IBP.Enemy_EndBullet(this);
		}
	}
}
