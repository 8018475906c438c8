/*
 * Drives an ending scene. Awake scales the child audio by the effect volume and converts the UI
 * text, and Update opens the exit panel when Escape is pressed. Once SceneChange reaches 1, Update
 * reports achievements, adds a win, raises the stored high score if this run beat it, and starts
 * Scene_Change, which shows a random tooltip and loads the credits scene.
 */
using UnityEngine;
using System.Collections;
using static XmlSaveLoad;
using System.Xml;

public class Ending_Manager : MonoBehaviour
{
	public float SceneChange = 0f;
	public GameObject Obj;

	bool Check;

	void Awake ()
	{
		foreach (AudioSource AS in Obj.GetComponentsInChildren<AudioSource>())
		{
			AS.volume *= Status_Data.EffectSoundVolume;
		}
		XmlScript.TextUIConvert(gameObject);
	}
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			transform.FindChild("EXITGamePanel").gameObject.SetActive(true);
		}
		// SceneChange is only read here, so it must be set from outside this script; Check latches
		// after the first pass so achievements, the win count and the scene load happen once.
		if(!Check && SceneChange >= 1f)
		{
			if(Platform_Manager.PM != null)
			{
				if(Application.loadedLevelName == "999_ChindyEnding")
				{
					Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_1");
				}
				else if(Application.loadedLevelName == "999_GrayEnding")
				{
					Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_2");
				}
				else if(Application.loadedLevelName == "999_UnhappyEnding")
				{
					Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_3");
				}
				
				Platform_Manager.PM.Platform_ReportAchievement("YOUR_ACHIEVEMENT_ID_4");
			}
			Status_Data.GameWinCount += 1;
			if(Status_Data.GameHighScore < Game_Data.Score)
			{
				Status_Data.GameHighScore = Game_Data.Score;
			}

			StartCoroutine ( Scene_Change() );
			Check = true;
		}
	}

	void GameExit (GameObject Obj)
	{
		if(Obj.name == "Confirm")
		{
			Application.Quit();
		}
		else
		{
			Obj.transform.parent.parent.gameObject.SetActive(false);
		}
	}
	
	public IEnumerator Scene_Change ()
	{
		TextAsset textXML = Resources.Load("XML/Bridge/Game_ToolTip") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);

		XmlNodeList elem = xmldoc.GetElementsByTagName("ToolTip");
		// Picks one child of the first ToolTip element at random; the int overload of Random.Range
		// excludes its upper bound, so the index runs from 0 to Count-1.
		transform.FindChild("Loading/TooltipLabel").GetComponent<UILabel>().text = XmlScript.StringConvert("Resource_String_Tooltip", elem[0].ChildNodes[Random.Range(0, elem[0].ChildNodes.Count)].InnerText);
		yield return new WaitForSeconds(0.5f);
		AsyncOperation AO = Application.LoadLevelAsync("EndingCredit");
		while(!AO.isDone)
		{
			yield return true;
		}
	}
}
