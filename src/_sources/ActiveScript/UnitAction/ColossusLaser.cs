/*
 * Aims a turret under a Colossus boss and fires its laser, one state step at a time while
 * GameMng.Ready is true. It first picks the nearest living unit that is within Weapon.Distance and
 * within half of Weapon.TurnAngle of the parent's forward. It then aims and fires until the weapon
 * finishes or the target leaves that cone or range. Once a step sets TurnEnd, no further step runs
 * until Ready turns false, which clears TurnEnd.
 */
using UnityEngine;




public class ColossusLaser : MonoBehaviour
{
	GameMng IngameMng;

	Enemy_Weapon Weapon;

	//현재 보스가 회전각에 따라 회전하는지를 위한 변수
	int TurnCount = 0;

	bool TurnEnd;

	bool firstcheck;

	Transform TargetT;

	Animator anim;
	




	void Awake()
	{
		IngameMng = Camera.main.GetComponent<GameMng>();

		//콜로서스 렌즈를 무기 인덱스값 고정으로 넣었다.
		Weapon = new Enemy_Colossus_Laser("1000223", this.transform);

		anim = GetComponent<Animator>();
	}

	


	void Update()
	{
		if(IngameMng.Ready)
		{
			if(!TurnEnd)
			{
				switch(TurnCount)
				{
				case 0:
					// Starting at Weapon.Distance makes units out of range fail the test, and each
					// closer unit that qualifies lowers the bound further.
					float MinDist = Weapon.Distance;

					//가장 가까운 유저를 타겟으로 지정해서 180도로 회전한다.
					for(int ii = 0; ii < IngameMng.PU.Count; ii++)
					{
						if(!IngameMng.PU[ii].Dead)
						{
							if(Vector3.Angle(transform.parent.forward, (IngameMng.PU[ii].transform.position-transform.parent.position).normalized) <= Weapon.TurnAngle*0.5f
							   && Vector3.Distance(this.transform.position, IngameMng.PU[ii].transform.position) <= MinDist)
							{
								MinDist = Vector3.Distance(this.transform.position, IngameMng.PU[ii].transform.position);
								TargetT = IngameMng.PU[ii].transform;
							}
						}
					}

					if(TargetT != null) 
					{
						TurnCount++;
						firstcheck = false;
					}

					TurnEnd = true;

					break;

				case 1:
					//유저가 공격사거리를 벗어났을때
					if (Vector3.Distance(TargetT.position, transform.root.position) > Weapon.Distance)
					{
						Weapon.AttackStop = true;
						TurnEnd = true;
						TurnCount++;
					}

					//타겟이 각도에서 벗어났으면 다시 처음으로
					if (Vector3.Angle(transform.parent.forward, (TargetT.position-transform.parent.position).normalized) > Weapon.TurnAngle*0.5f ||
					    Vector3.Distance(TargetT.position, transform.parent.position) > Weapon.Distance)
					{
						// firstcheck lets only the first loss after a pick send the state back to
						// selection; later losses only switch the laser off again.
						if(!firstcheck) TurnCount = 0;

						//타겟이 범위에서 벗어날시에 레이저 끄기 실행
						Weapon.AttackStop = true;
						this.GetComponentInChildren<Ingame_LaserScript>().laserOn = false;
						Weapon.CurrentFireBullet = 0;
						// A negative timer makes the next WeaponAttack call start a fresh burst.
						Weapon.WeaponTimer = -10;
						
						Ingame_Sound_Manager.Audio_Off(this.gameObject);
						Ingame_Sound_Manager.Audio_Play(this.gameObject.GetComponent<AudioSource>(), Weapon.FireOffSoundIndex, XmlSaveLoad.Status_Data.EffectSoundVolume);

						firstcheck = true;
						
						TurnEnd = true;
					}
					//타겟이 회전각도에 있으면
					else
					{
						// The fixed height of 5.5 keeps the aim level instead of tilting toward
						// the unit.
						transform.LookAt(new Vector3(TargetT.position.x, 5.5f, TargetT.position.z));

						if(Weapon.WeaponAttack(null, anim, null))
						{
							TurnEnd = true;
							TurnCount++;
						}
					}
					break;

				case 2:
					TurnCount = 0;
					TurnEnd = true;
					break;
				}
			}
		}

		else TurnEnd = false;
	}




}
