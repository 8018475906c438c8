/*
 * Runs the Kappa boss. Start registers it with GameMng, reads its stats, laser and die sound from
 * the Enemy_Status XML by Index, and builds its HP bar. Each turn, Update picks a random living
 * player unit as LaserTarget and steps through two orders guarded by StateChange and OrderEnd. It
 * then reports its turn end to GameMng.TurnEndUnit. When BoostGeneratorCount is high enough, the
 * Kappa fires in both orders instead of only the second. Death plays a slow-motion coroutine and
 * shuts the unit down.
 */
using UnityEngine;
using System.Xml;
using System.Collections;

public class Enemy_Kappa : MonoBehaviour
{
	private GameMng IngameMng;

	//Weapon
	public Enemy_Weapon LaserWeapon;

	//Status
	private int TurnCount;
	public string Name;
	public string Index;
	public int MaxHealth;
	public int CurrentHealth;
	public int ViewDistance;
	public int TurnSpeed;
	public bool BoostStatus;

	//Reward
	public int RewardGold;
	public int RewardParticle;
	public int RewardScore;
	public int ItemDropBuff;

	//UI
	public GameObject EnemyUI;

	//Etc
    public bool Dead;
	public bool TurnEnd;

	//Order
	public int[] Status = new int[3];
	/// <summary>
	/// Index 0 and 1 belong to the two orders of a turn. All four flags are cleared together when
	/// the turn ends.
	/// </summary>
	public bool[] OrderEnd = new bool[2];
	public bool[] StateChange = new bool[2];

	//Boost
	public int NormalGeneratorCount;
	public int BoostGeneratorCount;

	//AttackObject
	private GameObject BulletObject;

	//Component
	private float Timer;
	private Animator anim;

	//UI
	private UIProgressBar HealthSlider;
	private	string DieSound;


	//Target
	public Transform LaserTarget;

	//------Default------
	
    private void Start()
    {
        IngameMng = Camera.main.GetComponent<GameMng>();
		IngameMng.EBoss.Add(this);
        
        //Animator 할당
        anim = GetComponent<Animator>();
		
		//Xml초기화
		TextAsset XMLText = (TextAsset)Resources.Load("XML/Enemy/Enemy_Status") as TextAsset;
		XmlDocument XmlDoc = new XmlDocument();
		XmlDoc.LoadXml(XMLText.text);
		XmlNodeList nodes = XmlDoc.GetElementsByTagName("Status");
		// Every Status node whose Index matches overwrites the fields, so the last match wins.
		// With no match, the fields keep their current values.
		foreach (XmlNode node in nodes)
		{
			if (node["Index"].InnerText == Index)
			{
				Name = node["Namekor"].InnerText;
				CurrentHealth = MaxHealth = int.Parse(node["HP"].InnerText);
				ViewDistance = int.Parse(node["ViewRange"].InnerText);
				TurnSpeed = int.Parse(node["TurnSpeed"].InnerText);

				RewardGold = int.Parse(node["RewardGold"].InnerText);
				RewardParticle = int.Parse(node["RewardParticle"].InnerText);
				RewardScore = int.Parse(node["ResultScore"].InnerText);

				LaserWeapon = new Enemy_Kappa_Laser(node["EquipWeapon01"].InnerText, transform);

				DieSound = node["DieSoundIndex"].InnerText;
			}
		}


		//UI
		EnemyUI = Instantiate(Resources.Load("Prefab/InGame/UI/Enemy_HP"), Vector3.zero, Quaternion.identity) as GameObject;
		EnemyUI.transform.FindChild("NameLabel").GetComponent<UILabel>().text = Name;
		EnemyUI.GetComponent<UIFollowTarget>().target = transform.FindChild("Enemy_UITarget");
		EnemyUI.transform.parent = GameObject.Find("UI Root").transform;
		EnemyUI.transform.localScale = Vector3.one;
		HealthSlider = EnemyUI.GetComponentInChildren<UIProgressBar>();
    }

	/// <summary>
	/// Slows time to 0.4 and shows the slow overlay for a fixed number of frames. Timer grows by
	/// 0.02 per frame, so about 101 frames pass before normal time is restored.
	/// </summary>
	IEnumerator EnemyDieSlow()
	{
		float Timer = 0;
		Time.timeScale = 0.4f;
		GameObject.Find("UI Root").transform.FindChild("04_SlowMode/Slow").GetComponent<TweenAlpha>().PlayForward();
		
		do
		{
			Timer += 0.02f;
			yield return null;
		} while(Timer <= 2);
		
		GameObject.Find("UI Root").transform.FindChild("04_SlowMode/Slow").GetComponent<TweenAlpha>().PlayReverse();
		Time.timeScale = 1;

		//보스 죽었을때
		if (Index[4] == '6')
		{
			gameObject.SetActive(false);
		}
		
		Timer = 0;
	}

    private void Update()
    {
		//카파보스 부스팅 체킹
		if (BoostGeneratorCount >= 2)
		{
			BoostStatus = true;
		}
		else
		{
			BoostStatus = false;
		}

		//------Death Check------
		if (CurrentHealth <= 0)
		{
			StartCoroutine(EnemyDieSlow());

			IngameMng.Score += RewardScore;
            // TurnEndUnit is raised only if this turn was not already counted, so a death mid-turn
            // still reports once.
            if (!TurnEnd)
            {
                IngameMng.TurnEndUnit += 1;
            }

			TurnEnd = true;
			XmlSaveLoad.Game_Data.RewardGold += RewardGold; 
			XmlSaveLoad.Game_Data.RewardParticle += RewardParticle;
			if (DieSound != "0")
			{
				Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), DieSound ,XmlSaveLoad.Status_Data.EffectSoundVolume);
			}
			
			transform.FindChild("Droid_Kappa_Wreck").transform.rotation = transform.rotation;
			transform.FindChild("Droid_Kappa_Leg").gameObject.SetActive(false);
			transform.FindChild("Droid_Kappa_Wreck").gameObject.SetActive(true);
			transform.FindChild("Kappa_Explosion").gameObject.SetActive(true);
			transform.FindChild("Enemy_UITarget").gameObject.SetActive(false);
			// Clearing enabled stops further Update calls, so this block runs once. The coroutine
			// started above keeps running because the GameObject stays active.
			Dead = true;
			CurrentHealth = 0;
			EnemyUI.SetActive(false);
			enabled = false;
		}
		else
		{
			HealthSlider.value = (float)CurrentHealth/(float)MaxHealth;
		}

		//------Order Area------
		if (!TurnEnd && IngameMng.Ready)
		{
			//State0
			if (!StateChange[0])
			{
				StateChange[0] = true;
			}
			else if (!OrderEnd[0])
			{
				if (!BoostStatus)
				{
					// Turns at TurnSpeed degrees per second toward the side where the target lies
					// in local space (positive x is to the right) until it is within 2 degrees.
					if (Vector3.Angle(transform.forward, LaserTarget.position - transform.position) > 2)
					{
						//Target과 본체의 각도
						var fwd = transform.InverseTransformPoint(LaserTarget.position);
						if (fwd.x>0)
						{
							transform.Rotate(transform.up * Time.deltaTime * TurnSpeed);
						}
						else
						{
							transform.Rotate(-transform.up * Time.deltaTime * TurnSpeed);
						}
					}
					else
					{
						OrderEnd[0] = true;
					}
				}
                else
				{
					if (Vector3.Angle(transform.forward, LaserTarget.position - transform.position) > 2)
					{
						//Target과 본체의 각도
						var fwd = transform.InverseTransformPoint(LaserTarget.position);
						if (fwd.x>0)
						{
							transform.Rotate(transform.up * Time.deltaTime * TurnSpeed);
						}
						else
						{
							transform.Rotate(-transform.up * Time.deltaTime * TurnSpeed);
						}
					}
					else
					{
						//상호작용 될때 사용
						transform.LookAt(new Vector3(LaserTarget.position.x,transform.position.y,LaserTarget.position.z));
						LaserWeapon.AttackObj.LookAt(LaserTarget.position + new Vector3(0,5f,0));
						// The order ends and the target marker is hidden only once WeaponAttack
						// returns true.
						if (LaserWeapon.WeaponAttack(null, anim, null))
						{
							OrderEnd[0] = true;

							LaserTarget.FindChild("KappaTarget").gameObject.SetActive(false);
						}
					}
				}
			}
			//State1
			else if (!StateChange[1])
			{
				StateChange[1] = true;
			}
			else if (!OrderEnd[1])
			{
				// Without boost, the Kappa already faced the target during order 0, so it fires at
				// once. With boost, it re-aims and fires a second time this turn.
				if (!BoostStatus)
				{
					//상호작용 될때 사용
					transform.LookAt(new Vector3(LaserTarget.position.x,transform.position.y,LaserTarget.position.z));
					LaserWeapon.AttackObj.LookAt(LaserTarget.position + new Vector3(0,5f,0));
					if (LaserWeapon.WeaponAttack(null, anim, null))
					{
						OrderEnd[1] = true;

						LaserTarget.FindChild("KappaTarget").gameObject.SetActive(false);
					}
				}
				else
				{
					if (Vector3.Angle(transform.forward, LaserTarget.position - transform.position) > 2)
					{
						//Target과 본체의 각도
						var fwd = transform.InverseTransformPoint(LaserTarget.position);
						if (fwd.x>0)
						{
							transform.Rotate(transform.up * Time.deltaTime * TurnSpeed);
						}
						else
						{
							transform.Rotate(-transform.up * Time.deltaTime * TurnSpeed);
						}
					}
					else
					{
						//상호작용 될때 사용
						transform.LookAt(new Vector3(LaserTarget.position.x,transform.position.y,LaserTarget.position.z));
						LaserWeapon.AttackObj.LookAt(LaserTarget.position + new Vector3(0,5f,0));
						if (LaserWeapon.WeaponAttack(null, anim, null))
						{
							OrderEnd[1] = true;

							LaserTarget.FindChild("KappaTarget").gameObject.SetActive(false);
						}
					}
				}
			}
			//State2
			else if (OrderEnd[1])
			{
				TurnEnd = true;
				LaserTarget = null;
				TurnCount++;
				OrderEnd[0] = OrderEnd[1] = StateChange[0] = StateChange[1] = false;
				IngameMng.TurnEndUnit += 1;
			}
		}

		
		
		
		//------몬스터 턴 시작할때------
		else if (LaserTarget == null)
        {
			//PU에서 타겟 할당
			int Target = Random.Range(0,IngameMng.PU.Count);

			if (!IngameMng.PU[Target].Dead)
			{
				LaserTarget = IngameMng.PU[Target].transform;
			}
			
			if (LaserTarget != null)
			{
				LaserTarget.FindChild("KappaTarget").gameObject.SetActive(true);
			}
			
			// The fire-off sound is skipped when GameMng reports turn 1.
			if (IngameMng.TurnCount != 1)
			{
				Ingame_Sound_Manager.Audio_Play(anim.gameObject.GetComponent<AudioSource>(), LaserWeapon.FireOffSoundIndex, XmlSaveLoad.Status_Data.EffectSoundVolume);
			}
        }
    }
}
