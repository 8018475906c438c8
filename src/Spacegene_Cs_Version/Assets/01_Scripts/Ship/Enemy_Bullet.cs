using UnityEngine;

/// <summary>
/// 적(Enemy_Ship) 함선 포탄. Bullet_ObjectPool_Enemy 가 관리하고, Player 함선/보호막을 맞힌다.
/// </summary>
public class Enemy_Bullet : InShip_Bullet {

	public Bullet_ObjectPool_Enemy BOP { get; set; }

	protected override string TargetTag { get { return "Player"; } }

	protected override void ReturnToPool () {
		BOP.EndBullet (this);
	}
}
