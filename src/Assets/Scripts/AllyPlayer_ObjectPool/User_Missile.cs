/*
 * Pooled homing missile that ally ships fire at Enemy_Ship targets. The launcher sets the
 * properties and calls MissileSetUp(true, ...). Update then speeds the missile up and steers it
 * toward a random offset around the target. Once second reaches stackTime, MissileSetUp(false,
 * ...) swaps in the hit effect, and three seconds later EndMissile resets the state and hands the
 * missile back to MOP. Collisions do not end the flight themselves; they set second to stackTime,
 * so the next Update takes the destroy path.
 */
using UnityEngine;

/// <summary>
/// 아군(Player) 함선의 유도 미사일. Missile_ObjectPool_User 가 관리한다. (Enemy_Missile 과 같은 구조, 대상은 Enemy_Ship)
/// </summary>
public class User_Missile : MonoBehaviour {

	public GameObject Flare;

	public GameObject[] Bullet;

	public GameObject[] Hit;
	public TrailRenderer[] Burner;

	private bool firstGuide;
	private float stackTime;
	
	private Transform mTransform;
	private Vector3 Target_Vec3;
	private InShip_Status RefIS;

	public GameObject SelectMissile;
	public GameObject SelectHit;
	public TrailRenderer SelectTrail;
	private string SelectModeName;
	private bool Trigger;

	public InShip_SoundManager SM;
	public int HitNormalSoundIndex;
	public int HitCrackSoundIndex;
	public int HitShieldSoundIndex;

	public Transform target_Ship { get; set; }
	public float angle_speed { get; set; }
	public float speed { get; set; }
	public float Damage { get; set; }
	public float guide_time { get; set; }
	public float destroy_time { get; set; }
	public float second { get; set; }
	public float shieldDamage { get; set; }
	public float varBreakType01 { get; set; }
	public float varBreakType02 { get; set; }
	public float varBreakType03 { get; set; }
	public Missile_ObjectPool_User MOP { get; set; }

	// Use this for initialization
	// 초기화
	void Awake () {
		firstGuide = false;
		stackTime = 0;
		second = 0;
		mTransform = transform;
		gameObject.SetActive (false);
	}

	// Update is called once per frame
	// 매프레임 호출
	void Update () {

		if (target_Ship != null) {
			// A zero Target_Vec3 means no offset has been chosen yet. The roll gives x and z from
			// -3.0 to 2.9 and y from -2.0 to 1.9.
			if (Target_Vec3 == Vector3.zero){
				Target_Vec3 = new Vector3 ((Random.Range (0, 60) - 30) * 0.1f, (Random.Range (0, 40) - 20) * 0.1f, (Random.Range (0, 60) - 30) * 0.1f);
				RefIS = target_Ship.GetComponent<InShip_Status>();
				if(RefIS == null){
					// If the target transform itself has no InShip_Status, the status is taken
					// from its grandparent.
					RefIS = target_Ship.parent.parent.GetComponent<InShip_Status>();
				}
			}
		}

		second += Time.deltaTime;

		// Until the missile locks on, stackTime is pushed to second + destroy_time + 1 every
		// frame, so its lifetime counts from the lock. Lock happens when it faces within 30
		// degrees of the target, when the target hull reaches 0, or after 1.5 s. Example: a lock
		// at 0.8 s with destroy_time 4 fixes stackTime at 5.8.
		if (!firstGuide && SelectModeName != "Hit") {
			stackTime = second + destroy_time + 1f;
			if (Vector3.Angle (transform.forward, target_Ship.position - transform.position) < 30){
				firstGuide = true;
			}
			if(RefIS.SC.varHull <= 0){
				firstGuide = true;
			}
			if(second > 1.5f){
				firstGuide = true;
			}
		}

		if (second < stackTime) {
			// 미사일 기동이 끝나면 이펙트 Off
			float speedControl = Mathf.InverseLerp(0,guide_time*0.5f,second);
			SelectTrail.time = speedControl * 1.5f;

			// 미사일 기동코드
			transform.Translate (Vector3.forward * speed * Time.deltaTime * speedControl);
			
			// 가이드 여부를 판단해서 유도 로직 구현
			if (target_Ship != null && second <= guide_time && RefIS.SC.varHull > 0) {
				
				Quaternion NextRot = Quaternion.LookRotation (target_Ship.position + Target_Vec3 - transform.position);
				// The turn rate is scaled by the same ramp, so the missile turns slowly right
				// after launch.
				mTransform.rotation = Quaternion.Slerp (mTransform.rotation, NextRot, angle_speed * Time.deltaTime * speedControl);

			}
		} else {
			// This runs every frame after stackTime, but the Trigger check means only the first
			// call switches the effects.
			MissileSetUp (false, SelectModeName);
		}

		// The three-second gap lets the hit particles play before the missile is pooled.
		if (second >= stackTime + 3) {
			EndMissile ();
		}

	}

	/// <summary>
	/// 미사일 셋업 - 테스트
	/// 발사모드(true)인지 파괴모드(false)인지 설정
	/// 발사 모드일경우 Bool타입 Trigger 초기화
	/// 파괴 모드일경우 Bool타입 Trigger를 확인해서 한번만 실행
	/// </summary>
	public void MissileSetUp(bool SetUpMode, string ModeName){
		// Launch mode does not reset second or stackTime; it relies on EndMissile (or Awake)
		// having zeroed them.
		if(SetUpMode == true){
			Trigger = false;
			GetComponent<Collider>().enabled = true;
			gameObject.SetActive(true);
			Flare.SetActive(true);
			SelectModeName = ModeName;
			switch(ModeName){
			case "Chindy": //진디
				SelectMissile = Bullet[0];
				SelectHit = Hit[0];
				SelectTrail = Burner[2];
				SelectMissile.SetActive(true);
				SelectHit.SetActive(false);
				SelectTrail.gameObject.SetActive(true);
				break;
			case "Crack": //균열함선
				SelectMissile = Bullet[1];
				SelectHit = Hit[1];
				SelectTrail = Burner[1];
				SelectMissile.SetActive(true);
				SelectHit.SetActive(false);
				SelectTrail.gameObject.SetActive(true);
				break;
			default: //일반포탄
				SelectMissile = Bullet[0];
				SelectHit = Hit[0];
				SelectTrail = Burner[0];
				SelectMissile.SetActive(true);
				SelectHit.SetActive(false);
				SelectTrail.gameObject.SetActive(true);
				break;
			}
		}
		else if (Trigger == false) {
			Trigger = true;
			GetComponent<Collider>().enabled = false;
			SelectMissile.SetActive(false);
			SelectTrail.time = -1;
			SelectTrail.gameObject.SetActive(false);
			Flare.SetActive(false);
			
			switch(ModeName){
			default:
				SelectHit.SetActive(true);
				ParticleSystem[] PS_List = SelectHit.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem NowPS in PS_List){
					NowPS.Play();
				}
				break;
			case "Hit":
				SelectHit.SetActive(true);
				PS_List = SelectHit.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem NowPS in PS_List){
					NowPS.Play();
				}
				break;
			}
		}
	}

	/// <summary>
	/// 미사일 종료 - 오브젝트 풀에 돌려보냄
	/// </summary>
	void EndMissile(){
		firstGuide = false;
		stackTime = 0;
		second = 0;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		// Clearing the target and the offset makes the next launch choose a new offset and status.
		target_Ship = null;
		Target_Vec3 = Vector3.zero;
		MOP.EndMissile (this);
	}

	/// <summary>
	/// 미사일 트리거 판정
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Enemy_Ship")) { // 미사일과 타겟과 충돌
			Transform RootTr = other.transform;
			// Walks up the parents until a transform has InShip_Status or the root is reached.
			while(true){
				InShip_Status RefStatus = RootTr.GetComponent<InShip_Status>();
				if(RefStatus == null){
					if(RootTr == other.transform.root) break;
					RootTr = RootTr.parent;
				} else {
					RefStatus.ChangedHull(-Damage);
					RefStatus.ChangeBreak(varBreakType01,varBreakType02,varBreakType03);
					// Setting second to stackTime makes the next Update run the destroy path.
					second = stackTime;
					SelectModeName = "Hit";
					if(RefStatus.shipCode == "20108" || RefStatus.shipCode == "10105"){
						SM._SoundDB.SoundUse(HitCrackSoundIndex,this.transform);
					}
					else{
						SM._SoundDB.SoundUse(HitNormalSoundIndex,this.transform);
					}
					break;
				}
			}
		}
		else if (other.CompareTag("Shield")) { // 미사일과 타겟의 보호막과 충돌
			if(other.transform.parent.CompareTag("Enemy_Ship")){ // Enemy_Ship의 Shield와 충돌		
				// A shield hit counts only when the missile is farther from the shield centre than
				// 0.4 times the parent's x scale.
				if(Vector3.Distance(other.transform.position,this.transform.position) > other.transform.parent.localScale.x * 0.4f){
					Transform RootTr = other.transform;
					while(true){
						InShip_Status RefStatus = RootTr.GetComponent<InShip_Status>();
						if(RefStatus == null){
							if(RootTr == other.transform.root) break;
							RootTr = RootTr.parent;
						} else {
							// Shield damage is cut by the resist percent. Example: shieldDamage 10
							// and resist 30 give 10 - 3 = 7, applied as -7.
							RefStatus.ShieldPowerCost(-(shieldDamage - shieldDamage*RefStatus.SC.ShieldDamageResist*0.01f));
							second = stackTime;
							SelectModeName = "Hit";
							forcefield_cs RefForceField = other.GetComponent<forcefield_cs>();
							RefForceField.TriggerSetting(other.transform.position);
							SM._SoundDB.SoundUse(HitShieldSoundIndex,this.transform);
							break;
						}
					}
				}
			}
		}
		else if (other.CompareTag("Obstacle") || other.CompareTag("Mission")) {
			Transform RootTr = other.transform;
			while(true){
				InShip_Status RefStatus = RootTr.GetComponent<InShip_Status>();
				if(RefStatus == null){
					if(RootTr == other.transform.root) break;
					RootTr = RootTr.parent;
				} else {
					RefStatus.ChangedHull(-Damage);
					break;
				}
			}
			if(other.name == "Gas"){
				// For a Gas object, second jumps to a random time between now and stackTime, so
				// the missile may keep flying before it is destroyed.
				second = Random.Range(second,stackTime);
			}
			else{
				second = stackTime;
			}
			SelectModeName = "Hit";
			SM._SoundDB.SoundUse(HitNormalSoundIndex,this.transform);
		}
	}
}
