using UnityEngine;

/// <summary>
/// 함선 상태 이펙트. statusEff[i] 는 함선 상태 SC.extraStatusType[i] 와 함께 켜지고 꺼진다.
/// (0: 선체 0 - 파괴/자폭 이펙트, 1: 선체 20% 이하 - 손상 이펙트)
/// 미션 오브젝트처럼 이펙트를 직접 제어하는 경우 enabled = false 로 이 제어를 끈다.
/// </summary>
public class InShip_EFFControl : MonoBehaviour {

	public InShip_Status IS;
	public InShip_SoundManager SM;
	public ShipMoveControl SMC;

	public GameObject[] statusEff = new GameObject[2];

	// -1 : 사용하지 않음, 0 : 초기화, 1 : 상태 이펙트 제어
	public int updateSequence = -1;

	private bool[] lastStatus;

	void Update () {
		switch (updateSequence) {
		case 0:
			lastStatus = new bool[statusEff.Length];
			for (int i = 0; i < statusEff.Length; i++) {
				if (statusEff[i] != null) {
					statusEff[i].SetActive(false);
				}
			}
			updateSequence = 1;
			break;
		case 1:
			for (int i = 0; i < statusEff.Length && i < IS.SC.extraStatusType.Length; i++) {
				bool status = IS.SC.extraStatusType[i];
				if (status == lastStatus[i]) {
					continue;
				}
				lastStatus[i] = status;

				if (statusEff[i] == null) {
					continue;
				}
				statusEff[i].SetActive(status);
				if (status) {
					foreach (ParticleSystem PS in statusEff[i].GetComponentsInChildren<ParticleSystem>()) {
						PS.Play();
					}
				}
			}
			break;
		}
	}
}
