/*
 * Runs the bridge tutorial as a click-driven tooltip walkthrough between two dialogue passes.
 * Start loads the portraits and launches DialogueCoroutine. The coroutine builds the dialogue
 * lines from two XML resources and plays them until it meets a "0" entry, then shows the tooltip
 * overlay. Each Click raises TutorialNum and sets that step's overlays, collider states and
 * tooltip text. Step 22 moves DialogueSequence past the "0" entry and restarts the coroutine;
 * since TutorialSequence is then 1, that pass ends by reporting an achievement and loading
 * "04_Bridge". DialogueClick and the coroutine share DialogueSequence.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class Bridge_Tutorial : MonoBehaviour
{
	/// <summary>
	/// Only 0 and 1 are ever assigned: 0 until the first dialogue pass ends, then 1, which makes
	/// the next pass finish with a scene change instead of opening the tooltip walkthrough.
	/// </summary>
	private int TutorialSequence;//0=대화, 1=것만보여주기, 2=것만위치만 클릭
	private int DialogueSequence;//작업순서 0,1,2, 3, 4,5,6
	public GameObject DialogueFrame;
	private Texture Gray;
	private Texture Chindy;
	private Texture Unhappy;
	private Texture Kal;
	/// <summary>
	/// Step counter for Click, starting at 0; each accepted click raises it by one, and the switch
	/// there acts on values 1 to 22.
	/// </summary>
	public int TutorialNum;
	
	private void Start ()
	{
		// Portraits are loaded once here; the coroutine only assigns them to the left or right
		// portrait slot.
		Chindy = Resources.Load("New UI/Bridge/01_Dialogue_Chindy") as Texture;;
		Gray = Resources.Load("New UI/Bridge/02_Dialogue_Grey") as Texture;
		Unhappy = Resources.Load("New UI/Bridge/03_Dialogue_Unhappy") as Texture;
		Kal = Resources.Load("New UI/Bridge/03_Dialogue_Unhappy") as Texture;
		
		// The first dialogue pass starts at once; the tooltip text set below only becomes visible
		// after that pass turns the tooltip frame on.
		StartCoroutine("DialogueCoroutine");

		transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_01");
	}
	//대화창을 넘기기 위한 함수
	private void DialogueClick()
	{
		// Moves DialogueSequence on by one phase, which the coroutine reads each frame. A click
		// during phase 1, while text is still typing, leads to phase 2, where the coroutine asks
		// the typewriter to skip. A click in phase 2 leads to phase 0 of the next line.
		DialogueSequence++;
	}
	/// <summary>
	/// Builds the line list, then handles one step per frame until the current line is the "0"
	/// marker. Afterwards it either opens the tooltip walkthrough or, on the second pass, leaves
	/// for the next scene. DialogueSequence is not reset here, so each pass resumes at whatever
	/// line it points to.
	/// </summary>
	private IEnumerator DialogueCoroutine()
	{
		TextAsset textXML = Resources.Load("XML/Unit/Ingame_Dialogue") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		XmlNodeList elem = xmldoc.GetElementsByTagName("Dialogue");
		// Falls back to the first Dialogue node if no UnitIndex matches in the search below.
		XmlNode Xn = elem[0];
		bool check = false;
		int num = 0;
		string DialoguePerson = string.Empty;

		//대화에 쓰이는 인덱스 설정
		foreach (XmlNode xn in elem)
		{
			// Selects the dialogue set by its UnitIndex text.
			if(xn["UnitIndex"].InnerText == "11111111")
			{
				Xn = xn;
				break;
			}
		}
		List<string> DialogueString = new List<string>();

		// The same XmlDocument is reloaded with the string table; the children of its last node
		// are the entries the keys are matched against.
		textXML = Resources.Load("XML/Text/Resource_String_Ingame_Dialogue") as TextAsset;
		xmldoc.LoadXml(textXML.text);
		elem = xmldoc.LastChild.ChildNodes;
		Resources.UnloadUnusedAssets();
		//대화내용 넣어주기
		for(int i = 0; i < Xn.ChildNodes.Count - 1; i++)
		{
			for(int j = 0; j < elem.Count; j++)
			{
				// A key matches an entry whose inner XML equals it. The entry's Kor or Eng
				// attribute is then chosen by GameLanguage, and any other language adds nothing
				// for this slot.
				if (Xn["UnitText" + (i+1).ToString("00")].InnerText == elem[j].InnerXml)
				{
					Debug.Log(XmlSaveLoad.Status_Data.GameLanguage + " / " + elem[j].Attributes["Eng"].InnerText);
					if (XmlSaveLoad.Status_Data.GameLanguage == "Kor")
					{
						DialogueString.Add(elem[j].Attributes["Kor"].InnerText);
					}
					else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng")
					{
						DialogueString.Add(elem[j].Attributes["Eng"].InnerText);
					}
					break;
				}
				// A slot whose key is "0" becomes the end marker that stops a dialogue pass. The
				// check sits inside the scan, so it fires at the first entry that does not match.
				if (Xn["UnitText" + (i + 1).ToString("00")].InnerText == "0")
				{
					DialogueString.Add("0");
					break;
				}
			}
		}
		do
		{
			// The line index is DialogueSequence / 3; reaching a "0" line sets check, and the loop
			// ends after this frame's yield.
			if (DialogueString[DialogueSequence / 3] != "0")
			{
				TypewriterEffect TE = DialogueFrame.transform.FindChild("DialogueLabel").GetComponent<TypewriterEffect>();
				// Phase 0 sets up a line once. It picks the portrait from the three-character
				// speaker prefix, hands the rest of the text to the typewriter and moves straight
				// to phase 1.
				if (DialogueSequence % 3 == 0)
				{
					TE.EndCheck = false;
					string tempstr = DialogueString[DialogueSequence/3];
					// Each case raises num only when the speaker changes. Odd num puts the speaker
					// on the left and even on the right, with the other side grayed: speakers CH,
					// CH, SG give num 1, 1, 2, so left, left, right. An unknown prefix leaves both
					// portraits as they are.
					switch (tempstr.Substring(0, 3))
					{
						case "%SG":
							if (DialoguePerson != "SG")
							{
								DialoguePerson = "SG";
								num += 1;
							}
							if (num % 2 == 1)
							{
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture = Gray;
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.white;
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.gray;
							}
							else
							{
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture = Gray;
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.white;
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.gray;
							}
							break;
						case "%CH":
							if (DialoguePerson != "CH")
							{
								DialoguePerson = "CH";
								num += 1;
							}
							if (num % 2 == 1)
							{
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture = Chindy;
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.white;
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.gray;
							}
							else
							{
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture = Chindy;
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.white;
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.gray;
							}
							break;
						case "%UH":
							if (DialoguePerson != "UH")
							{
								DialoguePerson = "UH";
								num += 1;
							}
							if (num % 2 == 1)
							{
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture = Unhappy;
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.white;
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.gray;
							}
							else
							{
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture = Unhappy;
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.white;
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.gray;
							}
							break;
						case "%KA":
							if (DialoguePerson != "KA")
							{
								DialoguePerson = "KA";
								num += 1;
							}
							if (num % 2 == 1)
							{
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture = Kal;
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.white;
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.gray;
							}
							else
							{
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture = Kal;
								DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().color = Color.white;
								DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().color = Color.gray;
							}
							break;
						
					}


					// The first three characters are cut off as the speaker tag whether or not a
					// case matched.
					DialogueFrame.transform.FindChild("DialogueLabel").GetComponent<TypewriterEffect>().mText
						= tempstr.Substring(3, tempstr.Length - 3);
					DialogueFrame.transform.FindChild("DialogueArrow").gameObject.SetActive(true);
					DialogueSequence += 1;
				}
				else if (DialogueSequence % 3 == 1)
				{
					// Phase 1 needs no click: once the typewriter reports it has finished, the
					// arrow is hidden and the line moves to phase 2.
					if (TE.EndCheck)
					{
						DialogueFrame.transform.FindChild("DialogueArrow").gameObject.SetActive(false);
						DialogueSequence += 1;
					}
				}
				else if (DialogueSequence % 3 == 2)
				{
					// Phase 2 waits for a click. If the click came while text was still typing,
					// this requests a skip on every frame until EndCheck turns true.
					if (!TE.EndCheck)
					{
						DialogueFrame.transform.FindChild("DialogueArrow").gameObject.SetActive(false);
						TE.SkipCheck = true;
					}
				}
			}
			else
			{
				check = true;
			}

			// One step per frame; DialogueClick changes the sequence between frames.
			yield return null;
		} while (!check);

		DialogueFrame.transform.FindChild("DialogueLabel").GetComponent<UILabel>().text = string.Empty;
		DialogueFrame.SetActive(false);
		
		if (TutorialSequence == 0)
		{
			// Both portrait slots are cleared so the next pass starts with empty sides.
			DialogueFrame.transform.FindChild("DialoguePerson_Right").GetComponent<UITexture>().mainTexture
				= DialogueFrame.transform.FindChild("DialoguePerson_Left").GetComponent<UITexture>().mainTexture = null;
			
			DialogueFrame.transform.parent.FindChild("Tutorial/ToolTipFrame").gameObject.SetActive(true);
			DialogueFrame.transform.parent.FindChild("Tutorial/00_BG").gameObject.SetActive(true);
			// Marks the first pass as done, so the pass started from Click step 22 takes the else
			// branch below.
			TutorialSequence = 1;
		}
		else
		{
			// The achievement is reported only when a Platform_Manager instance exists.
			if (Platform_Manager.PM != null)
			{
				Platform_Manager.PM.Platform_ReportAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
			}
			
			DialogueFrame.transform.parent.FindChild("Tutorial/SceneChange").gameObject.SetActive(true);
			
			// The half-second wait falls between showing the SceneChange object and starting the
			// load.
			yield return new WaitForSeconds(0.5f);
			// Yields each frame until the asynchronous load of "04_Bridge" completes.
			AsyncOperation AO = Application.LoadLevelAsync("04_Bridge");
			while(!AO.isDone)
			{
				yield return true;
			}
		}
	}
	
	/// <summary>
	/// Handles a tutorial click. TutorialNum is raised first, and the switch then runs the step it
	/// now holds: it shows and hides overlays under Tutorial, toggles the tooltip frame's collider
	/// and sets the tooltip text. Values above 22 match no case and only raise the counter.
	/// </summary>
	private void Click(GameObject Obj)
	{
		TutorialNum++;
		
		// At step 12, a click from an object named RepairButton is undone here, so it does not
		// advance the walkthrough to step 13.
		if (TutorialNum == 13 && Obj.name == "RepairButton")
		{
			TutorialNum--;
			return;
		}
		
		switch (TutorialNum)
		{
			case 1:
				transform.parent.FindChild("Tutorial/00_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/01_BG").gameObject.SetActive(true);
				// Appends to the text set in Start rather than replacing it.
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text += 
					XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_21");
				break;
			case 2:
				transform.parent.FindChild("Tutorial/01_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/02_BG").gameObject.SetActive(true);
				// The tooltip frame's collider is switched on in some steps and off in others,
				// which decides whether the frame itself can take the next click.
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = true;
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_22");
				break;
			case 3:
				transform.parent.FindChild("Tutorial/02_BG/FocusFrame01").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_02");
				break;
			case 4:
				transform.parent.FindChild("Tutorial/02_BG/FocusFrame01").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/02_BG/FocusFrame02").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = false;
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_03");
				break;
			case 5:
				transform.parent.FindChild("Tutorial/00_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/02_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = true;
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_04");
				break;
			case 6:
				transform.parent.FindChild("Tutorial/00_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/03_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_05");
				break;
			case 7:
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_06");
				break;
			case 8:
				transform.parent.FindChild("Tutorial/03_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/04_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_07");
				break;
			case 9:
				transform.parent.FindChild("Tutorial/04_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/05_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = false;
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_08");
				break;
			case 10:
				transform.parent.FindChild("Tutorial/05_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = true;
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_09");
				break;
			case 11:
				transform.parent.FindChild("Tutorial/06_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = false;
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_10");
				break;
			case 12:
				transform.parent.FindChild("Tutorial/06_BG").gameObject.SetActive(false);

				// Enables the collider on the BG object found two levels above the clicked object.
				Obj.transform.parent.parent.FindChild("BG").GetComponent<Collider>().enabled = true;

				// Reads the first ship entry, sets its EngineStatus to 0 and writes the entry back
				// into the list.
				ShipInfomation temp = XmlSaveLoad.Game_Data.ShipInfo[0];
				temp.EngineStatus = 0;
				XmlSaveLoad.Game_Data.ShipInfo[0] = temp;

				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_11");
				break;
			case 13:
				transform.parent.FindChild("Tutorial/07_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = true;
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_12");
				break;
			case 14:
				transform.parent.FindChild("Tutorial/07_BG/FocusFrame").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = false;
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_13");
				break;
			case 15:
				transform.parent.FindChild("Tutorial/07_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = true;
				// Swaps the portrait inside the tooltip frame from Gray to Unhappy for the
				// following steps.
				transform.parent.FindChild("Tutorial/ToolTipFrame/Gray").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Unhappy").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_14");
				break;
			case 16:
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_15");
				break;
			case 17:
				transform.parent.FindChild("Root UI 01 WarpListUI/Scroll View/CurrentSpace/08_BG").gameObject.SetActive(true);
				// Moves the tooltip frame to a fixed local position; no later step moves it back.
				transform.parent.FindChild("Tutorial/ToolTipFrame").transform.localPosition = new Vector3(-150, -250, 0);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_16");
				break;
			case 18:
				transform.parent.FindChild("Root UI 01 WarpListUI/Scroll View/CurrentSpace/08_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/09_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_17");
				break;
			case 19:
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_18");
				break;
			case 20:
				transform.parent.FindChild("Tutorial/09_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/10_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame").GetComponent<Collider>().enabled = false;
				// This overlay sits under the warp list UI rather than under Tutorial, and step 21
				// hides it again.
				transform.parent.FindChild("Root UI 01 WarpListUI/Scroll View/01_WarpEvent/09_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_19");
				break;
			case 21:
				transform.parent.FindChild("Root UI 01 WarpListUI/Scroll View/01_WarpEvent/09_BG").gameObject.SetActive(false);
				transform.parent.FindChild("Tutorial/11_BG").gameObject.SetActive(true);
				transform.parent.FindChild("Tutorial/ToolTipFrame/Label").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "TUTORIAL_BRIDGE_TOOLTIP_TEXT_20");
				break;
			case 22:
				// Ends the walkthrough. The first pass stopped with DialogueSequence on a multiple
				// of 3 pointing at the "0" line, so adding 3 lands on phase 0 of the line after
				// it, where the second pass begins.
				transform.parent.FindChild("Tutorial/ToolTipFrame").gameObject.SetActive(false);
				DialogueSequence += 3;
				transform.parent.FindChild("Tutorial/11_BG").gameObject.SetActive(false);
				transform.parent.FindChild("DialogueUI").gameObject.SetActive(true);
				// Restarts the coroutine. It reloads the XML and, with TutorialSequence now 1,
				// finishes by changing scene.
				StartCoroutine("DialogueCoroutine");
				break;
		}
	}
}
