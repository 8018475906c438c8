using System.Collections.Generic;
using UnityEngine;

public class EnemyMng : MonoBehaviour {
	
	private GameMng IngameMng = null;
	private Transform mTransform;
	// 적의 이동 가능 지점 목록
	public List<Transform> EDSList = new List<Transform>();
	// 적 스폰지점의 정면을 바라봤을때 타겟을 놓치는 부분을 방지
	public List<Transform> IgnoreSpot = new List<Transform>();
	// 경계모드로 되돌리기 위한 웨이포인트
	public List<Transform> WayPoint = new List<Transform>();
	// 경계모드시 웨이포인트로 돌아가야 되는 거리가 웨이포인트마다 틀림
	public List<int> WayPointCheckDistance = new List<int>();
	
	/// <summary>
	/// Every direct child of this object becomes a movement spot in EDSList, in child order. Deeper
	/// descendants are not added.
	/// </summary>
	void Awake() {
		IngameMng = Camera.main.GetComponent<GameMng>();
		mTransform = transform;
		for(int i = 0; i < mTransform.childCount; i++) {
			EDSList.Add(mTransform.GetChild(i).transform);
		}
	}
	
	/// <summary>
	/// For each unit that is not Dead, only the first entry equal to Way is removed from
	/// WayPointCheck. The entry at the same index in WayPointDistance is removed with it, so the
	/// two lists stay aligned index for index.
	/// </summary>
	public void WayPointDisabled(Transform Way) {
		for(int i = 0; i < IngameMng.EU.Count; i++) {	
			for(int j = 0; j < IngameMng.EU[i].WayPointCheck.Count; j++) {
				if(!IngameMng.EU[i].Dead && IngameMng.EU[i].WayPointCheck[j] == Way) {
					IngameMng.EU[i].WayPointCheck.RemoveAt(j); IngameMng.EU[i].WayPointDistance.RemoveAt(j); break;
				}
			}
		}
	}
	
	
}
