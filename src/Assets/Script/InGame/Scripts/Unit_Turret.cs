using UnityEngine;

/// <summary>
/// 지상전 아군 포탑 (태그 "TurretObject"). 적 탄에 맞으면 GainDamage 로 피해를 받고,
/// 시작할 때 GameMng.PTU 에 등록된다 (턴이 바뀌면 GameMng 가 TurnEnd 를 false 로 돌린다).
/// </summary>
public class Unit_Turret : MonoBehaviour
{
	public int MaxHealth = 100;
	public int CurrentHealth;

	public bool TurnEnd;
	public bool Dead;

	// 적 탄이 넣어주는 피해량 (다음 프레임에 체력에서 빠진다)
	public int GainDamage;

	GameMng IngameMng;

	void Start()
	{
		IngameMng = Camera.main.GetComponent<GameMng>();
		IngameMng.PTU.Add(this);

		CurrentHealth = MaxHealth;
	}

	void Update()
	{
		if (Dead)
			return;

		if (GainDamage > 0)
		{
			CurrentHealth -= GainDamage;
			GainDamage = 0;

			if (CurrentHealth <= 0)
			{
				CurrentHealth = 0;
				Dead = true;
				TurnEnd = true;
				IngameMng.PTU.Remove(this);
				gameObject.SetActive(false);
			}
		}
	}
}
