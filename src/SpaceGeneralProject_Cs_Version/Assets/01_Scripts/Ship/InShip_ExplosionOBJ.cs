using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Expanding trigger sphere that applies a skill once per collider it touches. Update drives it
/// through starter 0 (turn on), 1 (grow) and 2 (turn off). Nothing happens until
/// ExplosionRandomInitialize has run.
/// </summary>
public class InShip_ExplosionOBJ : MonoBehaviour {
	public string teamTag;

	private const float RadiusGuide = 0.5f;
	private const float EffScalerGuide = 1;
	private SphereCollider SC;
	private Transform ExplosionEFF;
	private EffectScaler EffScaler;
	private float EffScalerMaxRange;
	private float EffScalerIncrease;

	// 폭발 스킬 함수
	private SkillFunction setSkill;
	// 충돌된 오브젝트 컨트롤
	private List<int> ContactStatus; // 충돌된 오브젝트 목록

	// 0 : initialize of scaler and collider
	// 1 : scaler increase
	// 2 : initialize of scaler == collider off
	[HideInInspector]
	public int starter = 0;

	// optional changer
	public float effRangeRate = 1f;

	private bool init = false;

	// 초기화
	void Start () {
	}

	// 매프레임 호출
	void Update () {
		// SC, ExplosionEFF and EffScaler are only cached in ExplosionRandomInitialize, so Update
		// must stay idle until then.
		if (init == true) {
			switch (starter) {
			case 0: // 이펙트와 콜라이더 활성화
				SC.enabled = true;
			
				// 하위에 Transform Component가 있는 모든 빠따들을 불러오기
				Transform[] StackChilds = ExplosionEFF.GetComponentsInChildren<Transform> ();
				// 전체 loop
				foreach (Transform ChildTR in StackChilds) {
					// Transform 들중에 ParticleSystem을 들고 있는 것을 찾아서
					ParticleSystem StackPS = ChildTR.GetComponent<ParticleSystem> ();
					if (StackPS != null) {
						// ParticleSystem을 지워주고 다시 실행시키기
						StackPS.Clear ();
						StackPS.Play ();
					} else {
						// ParticleSystem을 찾아내지 못하면 Renderer가 있는지 확인하고 virtualSpace가 아니면 Enabled해주기
						if(ChildTR != ExplosionEFF && ChildTR.GetComponent<Renderer>()){
							ChildTR.GetComponent<Renderer> ().enabled = true;
						}
					}
				}
			
				// 스타터 변경
				starter = 1;
				break;

			case 1: // 이펙트를 설정한 크기로 증폭 (EffScalerMaxRange)
				// 이펙트 가시화
				EffScaler.OneShotScaleChange (EffScaler.particleScale + EffScalerGuide * EffScalerIncrease * Time.deltaTime);
				transform.localPosition = Vector3.zero;

				// 이펙트 증가
				if (transform.localScale.z > EffScalerMaxRange) {
					starter = 2;
				}
				break;

			case 2: // 이펙트와 콜라이더 비활성화 (이펙트를 크기를 초기화 시켜두지 않는 이유는 해당 이펙트의 크기를 사용하는 버프 스킬이 지원되기 때문이다)
				// 콜라이더 비활성화
				SC.enabled = false;
			
				// 이펙트 크기 초기화(단, 폭발 후 활성화되는 스킬 이펙트시 이 부분을 주석처리 해줘야 함)
				EffScaler.OneShotScaleChange (EffScalerGuide);

				// 하위에 Transform Component가 있는 모든 빠따들을 불러오기
				StackChilds = ExplosionEFF.GetComponentsInChildren<Transform> ();
				// 전체 loop
				foreach (Transform ChildTR in StackChilds) {
					// Transform 들중에 ParticleSystem을 들고 있는 것을 찾아서
					ParticleSystem StackPS = ChildTR.GetComponent<ParticleSystem> ();
					if (StackPS != null) {
						// ParticleSystem을 정지시키기
						StackPS.Stop ();
					} else {
						// ParticleSystem을 찾아내지 못하면 Renderer가 있는지 확인하고 virtualSpace가 아니면 Disenabled해주기
						if(ChildTR != ExplosionEFF && ChildTR.GetComponent<Renderer>()){
							ChildTR.GetComponent<Renderer> ().enabled = false;
						}
					}
				}
			
				// State 2 repeats every frame until ExplosionRandomInitialize sets starter back to
				// 0.
				break;
			}
		}
	}

	public void ExplosionRandomInitialize(SkillFunction _setSkill){
		// Component lookups and the tint run only on the first call. Later calls for a reused
		// explosion only reset the per-shot state below.
		if (init == false) {
			init = true;
			SC = GetComponent<SphereCollider> ();
			ExplosionEFF = transform.GetChild (0);
			EffScaler = GetComponent<EffectScaler> ();
			if (EffScaler == null) {
				EffScaler = gameObject.AddComponent<EffectScaler> ();
			}
			// virtual space 이펙트를 검색해서 예외처리 해주기
			Transform StackVS = transform.GetChild (0).FindChild("Quad");
			// 엄러 검출되면
			if(StackVS != null){
				// 플레이어 텀은 즉시 탈출(색상 그대로 쓰려고)
				if(teamTag.Equals("Player")){
				}
				// 적 텀은 해당 색상으로 변경해주기
				else if(teamTag.Equals("Enemy_Ship")){
					// Enemy explosions tint the first material of the Quad red at half alpha.
					// Reading materials gives this renderer its own material instances.
					StackVS.GetComponent<Renderer>().materials[0].SetColor("_TintColor",new Color(1,0,0,0.5f));
				}
			}
			
			ContactStatus = new List<int> ();
		}

		this.setSkill = _setSkill;

		// Per-shot reset: back to state 0, collider on at radius 1, scale back to the guide value.
		// The hit list is cleared so earlier targets can be hit again.
		starter = 0;
		SC.enabled = true;
		SC.radius = 1f;
		EffScaler.OneShotScaleChange (EffScalerGuide);
		EffScalerMaxRange = setSkill.channalTimeRate * setSkill.effRange;
		EffScalerIncrease = setSkill.effSpeed;
		ContactStatus.Clear ();
	}

	void OnTriggerEnter(Collider other){
		if (teamTag.Equals ("Player")) {
			if (other.CompareTag ("Enemy_Ship")) {
				bool overlapControl = true;
				// Hits are deduplicated by collider instance ID within one shot. A collider that
				// leaves and re-enters while the sphere grows is affected only once.
				for (int i = 0; i < ContactStatus.Count; i++) {
					if (ContactStatus [i] == other.GetInstanceID ()) {
						overlapControl = false;
						break;
					}
				}
				if (overlapControl == true) {
					ContactStatus.Add (other.GetInstanceID ());
				} else {
					return;
				}

				Transform RootTr = other.transform;
				// Climbs from the hit collider toward the root and stops at the first
				// InShip_Status. If none is found up to the root, nothing is applied.
				while(true){
					InShip_Status RefStatus = RootTr.GetComponent<InShip_Status>();
					if(RefStatus == null){
						if(RootTr == other.transform.root) break;
						RootTr = RootTr.parent;
					} else {
						RefStatus.FunctionControl(setSkill);
						break;
					}
				}
			}
			
		} else if (teamTag.Equals ("Enemy_Ship")) {
			// Mirror of the Player branch. A teamTag other than these two never affects anything.
			if (other.CompareTag ("Player")) {
				bool overlapControl = true;
				for (int i = 0; i < ContactStatus.Count; i++) {
					if (ContactStatus [i] == other.GetInstanceID ()) {
						overlapControl = false;
						break;
					}
				}
				if (overlapControl == true) {
					ContactStatus.Add (other.GetInstanceID ());
				} else {
					return;
				}

				Transform RootTr = other.transform;
				while(true){
					InShip_Status RefStatus = RootTr.GetComponent<InShip_Status>();
					if(RefStatus == null){
						if(RootTr == other.transform.root) break;
						RootTr = RootTr.parent;
					} else {
						RefStatus.FunctionControl(setSkill);
						break;
					}
				}
			}
		}
	}
}
