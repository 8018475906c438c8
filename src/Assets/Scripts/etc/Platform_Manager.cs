// 플랫폼 서비스(업적, 화면 설정)의 대역(stand-in): 플랫폼의 업적 서비스는 다시 만들지 않고,
// 업적을 보고하거나 올리면 로그에 한 줄을 쓴다.
using UnityEngine;

public class Platform_Manager : MonoBehaviour {

	public static Platform_Manager PM;

	// 게임 시작 때의 화면 해상도; 옵션 창이 그래픽 단계의 너비로 줄인다.
	public Resolution StandardResolution;

	void Awake ()
	{
		if(PM != null && PM != this)
		{
			Destroy(gameObject);
			return;
		}
		PM = this;
		DontDestroyOnLoad(gameObject);

		StandardResolution = Screen.currentResolution;
	}

	public void Platform_ReportAchievement (string AchievementID)
	{
		Debug.Log("Achievement reported: " + AchievementID);
	}

	public void Platform_IncrementAchievement (string AchievementID, int Steps = 1)
	{
		Debug.Log("Achievement incremented: " + AchievementID + " +" + Steps);
	}
}
