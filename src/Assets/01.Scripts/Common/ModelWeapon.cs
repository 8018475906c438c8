/*
 * Keeps a weapon model attached to a character and makes the character's animation match it. The
 * weapon object's name picks an Animator trigger. Each frame the weapon is snapped to a mount
 * transform, and both hands are pinned to grip transforms through inverse kinematics. Awake looks
 * up the spine and head bones and sets the first trigger, and OnEnable sets the trigger again
 * whenever the object is enabled.
 */
using UnityEngine;

[RequireComponent (typeof(Animator))]

public class ModelWeapon : MonoBehaviour {
	// Required variables for the script to work
	protected Animator animator;
	
	public Transform WeaponLeft;
	public Transform WeaponRight;
	public Transform WeaponPosition;
	public GameObject WeaponObject;

	public GameObject mySpine;
	public GameObject myHead;

	public float TwistX;
	public float TwistY;
	public float TwistZ;
	public float HeadX;
	public float HeadY;
	public float HeadZ;

	/// <summary>
	/// Names 1000203 and 1000216 share the minigun trigger. Any name not listed falls back to
	/// OtherTrigger.
	/// </summary>
	public void AnimTrigger()
	{
		switch(WeaponObject.name)
		{
		case "1000101" :
			animator.SetTrigger("PistolTrigger");
			break;
		case "1000203" :
			animator.SetTrigger("MinigunTrigger");
			break;
		case "1000216" :
			animator.SetTrigger("MinigunTrigger");
			break;
		case "1000209" :
			animator.SetTrigger("ShieldTrigger");
			break;
		default :
			animator.SetTrigger("OtherTrigger");
			break;
		}
	}

		
	void OnEnable()
	{
		animator = GetComponent<Animator>();
		
		switch(WeaponObject.name)
		{
		case "1000101" :
			animator.SetTrigger("PistolTrigger");
			break;
		case "1000203" :
			animator.SetTrigger("MinigunTrigger");
			break;
		case "1000216" :
			animator.SetTrigger("MinigunTrigger");
			break;
		case "1000209" :
			animator.SetTrigger("ShieldTrigger");
			break;
		default :
			animator.SetTrigger("OtherTrigger");
			break;
		}
	}
	
	// Called at the start
	void Awake () {
		animator = GetComponent<Animator>();
		// The bone paths must match the rig exactly. If a bone is missing, FindChild returns null
		// and reading gameObject throws.
		mySpine = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1").gameObject;
		myHead = transform.FindChild("Bip002/Bip002 Pelvis/Bip002 Spine/Bip002 Spine1/Bip002 Neck/Bip002 Head").gameObject;
		AnimTrigger();

		WeaponObject.transform.position = WeaponPosition.position;
		WeaponObject.transform.rotation = WeaponPosition.rotation;
	}

	void Update()
	{
		WeaponObject.transform.position = WeaponPosition.position;
		WeaponObject.transform.rotation = WeaponPosition.rotation;
	}

	/// <summary>
	/// Unity calls this only when IK Pass is enabled on an Animator layer. Weights of 1 make the
	/// hands follow WeaponLeft and WeaponRight fully, replacing the animated hand pose.
	/// </summary>
	void OnAnimatorIK() {
		if(animator) {

			animator.SetIKPosition(AvatarIKGoal.RightHand, WeaponRight.position);
			animator.SetIKRotation(AvatarIKGoal.RightHand, WeaponRight.rotation);

			animator.SetIKPosition(AvatarIKGoal.LeftHand, WeaponLeft.position);
			animator.SetIKRotation(AvatarIKGoal.LeftHand, WeaponLeft.rotation);

			animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1f); 
			animator.SetIKRotationWeight(AvatarIKGoal.RightHand,1f); 

			animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1f);
			animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,1f);
		}          
	}

}
