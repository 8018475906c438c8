/*
 * Drives one ship's Rigidbody toward a marker object and sinks the ship once its hull is gone.
 * Update sets MoveStatus and ToqueStatus from updateSequence and turnOrderType and copies the
 * marker position into targetPos. For auto-moving ships, CheckObstacle and TargetOrbiting can swap
 * that position for a point that passes the nearest blocking ship. FixedUpdate then applies
 * SmoothMove as a velocity change and SmoothTurn as a torque toward targetPos. InitStatus must run
 * first, because Update does nothing while updateSequence is -1.
 */
using System.Collections.Generic;
using UnityEngine;


public class ShipMoveControl : MonoBehaviour
{
	public InShip_LevelManager LM;
	public InShip_Status IS;

	#region -class-
	/// <summary>
	/// The marker the ship steers toward: objInfo is the marker, objSC is its trigger collider, and
	/// objOwner is the ship the marker returns to when it has no target.
	/// </summary>
	[System.Serializable]
	public class TargetInfo
	{
		public Transform objInfo;
		public SphereCollider objSC;
		public Transform objOwner;

		public float targetDistance;

		public TargetInfo(Transform objInfo, Transform objOwner)
		{
			this.objInfo = objInfo;
			this.objOwner = objOwner;
		}

		/// <summary>
		/// Re-parents the marker by the runtime type of data. A Transform or InShip_Status puts it
		/// one local unit forward of that object, and a Vector3 places it at that world point.
		/// Null, or any other type, matches no branch and changes nothing.
		/// </summary>
		public void TargetChange(System.Object data)
		{
			if(data is Transform)
			{
				Transform newParent = null;

				if(data == null)
				{
					newParent = objOwner;
				}
				else
				{
					newParent = (Transform)data;
				}

				objInfo.parent = newParent;
				objInfo.localPosition = Vector3.forward;
			}
			else if(data is InShip_Status)
			{
				Transform newParent = null;

				if(data == null)
				{
					newParent = objOwner;
				}
				else
				{
					newParent = ((InShip_Status)data).transform;
				}

				objInfo.parent = newParent;
				objInfo.localPosition = Vector3.forward;
			}
			else if(data is Vector3)
			{				
				Vector3 newV = Vector3.zero;

				if (data != null)
				{
					newV = (Vector3)data;
				}

				// Vector3.zero stands for no point, so the marker goes back to one unit ahead of
				// the owner.
				if(newV == Vector3.zero)
				{
					objInfo.parent = objOwner;
					objInfo.localPosition = Vector3.forward;
				}
				else
				{
					// Parenting to the owner's parent keeps the marker fixed in world space
					// instead of travelling with the ship.
					objInfo.parent = objOwner.parent;
					objInfo.position = newV;
				}
			}
		}

		/// <summary>
		/// Lifts the marker one level up the hierarchy, so its parent must itself have a parent.
		/// </summary>
		public void TargetRelease()
		{
			objInfo.parent = objInfo.parent.parent;
		}

		/// <summary>
		/// Update calls this only in case 0, so in every other case SmoothMove reads the last
		/// stored distance.
		/// </summary>
		public void TargetDistance()
		{
			targetDistance = Vector3.Distance (objInfo.position, objOwner.position);
		}
	}

	/// <summary>
	/// Forward-speed state. lastSpeedScale carries the previous step's speed so SmoothMove can ramp
	/// it by the acceleration on each call. Speed combines as (maxSpeedConst + skillSpeedBuff) *
	/// researchSpeedBuff, and acceleration as speedAccel + skillAccelBuff * researchAccelBuff.
	/// </summary>
	[System.Serializable]
	public class SmoothMoveClass
	{
		public float lastSpeedScale;
		public float angleSpeedScale;
		public float spaceSpeedScale;
		public float maxSpeedConst;
		public float speedAccel;

		public float orbitSpace;
		public float maxAngle;
		public float minAngle;

		public float skillSpeedBuff;
		public float skillAccelBuff;

		public float researchSpeedBuff;
		public float researchAccelBuff;

		public bool skillStop;

		public SmoothMoveClass()
		{
			lastSpeedScale = 0f;
			angleSpeedScale = 0f;
			spaceSpeedScale = 0f;
			maxSpeedConst = 0f;
			speedAccel = 0.1f;

			orbitSpace = 0f;
			maxAngle = 90f;
			minAngle = -90f;

			researchSpeedBuff = 1;
			researchAccelBuff = 1;

			skillStop = false;
		}
	}

	/// <summary>
	/// Turn settings, in degrees. SmoothTurn rewrites the angle, acceleration, speed, damper and
	/// sideThrust fields on each call. sideThrust is 1 when the target lies to the left, 2 when it
	/// lies to the right, and 0 inside the dead band.
	/// </summary>
	[System.Serializable]
	public class SmoothTurnClass
	{
		public int sideThrust;
		public float rotAccel;
		public float rotSpeed;
		public float skillSpeedBuff;
		public float skillAccelBuff;
		public float fullAngle;
		public float nowAngleAccel;
		public float nowAngleSpeed;

		public float MaxAngleSpeed;
		public float damper = 0.3f;

		public float researchSpeedBuff = 1f;
		public float researchAccelBuff = 1f;
	}

	/// <summary>
	/// Tilt limits that ShipXRotLimitControl and ShipZRotLimitControl apply to shipMobilityBody.
	/// </summary>
	[System.Serializable]
	public class ShipOBJ_Option
	{
		public GameObject shipMobilityBody;

		public bool objXRotLimit;
		public float maxXaxisRot;
		public float minXaxisRot;
		public bool objZRotLimit;
		public float maxZaxisRot;
		public float minZaxisRot;
	}
	#endregion

	#region -private-
	private float zAngle;
	private float nextChangeTime;
	#endregion

	#region -public-
	/// <summary>
	/// Stays -1 until InitStatus runs, then becomes 0 for ships tagged Mission and 1 for all other
	/// ships.
	/// </summary>
	public int updateSequence = -1;

	public TargetInfo mainTargetInfo;

	public LineRenderer wayLine;
	public Vector3[] wayPoints;

	public GameObject shipBody;
	public GameObject shipScale;
	public GameObject moveTargetOrbiting;

	public SmoothMoveClass smoothMove = new SmoothMoveClass();

	public ShipOBJ_Option shipOBJ_Option;
	public SmoothTurnClass smoothTurn;

	public SphereCollider sc;
	public Rigidbody rb;

	private Vector3 localTurnVec;

	/// <summary>
	/// As Update reads it: -1 sinking, 0 move and turn only while the marker is farther than
	/// max_Volume, 1 move and turn, 2 hold, 3 turn only, 4 move only.
	/// </summary>
	public int turnOrderType = 0;

	public bool isTurn;

	public InShip_Status orbitTarget;

	/// <summary>
	/// Zero means not chosen yet; the first sinking frame picks a random per-frame tumble, which
	/// then stays fixed.
	/// </summary>
	private Vector3 DeadRotAngle = Vector3.zero;

	#region -sink-
	private float SinkSpeed;
	private float MaxSinkSpeed;
	private float MinSinkSpeed;

	private float RotXSpeed;
	private float RotYSpeed;
	private float RotZSpeed;
	#endregion
	#endregion

	#region -function-
	/// <summary>
	/// ship rotation limit.
	/// </summary>
	public void ShipXRotLimitControl()
	{
		// Pitch is the angle between forward and its horizontal projection. Above maxXaxisRot,
		// forward is rebuilt with y = horizontal length × tan(limit), using maxXaxisRot when
		// pointing up and minXaxisRot when pointing down. The body is then aimed along that vector
		// in world space. With both limits at 0, as InitSmoothControlStatus sets them, any pitch
		// is flattened to level.
		if (shipOBJ_Option.shipMobilityBody != null)
		{
			Vector3 vec = transform.TransformDirection(Vector3.forward);
			float rot = Vector3.Angle(vec, new Vector3(vec.x, 0, vec.z));

			if(rot > shipOBJ_Option.maxXaxisRot)
			{
				if(0 < vec.y)
				{
					vec = new Vector3(vec.x, (new Vector3(vec.x, 0, vec.z).magnitude * Mathf.Tan(shipOBJ_Option.maxXaxisRot * Mathf.PI / 180)), vec.z);
				}
				else
				{
					vec = new Vector3(vec.x, (new Vector3(vec.x, 0, vec.z).magnitude * Mathf.Tan(shipOBJ_Option.minXaxisRot * Mathf.PI / 180)), vec.z);
				}
			}

			Quaternion q = Quaternion.LookRotation(vec);
			shipOBJ_Option.shipMobilityBody.transform.rotation = q;
		}
	}
	
	/// <summary>
	/// Banks the body around its local z in proportion to yaw rate. The yaw rate in degrees is
	/// divided by √(nowAngleAccel × 360), clamped to [-1, 1], negated, and scaled by maxZaxisRot.
	/// For example, accel 10 gives a divisor of 60, so 0.5 rad/s (28.6°/s) becomes -0.48 ×
	/// maxZaxisRot. A Lerp with t = 1 applies the result at once.
	/// </summary>
	public void ShipZRotLimitControl()
	{
		if (shipOBJ_Option.shipMobilityBody != null)
		{
			switch (smoothTurn.sideThrust)
			{
			case 0:
				zAngle = 0;
				break;
			case 1:
				zAngle = 1;
				break;
			case 2:
				zAngle = -1;
				break;
			default:
				break;
			}
			
			// nowAngleAccel is written by SmoothTurn, so this uses the value from the last physics
			// step.
			float maxAngleSpeed = Mathf.Sqrt(smoothTurn.nowAngleAccel * 360);

			zAngle = Mathf.Clamp(57.29578f * rb.angularVelocity.y * 100 / maxAngleSpeed * 0.01f, - 1, 1);
			zAngle *= -1;
			zAngle *= shipOBJ_Option.maxZaxisRot; // ~ z axis rotate value setting.

			Vector3 rotLimit = new Vector3(0, 0, zAngle);
			
			if(rotLimit != Vector3.zero)
			{
				shipOBJ_Option.shipMobilityBody.transform.localRotation = Quaternion.Lerp (shipOBJ_Option.shipMobilityBody.transform.localRotation, Quaternion.Euler(rotLimit), 1.0f);
			}
		}
	}
	#endregion

	#region -unity-
	void Start ()
	{

	}

	/// <summary>
	/// Rescales the trigger radii with camera zoom. The ship's radius is SelectDistanceScale ×
	/// distanceScale, and the marker gets the same value but never less than max_Volume. For
	/// example, 0.05 × 200 = 10, and with max_Volume 15 the marker's radius is 15.
	/// </summary>
	public void SCTransformScale()
	{
		float camDist = LM.orbitCamera.distanceScale;
		
		sc.radius = LM.SelectDistanceScale * camDist;
		
		mainTargetInfo.objSC.radius = Mathf.Clamp(LM.SelectDistanceScale * camDist, IS.max_Volume, LM.SelectDistanceScale * camDist);
	}
	#endregion

	#region -default setting-
	/// <summary>
	/// Adds the ship's trigger sphere and a child helper object that TargetOrbiting rotates and
	/// moves to build orbit points.
	/// </summary>
	void ComponentSetting()
	{
		rb = GetComponent<Rigidbody>();
		sc = gameObject.AddComponent<SphereCollider>();
		sc.isTrigger = true;

		GameObject go = new GameObject();
		moveTargetOrbiting = go;
		moveTargetOrbiting.name = "TargetOrbiting";
		moveTargetOrbiting.transform.position = Vector3.zero;
		moveTargetOrbiting.transform.parent = transform;
	}

	/// <summary>
	/// Builds the marker as a new object with a kinematic Rigidbody and a trigger collider, tags it
	/// TouchCheck, and places it one unit ahead as a child of the ship. IS, IS.SC and
	/// mainTargetInfo must already be assigned. Setting updateSequence at the end enables Update.
	/// </summary>
	public void InitStatus()
	{
		ComponentSetting ();
		
		shipScale.transform.localPosition = Vector3.forward * IS.max_Volume;

		//main target setting
		mainTargetInfo.objInfo = new GameObject().transform;
		mainTargetInfo.objInfo.gameObject.AddComponent<Rigidbody>();
		mainTargetInfo.objInfo.GetComponent<Rigidbody>().isKinematic = true;
		
		mainTargetInfo.objSC = mainTargetInfo.objInfo.gameObject.AddComponent<SphereCollider>();
		mainTargetInfo.objSC.isTrigger = true;
		
		mainTargetInfo.objInfo.tag = "TouchCheck";
		
		if (IS.IsControl)
		{
			mainTargetInfo.objInfo.name = "AllyTarget";
		}
		else
		{
			mainTargetInfo.objInfo.name = "Target";
		}
		
		// The position is set before parenting, so the marker keeps the world point one unit ahead
		// of the ship.
		mainTargetInfo.objInfo.position = transform.position + transform.forward;
		mainTargetInfo.objInfo.parent = transform;
		mainTargetInfo.objOwner = this.transform;

		shipBody = IS.shipBody;

		CheckObstacleTypeChange(0);

		if (IS.SC.ThisTag != "Mission")
		{
			updateSequence = 1;
		}
		else
		{
			updateSequence = 0;
		}
	}
	
	/// <summary>
	/// Loads speed and turn stats from IS.SC, zeroes the skill buffs and resets the research buffs
	/// to 1. orbitSpace = max_Volume becomes extra clearance around ships of another tag in
	/// CheckObstacle and TargetOrbiting.
	/// </summary>
	public void InitSmoothControlStatus()
	{
		//object option
		shipOBJ_Option.shipMobilityBody = IS.shipMobilityBody;

		shipOBJ_Option.objXRotLimit = false;
		shipOBJ_Option.maxXaxisRot = 0;
		shipOBJ_Option.minXaxisRot = 0;
		
		shipOBJ_Option.objXRotLimit = true;
		shipOBJ_Option.maxZaxisRot = IS.SC.rotMotility;
		shipOBJ_Option.minZaxisRot = 0;

		//orbiting move target
		smoothMove.lastSpeedScale		= 0;
		smoothMove.angleSpeedScale 	= 0;
		smoothMove.spaceSpeedScale 	= 0;
		smoothMove.maxSpeedConst 		= IS.SC.moveSpeed;
		smoothMove.speedAccel 			= IS.SC.moveAccel;
		
		smoothMove.orbitSpace 			= IS.max_Volume;
		smoothMove.maxAngle 			    = 90;
		smoothMove.minAngle 			    = 0;

		smoothMove.skillAccelBuff 	= 0;
		smoothMove.skillSpeedBuff 	= 0;

		smoothMove.researchSpeedBuff = 1;
		smoothMove.researchAccelBuff = 1;
		
		smoothMove.skillStop 			= false;

		
		//smooth turn
		smoothTurn.sideThrust 			= 0;
		smoothTurn.damper 				= 0.3f;
		smoothTurn.rotSpeed 			= IS.SC.rotSpeed;
		smoothTurn.rotAccel 			= IS.SC.rotAccel;
		smoothTurn.skillAccelBuff 		= 0;
		smoothTurn.skillSpeedBuff 		= 0;

		smoothTurn.researchSpeedBuff = 1;
		smoothTurn.researchAccelBuff = 1;
	}
	#endregion

	#region -change status-
	/// <summary>
	/// Once turnOrderType is negative, typeNum is ignored and only isTurn changes, so through this
	/// method the sinking state -1 cannot be left.
	/// </summary>
	public void TurnOrderType(int typeNum, bool typeBool)
	{
		if (turnOrderType >= 0)
		{
			turnOrderType = typeNum;
		}
		
		isTurn = typeBool;
	}
	#endregion
	
	#region -dead ship sinking-
	void SinkShip()
	{
		MinSinkSpeed = 5;
		MaxSinkSpeed = 10;
		
		SinkSpeed = Random.Range(MinSinkSpeed, MaxSinkSpeed);
		
		RotXSpeed = Random.Range(-MinSinkSpeed, MinSinkSpeed) * 0.01f;
		RotYSpeed = Random.Range(-MinSinkSpeed, MinSinkSpeed) * 0.01f;
		RotZSpeed = Random.Range(-MinSinkSpeed, MinSinkSpeed) * 0.01f;
		
		if(transform.position.y > -50)
		{
			transform.Translate(Vector3.down * SinkSpeed * Time.deltaTime);
			transform.Rotate(Vector3.right * RotXSpeed + Vector3.up * RotYSpeed + Vector3.forward * RotZSpeed);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	#endregion

	#region -update move and rot-
	public bool MoveStatus = false;
	public bool ToqueStatus = false;

	Vector3 targetPos;
	
	public Transform targetOBJ;

	void Update ()
	{
		if (updateSequence == -1)	// Start와 순서가 흔들릴일 방지
		{

		}
		else if (updateSequence == 0)
		{	//update for mission ship
			// Mission path: this branch never sets MoveStatus or ToqueStatus to true.
			switch(turnOrderType)
			{
			case -1:
				mainTargetInfo.objInfo.gameObject.SetActive(false);

				// Sinks 15 units per second while tumbling by DeadRotAngle degrees per frame, and
				// deactivates the ship below y = -100.
				transform.Translate(Vector3.down * Time.deltaTime*15);
				if (DeadRotAngle == Vector3.zero)
				{
					DeadRotAngle = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.7f, 0.7f), Random.Range(-0.3f, 0.3f));
				}

				shipBody.transform.parent.Rotate(DeadRotAngle);
				if(transform.position.y < -100)
				{
					gameObject.SetActive(false);
				}

				MoveStatus = false;
				ToqueStatus = false;
				break;

			case 0:
				// Checking sc.enabled makes the hull-empty retarget happen once; disabling the
				// trigger marks it done.
				if(IS.SC.varHull <= 0 && sc.enabled == true)
				{
					mainTargetInfo.TargetChange(this.transform);
					sc.enabled = false;
				}
				break;
			}
		}
		else if (updateSequence == 1)
		{	//update for common ship

			// Radii follow camera zoom, so they are refreshed every frame before targeting.
			SCTransformScale();
			
			switch(turnOrderType)
			{
				case -1:
					transform.Translate(Vector3.down * Time.deltaTime*15);
					if (DeadRotAngle == Vector3.zero)
					{
						DeadRotAngle = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.7f, 0.7f), Random.Range(-0.3f, 0.3f));
					}
					
					shipBody.transform.parent.Rotate(DeadRotAngle);
					if(transform.position.y < -100)
					{
						gameObject.SetActive(false);
					}
					
					MoveStatus = false;
					ToqueStatus = false;
				break;
				
				case 0:
					mainTargetInfo.TargetDistance();
					
					// For example, with max_Volume 20, a marker 35 away makes the ship move and
					// turn, while at 12 away it stops both.
					if(mainTargetInfo.targetDistance > IS.max_Volume)
					{
						MoveStatus = true;
						ToqueStatus = true;
					}
					else
					{
						MoveStatus = false;
						ToqueStatus = false;
					}
					
					
				break;
				
				case 1:
					MoveStatus = true;
					ToqueStatus = true;
				break;
				
				case 2:
					MoveStatus = false;
					ToqueStatus = false;
				break;
				
				case 3:
					MoveStatus = false;
					ToqueStatus = true;
				break;
				
				case 4:
					MoveStatus = true;
					ToqueStatus = false;
				break;
				
				default:break;
			}
			
			if (turnOrderType >= 0)
			{
				// When another ship is targeted, it is the marker's parent; if that ship's hull is
				// empty, the marker returns to this ship. The marker must have a parent at this
				// point.
				InShip_Status parentIS = mainTargetInfo.objInfo.parent.GetComponent<InShip_Status>();
				
				if(parentIS != null && parentIS.SC.varHull <= 0)
				{
					mainTargetInfo.TargetChange(this.transform);
				}
				
				// With its own hull empty, the ship turns its trigger off and switches to -1, so
				// the next frame takes the sinking branch.
				if(IS.SC.varHull <= 0)
				{
					mainTargetInfo.TargetChange(this.transform);
					sc.enabled = false;
					TurnOrderType(-1, false);
				}
				
				// An idle ship pulls its marker back in front of itself, and SmoothTurn then
				// returns zero because the marker's parent is the owner.
				if(MoveStatus == false && ToqueStatus == false)
				{
					mainTargetInfo.TargetChange(this.transform);
				}
				
				
				// targetPos is shared with FixedUpdate, which uses whatever value Update wrote
				// last.
				targetPos = mainTargetInfo.objInfo.position;
				

				if(IS.IsAutoMove)
				{
					targetPos = CheckObstacle(targetPos);
				}
		
				
			}
			if(shipOBJ_Option.objXRotLimit == true)
			{
				ShipXRotLimitControl();
			}
			
			if(shipOBJ_Option.objZRotLimit == true)
			{
				ShipZRotLimitControl();
			}
		}
	}
	#endregion

	#region -ship move & rotation update-
	/// <summary>
	/// Both calls use VelocityChange, so mass is ignored and the returned vectors change velocity
	/// and angular velocity directly.
	/// </summary>
	void FixedUpdate ()
	{
		if (MoveStatus == true)
		{
			rb.AddForce(SmoothMove(targetPos), ForceMode.VelocityChange);
		}

		if (ToqueStatus == true)
		{
			rb.AddTorque(SmoothTurn(targetPos), ForceMode.VelocityChange);	
		}
		else 
		{
			// Even when not ordered to turn, a ship whose nearest obstacle is a Mission object
			// keeps turning toward targetPos.
			if (orbitTarget != null)
			{
				if(orbitTarget.SC.ThisTag.Equals("Mission"))
				{
					rb.AddTorque(SmoothTurn(targetPos), ForceMode.VelocityChange);
				}
			}
		}
	}
	#endregion

	#region -collider bck-
	public int checkObstacleType;

	/// <summary>
	/// Sets the filter passed to LM.ObstacleCheck; InitStatus sets it to 0.
	/// </summary>
	public void CheckObstacleTypeChange(int typeNum)
	{
		checkObstacleType = typeNum;
	}

	/// <summary>
	/// Finds the nearest ship blocking the path to targetPos. The candidate starts as the marker's
	/// parent ship and prevDist as the squared distance to the target, so only obstacles nearer
	/// than the target can replace it. An obstacle is skipped if it is more than its radius behind
	/// the ship, farther than the combined radii from the XZ path line, or farther sideways than
	/// its clearance. If turning or facing a Mission object, the orbit point is returned.
	/// </summary>
	public Vector3 CheckObstacle(Vector3 targetPos)
	{
		Vector3 calTargetPool = targetPos;

		List<InShip_Status> mergeList = IS.LM.obstacleMergeListData;
		InShip_Status nearPos = mainTargetInfo.objInfo.parent.GetComponent<InShip_Status>();
	
		Vector3 targetLocalPos = transform.InverseTransformPoint(targetPos);
		float prevDist = targetLocalPos.sqrMagnitude;

		for(int i = 0;  i < mergeList.Count; i++)
		{
			if(IS.LM.ObstacleCheck(mergeList[i], IS, checkObstacleType))
			{
				Vector3 myToOver = transform.InverseTransformPoint(mergeList[i].transform.position);
				if (myToOver.z < -mergeList[i].max_Volume)
				{
					continue;
				}

				float collizonScale = IS.max_Volume + mergeList[i].max_Volume;
	
				if(Vec_Dot_Distance(targetPos, transform.position, mergeList[i].transform.position) > collizonScale)
				{
					continue;
				}

				// For example, radii 10 and 15 give a clearance of 25, which becomes 50 for a
				// Mission object or 25 + orbitSpace for a ship of another tag.
				if(mergeList[i].SC.ThisTag.Equals("Mission"))
				{
					collizonScale *= 2;
				}
				else if(mergeList[i].SC.ThisTag.Equals(IS.SC.ThisTag) == false) //enemy case
				{
					collizonScale += smoothMove.orbitSpace;
				}
			
				if(Mathf.Abs(myToOver.x) > collizonScale)
				{
					continue;
				}

				if (myToOver.sqrMagnitude < prevDist)
				{
					nearPos = mergeList[i];
					prevDist = myToOver.sqrMagnitude;
				}
			}
		}

		orbitTarget = nearPos;
		
		if (nearPos != null)
		{
			if (isTurn == true || nearPos.SC.ThisTag.Equals("Mission"))
			{
				calTargetPool = TargetOrbiting(nearPos, targetPos);
			}
		}

		return calTargetPool;
	}
	
	#endregion	
	
	#region -calculate move target & position-
	/// <summary>
	/// Distance in the XZ plane from Pos3 to the line through Pos1 and Pos2, using the slope form.
	/// For example, for the line through (10,10) and (0,0) and the point (10,0): |1 × 0 - 0 + 10| /
	/// √2 ≈ 7.07.
	/// </summary>
	float Vec_Dot_Distance(Vector3 Pos1, Vector3 Pos2, Vector3 Pos3)
	{
		float sub = (Pos1.z - Pos2.z)/(Pos1.x - Pos2.x);

		return Mathf.Abs(sub * (Pos3.x - Pos1.x) - Pos3.z + Pos1.z) / Mathf.Sqrt(sub*sub+1);
	}

	/// <summary>
	/// Returns a tangent point on a circle of radius r around RefIS, on the side the ship already
	/// faces. With d as the distance to RefIS, the point lies (d² - r²)/d along the line to it and
	/// r·√(d² - r²)/d to the side. For example, d = 50 and r = 30 give 32 along and 24 to the side.
	/// The side offset is floored at the combined radii, and if the ship sits exactly on RefIS,
	/// RefIS's position is returned.
	/// </summary>
	public Vector3 TargetOrbiting(InShip_Status RefIS, Vector3 targetPos)
	{
		Vector3 detPos = RefIS.transform.position;
		Vector3 distV3 = (RefIS.transform.position - transform.position);
		Quaternion distAngle = moveTargetOrbiting.transform.rotation;

		// dec is 1.5 × the combined radii. orbitRad is dec plus up to 2 × dec (growing with
		// distance to the target) for a Mission object, dec for the same tag, and max_Volume +
		// orbitSpace for another tag.
		float dec = (IS.max_Volume + RefIS.max_Volume) * 1.5f;
		float orbitRad;

		if(RefIS.SC.ThisTag.Equals("Mission"))
		{
			orbitRad = dec + Mathf.Clamp(Vector3.Distance(targetPos, transform.position), 0, dec * 2);
		}
		else if(RefIS.SC.ThisTag.Equals(IS.SC.ThisTag))
		{
			orbitRad = dec;
		}
		else
		{
			orbitRad = IS.max_Volume + smoothMove.orbitSpace;
		}
		
		float xP3 = 0;
		
		float getAngle = 0;
		float crossPos = xP3;
		float finalOrbit = xP3;
		float finalTargetPos = xP3;
		
		getAngle = distV3.magnitude;
		
		//setOrbitTarget
		if(RefIS.transform == mainTargetInfo.objInfo.parent)
		{
			crossPos = orbitRad;
		}
		else
		{
			Vector3 shipToObstacle = transform.InverseTransformPoint(RefIS.transform.position);
			shipToObstacle.z = 0;
			
			crossPos = Mathf.Clamp(shipToObstacle.magnitude, dec, orbitRad);
		}

		// Inside the circle, d² - r² is negative: Abs keeps the root real, and the along-distance
		// turns negative, which puts the foot point behind the ship.
		xP3 = Mathf.Pow(getAngle, 2) - Mathf.Pow(crossPos, 2);
		
		finalOrbit = crossPos * Mathf.Sqrt(Mathf.Abs(xP3)) / getAngle;
		
		if(finalOrbit < IS.max_Volume + RefIS.max_Volume)
		{
			finalOrbit = IS.max_Volume + RefIS.max_Volume;
		}
		
		finalTargetPos = xP3 / getAngle;
		
		if (distV3 != Vector3.zero)
		{
			distAngle = Quaternion.LookRotation(distV3);
			distV3 = distV3.normalized;
			
			moveTargetOrbiting.transform.rotation = distAngle;
			moveTargetOrbiting.transform.position = transform.position + distV3 * finalTargetPos;
			
			Vector3 leftPos = moveTargetOrbiting.transform.position + moveTargetOrbiting.transform.right * finalOrbit;
			Vector3 rightPos = moveTargetOrbiting.transform.position + moveTargetOrbiting.transform.right * -finalOrbit;
			if(IS.IsAutoMove)
			{
				// Auto-moving ships clamp each candidate to warSpace minus 100 on every axis once
				// its x or z passes that bound.
				float warSpace = IS.LM.orbitCamera.warSpace - 100;
				if(Mathf.Abs(rightPos.x) > warSpace || Mathf.Abs(rightPos.z) > warSpace)
				{
					for(int i = 0; i < 3; i++)
						rightPos[i] = Mathf.Clamp(rightPos[i], - warSpace, warSpace);
				}
				if(Mathf.Abs(leftPos.x) > warSpace || Mathf.Abs(leftPos.z) > warSpace)
				{
					for(int i = 0; i < 3; i++)
						leftPos[i] = Mathf.Clamp(leftPos[i], - warSpace, warSpace);
				}
			}
			
			// rightPos is chosen when forward is closer to the direction from leftPos to rightPos,
			// so the ship passes on the side it already leans toward.
			float val0 = Vector3.Angle(transform.forward, rightPos - leftPos);
			float val1 = Vector3.Angle(transform.forward, leftPos - rightPos);
			
			if(val0 < val1)
			{
				detPos = rightPos;
			}
			else
			{
				detPos = leftPos;
			}
		}
		
		return detPos;
	}
	#endregion
	
	#region -ship update move and rotation-
	/// <summary>
	/// Returns a yaw torque about world up in radians and caps rb.maxAngularVelocity at
	/// MaxAngleSpeed converted to radians. The angle, acceleration and speed are computed in
	/// degrees. When the marker's parent is its owner, the result is zero.
	/// </summary>
	public Vector3 SmoothTurn(Vector3 targetPoint)
	{		
		Vector3 vec = (targetPoint - transform.position).normalized;

		smoothTurn.fullAngle = Vector3.Angle(transform.forward, vec);
		
		smoothTurn.nowAngleAccel = smoothTurn.rotAccel + smoothTurn.skillAccelBuff * smoothTurn.researchAccelBuff;
		smoothTurn.nowAngleSpeed = Mathf.Abs(rb.angularVelocity.y);
		smoothTurn.MaxAngleSpeed = ((smoothTurn.rotSpeed + smoothTurn.skillSpeedBuff) * smoothTurn.researchSpeedBuff);
		rb.maxAngularVelocity = smoothTurn.MaxAngleSpeed * 0.01745329f; //  Mathf.Deg2Rad
		
		// Forcing damper to 1 gives a ±1 unit sideways dead band for sideThrust and a 1° threshold
		// for the final approach.
		smoothTurn.damper = 1f;
		
		Vector3 localTargetPoint = transform.InverseTransformPoint(targetPoint);
		if(localTargetPoint.x < -smoothTurn.damper)
		{
			smoothTurn.sideThrust = 1;
		}
		else if(localTargetPoint.x > smoothTurn.damper)
		{
			smoothTurn.sideThrust = 2;	
		}
		else
		{
			smoothTurn.sideThrust = 0;
		}
		
		int turnSign = 1;
		if(localTargetPoint.x < 0)
		{
			turnSign = -1;
		}
		
		float rot = 0;
		
		if (mainTargetInfo.objInfo.parent != mainTargetInfo.objOwner)
		{
			if(smoothTurn.fullAngle > smoothTurn.damper)
			{
				// ω²/(2θ) is the deceleration that would stop the current yaw rate within the
				// remaining angle.
				rot = (Mathf.Pow((smoothTurn.nowAngleSpeed * 57.29578f), 2) / (2 * smoothTurn.fullAngle)); // 57.29578 = Rad2Deg
				rot = Mathf.Clamp(rot, smoothTurn.nowAngleAccel, 0);
				return Vector3.up * (turnSign * rot * 0.01745329f) * 10;
			}
			else
			{
				// Within 1°, angular velocity is set directly to √(2 × accel × angle), the speed
				// that accel would stop within that angle. For example, accel 10 and 0.8° give
				// 4°/s, about 0.07 rad/s.
				rot = Mathf.Sqrt(smoothTurn.fullAngle * (2 * smoothTurn.nowAngleAccel)) / 57.29578f; // 57.29578 = Rad2Deg
				
				rb.angularVelocity = Vector3.up * turnSign * rot;
				return Vector3.zero;
			}
		}
		else
		{
			return Vector3.zero;
		}
	}
	
	/// <summary>
	/// decelPoint is the stopping distance v²/(2a); for example, speed 4 and accel 0.5 give 16.
	/// Inside it, speed drops by accel on each call. Otherwise the target speed falls with heading
	/// error, and the change per call is capped at ±accel and kept within 0 to maxSpeed.
	/// </summary>
	public Vector3 SmoothMove(Vector3 targetPoint)
	{		
		Vector3 vec = (targetPoint - transform.position);
		float	maxSpeed = (smoothMove.maxSpeedConst + smoothMove.skillSpeedBuff) * smoothMove.researchSpeedBuff;
		float	accel = smoothMove.speedAccel + smoothMove.skillAccelBuff * smoothMove.researchAccelBuff;
		float	lastScale = smoothMove.lastSpeedScale;
		float	decelPoint = Mathf.Pow(lastScale, 2) / (2 * accel);
		float	dist;

		dist = vec.magnitude;

		if(smoothMove.skillStop)
		{
			lastScale = 0;
		}
		else if(dist < decelPoint)
		{	
			lastScale = Mathf.Clamp(lastScale - accel, 0, maxSpeed);
		}
		else
		{
			float angle = Vector3.Angle(transform.forward, vec);

			// Near the target, meaning closer than the angle clamped to 10…2 × max_Volume, the
			// heading error counts double, so sharp turns at short range slow the ship more.
			if(mainTargetInfo.targetDistance < Mathf.Clamp(angle, 10, IS.max_Volume*2))
			{
				angle *= 2;
			}

			// With maxAngle 90 this is (angle - 90)/(-angle - 90), clamped to [0, 1]: 1 at 0°, 0.5
			// at 30°, and 0 at 90° and beyond.
			smoothMove.angleSpeedScale = Mathf.InverseLerp(smoothMove.maxAngle, -angle, angle);
			lastScale = smoothMove.angleSpeedScale * maxSpeed;

			lastScale = Mathf.Clamp(lastScale, smoothMove.lastSpeedScale - accel, smoothMove.lastSpeedScale + accel);
			lastScale = Mathf.Clamp(lastScale, 0, maxSpeed);
		}

		// Within max_Volume of the target, speed is set to zero.
		if(dist < IS.max_Volume)
		{
			lastScale = 0;
		}

		smoothMove.lastSpeedScale = lastScale;

		// The target direction is weighted by the yaw rate as a fraction of the cap, so a
		// fast-turning ship pushes more toward the target and a steady one pushes mostly straight
		// ahead.
		Vector3 returnVec = ((vec.normalized * Mathf.Abs(rb.angularVelocity.y) / rb.maxAngularVelocity) + transform.TransformDirection(Vector3.forward)).normalized;
		
		return returnVec * lastScale;
	}
	#endregion
}
