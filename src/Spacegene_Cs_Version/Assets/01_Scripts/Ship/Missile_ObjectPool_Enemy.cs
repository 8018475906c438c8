using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A missile handed out sits in Use_Missile_Pool; a returned one sits in NotUse_Missile_Pool.
/// </summary>
public class Missile_ObjectPool_Enemy : MonoBehaviour {

	public GameObject Missile_PF;

	public int Pool_Length;

	public List<Enemy_Missile> Use_Missile_Pool = new List<Enemy_Missile>();
	public List<Enemy_Missile> NotUse_Missile_Pool = new List<Enemy_Missile>();

	// Use this for initialization
	// 초기 -< 인스펙터에 사전 설정 초기화 해줘
	void Start () {
		// Pool_Length missiles are created up front, inactive.
		for (int i = 0; i < Pool_Length; i++) {
			Enemy_Missile missile = CreatePoolOBJ();
			
			NotUse_Missile_Pool.Add (missile);
			missile.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 오브젝트 풀 생성 - 테스트
	/// 오브젝트 풀의 미사일 프리팹을 생성하고 부모화와 + 이 컴포넌트를 넘겨주고 생성된 미사일의 컴포넌트를 반환한다
	/// </summary>
	public Enemy_Missile CreatePoolOBJ(){
		GameObject newMissile = Instantiate (Missile_PF, Vector3.zero, Quaternion.identity) as GameObject;
		newMissile.transform.parent = transform;
		
		Enemy_Missile enemy_missileScript = newMissile.GetComponent<Enemy_Missile>();
		// MOP lets the missile hand itself back through EndMissile.
		enemy_missileScript.MOP = this;
		return enemy_missileScript;
	}
	
	/// <summary>
	/// 미사일 즉시 사출 - 테스트
	/// 외부에서 사용되는 스크립트
	/// 외부에서 이 스크립트를 불러서 미사일을 즉시 소환하고 생성된 미사일의 컴포넌트를 반환한다
	/// </summary>
	public Enemy_Missile UseMissile(){
		Enemy_Missile newMissile = null;

		// An empty pool grows by one. The new missile deactivated itself in Awake and stays
		// inactive until MissileSetUp(true).
		if (NotUse_Missile_Pool.Count == 0) {
			
			newMissile = CreatePoolOBJ();
			Use_Missile_Pool.Add(newMissile);
			
		} else {

			newMissile = NotUse_Missile_Pool[NotUse_Missile_Pool.Count-1];
			Use_Missile_Pool.Add (newMissile);
			newMissile.gameObject.SetActive(true);

			NotUse_Missile_Pool.Remove(newMissile);
		}
		
		return newMissile;
	}

	public void EndMissile(Enemy_Missile missile){
		// A missile not in the used list is ignored, so returning it twice has no further effect.
		for (int i = 0; i < Use_Missile_Pool.Count; i++) {
			if(Use_Missile_Pool[i] == missile){
				Use_Missile_Pool.RemoveAt(i);
				NotUse_Missile_Pool.Add(missile);
				missile.gameObject.SetActive(false);
				break;
			}
		}
	}
}
