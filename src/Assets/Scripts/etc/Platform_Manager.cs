// Stand-in for the platform service (achievements, screen settings): the platform's achievement service is not rebuilt,
// reporting or incrementing an achievement writes one line to the log.
using UnityEngine;

public class Platform_Manager : MonoBehaviour {

	public static Platform_Manager PM;

	// The screen's resolution when the game started; the option panel scales it down to the graphic level's width.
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
