/*
 * Runs a ship's drone skill with one component in two roles. With isRoot set, it owns pools of
 * drone copies, opens and closes the launch doors and releases drones one at a time; without it,
 * the same component is a single drone that flies a state machine and takes and deals damage. The
 * root must run InstDrone before StartDrone. StartDrone moves drones from Stock_Pool to Use_Pool,
 * ReturnDrone sends them to Return_Pool, and each drone calls EndDrone on arrival to go back to
 * Stock_Pool. Drones reach the root through DroneRoot, move themselves between its lists when they
 * die, and get their target and stats copied in by DataConfig.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 使用技能時 : 入場動畫 -> 發射小飛機
/// 切換技能時 : 回艙動畫 -> 事件過程 -> 上艙移除
/// 
/// Life Time  : AAG附近
/// </summary>

public class InShip_Drone : MonoBehaviour 
{
#region Structure
	/// <summary>
	/// Selects which half of Update runs: the pool and door logic when true, the flight and damage
	/// logic when false.
	/// </summary>
	public bool isRoot;
	public InShip_Skill	_InShip_Skill;
	public int _SkillNum;
	public InShip_Status _IS;
	public SkillFunction _SetSkill;
	public InShip_Status _TargetStatus;
	public string teamTag;
	/// <summary>
	/// Filled by InstDrone with every transform under Mather named "DroneDoor"; DoorControl opens
	/// and closes them together.
	/// </summary>
	private List<Transform> DoorOBJ = new List<Transform>();
	/// <summary>
	/// Launch parking points handed out round-robin by StartDrone, which reads Ready_Point[0], so
	/// the list must not be empty. The launch and return paths use each point's first child as the
	/// exit waypoint.
	/// </summary>
	public List<Transform> Ready_Point = new List<Transform>();
	public List<Transform> TakeOff_Point = new List<Transform>();
	/// <summary>
	/// Seconds between drone releases, counted from the LocalTime that StartDrone sets.
	/// </summary>
	private float LunchTimeInterval = 1;
#endregion

#region Variable
	public SkillOBJ DroneData;
	public Transform Mather;
	public Transform Target;
	public float ForSpeed;
	public float RotSpeed;
	public float DroneLife;
	/// <summary>
	/// False when the doors carry a TweenRotation and are rotated; true when they are hidden and
	/// shown with SetActive.
	/// </summary>
	private bool isAnimation = false;
	private Transform AttackOBJ;
	private Transform DeadOBJ;
	public bool isDead;
	public float ApproachDistance;
	public float OrbitDistance;
	public InShip_Drone DroneRoot;
	/// <summary>
	/// Offset between 3 and 7, drawn once per assault pass, that pushes the assault aim point out
	/// along the target's surface normal.
	/// </summary>
	private float tempRandom;
#endregion

#region Drone Pool Structure
	/// <summary>
	/// Drones are kept in lists by stage: Stock holds idle, inactive copies, Use holds drones on a
	/// sortie, Return holds drones flying home and Dead holds drones playing their death glide.
	/// </summary>
	public List<InShip_Drone> Stock_Pool = new List<InShip_Drone>();

	public List<InShip_Drone> Use_Pool = new List<InShip_Drone>();
	public List<InShip_Drone> Dead_Pool = new List<InShip_Drone>();
	public List<InShip_Drone> Return_Pool = new List<InShip_Drone>();


	/// <summary>
	/// Template that CreateDrone copies; InstDrone picks it by DroneData.Index.
	/// </summary>
	private Transform selectPF;
	private bool isOpen;
	private bool LunchDroneSign;
	private int LunchCount;
	private bool RecallDroneSign;
	/// <summary>
	/// On the root it is the launch start time; on a drone it is the time of the next anti-aircraft
	/// hit or of death.
	/// </summary>
	private float LocalTime;
#endregion

#region  
	/// <summary>
	/// True while this drone is listed in the target's DroneContact list.
	/// </summary>
	private bool contactAAG;

	/// <summary>
	/// Ready_Point this drone parks at and flies back to.
	/// </summary>
	public Transform lunchPoint;
	private float targetDistnace;
	/// <summary>
	/// Index into actPoint of the waypoint the drone is steering toward.
	/// </summary>
	public int ActSequence;
	/// <summary>
	/// Time into the current attack cycle; attack_count counts the shots already fired in it.
	/// </summary>
	private float attack_start_time;
	private int attack_count;
#endregion

#region System
	//---------------Start--------------
	void Start () 
	{

	}
	//--------------Update--------------
	void Update () 
	{
		if(isRoot)
		{
			// With no target, control goes back through A_SkillSelect with this skill number and
			// no target. The same call follows when the skill's toggle is off and no drone is
			// still out.
			if(Target == null)
			{
				_InShip_Skill.A_SkillSelect(_SkillNum, null, Vector3.zero);
			}
			else
			{
				// A target whose hull has reached zero is replaced by the nearest valid one.
				if(_TargetStatus.SC.varHull <= 0)
				{
					NextTargetSelect();
				}
				if(_SetSkill.toggleCondition == false && Use_Pool.Count == 0)
				{
					_InShip_Skill.A_SkillSelect(_SkillNum, null, Vector3.zero);
				}
			}
			// Both sequences run every frame and do nothing unless their sign flag is set.
			LunchDroneSequence();
			RecallDroneSequence();
		}
		else
		{
			// Damage runs before movement, so a drone killed here already glides under state 5 in
			// the same frame.
			DroneDamageControl();
			DroneMoveControl();
		}

	}
#endregion

#region Drone Structure
	/// <summary>
	/// Mather must be assigned before this call, because the door search below reads it. The
	/// template has to be chosen before CreateDrone runs.
	/// </summary>
	public void InstDrone(InShip_Skill inShip_Skill, int skillNum)
	{
		_InShip_Skill = inShip_Skill;
		_IS = _InShip_Skill.IS;
		teamTag = _IS.SC.ThisTag;

		_SkillNum = skillNum;
		_SetSkill = inShip_Skill._SetSkill[skillNum];
		DroneData = _SetSkill.ObjectStatus;
		
		Transform threeD = transform.GetChild(0);
		// Searches the children of this object's first child; the first name that matches
		// DroneData.Index wins. If none matches, selectPF stays null.
		for(int x = 0; x < threeD.childCount; x++)
		{
			if(threeD.GetChild(x).name.Equals(DroneData.Index))
			{
				selectPF = threeD.GetChild(x);
				break;
			}
		}

		for(int x = 0; x < _SetSkill.ObjectMaxCount; x++)
		{
			CreateDrone();
		}

		foreach(Transform X in Mather.GetComponentsInChildren<Transform>())
		{
			if(X.name.Equals("DroneDoor"))
			{
				DoorOBJ.Add(X);
				// Each door found overwrites isAnimation, so the last door decides the mode for
				// all of them.
				if(DoorOBJ[DoorOBJ.Count - 1].GetComponent<TweenRotation>() != null)
				{
					isAnimation = false;
				}
				else
				{
					isAnimation = true;
				}
			}
		}

	}
	private void CreateDrone()
	{
		// The copy is parented under the root at the world origin and stays in Stock_Pool until
		// StartDrone activates it.
		Transform _Create = Instantiate(selectPF, Vector3.zero, Quaternion.identity) as Transform;
		_Create.parent = transform;
		InShip_Drone _IC = _Create.GetComponent<InShip_Drone>();
		// The copy shares the owner ship's status and team tag. DroneRoot links it back so it can
		// move itself between this root's pools.
		_IC._IS = _IS;
		Stock_Pool.Add(_IC);
		Stock_Pool[Stock_Pool.Count - 1].DroneRoot = this;
		Stock_Pool[Stock_Pool.Count - 1].teamTag = teamTag;
	}
	/// <summary>
	/// Called every frame while the drone's life is gone or its owner ship's hull is at zero or
	/// below. The first call starts the death and sets state 5, whose glide slows the drone. Later
	/// calls wait for ForSpeed to reach 0, then park the drone in Stock_Pool, inactive.
	/// </summary>
	private void DeadDrone()
	{
		// The death effect is found once by the name "DeadEFF" and then cached.
		if(DeadOBJ == null)
		{
			foreach(Transform X in GetComponentsInChildren<Transform>())
			{
				if(X.name.Equals("DeadEFF"))
				{
					DeadOBJ = X;
					break;
				}
			}
		}

		if(!isDead)
		{
			isDead = true;
			// The loop body ends in break, so it runs only for the first ParticleSystem. The pool
			// move and the switch to state 5 happen inside that body.
			foreach(ParticleSystem X in DeadOBJ.GetComponentsInChildren<ParticleSystem>())
			{
				if(X != null)
				{
					X.Play();
				}
				DroneRoot.Use_Pool.Remove(this);
				DroneRoot.Return_Pool.Remove(this);
				DroneRoot.Dead_Pool.Add(this);
				ControlSequence = 5;
				LocalTime = Time.time;
				break;
			}
		}
		else
		{
			// ForSpeed reaches 0 through the deceleration in DroneMoveDead, or at once in the
			// ramming cases of DroneAttack.
			if(ForSpeed == 0)
			{
				DroneRoot.Dead_Pool.Remove(this);
				DroneRoot.Stock_Pool.Add(this);
				gameObject.SetActive(false);
			}
		}
	}
#endregion

#region Drone Production
	/// <summary>
	/// Needs _SetSkill.SkillTarget set. Puts ObjectMaxCount drones into Use_Pool. When Stock_Pool
	/// runs dry, CreateDrone adds one and x-- retries the same slot: with a maximum of 4 and only 2
	/// in stock, the two stocked drones are taken, then two more are created and taken.
	/// </summary>
	public void StartDrone()
	{
		LocalTime = Time.time;
		_TargetStatus = _SetSkill.SkillTarget;
		Target = _TargetStatus.transform;

		for(int x = 0; x < _SetSkill.ObjectMaxCount; x++)
		{
			if(Stock_Pool.Count != 0)
			{
				InShip_Drone IC = Stock_Pool[0];
				Stock_Pool.RemoveAt(0);
				Use_Pool.Add(IC);

				if(Ready_Point.Count > 1)
				{
					// Round-robin: with 3 points and 5 drones, x = 0..4 gives points 0, 1, 2, 0,
					// 1.
					int Xx = x % Ready_Point.Count;
					IC.lunchPoint = Ready_Point[Xx];
				}
				else
				{
					IC.lunchPoint = Ready_Point[0];
				}
				IC.gameObject.SetActive(true);
				// State -1 keeps the drone parked on its point until LunchDroneSequence sets it to
				// 0.
				DataConfig(IC, -1, -1, 0);
			}
			else
			{
				CreateDrone();
				x --;
			}
		}

		LunchDroneSign = true;
	}

	/// <summary>
	/// Picks, among the candidates that pass TargetCheck, the one nearest the old target's
	/// position. A distance of 0 means nothing has been picked yet, so a candidate at zero distance
	/// is taken only until the next passing candidate replaces it.
	/// </summary>
	private void NextTargetSelect()
	{
		LocalTime = Time.time;
		float distance = 0;
		Transform Selected = null;
		InShip_Status Select_ST = null;

		List<InShip_Status> targetListData = _IS.LM.targetMergeListData;
		for(int x = 0; x < targetListData.Count; x++)
		{
			InShip_Status _InitStatus = targetListData[x];
			if(_IS.LM.TargetCheck(_InitStatus, _IS, _SetSkill.useTarget))
			{
				if(distance == 0)
				{
					distance = Vector3.Distance(targetListData[x].transform.position, Target.position);
					Selected = targetListData[x].transform;
					Select_ST = targetListData[x];
				}
				else
				{
					Transform rayTarget = _InitStatus.transform;
					float _distance = Vector3.Distance(rayTarget.position, Target.position);
					if(distance > _distance)
					{
						distance = _distance;
						Selected = rayTarget;
						Select_ST = _InitStatus;
					}
				}
			}
		}
		// If no candidate passes, both fields become null and the next Update takes the no-target
		// branch. Drones in flight are only reconfigured when a target is found.
		Target = Selected;
		_TargetStatus = Select_ST;

		if(Target != null)
		{
			for(int x = 0; x < Use_Pool.Count; x++)
			{
				// Each active drone restarts from the approach stage (state 1, waypoints rebuilt)
				// with full life and speed.
				DataConfig(Use_Pool[x], 1, -1, 0);
			}
		}

	}

	/// <summary>
	/// Copies the root's current target and skill stats into a drone, so _TargetStatus must not be
	/// null. Turn rate 5 and approach distance 20 are fixed. OrbitDistance example: Height 10 +
	/// max_Volume 30 + gun view range 50 = 90.
	/// </summary>
	public void DataConfig(InShip_Drone _InitDrone, int ControlSequence, int PlaySequence, int ActSequence)
	{
		_InitDrone.Target = Target;
		_InitDrone._TargetStatus = _TargetStatus;
		_InitDrone.DroneData = DroneData;
		_InitDrone.ForSpeed = _InitDrone.DroneData.Speed;
		_InitDrone.RotSpeed = 5f;
		_InitDrone.DroneLife = _InitDrone.DroneData.LifeTime;
		_InitDrone.isDead = false;
		_InitDrone.ApproachDistance = 20;
		_InitDrone.OrbitDistance = _InitDrone.DroneData.Height + _TargetStatus.max_Volume + _TargetStatus.SC.AntiaircraftGunViewRange;
		_InitDrone.ControlSequence = ControlSequence;
		_InitDrone.PlaySequence = PlaySequence;
		_InitDrone.ActSequence = ActSequence;
	}

#region Lunch Drone
	/// <summary>
	/// The first active frame opens the doors. Each later frame may release drone LunchCount once
	/// LocalTime + interval × (LunchCount+1) has passed: starting at t = 10 with interval 1, drones
	/// leave after t = 11, 12, 13 and so on, at most one per frame. Once all are out, the doors
	/// close and the counter resets.
	/// </summary>
	public void LunchDroneSequence()
	{
		if(LunchDroneSign)
		{
			if(!isOpen)
			{
				isOpen = true;
				DoorControl(isOpen);

			}
			else
			{
				if(LunchCount < Use_Pool.Count)
				{
					if(isOpen && (LocalTime + (LunchTimeInterval * (LunchCount + 1) )) < Time.time)
					{
						Use_Pool[LunchCount].ControlSequence = 0;
						LunchCount ++;
					}
				}
				else
				{
					isOpen = false;
					DoorControl(isOpen);
					LunchDroneSign = false;
					LunchCount = 0;
				}
			}
		}
	}
#endregion

#region Recall Drone
	/// <summary>
	/// Opens the doors, then waits until Use_Pool and Return_Pool are both empty (every drone home
	/// or dead) before closing them. Shares isOpen with the launch sequence.
	/// </summary>
	public void RecallDroneSequence()
	{
		if(RecallDroneSign)
		{
			if(!isOpen)
			{
				isOpen = true;
				DoorControl(isOpen);

			}
			else
			{
				if(Use_Pool.Count == 0 && Return_Pool.Count == 0 )
				{
					isOpen = false;
					DoorControl(isOpen);
					RecallDroneSign = false;
				}
			}
		}
	}
#endregion

#region Door Control
	/// <summary>
	/// In tween mode each door rotates forward to open and back to close. Otherwise opening hides
	/// the door objects and closing shows them.
	/// </summary>
	public void DoorControl(bool isOpenOrder)
	{
		for(int x = 0; x < DoorOBJ.Count; x++)
		{
			if(isOpenOrder)
			{
				if(!isAnimation)
				{
					DoorOBJ[x].GetComponent<TweenRotation>().PlayForward();
				}
				else
				{
					if(DoorOBJ[x].GetComponent<Animator>())
					{
					}

					DoorOBJ[x].gameObject.SetActive(false);
				}
			}
			else
			{
				if(!isAnimation)
				{
					DoorOBJ[x].GetComponent<TweenRotation>().PlayReverse();
				}
				else
				{
					if(DoorOBJ[x].GetComponent<Animator>())
					{
					}

					DoorOBJ[x].gameObject.SetActive(true);
				}
			}
		}
	}
#endregion

#region Drone Recall
	/// <summary>
	/// Called by a drone when it reaches its parking point. Each drone returned cuts the skill's
	/// coolTime by 5, so four drones coming home cut it by 20.
	/// </summary>
	public void EndDrone(InShip_Drone endDrone)
	{
		endDrone.gameObject.SetActive(false);
		Return_Pool.Remove(endDrone);
		Stock_Pool.Add(endDrone);
		_SetSkill.coolTime -= 5;
	}
	public void ReturnDrone()
	{
		// x never grows; each pass removes the first element, so the loop ends when Use_Pool is
		// empty.
		for(int x = 0; x < Use_Pool.Count; )
		{
			InShip_Drone IC = Use_Pool[x];
			Use_Pool.Remove(IC);
			Return_Pool.Add(IC);
			// State 3 with PlaySequence -1 makes each drone rebuild its return waypoints.
			IC.ControlSequence = 3;
			IC.PlaySequence = -1;
			IC.ActSequence = 0;
		}
		
		RecallDroneSign = true;
	}
#endregion

#region Life Time
	private void DroneDamageControl()
	{
		// The whole body is skipped when the target carries this drone's own team tag, so friendly
		// targets neither damage the drone nor trigger its death checks.
		if(!_TargetStatus.SC.ThisTag.Equals(teamTag)){
		if(DroneLife > 0)
		{
			// OrbitDistance minus Height leaves max_Volume plus gun view range, the target's
			// anti-aircraft reach.
			if(Vector3.Distance(transform.position, Target.position) <= OrbitDistance - DroneData.Height)
			{
				if(contactAAG == false)
				{
					// On entering range the drone registers with the target. The first hit is
					// delayed by one AntiaircraftGunBulletSpeed period.
					contactAAG = true;
					_TargetStatus.SC.DroneContact.Add(transform);
					LocalTime = Time.time + _TargetStatus.SC.AntiaircraftGunBulletSpeed;
				}
				else
				{
					if(LocalTime < Time.time)
					{
						// One hit per period. Example: life 100, damage 25, period 0.5 s: hits
						// land 0.5, 1.0, 1.5 and 2.0 s after entry, and life is 0 at 2.0 s.
						DroneLife -= _TargetStatus.SC.AntiaircraftGunUseDamage;
						LocalTime = Time.time + _TargetStatus.SC.AntiaircraftGunBulletSpeed;
					}
				}
			}
			else
			{
				// Leaving range unregisters the drone and stops the hits.
				if(contactAAG == true)
				{
					contactAAG = false;
					_TargetStatus.SC.DroneContact.Remove(transform);	

				}
			}

			// At graphic levels above 1, the dissolve amount shows the remaining life fraction: 40
			// of 100 gives 0.4.
			if(XmlSaveLoad.Status_Data != null)
			{
				if(XmlSaveLoad.Status_Data.GraphicLevel > 1)
				{
					foreach(Renderer X in GetComponentsInChildren<Renderer>())
					{
						for(int x = 0; x < X.materials.Length; x++)
						{
							X.materials[x].SetFloat("_SliceAmount", DroneLife / DroneData.LifeTime );
						}
					}
				}
			}
		}
		else
		{
			// With life gone the drone unregisters and DeadDrone runs every frame until the drone
			// is parked.
			contactAAG = false;
			_TargetStatus.SC.DroneContact.Remove(transform);
			DeadDrone();
		}
		
		if(_IS != null)
		{
			// If the owner ship's hull is at zero or below, the drone dies as well.
			if(_IS.SC.varHull <= 0)
			{
				contactAAG = false;
				_TargetStatus.SC.DroneContact.Remove(transform);
				DeadDrone();
			}
		}
		}
	}
#endregion


#region Control Sequence
	public void DroneMoveControl()
	{
		// States: -1 parked, 0 launch, 1 approach, 2 assault, 3 return, 4 ramming dive, and any
		// other value (5 after death) the dead glide. Weapons are active only in states 2 and 4.
		switch(ControlSequence)
		{
			case -1: DroneMoveReady(); DroneAttack(false); break; //Ready
			case 0 : DroneMoveLunch(); DroneAttack(false); break;
			case 1 : DroneMoveApproach(); DroneAttack(false); break;
			case 2 : DroneMoveAssult(); DroneAttack(true); break;
			case 3 : DroneMoveReturn(); DroneAttack(false); break;
			case 4 : DroneMoveBoom(); DroneAttack(true); break;
			default: DroneMoveDead(); DroneAttack(false); break;
		}
	}
#endregion

#region Drone Phase
	/// <summary>
	/// actPoint[0] is refreshed to the current position; slots 1 to 3 are waypoints, and steering
	/// aims from [0] toward actPoint[ActSequence]. PlaySequence -1 means the waypoints have not
	/// been built yet.
	/// </summary>
	private Vector3[] actPoint = new Vector3[4];
	public int ControlSequence = -1;
	public int PlaySequence = -1;
	RaycastHit rayHit = new RaycastHit();

#region Ready
	private void DroneMoveReady()
	{
		// A parked drone is snapped to its point every frame.
		transform.position = lunchPoint.position;
		transform.rotation = lunchPoint.rotation;
	}
#endregion
#region Takeoff Sequence
	private void DroneMoveLunch()
	{
		// Drones fly forward at ForSpeed every frame and turn by Slerp, so waypoints are reached
		// by steering. A waypoint counts as reached within 0.3 × ApproachDistance (6 units at the
		// fixed 20).
		if(ActSequence < actPoint.Length)
		{
			switch(PlaySequence)
			{
				case -1: actPoint[0] = transform.position; actPoint[1] = lunchPoint.GetChild(0).position; PlaySequence = 0; break;
				case 0 : actPoint[0] = transform.position; 
				// With ActSequence 0 this compares the position with itself, so the first check
				// always advances to waypoint 1, the exit point.
				if(Vector3.Distance(actPoint[0], actPoint[ActSequence]) < (ApproachDistance * 0.3f) ) 
				{
					ActSequence ++; if(ActSequence >= 2){ControlSequence = 1; PlaySequence = -1; ActSequence = 0;}
				} 
				break;
			}
			transform.Translate(Vector3.forward * Time.deltaTime * ForSpeed);
			// Skips LookRotation when the direction is the zero vector.
			if(actPoint[ActSequence] - actPoint[0] != Vector3.zero){

				Quaternion _lookRot = Quaternion.LookRotation(actPoint[ActSequence] - actPoint[0]);
				transform.rotation = Quaternion.Slerp(transform.rotation, _lookRot, RotSpeed * Time.deltaTime);
			}
		}
		else
		{
			ControlSequence = 1; PlaySequence = -1; ActSequence = 0;
		}
	}
#endregion
#region Approach Sequence
	/// <summary>
	/// Climbs by Height plus the owner's max_Volume, then heads for a random point above the target
	/// and switches to assault within ApproachDistance.
	/// </summary>
	private void DroneMoveApproach()
	{
		if(ActSequence < actPoint.Length)
		{
			switch(PlaySequence)
			{
				case -1: 	
				actPoint[0] = transform.position; 
				actPoint[1] = actPoint[0] + (Vector3.up * (DroneData.Height + _IS.max_Volume));
				// This is an offset from the target, not a world position: x and z fall in
				// ±OrbitDistance and y equals OrbitDistance. It becomes a world point in case 1.
				actPoint[2] = (Vector3.forward * Random.Range(-OrbitDistance, OrbitDistance) ) + (Vector3.up * OrbitDistance) + (Vector3.right * Random.Range(-OrbitDistance, OrbitDistance));
				PlaySequence = 0; 
				break;
				case 0 : 	
				actPoint[0] = transform.position; 
				if(Vector3.Distance(actPoint[0], actPoint[ActSequence]) < (ApproachDistance * 1f) ) 
				{
					// After the climb the offset moves into slot 1 and the drone steers at slot 2.
					ActSequence ++; if(ActSequence >= 2){ actPoint[1] = actPoint[2]; PlaySequence = 1; ActSequence = 2;}
				} 
				break;
				case 1: 
				actPoint[0] = transform.position; 
				// Recomputed every frame, so the point follows a moving target.
				actPoint[2] = actPoint[1] + Target.position;
				if(Vector3.Distance(actPoint[0], actPoint[ActSequence]) < (ApproachDistance * 1) ) {ControlSequence = 2; PlaySequence = -1; ActSequence = 0;} 
				break;
			}
			transform.Translate(Vector3.forward * Time.deltaTime * ForSpeed);
			if(actPoint[ActSequence] - actPoint[0] != Vector3.zero){

				Quaternion _lookRot = Quaternion.LookRotation(actPoint[ActSequence] - actPoint[0]);
				transform.rotation = Quaternion.Slerp(transform.rotation, _lookRot, RotSpeed * Time.deltaTime);
			}
		}
		else
		{
			ControlSequence = 2; PlaySequence = -1; ActSequence = 0;
		}
	}
#endregion
#region Assult Sequence
	/// <summary>
	/// Attack runs keep one pattern: aim at the raycast hit point on the target, offset by
	/// tempRandom; then at the target centre; then either start over or reposition on the orbit
	/// sphere. A step advances within ApproachDistance of its waypoint, or at once when the drone
	/// is more than 1.5 × OrbitDistance from the target.
	/// </summary>
	private void DroneMoveAssult()
	{
		if(ActSequence < actPoint.Length)
		{
			switch(PlaySequence)
			{
				// Slot 0 is overwritten with the position on the next frame.
				case -1: actPoint[0] = transform.position - Target.position; actPoint[1] = Target.position; PlaySequence = 0; break;
				case 0: actPoint[0] = transform.position;
				targetDistnace = Vector3.Distance(Target.position, transform.position);
				// Casts from the drone toward slot 1, as far as the target. Only a hit on the
				// target transform itself updates the aim point.
				RaycastHit[] rayHits = Physics.RaycastAll(actPoint[0], actPoint[1] - actPoint[0], targetDistnace);
				foreach(RaycastHit X in rayHits)
				{
					if(X.transform == Target)
					{
						rayHit = X;
						actPoint[1] = rayHit.point + (rayHit.normal * tempRandom);
						break;
					}
				}
				if(Vector3.Distance(actPoint[0], actPoint[ActSequence]) < (ApproachDistance * 1f) || targetDistnace > OrbitDistance * 1.5f ) 
				{
					ActSequence ++; 

					if(ActSequence == 1)
					{
						tempRandom = Random.Range(3f,7f);
					}
					if(ActSequence == 2) 
					{
						// Slot 2 is also DroneAttack's aim point, so this sets where the weapons
						// point.
						actPoint[2] = rayHit.point; 
						actPoint[1] = Target.position;
					} 

					if(ActSequence >= 3)
					{
						// Coin flip: start another pass at the target, or move to a fresh point on
						// the orbit sphere.
						if(Random.Range(0,2) == 0)
						{
							ActSequence = 0;
						}
						else
						{
							ActSequence = 3;
							Vector3 newPos = transform.right * Random.Range(-OrbitDistance,OrbitDistance) + transform.up * Random.Range(-OrbitDistance,OrbitDistance) + transform.position;
						
							newPos = newPos - Target.position; // 單位化
							// Projects onto the sphere of radius OrbitDistance around the target.
							// Example: target at the origin, offset (30, 40, 0), OrbitDistance 100
							// gives (0.6, 0.8, 0) × 100 = (60, 80, 0).
							newPos = newPos.normalized * OrbitDistance + Target.position;
							
							actPoint[3] = newPos; 
						}
					}
				} 
				break;
				default:break;
			}
			transform.Translate(Vector3.forward * Time.deltaTime * ForSpeed);
			if(actPoint[ActSequence] - actPoint[0] != Vector3.zero){

				Quaternion _lookRot = Quaternion.LookRotation(actPoint[ActSequence] - actPoint[0]);
				transform.rotation = Quaternion.Slerp(transform.rotation, _lookRot, RotSpeed * Time.deltaTime);
			}

		}
		else
		{
			Vector3 newPos = transform.right * Random.Range(-OrbitDistance,OrbitDistance) + transform.up * Random.Range(-OrbitDistance,OrbitDistance) + transform.position;
						
			newPos = newPos - Target.position; // 單位化
			newPos = newPos.normalized * OrbitDistance + Target.position;
			actPoint[3] = newPos;
		}
	}
#endregion
#region Return Sequence
	/// <summary>
	/// Return path: straight up to world height OrbitDistance, then the exit point, then the
	/// parking point. On reaching the last one the drone enters state 4 and EndDrone deactivates
	/// it.
	/// </summary>
	private void DroneMoveReturn()
	{
		if(ActSequence < actPoint.Length)
		{
			switch(PlaySequence)
			{
				case -1: 	
				actPoint[0] = transform.position; 
				PlaySequence = 0;
				break;
				case 0 : 	
				actPoint[0] = transform.position; 
				// Keeps x and z and sets y to OrbitDistance: at y = 20 with OrbitDistance 90 the
				// drone climbs 70.
				actPoint[1] = transform.position + (Vector3.up * ( OrbitDistance - transform.position.y ));
				actPoint[2] = lunchPoint.GetChild(0).position;
				actPoint[3] = lunchPoint.position;
				if(Vector3.Distance(actPoint[0], actPoint[ActSequence]) < (ApproachDistance * 0.3f) ) 
				{
					ActSequence ++; 
					if(ActSequence >= 4){ ControlSequence = 4; PlaySequence = -1; ActSequence = 0; DroneRoot.EndDrone(this);}
				} 
				break;
			}
			transform.Translate(Vector3.forward * Time.deltaTime * ForSpeed);
			if(actPoint[ActSequence] - actPoint[0] != Vector3.zero){
				// A rate of 1000 makes the Slerp factor exceed 1, and Slerp clamps it, so the
				// heading snaps to the waypoint.
				RotSpeed = 1000;
				Quaternion _lookRot = Quaternion.LookRotation(actPoint[ActSequence] - actPoint[0]);
				transform.rotation = Quaternion.Slerp(transform.rotation, _lookRot, RotSpeed * Time.deltaTime);
			}
		}
		else
		{
			ControlSequence = 4; PlaySequence = -1; ActSequence = 0;
			DroneRoot.EndDrone(this);
		}
	}
#endregion
#region Boom Sequence
	/// <summary>
	/// Flies straight at the target; the ramming cases in DroneAttack set RotSpeed to 1000 first,
	/// so the turn is immediate.
	/// </summary>
	private void DroneMoveBoom()
	{
		actPoint[0] = transform.position;
		transform.Translate(Vector3.forward * Time.deltaTime * ForSpeed);
		if(Target.position - actPoint[0] != Vector3.zero){
			Quaternion _lookRot = Quaternion.LookRotation(Target.position - actPoint[0]);
			transform.rotation = Quaternion.Slerp(transform.rotation, _lookRot, RotSpeed * Time.deltaTime);
		}
	}
#endregion
#region Dead Sequence
	private void DroneMoveDead()
	{
		// Clamps between 0 and ForSpeed − 10 × deltaTime, so speed drops 10 units per second: from
		// 30 it stops after 3 s.
		ForSpeed = Mathf.Clamp(ForSpeed, 0, ForSpeed - Time.deltaTime * 10);
		transform.Translate(Vector3.forward * Time.deltaTime * ForSpeed);
	}
#endregion
#endregion

#region Drone Attack
	/// <summary>
	/// The attack cycle lasts AimTime plus WeaponTime, since WeaponBulletSpeed × (WeaponTime /
	/// WeaponBulletSpeed) reduces to WeaponTime; the timer then resets. AttackOBJ is found once by
	/// the name "Attack".
	/// </summary>
	private void DroneAttack(bool isAttack)
	{
		if(AttackOBJ == null)
		{
			foreach(Transform X in GetComponentsInChildren<Transform>())
			{
				if(X.name.Equals("Attack"))
				{
					AttackOBJ = X;
					break;
				}
			}
		}

		if (isAttack)
		{
			attack_start_time += Time.deltaTime;
			if(attack_start_time > (DroneData.AimTime + (DroneData.WeaponBulletSpeed * (DroneData.WeaponTime / DroneData.WeaponBulletSpeed)) ) )
			{
				attack_start_time = attack_count = 0;					
			}
			// Fires only while the aim point lies inside half of MaxAngle and half of ViewRange:
			// MaxAngle 60 means 30° either side of forward.
			if(Vector3.Angle(AttackOBJ.forward, actPoint[2] - AttackOBJ.position) < DroneData.MaxAngle * 0.5f
			&& Vector3.Distance(AttackOBJ.position, actPoint[2]) < DroneData.ViewRange * 0.5f)
			{
				Quaternion _lookRot = Quaternion.LookRotation(actPoint[2] - AttackOBJ.position);
				AttackOBJ.GetChild(0).rotation = Quaternion.Slerp(AttackOBJ.GetChild(0).rotation, _lookRot, 5 * Time.deltaTime);
				// Shot n fires once the timer passes n × WeaponBulletSpeed, while n < WeaponTime /
				// WeaponBulletSpeed. With WeaponTime 2 and period 0.5, shots fire after 0, 0.5,
				// 1.0 and 1.5 s, four per cycle. The timer is set back to the shot's scheduled
				// time, dropping frame overshoot.
				if(attack_start_time > DroneData.WeaponBulletSpeed * attack_count && DroneData.WeaponTime / DroneData.WeaponBulletSpeed > attack_count)
				{
					attack_start_time = DroneData.WeaponBulletSpeed * attack_count;
					attack_count ++;

					// Most indices subtract UseDamage from the target's hull, call ChangeBreak and
					// fire the first effect. 1201 and 2401 pass UseDamage unsigned and skip
					// ChangeBreak. 1003 and 2003 ram the target instead of shooting.
					switch(DroneData.Index)
					{
					case "1001":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
						{
							if(X != null)
							{
								X.Play();
							}
							break;
						}
						break;
					case "1002":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
						{
							if(X != null)
							{
								// The laser end is the first ray hit on the target's shipBody or
								// one of its direct children; with no such hit it stays
								// Vector3.zero. The beam lasts 0.7 × WeaponBulletSpeed.
								Vector3 differInt = _TargetStatus.shipBody.transform.position - X.transform.position;
								float differFloat = differInt.magnitude;
								Ray ray = new Ray(X.transform.position, differInt);
								RaycastHit[] rayHits = Physics.RaycastAll(ray, differFloat);
								Vector3 EndP = Vector3.zero;
								for(int i = 0; i < rayHits.Length; i ++)
								{
									if(rayHits[i].transform == _TargetStatus.shipBody.transform || rayHits[i].transform.parent == _TargetStatus.shipBody.transform)
									{
										EndP = rayHits[i].point;
										break;
									}
								}

								X.target = _TargetStatus.shipBody.transform;
								X.laserOn = true;
								X.localTime = Time.time + DroneData.WeaponBulletSpeed * 0.7f;
								X.StartPos = X.transform.position;
								X.EndPos = EndP;
								break;
							}
						}
						break;
					case "1003":
						// Ramming: dive in state 4 with a snap turn. Inside the target's
						// max_Volume the drone damages it, zeroes its own life, detaches the
						// attack effect at its own position, plays it and stops.
						ControlSequence = 4;
						RotSpeed = 1000;
					
						if(Vector3.Distance(transform.position, Target.position) < _TargetStatus.max_Volume)
						{
							ControlSequence = 05;
							DroneLife = 0;
							_TargetStatus.ChangedHull(-DroneData.UseDamage);
							_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
							AttackOBJ.parent = transform.parent;
							AttackOBJ.position = transform.position;
							AttackOBJ.rotation = transform.rotation;
							foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
							{
								if(X != null)
								{
									X.Play();
								}
							}
							ForSpeed = 0;
						}						
						break;
					case "1004":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
						{
							if(X != null)
							{
								X.Play();
							}
							break;
						}
						break;
					case "1005":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
						{
							if(X != null)
							{
								Vector3 differInt = _TargetStatus.shipBody.transform.position - X.transform.position;
								float differFloat = differInt.magnitude;
								Ray ray = new Ray(X.transform.position, differInt);
								RaycastHit[] rayHits = Physics.RaycastAll(ray, differFloat);
								Vector3 EndP = Vector3.zero;
								for(int i = 0; i < rayHits.Length; i ++)
								{
									if(rayHits[i].transform == _TargetStatus.shipBody.transform || rayHits[i].transform.parent == _TargetStatus.shipBody.transform)
									{
										EndP = rayHits[i].point;
										break;
									}
								}

								X.target = _TargetStatus.shipBody.transform;
								X.laserOn = true;
								X.localTime = Time.time + DroneData.WeaponBulletSpeed * 0.7f;
								X.StartPos = X.transform.position;
								X.EndPos = EndP;
								break;
							}
						}
						break;			
					case "1006":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
						{
							if(X != null)
							{
								X.Play();
							}
							break;
						}
						break;
					case "1201":
						_TargetStatus.ChangedHull(DroneData.UseDamage);
						foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
						{
							if(X != null)
							{
								Vector3 differInt = _TargetStatus.shipBody.transform.position - X.transform.position;
								float differFloat = differInt.magnitude;
								Ray ray = new Ray(X.transform.position, differInt);
								RaycastHit[] rayHits = Physics.RaycastAll(ray, differFloat);
								Vector3 EndP = Vector3.zero;
								for(int i = 0; i < rayHits.Length; i ++)
								{
									if(rayHits[i].transform == _TargetStatus.shipBody.transform || rayHits[i].transform.parent == _TargetStatus.shipBody.transform)
									{
										EndP = rayHits[i].point;
										break;
									}
								}

								X.target = _TargetStatus.shipBody.transform;
								X.laserOn = true;
								X.localTime = Time.time + DroneData.WeaponBulletSpeed * 0.7f;
								X.StartPos = X.transform.position;
								X.EndPos = EndP;
								break;
							}
						}
						break;		
					case "2001":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
						{
							if(X != null)
							{
								X.Play();
							}
							break;
						}
						break;
					case "2002":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
						{
							if(X != null)
							{
								Vector3 differInt = _TargetStatus.shipBody.transform.position - X.transform.position;
								float differFloat = differInt.magnitude;
								Ray ray = new Ray(X.transform.position, differInt);
								RaycastHit[] rayHits = Physics.RaycastAll(ray, differFloat);
								Vector3 EndP = Vector3.zero;
								for(int i = 0; i < rayHits.Length; i ++)
								{
									if(rayHits[i].transform == _TargetStatus.shipBody.transform || rayHits[i].transform.parent == _TargetStatus.shipBody.transform)
									{
										EndP = rayHits[i].point;
										break;
									}
								}

								X.target = _TargetStatus.shipBody.transform;
								X.laserOn = true;
								X.localTime = Time.time + DroneData.WeaponBulletSpeed * 0.7f;
								X.StartPos = X.transform.position;
								X.EndPos = EndP;
								break;
							}
						}
						break;
					case "2003":
						ControlSequence = 4;
						RotSpeed = 1000;
					
						if(Vector3.Distance(transform.position, Target.position) < _TargetStatus.max_Volume)
						{
							ControlSequence = 05;
							DroneLife = 0;
							_TargetStatus.ChangedHull(-DroneData.UseDamage);
							_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
							AttackOBJ.parent = transform.parent;
							AttackOBJ.position = transform.position;
							AttackOBJ.rotation = transform.rotation;
							foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
							{
								if(X != null)
								{
									X.Play();
								}
							}
							ForSpeed = 0;
						}						
						break;
					case "2004":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
						{
							if(X != null)
							{
								X.Play();
							}
							break;
						}
						break;
					case "2005":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
						{
							if(X != null)
							{
								Vector3 differInt = _TargetStatus.shipBody.transform.position - X.transform.position;
								float differFloat = differInt.magnitude;
								Ray ray = new Ray(X.transform.position, differInt);
								RaycastHit[] rayHits = Physics.RaycastAll(ray, differFloat);
								Vector3 EndP = Vector3.zero;
								for(int i = 0; i < rayHits.Length; i ++)
								{
									if(rayHits[i].transform == _TargetStatus.shipBody.transform || rayHits[i].transform.parent == _TargetStatus.shipBody.transform)
									{
										EndP = rayHits[i].point;
										break;
									}
								}

								X.target = _TargetStatus.shipBody.transform;
								X.laserOn = true;
								X.localTime = Time.time + DroneData.WeaponBulletSpeed * 0.7f;
								X.StartPos = X.transform.position;
								X.EndPos = EndP;
								break;
							}
						}
						break;			
					case "2006":
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
						{
							if(X != null)
							{
								X.Play();
							}
							break;
						}
						break;
					case "2401":
						_TargetStatus.ChangedHull(DroneData.UseDamage);
						foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
						{
							if(X != null)
							{
								Vector3 differInt = _TargetStatus.shipBody.transform.position - X.transform.position;
								float differFloat = differInt.magnitude;
								Ray ray = new Ray(X.transform.position, differInt);
								RaycastHit[] rayHits = Physics.RaycastAll(ray, differFloat);
								Vector3 EndP = Vector3.zero;
								for(int i = 0; i < rayHits.Length; i ++)
								{
									if(rayHits[i].transform == _TargetStatus.shipBody.transform || rayHits[i].transform.parent == _TargetStatus.shipBody.transform)
									{
										EndP = rayHits[i].point;
										break;
									}
								}

								X.target = _TargetStatus.shipBody.transform;
								X.laserOn = true;
								X.localTime = Time.time + DroneData.WeaponBulletSpeed * 0.7f;
								X.StartPos = X.transform.position;
								X.EndPos = EndP;
								break;
							}
						}
						break;	
					}
				}

			}
			else
			{
				// Outside the firing cone the cycle resets, the turret eases back to rest and
				// effects stop. Ramming drones still run their dive here, so the dive goes on
				// without aim.
				attack_start_time = attack_count = 0;		
				AttackOBJ.GetChild(0).rotation = Quaternion.Slerp(AttackOBJ.GetChild(0).rotation, AttackOBJ.rotation, 5 * Time.deltaTime);
				switch(DroneData.Index)
				{
				case "1001":
					foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
					{
						if(X != null)
						{
							X.Stop();
						}
						break;
					}
					break;
				case "1002":
					foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
					{
						if(X != null)
						{
							X.target = null;
							X.laserOn = false;
							break;
						}
					}
					break;
				case "1003":
					ControlSequence = 4;
					RotSpeed = 1000;
				
					if(Vector3.Distance(transform.position, Target.position) < _TargetStatus.max_Volume)
					{
						ControlSequence = 05;
						DroneLife = 0;
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						AttackOBJ.parent = transform.parent;
						AttackOBJ.position = transform.position;
						AttackOBJ.rotation = transform.rotation;
						foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
						{
							if(X != null)
							{
								X.Play();
							}
						}
						ForSpeed = 0;
					}						
					break;
				case "1004":
					foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
					{
						if(X != null)
						{
							X.Stop();
						}
						break;
					}
					break;
				case "1005":
					foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
					{
						if(X != null)
						{
							X.target = null;
							X.laserOn = false;
							break;
						}
					}
					
					break;			
				case "1006":
					foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
					{
						if(X != null)
						{
							X.Stop();
						}
						break;
					}
					break;
				case "1201":
					foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
					{
						if(X != null)
						{
							X.target = null;
							X.laserOn = false;
							break;
						}
					}
					break;		
				case "2001":
					foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
					{
						if(X != null)
						{
							X.Stop();
						}
						break;
					}
					break;
				case "2002":
					foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
					{
						if(X != null)
						{
							X.target = null;
							X.laserOn = false;
							break;
						}
					}
					break;
				case "2003":
					ControlSequence = 4;
					RotSpeed = 1000;
				
					if(Vector3.Distance(transform.position, Target.position) < _TargetStatus.max_Volume)
					{
						ControlSequence = 05;
						DroneLife = 0;
						_TargetStatus.ChangedHull(-DroneData.UseDamage);
						_TargetStatus.ChangeBreak(DroneData.BreakeType01,DroneData.BreakeType02,DroneData.BreakeType03);
						AttackOBJ.parent = transform.parent;
						AttackOBJ.position = transform.position;
						AttackOBJ.rotation = transform.rotation;
						foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
						{
							if(X != null)
							{
								X.Play();
							}
						}
						ForSpeed = 0;
					}						
					break;
				case "2004":
					foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
					{
						if(X != null)
						{
							X.Stop();
						}
						break;
					}
					break;
				case "2005":
					foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
					{
						if(X != null)
						{
							X.target = null;
							X.laserOn = false;
							break;
						}
					}
					
					break;			
				case "2006":
					foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
					{
						if(X != null)
						{
							X.Stop();
						}
						break;
					}
					break;
				case "2401":
					foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
					{
						if(X != null)
						{
							X.target = null;
							X.laserOn = false;
							break;
						}
					}
					break;	
				}
			}
		}
		else
		{
			// Outside states 2 and 4 the same reset runs; the ramming indices do nothing here.
			attack_start_time = attack_count = 0;		
			AttackOBJ.GetChild(0).rotation = Quaternion.Slerp(AttackOBJ.GetChild(0).rotation, AttackOBJ.rotation, 5 * Time.deltaTime);
			switch(DroneData.Index)
			{
			case "1001":
				foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
				{
					if(X != null)
					{
						X.Stop();
					}
					break;
				}
				break;
			case "1002":
				foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
				{
					if(X != null)
					{
						X.target = null;
						X.laserOn = false;
						break;
					}
				}
				break;
			case "1003":
				break;
			case "1004":
				foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
				{
					if(X != null)
					{
						X.Stop();
					}
					break;
				}
				break;
			case "1005":
				foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
				{
					if(X != null)
					{
						X.target = null;
						X.laserOn = false;
						break;
					}
				}
				
				break;			
			case "1006":
				foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
				{
					if(X != null)
					{
						X.Stop();
					}
					break;
				}
				break;
			case "1201":
				foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
				{
					if(X != null)
					{
						X.target = null;
						X.laserOn = false;
						break;
					}
				}
				break;		
			case "2001":
				foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
				{
					if(X != null)
					{
						X.Stop();
					}
					break;
				}
				break;
			case "2002":
				foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
				{
					if(X != null)
					{
						X.target = null;
						X.laserOn = false;
						break;
					}
				}
				break;
			case "2003":
				break;
			case "2004":
				foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
				{
					if(X != null)
					{
						X.Stop();
					}
					break;
				}
				break;
			case "2005":
				foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
				{
					if(X != null)
					{
						X.target = null;
						X.laserOn = false;
						break;
					}
				}
				
				break;			
			case "2006":
				foreach(ParticleSystem X in AttackOBJ.GetComponentsInChildren<ParticleSystem>())
				{
					if(X != null)
					{
						X.Stop();
					}
					break;
				}
				break;
			case "2401":
				foreach(LaserScript X in AttackOBJ.GetComponentsInChildren<LaserScript>())
				{
					if(X != null)
					{
						X.target = null;
						X.laserOn = false;
						break;
					}
				}
				break;	
			}
		}
	}
#endregion
#endregion
}
