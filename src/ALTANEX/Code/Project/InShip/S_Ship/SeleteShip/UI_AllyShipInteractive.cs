using UnityEngine;

/// <summary>
/// 아군 함선 트레이 항목 (GUI_Setting.bb_AllyUnitStatus).
/// 레벨 매니저가 담당 함선(IS)과 선택 여부(selectUI)를 넣고, 버튼 이벤트의 sender 를 thisOBJ 와 비교해 항목을 찾는다.
/// </summary>
public class UI_AllyShipInteractive : MonoBehaviour
{
	public InShip_Status IS;
	public bool selectUI;

	// 버튼 이벤트로 전달되는 이 항목의 오브젝트
	public GameObject thisOBJ
	{
		get { return gameObject; }
	}
}
