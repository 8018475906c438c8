using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 자폭 스킬 / 컨테이너 폭발 이펙트. InitDestruct 로 받은 대상 목록 중 폭발 범위(effRange) 안의 함선에
/// 스킬 효과(InShip_Status.FunctionControl)를 한 번 주고, 이펙트 시간이 지나면 updateSequence = 2 (종료).
/// </summary>
public class ExplosionControl : MonoBehaviour {

	// 이펙트 유지 시간
	public float explosionTime = 3f;

	// -1 : 대기, 0 : 폭발, 1 : 이펙트 진행, 2 : 종료
	[HideInInspector]
	public int updateSequence = -1;

	private List<InShip_LevelManager.Ship_TargetOBJ> targetList;
	private SkillFunction setSkill;
	private InShip_Status ownerIS;
	private float endTime;

	public void InitDestruct(List<InShip_LevelManager.Ship_TargetOBJ> targetList, SkillFunction setSkill, InShip_Status ownerIS){
		this.targetList = targetList;
		this.setSkill = setSkill;
		this.ownerIS = ownerIS;
		updateSequence = 0;
	}

	void Update () {
		switch (updateSequence) {
		case 0: // 폭발 : 범위 안의 대상에 피해
			foreach (ParticleSystem PS in GetComponentsInChildren<ParticleSystem>()) {
				PS.Clear();
				PS.Play();
			}

			for (int i = 0; i < targetList.Count; i++) {
				InShip_Status RefStatus = targetList[i].shipStatus;
				if (RefStatus == null || RefStatus == ownerIS || !RefStatus.gameObject.activeSelf) {
					continue;
				}
				if (RefStatus.SC.varHull <= 0) {
					continue;
				}
				if (Vector3.Distance(RefStatus.transform.position, transform.position) <= setSkill.effRange + RefStatus.max_Volume) {
					RefStatus.FunctionControl(setSkill);
				}
			}

			endTime = Time.time + explosionTime;
			updateSequence = 1;
			break;
		case 1: // 이펙트 진행
			if (endTime < Time.time) {
				foreach (ParticleSystem PS in GetComponentsInChildren<ParticleSystem>()) {
					PS.Stop();
				}
				updateSequence = 2;
			}
			break;
		}
	}
}
