using UnityEngine;
using System.Collections;

// "03_ClearLoadScene", "OpeningSec", "ChapterSelect" 씬의 스크립트: 호출한 쪽이 뜻한 씬으로 넘어간다.
public class Loading_Manager : MonoBehaviour
{
	IEnumerator Start ()
	{
		Time.timeScale = 1;	// 옵션 창에서 넘어오면 0 이다
		yield return new WaitForSeconds(0.5f);
		AsyncOperation AO = Application.LoadLevelAsync(NextScene(Application.loadedLevelName, XmlSaveLoad.Game_Data.InShipMissionNumber));
		while(!AO.isDone)
		{
			yield return true;
		}
	}

	public static string NextScene (string Scene, string MissionNumber)
	{
		if (Scene == "OpeningSec") { return "10005101N"; }
		if (Scene == "ChapterSelect") { return "04_Bridge"; }

		if (MissionNumber == null) { return "01_Main"; }		// 게임 오버, 메인으로
		if (MissionNumber == string.Empty) { return "04_Bridge"; }	// 전투 종료
		if (MissionNumber == "1111111111") { return "02_InShip Tutorial"; }
		if (MissionNumber == "2222222222") { return "04_Bridge Tutorial"; }
		if (MissionNumber[0] == '1' || MissionNumber[0] == '9') { return MissionNumber; }	// 지상전, 엔딩
		return "02_InShip";
	}
}
