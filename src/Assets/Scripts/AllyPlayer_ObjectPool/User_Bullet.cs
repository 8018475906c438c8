using UnityEngine;

/// <summary>
/// 아군(Player) 함선 포탄. Bullet_ObjectPool_User 가 관리하고, Enemy_Ship 함선/보호막을 맞힌다.
/// </summary>
public class User_Bullet : InShip_Bullet {

	public Bullet_ObjectPool_User BOP { get; set; }

	protected override string TargetTag { get { return "Enemy_Ship"; } }

	protected override void ReturnToPool () {
		BOP.EndBullet (this);
	}
}
