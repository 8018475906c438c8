using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 적 함선 포탄(Enemy_Bullet) 오브젝트 풀. 씬 오브젝트 "Bullet_Pool_Enemy" 에 붙는다. (Missile_ObjectPool_Enemy 와 같은 구조)
/// </summary>
public class Bullet_ObjectPool_Enemy : MonoBehaviour {

	public GameObject Bullet_PF;

	public int Pool_Length;

	public List<Enemy_Bullet> Use_Bullet_Pool = new List<Enemy_Bullet>();
	public List<Enemy_Bullet> NotUse_Bullet_Pool = new List<Enemy_Bullet>();

	// 초기 -< 인스펙터에 사전 설정 초기화 해줘
	void Start () {
		for (int i = 0; i < Pool_Length; i++) {
			Enemy_Bullet bullet = CreatePoolOBJ();

			NotUse_Bullet_Pool.Add (bullet);
			bullet.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 오브젝트 풀 생성
	/// 포탄 프리팹을 생성하고 부모화와 + 이 컴포넌트를 넘겨주고 생성된 포탄의 컴포넌트를 반환한다
	/// </summary>
	public Enemy_Bullet CreatePoolOBJ(){
		GameObject newBullet = Instantiate (Bullet_PF, Vector3.zero, Quaternion.identity) as GameObject;
		newBullet.transform.parent = transform;

		Enemy_Bullet enemy_bulletScript = newBullet.GetComponent<Enemy_Bullet>();
		enemy_bulletScript.BOP = this;
		return enemy_bulletScript;
	}

	/// <summary>
	/// 포탄 즉시 사출
	/// 외부에서 이 함수를 불러서 포탄을 즉시 소환하고 포탄의 컴포넌트를 반환한다
	/// </summary>
	public Enemy_Bullet UseBullet(){
		Enemy_Bullet newBullet = null;

		if (NotUse_Bullet_Pool.Count == 0) {

			newBullet = CreatePoolOBJ();
			Use_Bullet_Pool.Add(newBullet);

		} else {

			newBullet = NotUse_Bullet_Pool[NotUse_Bullet_Pool.Count-1];
			Use_Bullet_Pool.Add (newBullet);
			newBullet.gameObject.SetActive(true);

			NotUse_Bullet_Pool.Remove(newBullet);
		}

		return newBullet;
	}

	public void EndBullet(Enemy_Bullet bullet){
		for (int i = 0; i < Use_Bullet_Pool.Count; i++) {
			if(Use_Bullet_Pool[i] == bullet){
				Use_Bullet_Pool.RemoveAt(i);
				NotUse_Bullet_Pool.Add(bullet);
				bullet.gameObject.SetActive(false);
				break;
			}
		}
	}
}
