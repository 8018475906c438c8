using UnityEngine;

/// <summary>
/// 함선 포탄 (User_Bullet, Enemy_Bullet 의 공통 부분).
/// 발사 방향으로 직진하고, 상대 함선(TargetTag)/보호막/장애물에 맞으면 피해를 주고, 파괴 시간이 지나면 풀로 돌아간다. (Enemy_Missile 과 같은 구조, 유도 없음)
/// </summary>
public abstract class InShip_Bullet : MonoBehaviour {

	public GameObject Flare;

	public GameObject[] Bullet;

	public GameObject[] Hit;
	public TrailRenderer[] Burner;

	private float stackTime;

	public GameObject SelectBullet;
	public GameObject SelectHit;
	public TrailRenderer SelectTrail;
	private string SelectModeName;
	private bool Trigger;

	public InShip_SoundManager SM;
	public int HitNormalSoundIndex;
	public int HitCrackSoundIndex;
	public int HitShieldSoundIndex;

	public float speed { get; set; }
	public float Damage { get; set; }
	public float destroy_time { get; set; }
	public float second { get; set; }
	public float shieldDamage { get; set; }
	public float varBreakType01 { get; set; }
	public float varBreakType02 { get; set; }
	public float varBreakType03 { get; set; }

	// 상대 함선의 태그
	protected abstract string TargetTag { get; }

	// 오브젝트 풀에 돌려보냄
	protected abstract void ReturnToPool();

	// 초기화
	void Awake () {
		stackTime = 0;
		second = 0;
		gameObject.SetActive (false);
	}

	// 매프레임 호출
	void Update () {

		second += Time.deltaTime;

		if (Trigger == false) {
			if (second < destroy_time) {
				// 포탄 기동코드
				transform.Translate (Vector3.forward * speed * Time.deltaTime);
			} else {
				BulletSetUp (false, SelectModeName);
			}
		}
		else if (second >= stackTime + 3) {
			EndBullet ();
		}
	}

	/// <summary>
	/// 포탄 셋업
	/// 발사모드(true)인지 파괴모드(false)인지 설정
	/// 발사 모드일경우 Bool타입 Trigger 초기화
	/// 파괴 모드일경우 Bool타입 Trigger를 확인해서 한번만 실행
	/// </summary>
	public void BulletSetUp(bool SetUpMode, string ModeName){
		if(SetUpMode == true){
			Trigger = false;
			stackTime = 0;
			second = 0;
			GetComponent<Collider>().enabled = true;
			gameObject.SetActive(true);
			Flare.SetActive(true);
			SelectModeName = ModeName;
			switch(ModeName){
			case "Chindy": //진디
				SelectBullet = Bullet[0];
				SelectHit = Hit[0];
				SelectTrail = Burner[2];
				break;
			case "Crack": //균열함선
				SelectBullet = Bullet[1];
				SelectHit = Hit[1];
				SelectTrail = Burner[1];
				break;
			default: //일반포탄
				SelectBullet = Bullet[0];
				SelectHit = Hit[0];
				SelectTrail = Burner[0];
				break;
			}
			SelectBullet.SetActive(true);
			SelectHit.SetActive(false);
			SelectTrail.gameObject.SetActive(true);
		}
		else if (Trigger == false) {
			Trigger = true;
			stackTime = second;
			GetComponent<Collider>().enabled = false;
			SelectBullet.SetActive(false);
			SelectTrail.gameObject.SetActive(false);
			Flare.SetActive(false);

			SelectHit.SetActive(true);
			ParticleSystem[] PS_List = SelectHit.GetComponentsInChildren<ParticleSystem>();
			foreach(ParticleSystem NowPS in PS_List){
				NowPS.Play();
			}
		}
	}

	/// <summary>
	/// 포탄 종료 - 오브젝트 풀에 돌려보냄
	/// </summary>
	void EndBullet(){
		stackTime = 0;
		second = 0;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		ReturnToPool ();
	}

	/// <summary>
	/// 충돌체에서 루트까지 올라가며 찾은 첫 함선 상태 (없으면 null)
	/// </summary>
	static InShip_Status StatusOf(Transform Tr){
		Transform RootTr = Tr;
		while(true){
			InShip_Status RefStatus = RootTr.GetComponent<InShip_Status>();
			if(RefStatus != null) return RefStatus;
			if(RootTr == Tr.root) return null;
			RootTr = RootTr.parent;
		}
	}

	/// <summary>
	/// 포탄 트리거 판정
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (Trigger) return;

		if (other.CompareTag (TargetTag)) { // 포탄과 타겟과 충돌
			InShip_Status RefStatus = StatusOf(other.transform);
			if(RefStatus != null){
				RefStatus.ChangedHull(-Damage);
				RefStatus.ChangeBreak(varBreakType01,varBreakType02,varBreakType03);
				SelectModeName = "Hit";
				if(RefStatus.shipCode == "20108" || RefStatus.shipCode == "10105"){
					SM._SoundDB.SoundUse(HitCrackSoundIndex,this.transform);
				}
				else{
					SM._SoundDB.SoundUse(HitNormalSoundIndex,this.transform);
				}
				BulletSetUp(false, SelectModeName);
			}
		}
		else if (other.CompareTag("Shield")) { // 포탄과 타겟의 보호막과 충돌
			if(other.transform.parent.CompareTag(TargetTag)){ // 타겟의 Shield와 충돌
				if(Vector3.Distance(other.transform.position,this.transform.position) > other.transform.parent.localScale.x * 0.4f){
					InShip_Status RefStatus = StatusOf(other.transform);
					if(RefStatus != null){
						RefStatus.ShieldPowerCost(-(shieldDamage - shieldDamage*RefStatus.SC.ShieldDamageResist*0.01f));
						SelectModeName = "Hit";
						forcefield_cs RefForceField = other.GetComponent<forcefield_cs>();
						RefForceField.TriggerSetting(other.transform.position);
						SM._SoundDB.SoundUse(HitShieldSoundIndex,this.transform);
						BulletSetUp(false, SelectModeName);
					}
				}
			}
		}
		else if (other.CompareTag("Obstacle") || other.CompareTag("Mission")) {
			InShip_Status RefStatus = StatusOf(other.transform);
			if(RefStatus != null){
				RefStatus.ChangedHull(-Damage);
			}
			SelectModeName = "Hit";
			SM._SoundDB.SoundUse(HitNormalSoundIndex,this.transform);
			if(other.name == "Gas"){
				second = Random.Range(second,destroy_time);
			}
			else{
				BulletSetUp(false, SelectModeName);
			}
		}
	}
}
