/*
 * Runs the bridge's warp sequence and some scene exits from button callbacks. WarpClick resets the
 * warp panel, clears the lounge and shop product lists when any exist, sets WarpSkip to 5.5 and
 * starts WarpDialogueStart. WarpDialogueStart runs WarpEffectStart and then WarpDialogueing, one
 * after the other, and keeps WarpCheck true until both finish. Both phases count WarpSkip down by
 * Time.deltaTime once per frame, and DialogueClick changes WarpSkip, DialogueSequence and
 * NodialogueSkip to skip or advance them. The sequence ends by calling BridgeMng.ScriptLoad(true,
 * 0), whose choice buttons come back through EventDialogueClick; MainSceneLoad and
 * InfinityBackButton leave the bridge.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public partial class Bridge_ButtonManager : MonoBehaviour
{
	//매니저 참조
	public Bridge_Manager BridgeMng;
	
	//오브젝트 관련 
	public GameObject BridgeBasic_UI;
	public GameObject WarpBasic_UI;
	public GameObject WarpDialogue_UI;
	public GameObject Event_Dialogue_UI;
	public GameObject FleetInformation_UI;
	public GameObject ShipInfomation_UI;
	public GameObject ShipRepair_UI;
	public GameObject ShipUpgrade_UI;
	public GameObject CompanyInformation_UI;
	public GameObject UnitInformation_UI;
	public GameObject UnitCure_UI;
	public GameObject UnitTraning_UI;
	public GameObject UnitItemSlot_UI;
	public GameObject ShipItemSlot_UI;
	public GameObject Station_UI;
	public GameObject Lounge_UI;
	public GameObject ServiceCenter_UI;
	public GameObject Store_UI;
	public GameObject Reward_UI;
	public GameObject BackButton;
	public GameObject ItemDelete_UI;
	public GameObject UnitDelete_UI;
	public GameObject ShipDelete_UI;
	/// <summary>
	/// Faded forward when the warp starts and reversed when each warp phase opens.
	/// </summary>
	public TweenAlpha Fade_UI;
	public GameObject WarpStart_UI;
	public GameObject WarpEnd_UI;
	public GameObject ShipChoice_UI;
	public GameObject UnitChoice_UI;
	/// <summary>
	/// Portrait textures picked by the %CH, %SG and %UH prefixes of warp dialogue lines.
	/// </summary>
	public Texture Chindy;
	public Texture Gray;
	public Texture Unhappy;
	
	//버튼 관련 변수		
    public Color GreenColor = new Color(2/255f,247/255f,198/255f);
	public GameObject Current_Button;
	public GameObject Current_UI;
	public GameObject Current_StationButton;
	bool CurrentEquipCheck;
	public string CurrentBackUI;
	public string CurrentUIName = "Bridge";
	public int CurrentSlotNum = -1;
	int CurrentSelectItemNum = -1;
	
	//광원관리
	GameObject[] LightObj = new GameObject[2];
	
	/// <summary>
	/// GameObject.Find only returns active objects, so both lights must be active when Start runs.
	/// WarpEffectStart switches them off and WarpDialogueing switches them back on.
	/// </summary>
	void Start()
	{
		BackButton = BridgeBasic_UI.transform.FindChild("BottomLine/Backbutton").gameObject;
		LightObj[0] = GameObject.Find("light_01");
		LightObj[1] = GameObject.Find("light_02");
	}
	
	//워프 연출 관련
	//변수
	int CurrentSelectRewardItemNum;
	int CurrentSelectInvenItemNum;
	/// <summary>
	/// Each dialogue line takes three steps: 3k shows line k, 3k+1 waits for typing to end, and
	/// 3k+2 waits for a click.
	/// </summary>
	int DialogueSequence;
	bool DialogueEnd;
	/// <summary>
	/// Goes up only when the speaker changes, and its parity picks the portrait side.
	/// </summary>
	int PersonSequence;
	/// <summary>
	/// Countdown in seconds while a timed warp phase runs. It is 0 during the dialogue phase, and
	/// DialogueClick uses that to tell the phases apart.
	/// </summary>
	float WarpSkip;
	/// <summary>
	/// Seconds spent waiting when there is no warp dialogue; the wait ends at 5.
	/// </summary>
	float NodialogueSkip;
	public bool WarpCheck;
	//버튼매서드
	void WarpClick(GameObject Button)
	{
		// Resets the three warp event entries 01 to 03: white tint and a hidden highlight sprite
		// "SpriteN" under each.
		for(int i = 0;i < 3; i++)
		{
			WarpBasic_UI.transform.FindChild("Scroll View/0" + (i + 1).ToString() + "_WarpEvent").GetComponent<UISprite>().color = Color.white;
			WarpBasic_UI.transform.FindChild("Scroll View/0" + (i + 1).ToString() + "_WarpEvent/Sprite" + (i + 1).ToString()).GetComponent<UISprite>().alpha = 0;
			WarpBasic_UI.transform.FindChild("Scroll View/0" + (i + 1).ToString() + "_WarpEvent").GetComponent<Renderer>().material.color = Color.white;
		}
		transform.FindChild("UI Background").gameObject.SetActive(false);
		WarpBasic_UI.transform.FindChild("Scroll View/WarpButton").gameObject.SetActive(false);
		WarpBasic_UI.transform.FindChild("Scroll View").GetComponent<UIScrollView>().UpdatePosition();
		WarpBasic_UI.transform.FindChild("ScrollBar").GetComponent<UIScrollBar>().value = .8f;
		BridgeMng.EventClick();
		// All six product lists are cleared together, but only when the lounge list is non-empty.
		if(XmlSaveLoad.Game_Data.SpaceLoungeProduct.Count	!=	0)
		{
			XmlSaveLoad.Game_Data.SpaceLoungeProduct.Clear();
			XmlSaveLoad.Game_Data.SpaceShipItemProductList.Clear();
			XmlSaveLoad.Game_Data.SpaceUnitItemProductList.Clear();
			BridgeMng.CurrentLoungeProductList.Clear();
			BridgeMng.CurrentShipItemProductList.Clear();
			BridgeMng.CurrentUnitItemProductList.Clear();
		}
		// Must be set before StartCoroutine, because the coroutine runs its first frame at once
		// and only an exact 5.5 there starts the fade.
		WarpSkip = 5.5f;
		StartCoroutine("WarpDialogueStart");
		foreach(UITweener UT in WarpStart_UI.GetComponentsInChildren<UITweener>())
		{
			UT.PlayForward();
		}
		WarpBasic_UI.transform.FindChild("ScrollBar").GetComponent<UIScrollBar>().value = 1f;
	}
	void DialogueClick(GameObject Button)
	{
		// In a timed phase, a click sets WarpSkip to -1, so that phase's loop exits at its next
		// check. The code after the loop then does the phase's setup anyway.
		if(WarpSkip != 0)
		{
			WarpSkip = -1;
		}
		else if(Button.name == "DialogueClick")
		{
			if(BridgeMng.WarpDialogueList.Count != 0)
			{
				// Trace: a click during typing (3k+1) gives 3k+2 while the text is still typing,
				// and WarpDialogueing then forces the text to finish. A second click gives 3k+3,
				// which shows the next line.
				DialogueSequence++;
			}
			else
			{
				// The wait loop adds one frame of time and then finds NodialogueSkip at or above
				// 5, so the no-dialogue wait ends on the next frame.
				NodialogueSkip = 5;
			}
		}
		else if(Button.name == "DialogueFrame")
		{
			// The first click on the event frame finishes the typewriter. A later click disables
			// the frame and shows one choice button per entry in SelectScriptNum. Counts other
			// than 1 to 3 change no buttons.
			if(!Button.transform.FindChild("DialogueLabel").GetComponent<TypewriterEffect>().EndCheck)
			{
				Button.transform.FindChild("DialogueLabel").GetComponent<TypewriterEffect>().SkipCheck = true;
			}
			else
			{
				Button.GetComponent<BoxCollider>().enabled = false;
				if(BridgeMng.CurrentEventScript.SelectScriptNum.Count == 3)
				{
					Event_Dialogue_UI.transform.FindChild("Select_01").gameObject.SetActive(true);
					Event_Dialogue_UI.transform.FindChild("Select_02").gameObject.SetActive(true);
					Event_Dialogue_UI.transform.FindChild("Select_03").gameObject.SetActive(true);
				}
				else if(BridgeMng.CurrentEventScript.SelectScriptNum.Count == 2)
				{
					Event_Dialogue_UI.transform.FindChild("Select_01").gameObject.SetActive(true);
					Event_Dialogue_UI.transform.FindChild("Select_02").gameObject.SetActive(true);
					Event_Dialogue_UI.transform.FindChild("Select_03").gameObject.SetActive(false);
				}
				else if(BridgeMng.CurrentEventScript.SelectScriptNum.Count == 1)
				{
					Event_Dialogue_UI.transform.FindChild("Select_01").gameObject.SetActive(true);
					Event_Dialogue_UI.transform.FindChild("Select_02").gameObject.SetActive(false);
					Event_Dialogue_UI.transform.FindChild("Select_03").gameObject.SetActive(false);
				}
			}
		}
	}
	//코루틴
	IEnumerator WarpDialogueStart()
	{
		WarpCheck = true;
		// Yielding a started coroutine waits until it completes, so the dialogue phase never
		// overlaps the effect.
		yield return StartCoroutine("WarpEffectStart");
		yield return StartCoroutine("WarpDialogueing");
		WarpCheck = false;
	}
	IEnumerator WarpEffectStart()
	{
		do
		{
			// Exact equality holds only on the first frame, before any time is subtracted.
			if(WarpSkip == 5.5f)
			{
				Fade_UI.PlayForward();
			}
			else if(WarpSkip < 5 && WarpSkip >=4.9f)
			{
				foreach(UITweener UT in WarpStart_UI.GetComponentsInChildren<UITweener>())
				{
					UT.enabled = true;
				}
				WarpStart_UI.SetActive(true);
				BridgeBasic_UI.transform.FindChild("BottomLine").gameObject.SetActive(false);
				BridgeBasic_UI.SetActive(false);
				WarpBasic_UI.SetActive(false);
				WarpDialogue_UI.SetActive(true);
				DialogueEnd = false;
				Fade_UI.PlayReverse();
				WarpStart_UI.GetComponent<AudioSource>().volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
				WarpStart_UI.GetComponent<AudioSource>().Play();
			}
			WarpSkip -= Time.deltaTime;
			yield return null;
		}while(WarpSkip > 0);
		// Runs whether the countdown ran out or was skipped, so the dialogue view is always set
		// up.
		Fade_UI.gameObject.SetActive(false);
		WarpSkip = 0;
		BridgeBasic_UI.transform.FindChild("BottomLine").gameObject.SetActive(false);
		BridgeBasic_UI.SetActive(false);
		WarpBasic_UI.SetActive(false);
		WarpDialogue_UI.SetActive(true);
		// Random.Range with ints excludes the maximum, so only Position01 or Position02 is shown
		// here.
		WarpDialogue_UI.transform.FindChild("Bridge_Mesh/Position0" + Random.Range(1, 3).ToString()).gameObject.SetActive(true);
		DialogueEnd = false;
		Fade_UI.PlayReverse();
		foreach(UITweener UT in WarpStart_UI.GetComponentsInChildren<UITweener>())
		{
			UT.ResetToBeginning();
		}
		WarpStart_UI.GetComponent<AudioSource>().Stop();
		WarpStart_UI.SetActive(false);
		LightObj[0].SetActive(false);
		LightObj[1].SetActive(false);
		// Field of view stays 55 during the dialogue and goes back to 20 when the warp ends.
		transform.FindChild("UICamera").GetComponent<Camera>().fieldOfView = 55;
	}
	IEnumerator WarpDialogueing()
	{
		do
		{
			if(BridgeMng.WarpDialogueList.Count != 0)
			{
				// With 2 lines, the phase ends once DialogueSequence reaches 6. It then resets to
				// 0 and the warp-end tweens are enabled.
				if(DialogueSequence >= BridgeMng.WarpDialogueList.Count * 3)
				{
					DialogueSequence = 0;
					DialogueEnd = true;
					foreach(UITweener UT in WarpEnd_UI.GetComponentsInChildren<UITweener>())
					{
						UT.enabled = true;
					}
					WarpDialogue_UI.transform.FindChild("DialogueObject/Line").gameObject.SetActive(false);
					WarpDialogue_UI.transform.FindChild("DialogueObject/BG").gameObject.SetActive(false);
					WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").gameObject.SetActive(false);
					WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").gameObject.SetActive(false);
					WarpDialogue_UI.transform.FindChild("DialogueObject/DialogueLabel").GetComponent<UILabel>().text = string.Empty;
				}
				else
				{
					TypewriterEffect TE = WarpDialogue_UI.transform.FindChild("DialogueObject/DialogueLabel").GetComponent<TypewriterEffect>();
					if(DialogueSequence % 3 == 0)
					{
						TE.EndCheck = false;
						string tempstr = BridgeMng.WarpDialogueList[DialogueSequence/3];
						// The first three characters choose the speaker, so every line needs at
						// least three characters. Other prefixes leave the portraits unchanged.
						switch(tempstr.Substring(0,3))
						{
						case "%SG":
							// Side trace for speakers SG, CH, SG: PersonSequence goes 1, 2, 3,
							// giving left, right, left. The speaking side is white and the other
							// side gray.
							if(DialoguePerson != "SG")
							{
								DialoguePerson = "SG";
								PersonSequence += 1;
							}
							if(PersonSequence % 2 == 1)
							{
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().mainTexture = Gray;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().color = Color.white;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().color = Color.gray;
							}
							else
							{
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().mainTexture = Gray;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().color = Color.white;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().color = Color.gray;
							}
							break;
						case "%CH":
							if(DialoguePerson != "CH")
							{
								DialoguePerson = "CH";
								PersonSequence += 1;
							}
							if(PersonSequence % 2 == 1)
							{
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().mainTexture = Chindy;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().color = Color.white;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().color = Color.gray;
							}
							else
							{
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().mainTexture = Chindy;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().color = Color.white;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().color = Color.gray;
							}
							break;
						case "%UH":
							if(DialoguePerson != "UH")
							{
								DialoguePerson = "UH";
								PersonSequence += 1;
							}
							if(PersonSequence % 2 == 1)
							{
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().mainTexture = Unhappy;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().color = Color.white;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().color = Color.gray;
							}
							else
							{
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().mainTexture = Unhappy;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").GetComponent<UITexture>().color = Color.white;
								WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").GetComponent<UITexture>().color = Color.gray;
							}
							break;
						}
						// Passes the text after the prefix to the typewriter.
						WarpDialogue_UI.transform.FindChild("DialogueObject/DialogueLabel").GetComponent<TypewriterEffect>().mText = tempstr.Substring(3, tempstr.Length - 3);
						WarpDialogue_UI.transform.FindChild("DialogueObject/DialogueArrow").gameObject.SetActive(true);
						DialogueSequence += 1;
					}
					else if(DialogueSequence % 3 == 1)
					{
						// Moves to the click-wait step only after typing has ended.
						if(TE.EndCheck)
						{
							WarpDialogue_UI.transform.FindChild("DialogueObject/DialogueArrow").gameObject.SetActive(false);					
							DialogueSequence += 1;
						}
					}
					else if(DialogueSequence % 3 == 2 && !TE.EndCheck)
					{
						WarpDialogue_UI.transform.FindChild("DialogueObject/DialogueArrow").gameObject.SetActive(false);					
						TE.SkipCheck = true;
					}
				}
				yield return null;
			}
			else
			{
				// Runs every frame without dialogue, hiding the dialogue box and counting time up
				// to 5 seconds.
				NodialogueSkip += Time.deltaTime;
				WarpDialogue_UI.transform.FindChild("DialogueObject/Line").gameObject.SetActive(false);
				WarpDialogue_UI.transform.FindChild("DialogueObject/BG").gameObject.SetActive(false);
				WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").gameObject.SetActive(false);
				WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").gameObject.SetActive(false);
				WarpDialogue_UI.transform.FindChild("DialogueObject/DialogueLabel").GetComponent<UILabel>().text = string.Empty;
				if(NodialogueSkip >= 5)
				{
					NodialogueSkip = 0;
					foreach(UITweener UT in WarpEnd_UI.GetComponentsInChildren<UITweener>())
					{
						UT.enabled = true;
					}
					DialogueEnd = true;
				}
				yield return null;
			}
		}while(!DialogueEnd);
		// The first frame sees exactly 7, which is not below 7. The end effect therefore starts on
		// the second frame, at about 6.98.
		WarpSkip = 7f;
		do
		{
			if(WarpSkip < 7 && WarpSkip >= 6.9f)
			{
				WarpDialogue_UI.transform.FindChild("DialogueObject/Line").gameObject.SetActive(true);
				WarpDialogue_UI.transform.FindChild("DialogueObject/BG").gameObject.SetActive(true);
				WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Left").gameObject.SetActive(true);
				WarpDialogue_UI.transform.FindChild("DialogueObject/DialoguePerson_Right").gameObject.SetActive(true);
				WarpDialogue_UI.transform.FindChild("DialogueObject/DialogueLabel").GetComponent<UILabel>().text = string.Empty;
				transform.FindChild("UICamera").GetComponent<Camera>().fieldOfView = 20;
				LightObj[0].SetActive(true);
				LightObj[1].SetActive(true);
				WarpEnd_UI.SetActive(true);
				WarpEnd_UI.GetComponent<AudioSource>().volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
				WarpEnd_UI.GetComponent<AudioSource>().Play();
				Fade_UI.gameObject.SetActive(true);
				Fade_UI.PlayReverse();
			}
			WarpSkip -= Time.deltaTime;
			yield return null;
		}while(WarpSkip > 0);
		// Runs whether the end effect finished or was skipped. It restores the bridge view,
		// lights, field of view 20 and tweens, then hides the warp UI.
		WarpDialogue_UI.transform.FindChild("DialogueObject/Line").GetComponent<UISprite>().enabled = true;
		WarpDialogue_UI.transform.FindChild("DialogueObject/BG").GetComponent<UISprite>().enabled = true;
		// Hides all three positions, including the one WarpEffectStart picked.
		WarpDialogue_UI.transform.FindChild("Bridge_Mesh/Position01").gameObject.SetActive(false);
		WarpDialogue_UI.transform.FindChild("Bridge_Mesh/Position02").gameObject.SetActive(false);
		WarpDialogue_UI.transform.FindChild("Bridge_Mesh/Position03").gameObject.SetActive(false);
		transform.FindChild("UICamera").GetComponent<Camera>().fieldOfView = 20;
		WarpSkip = 0;
		LightObj[0].SetActive(true);
		LightObj[1].SetActive(true);
		Fade_UI.PlayReverse();
		foreach(UITweener UT in WarpEnd_UI.GetComponentsInChildren<UITweener>())
		{
			UT.ResetToBeginning();
			UT.enabled = true;
		}
		WarpEnd_UI.GetComponent<AudioSource>().Stop();
		WarpEnd_UI.SetActive(false);
		WarpDialogue_UI.SetActive(false);
		BridgeBasic_UI.SetActive(true);
		Event_Dialogue_UI.SetActive(true);
		// Hands control to the event script; the event dialogue UI was activated just before.
		BridgeMng.ScriptLoad(true, 0);
	}
	
	//이벤트 관련
	string DialoguePerson = string.Empty;
	public UISprite CurrentSkillObj;
	UISprite CurrentResearchSlot;
    string ItemInfoIndex = "1000101";
	int CurrentSelectLoungeSlotNum;
	int RecoveryHealthAmount;
	int Percent;
	int CurrentSelectServiceShipSlotNum;
	int CurrentSelectServiceUnitSlotNum;
	public GameObject StoreSlot;
	public UISprite TraySprite;
	//이벤트 관련 매서드
	void EventDialogueClick(GameObject Obj)
	{
		// Turns the frame back on after DialogueClick disabled it to show the choices.
		Event_Dialogue_UI.transform.FindChild("DialogueFrame").GetComponent<BoxCollider>().enabled = true;
		// The last character of the button name gives the choice index: "Select_02" gives 2 - 1 =
		// 1. A name that does not end in a digit makes int.Parse throw.
		BridgeMng.ScriptLoad(false, int.Parse(Obj.name[Obj.name.Length - 1].ToString()) - 1);
	}
	
	void BridgeBack()
	{
		// Hides the game-over panel before the main scene starts loading.
		transform.FindChild("GameOver").gameObject.SetActive(false);
		StartCoroutine(MainSceneLoad());
	}
	
	IEnumerator MainSceneLoad()
	{
		// Reloads the saved game before going back to the main scene.
		XmlSaveLoad.XmlScript.DataLoad("GameSaveData.xml");
		transform.FindChild("LoadingPanel").gameObject.SetActive(true);
		TextAsset textXML = Resources.Load("XML/Bridge/Game_ToolTip") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		XmlNodeList elem = xmldoc.GetElementsByTagName("ToolTip");
		// Shows a random child of the first ToolTip element. The int Random.Range excludes the
		// count, so every child can be picked. The XML must have at least one ToolTip element with
		// children.
		transform.FindChild("LoadingPanel/TooltipLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Tooltip", elem[0].ChildNodes[Random.Range(0, elem[0].ChildNodes.Count)].InnerText);
		// Half a second lets the loading panel and tooltip show before the scene load starts.
		yield return new WaitForSeconds(0.5f);
		AsyncOperation AO = Application.LoadLevelAsync("01_Main");
		// Yields once per frame until the asynchronous load of "01_Main" completes.
		while(!AO.isDone)
		{
			yield return true;
		}
	}
	
	private GameObject InfinityResearchSlot;
	private bool inficheck=false;
	
	void InfinityBackButton(GameObject Obj)
	{
		// Panels step back Ship select to Unit select to Research. Back from Research clears both
		// infinity flags and returns to the main scene. Any other parent name does nothing.
		switch(Obj.transform.parent.name)
		{
		case "Root UI 80 InfinityResearchUI":
			XmlSaveLoad.InfiSettingCheck=XmlSaveLoad.InfinityModeCheck=false;
			StartCoroutine(MainSceneLoad());
			break;
		case "Root UI 80 InfinityUnitSelectUI" :
			transform.FindChild("Root UI 80 InfinityUnitSelectUI").gameObject.SetActive(false);
			transform.FindChild("Root UI 80 InfinityResearchUI").gameObject.SetActive(true);
			break;
		case "Root UI 80 InfinityShipSelectUI" :
			transform.FindChild("Root UI 80 InfinityShipSelectUI").gameObject.SetActive(false);
			transform.FindChild("Root UI 80 InfinityUnitSelectUI").gameObject.SetActive(true);
			break;
		}
	}
	
	public bool OptionCheck = false;
}
