/*
 * Moves a held weapon between three poses and pins the character's hands to it through Unity's
 * animator IK. Start picks the spine and head bones by tag and unit index and settles which weapon
 * is held. Each frame Update eases the held weapon toward its aiming, idle or defense anchor and
 * stores the grip transforms the hands should use. OnAnimatorIK then reads those grips, sets both
 * hand goals and, while aiming, turns the spine and head toward AimTarget. Whenever both hold
 * flags are set, the main weapon takes priority over the sub weapon.
 */
using UnityEngine;

/// <summary>
/// Unity adds an Animator when this component is attached, so the GetComponent call in Start always
/// has one to find.
/// </summary>
[RequireComponent (typeof (Animator))]
public class WeaponAIM : MonoBehaviour {
	
	protected Animator animator;
	/// <summary>
	/// IsAiming is tested before Defense in Update and before Throw in OnAnimatorIK, so aiming
	/// overrides both.
	/// </summary>
	public bool IsAiming;
	public bool Defense;
	public bool Throw;
	public bool Gray;
	
	/// <summary>
	/// Per-second rates multiplied by Time.deltaTime for the position Lerp and rotation Slerp;
	/// Start overwrites both with 5 and 8, replacing these defaults and any inspector values.
	/// </summary>
	public float Speed = 3.5f;
	public float TwistSpeed = 3.5f;
	
	public bool MainWeaponHold;
	public bool SubWeaponHold;
	
	public Transform MainWeaponLeft;
	public Transform MainWeaponRight;
	/// <summary>
	/// The S anchors are the idle targets, D the defense targets and E the aiming targets chosen in
	/// Update; the Left and Right transforms are the grip points passed to the IK pass.
	/// </summary>
	public Transform MainWeaponSPosition;
	public Transform MainWeaponDPosition;
	public Transform MainWeaponEPosition;
	public GameObject MainWeaponObject;
	public Transform SubWeaponLeft;
	public Transform SubWeaponRight;
	public Transform SubWeaponSPosition;
	public Transform SubWeaponDPosition;
	public Transform SubWeaponEPosition;
	public GameObject SubWeaponObject;
	
	/// <summary>
	/// Reassigned in every Update that has a weapon object, and read by OnAnimatorIK; they stay
	/// null until Update has run a branch that sets them.
	/// </summary>
	public Transform RightHandObj = null;										// 오른손의 정보를 받아올 오브젝트 변수
	public Transform LeftHandObj = null;										// 왼손의 정보를 받아올 오브젝트 변수
	/// <summary>
	/// Looked up only for the Gray character and used as the right-hand goal when aiming with the
	/// sub weapon.
	/// </summary>
	public Transform GrayPistolHandPos = null;

	public Transform mySpine;
	public Transform myHead;
	
	/// <summary>
	/// World point the held weapon turns toward while aiming, and the point the spine and head face
	/// in OnAnimatorIK.
	/// </summary>
	public Vector3 AimTarget;
	
	public Vector3 looking;

	public float TwistX = 0f;
	public float TwistY = 0f;
	public float TwistZ = 0f;
	
	public float HeadX = 0f;
	public float HeadY = 0f;
	public float HeadZ = 0f;
	
	void Start()
	{					
		Speed = 5f;
		TwistSpeed = 8f;
		// Guarantees one hold flag is set: without the main weapon the sub weapon is chosen.
		if(!MainWeaponHold) {
			SubWeaponHold = true;
		}		
		
		animator = GetComponent<Animator>();
		
		// 몬스터의 상체 각도 조절 - 잡몹과 보스몹의 본 구조가 다름
		if(tag == "Enemy") {
			
			// The four listed enemy indices use the Bip001 rig and every other unit uses Bip002;
			// FindChild returns null if a path does not match the hierarchy exactly.
			if(GetComponent<Enemy_Unit>().Index == "5000901" || GetComponent<Enemy_Unit>().Index == "5000902" || GetComponent<Enemy_Unit>().Index == "5000903"
				|| GetComponent<Enemy_Unit>().Index == "5000904") {
				mySpine = gameObject.transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1");
				myHead = gameObject.transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head");
			}
			
			else {
				mySpine = gameObject.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1");
				myHead = gameObject.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Bip002 Neck/Bip002 Head");
			}
		}
		
		else {
			mySpine = gameObject.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1");
			myHead = gameObject.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Bip002 Neck/Bip002 Head");
		}
		
		// 특정 플레이어 캐릭터는 권총 전용 손 위치를 사용한다.
		if(tag == "Player" && GetComponent<Player_Unit>().Index == "2000102") {
			// Gray changes only the aiming branch of OnAnimatorIK, and only while the sub weapon
			// is held.
			Gray = true;
			GrayPistolHandPos = gameObject.transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/GrayPistolHandPos");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// With no weapon object assigned no pose work runs, and the hand fields keep whatever they
		// last held.
		if (SubWeaponObject != null || MainWeaponObject != null) {
			if(IsAiming) // 사격 자세를 취할시
			{
				if(MainWeaponHold) {
					// For the shield the target is flattened to the shield's own height, so it
					// only yaws and stays upright; other weapons also pitch toward AimTarget.
					if(MainWeaponObject.name == "Shield_01") {																						
						MainWeaponObject.transform.rotation = Quaternion.Slerp(MainWeaponObject.transform.rotation, Quaternion.LookRotation(new Vector3(AimTarget.x, MainWeaponObject.transform.position.y, AimTarget.z) - MainWeaponObject.transform.position), TwistSpeed * Time.deltaTime);
						// The Lerp factor is a fraction of the remaining gap: at 60 fps, 5 × 1/60
						// ≈ 0.083, so the weapon closes about 8% of the distance each frame; a
						// 0.25 s frame gives 1.25, which Lerp clamps to 1 and snaps.
						MainWeaponObject.transform.position = Vector3.Lerp(MainWeaponObject.transform.position, MainWeaponEPosition.position, Speed * Time.deltaTime);
					}
					
					else {
						MainWeaponObject.transform.rotation = Quaternion.Slerp(MainWeaponObject.transform.rotation, Quaternion.LookRotation(AimTarget - MainWeaponObject.transform.position), TwistSpeed * Time.deltaTime);
						MainWeaponObject.transform.position = Vector3.Lerp(MainWeaponObject.transform.position, MainWeaponEPosition.position, Speed * Time.deltaTime);											
					}
									
					// Grips are stored after the weapon moves, so the IK pass targets the weapon's
					// pose from this frame.
					LeftHandObj = MainWeaponLeft;
					RightHandObj = MainWeaponRight;
				}
				
				else if(SubWeaponHold) {
					SubWeaponObject.transform.rotation = Quaternion.Slerp(SubWeaponObject.transform.rotation, Quaternion.LookRotation(AimTarget - SubWeaponObject.transform.position), TwistSpeed * Time.deltaTime);
					SubWeaponObject.transform.position = Vector3.Lerp(SubWeaponObject.transform.position, SubWeaponEPosition.position, Speed * Time.deltaTime);																			
					LeftHandObj = SubWeaponLeft;
					RightHandObj = SubWeaponRight;
				}				
			}
			
			else if(!Defense) // 일반 자세를 취할시
			{
				// Idle pose: position and rotation both ease toward the S anchor at the same Speed
				// rate.
				if(MainWeaponHold) {
					LeftHandObj = MainWeaponLeft;
					RightHandObj = MainWeaponRight;
			
					MainWeaponObject.transform.position = Vector3.Lerp(MainWeaponObject.transform.position, MainWeaponSPosition.position, Speed * Time.deltaTime);
					MainWeaponObject.transform.rotation = Quaternion.Slerp(MainWeaponObject.transform.rotation, MainWeaponSPosition.rotation, Time.deltaTime * Speed);	
				}				
				else if(SubWeaponHold) {
					LeftHandObj = SubWeaponLeft;
					RightHandObj = SubWeaponRight;
			
					SubWeaponObject.transform.position = Vector3.Lerp(SubWeaponObject.transform.position, SubWeaponSPosition.position, Speed * Time.deltaTime);
					SubWeaponObject.transform.rotation = Quaternion.Slerp(SubWeaponObject.transform.rotation, SubWeaponSPosition.rotation, Time.deltaTime * Speed);					
				}
					
			}
			
			else // 방어 자세를 취할시
			{
				// Defense pose: same easing as idle, but toward the D anchor.
				if(MainWeaponHold) {
					LeftHandObj = MainWeaponLeft;
					RightHandObj = MainWeaponRight;
					MainWeaponObject.transform.position = Vector3.Lerp(MainWeaponObject.transform.position, MainWeaponDPosition.position, Speed * Time.deltaTime);
					MainWeaponObject.transform.rotation = Quaternion.Slerp(MainWeaponObject.transform.rotation, MainWeaponDPosition.rotation, Time.deltaTime * Speed);
				}
				
				else if(SubWeaponHold) {
					LeftHandObj = SubWeaponLeft;
					RightHandObj = SubWeaponRight;
					SubWeaponObject.transform.position = Vector3.Lerp(SubWeaponObject.transform.position, SubWeaponDPosition.position, Speed * Time.deltaTime);
					SubWeaponObject.transform.rotation = Quaternion.Slerp(SubWeaponObject.transform.rotation, SubWeaponDPosition.rotation, Time.deltaTime * Speed);	
				}							
				
							
			}
		}
	}
	/// <summary>
	/// Unity calls this during the animator's IK pass for layers with IK Pass enabled, after
	/// Update, so it sees the grips Update chose this frame.
	/// </summary>
	void OnAnimatorIK() {
		if (animator) {			
			
			//손의 최종 도달지점과 회전을 설정 - 즉 어디까지 갔다가 어느 각도까지 돌아간다는 소리
			//여려가지 상황마다 다른 위치 + 여러가지 상황을 합해서 끝부터 설정 해줘야 한다								
			//이 IK는 업데이트된 트리거 -> 애니메이터 -> IK -> 출력 값에 마지막으로 영향을 받는다
			
			looking = AimTarget;
			
			if (IsAiming) {
				
                // Here the right hand goes to the body-attached pistol position instead of the
                // weapon grip, while the left hand still follows LeftHandObj.
                if (Gray && SubWeaponHold)
                {
                    animator.SetIKPosition(AvatarIKGoal.RightHand, GrayPistolHandPos.position);         // setting position
                    animator.SetIKRotation(AvatarIKGoal.RightHand, GrayPistolHandPos.rotation);         // setting  

                    animator.SetIKPosition(AvatarIKGoal.LeftHand, LeftHandObj.position);                // setting position
                    animator.SetIKRotation(AvatarIKGoal.LeftHand, LeftHandObj.rotation);                // setting  

                    // A weight of 1 makes the IK goal fully replace the animated hand position and
                    // rotation.
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);                    // setting 1 //
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);                  // setting 1

                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);                    // setting 1 //
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                }

                else
                {
                    animator.SetIKPosition(AvatarIKGoal.RightHand, RightHandObj.position);         // setting position
                    animator.SetIKRotation(AvatarIKGoal.RightHand, RightHandObj.rotation);         // setting  

                    animator.SetIKPosition(AvatarIKGoal.LeftHand, LeftHandObj.position);                // setting position
                    animator.SetIKRotation(AvatarIKGoal.LeftHand, LeftHandObj.rotation);                // setting  

                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);                    // setting 1 //
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);                  // setting 1

                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);                    // setting 1 //
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                }

				// The spine and head each turn so their forward axis points from their own
				// position to the aim point; this runs only in the aiming branch.
				mySpine.transform.rotation = Quaternion.LookRotation(looking - mySpine.transform.position);
				myHead.transform.rotation = Quaternion.LookRotation(looking - myHead.transform.position);
			}
			
			else if(Throw) {
				animator.SetIKPosition(AvatarIKGoal.RightHand, RightHandObj.position);         // setting position
				animator.SetIKRotation(AvatarIKGoal.RightHand, RightHandObj.rotation);         // setting  
				
				animator.SetIKPosition(AvatarIKGoal.LeftHand, LeftHandObj.position);                // setting position
				animator.SetIKRotation(AvatarIKGoal.LeftHand, LeftHandObj.rotation);                // setting  
				
				// Goals are set but their weights are 0, so the animation clip moves the hands
				// freely during a throw.
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);                    // setting 0 //
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0);                  // setting 0
				
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,0);                    // setting 0 //
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,0);
			}
			
			else {
				// Idle and defense both pin the hands fully to whatever grips Update last stored.
				animator.SetIKPosition(AvatarIKGoal.RightHand, RightHandObj.position);         // setting position
				animator.SetIKRotation(AvatarIKGoal.RightHand, RightHandObj.rotation);         // setting  
				
				animator.SetIKPosition(AvatarIKGoal.LeftHand, LeftHandObj.position);                // setting position
				animator.SetIKRotation(AvatarIKGoal.LeftHand, LeftHandObj.rotation);                // setting  

                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);                    // setting 1 //
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);                  // setting 1

                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);                    // setting 1 //
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
			}
		}
		
	}
	
}
