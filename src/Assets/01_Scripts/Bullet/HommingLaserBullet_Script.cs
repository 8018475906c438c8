/*
 * Drives a pooled player homing laser. It flies straight until ActiveTime runs out, then steers
 * toward a random entry of TargetTransform, and pierces up to DamageCount enemies before returning
 * to IngameBulletPool. Each piercing hit halves Damage. A hit that would be lethal also applies
 * ItemDrop and percentage bonuses to the target's rewards. Enemy units, Kappa and Kappa generators
 * are handled separately. Player roots are passed through, and any other contact that is not
 * ignored ends the laser.
 */
using UnityEngine;
using System.Collections.Generic;

public class HommingLaserBullet_Script : MonoBehaviour 
{	
	private IngameBulletPool IBP;
	//AttackObject
	public int Damage;

	public int ItemDrop;
	
	public int DamageCount = 1;
	
	public int Distance;

	public int RewardGold, RewardParticle;

	public GameObject MotherObj;

	public GameObject hit;

	public Vector3 StartPosition;

	public float ActiveTime;

	public Transform Target;

	public List<Transform> TargetTransform = new List<Transform>();

	void Awake()
	{
		IBP = transform.parent.GetComponent<IngameBulletPool>();
	}

	//------Update------

	void Update ()
	{
		transform.Translate(Vector3.forward * 75 * Time.deltaTime);

		ActiveTime -= Time.deltaTime;

		// Homing starts only once ActiveTime reaches zero. A target is picked once and then kept.
		// Steering continues while the target is a living Enemy_Unit or a KappaGenerator with
		// health left, aimed at height 5.5 so the laser stays level.
		if (ActiveTime <= 0)
		{
			if (Target == null)
			{
				if (TargetTransform.Count != 0)
				{
					Target = TargetTransform[Random.Range(0,TargetTransform.Count)];
				}
			}
			else if (Target.GetComponent<Enemy_Unit>() != null && !Target.GetComponent<Enemy_Unit>().Dead || Target.GetComponent<KappaGenerator>() != null && Target.GetComponent<KappaGenerator>().CurrentHealth > 0)
			{
				transform.LookAt(new Vector3(Target.transform.position.x,5.5f,Target.transform.position.z));
			}
		}

		//------Distance End------
		if (Vector3.Distance(StartPosition, transform.position) >= Distance)
		{
			IBP.Player_EndHommingBullet(this);
		}
	}
	
	//------Attack Script------

	void OnTriggerEnter(Collider Other)
	{
		Enemy_Unit je;
		Enemy_Kappa jk;
		KappaGenerator kg;
		
		//------Shield------

		if (Other.name == "Enemy_Shield")
		{
			Instantiate(hit, transform.position + new Vector3(0,0,0.25f), transform.rotation);

			// The chained assignment turns off the collider, this script and the renderer
			// together, so the laser stops hitting, moving and drawing.
			GetComponent<Collider>().enabled = enabled = GetComponent<Renderer>().enabled = false;
			
			IBP.Player_EndHommingBullet(this);
			return;
		}
		else if (Other.transform.root.CompareTag("Bullet") || Other.transform.root.CompareTag("TurretObject"))
		{
			//적의 방벽이나 발사중인 라이플 레이저와의 충돌은 무시됨.
			return;
		}

		//------Check What The Enemy------

		if (Other.transform.root.CompareTag("Enemy"))
        {
            je = Other.transform.root.GetComponent<Enemy_Unit>();

			if (DamageCount > 0 && !je.Dead)
			{
				//------Enemy Unit Dead Check------
				
				if (je.CurrentHealth <= Damage)
				{
					je.ItemDropBuff = ItemDrop;

					// Bonuses are percentages of the target's own reward: 50 gold with RewardGold
					// 20 adds 10, giving 60.
					je.RewardGold += Mathf.RoundToInt(je.RewardGold * RewardGold * 0.01f);
					je.RewardParticle += Mathf.RoundToInt(je.RewardParticle * RewardParticle * 0.01f);

					//Die Effection Start
					Component[] rags = Other.transform.root.GetComponentsInChildren(typeof(Rigidbody));
					foreach(Component c in rags) 
					{
						(c as Rigidbody).isKinematic = false;
					}
					
					Other.transform.root.GetComponent<Collider>().enabled = false;
					Other.transform.root.GetComponent<Animator>().enabled = false;

					if (Other.GetComponent<Rigidbody>() != null)
					{
						//Drone
						if (Other.name == "SD_Drone" || Other.transform.root.name == "Watcher")
						{
							Other.GetComponent<Rigidbody>().AddForce(transform.forward * 200);
						}
						
						else
						{
							Other.GetComponent<Rigidbody>().AddForce(transform.forward * 20);
						}
					}
				}

				//Damage Print
				je.CurrentHealth -= Damage;
				je.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0);
				
				//Instantiate Hit Object
				DamageCount--;
				Instantiate(hit, transform.position + new Vector3(0,0,0.25f),transform.rotation);
				// Each pierce halves the next hit: Damage 40 with DamageCount 3 deals 40, then 20,
				// then 10.
				Damage = Mathf.RoundToInt(Damage * 0.5f);
			}
		}
		else if (Other.transform.root.CompareTag("Kappa"))
		{
			jk = Other.transform.root.GetComponent<Enemy_Kappa>();

			if (DamageCount > 0 && !jk.Dead)
			{
				//------Enemy Unit Dead Check------
				
				if (jk.CurrentHealth <= Damage)
				{
					jk.ItemDropBuff = ItemDrop;

					jk.RewardGold += Mathf.RoundToInt(jk.RewardGold * RewardGold * 0.01f);
					jk.RewardParticle += Mathf.RoundToInt(jk.RewardParticle * RewardParticle * 0.01f);
				}

				//Damage Print
				jk.CurrentHealth -= Damage;
				jk.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0);
				
				//Instantiate Hit Object
				DamageCount--;
				Instantiate(hit, transform.position + new Vector3(0,0,0.25f),transform.rotation);
				Damage = Mathf.RoundToInt(Damage * 0.5f);
			}
		}
		else if (Other.transform.root.CompareTag("KappaGenerator"))
		{
			kg = Other.transform.root.GetComponent<KappaGenerator>();
			
			// Generators have no Dead flag, so only the remaining pierce count decides whether the
			// hit lands.
			if (DamageCount > 0)
			{
				//Damage Print
				kg.CurrentHealth -= Damage;
				kg.EnemyUI.GetComponent<HUDText>().Add("-" + Damage, Color.red, 0);
				
				//Instantiate Hit Object
				DamageCount--;
				Instantiate(hit, transform.position + new Vector3(0,0,0.25f),transform.rotation);
				Damage = Mathf.RoundToInt(Damage * 0.5f);
			}
		}
		//------Other Unit Collide------
		
		else if (!Other.transform.root.CompareTag("Player"))
		{
			// Any other contact that is not a player uses up all pierces, so the laser ends below.
			DamageCount = 0;
		}

		//------Attack Count Script End------

		if (DamageCount <= 0)
		{
			Instantiate(hit, transform.position + new Vector3(0,0,0.25f),transform.rotation);
			IBP.Player_EndHommingBullet(this);
		}
	}
}
