/*
 * Keeps the game's save state in static fields on one object that survives scene loads, and
 * destroys any later copy. Settings go to StatusSaveData.xml and the game in progress to the story
 * or infinity file, all written with XmlSerializer under Application.persistentDataPath. Awake
 * loads settings first, then the story game, then the event scripts. Text lookups load XML tables
 * from Resources on first use, cache them, and read the attribute named by
 * Status_Data.GameLanguage. The infinity-mode methods rebuild Game_Data's ships and units from
 * Resources XML, add the account upgrades kept in Status_Data, and save the settings file.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

// 게임의 저장/불러오기와 텍스트: 진행 중인 게임(Game_Data), 설정과 기록(Status_Data),
// 텍스트 테이블(XML/Text/Resource_String_*)과 브릿지 이벤트 스크립트. 실행 내내 하나만 있다.
public class XmlSaveLoad : MonoBehaviour {

	public static XmlSaveLoad XmlScript;
	public static GameSaveData Game_Data;
	public static StatusSaveData Status_Data;

	/// <summary>
	/// Chooses which file GameData_Save writes; InfinityModeStart sets it.
	/// </summary>
	public static bool InfinityModeCheck;
	/// <summary>
	/// When set, InfinityModeStart treats the start as a new infinity game and resets the reward
	/// grade.
	/// </summary>
	public static bool InfiSettingCheck;
	public static bool GameEndCheck;

	/// <summary>
	/// Filled once in Awake; resets clear only each script's selections.
	/// </summary>
	public List<EventScript> EventScriptList = new List<EventScript>();
	public bool EventScriptInjectionCheck;

	const string GameFileName = "GameSaveData.xml";
	const string InfinityGameFileName = "Infinite_GameSaveData.xml";
	const string StatusFileName = "StatusSaveData.xml";

	// 새 게임: 주인공 함선 Chindy 와 창립 멤버 세 명 (게임 코드가 확인하는 인덱스).
	static readonly string[] StartShipIndex = { "10101" };
	/// <summary>
	/// DataReset's FinalUnit {0,1,2} indexes these units in this order, so adding or reordering
	/// entries changes who is deployed.
	/// </summary>
	static readonly string[] StartUnitIndex = { "2000101", "2000102", "2000103" };

	// UI 라벨 키의 테이블, 그리고 StringConvert(key) 가 받을 수 있는 모든 키의 테이블.
	static readonly string[] LabelTables = { "Resource_String_Main", "Resource_String_Bridge", "Resource_String_Game" };
	/// <summary>
	/// StringConvert(key) searches in this order and returns the first hit, so a key found in two
	/// tables resolves from the earlier one.
	/// </summary>
	static readonly string[] KeyTables = { "Resource_String_Game", "Resource_String_Main", "Resource_String_Bridge", "Resource_String_Tooltip",
		"Resource_String_Ingame_Dialogue", "Resource_String_Inship_Dialogue",
		"Resource_String_Event_Script_01", "Resource_String_Event_Script_02", "Resource_String_Event_Script_03",
		"Resource_String_Event_Script_04", "Resource_String_Event_Script_05" };

	/// <summary>
	/// Table name to (key to node), filled lazily by TextTable and never cleared.
	/// </summary>
	private Dictionary<string, Dictionary<string, XmlNode>> TextTables = new Dictionary<string, Dictionary<string, XmlNode>>();
	private GameObject CurrentBGM;

	void Awake ()
	{
		// A second copy destroys itself before touching the statics, so a scene reload cannot
		// replace loaded data.
		if(XmlScript != null && XmlScript != this)
		{
			Destroy(gameObject);
			return;
		}
		XmlScript = this;
		DontDestroyOnLoad(gameObject);

		// Settings load first because every text lookup reads GameLanguage from them.
		Status_Data = LoadFile<StatusSaveData>(StatusFileName);
		if(Status_Data == null)
		{
			Status_Data = new StatusSaveData();
		}
		// Startup always loads the story save; infinity data loads only through InfinityMode.
		DataLoad(GameFileName);
		EventScriptLoad();
	}

	#region[Save / Load]
	/// <summary>
	/// Every game save also rewrites the settings file.
	/// </summary>
	public void GameData_Save ()
	{
		if(InfinityModeCheck)
		{
			SaveFile(InfinityGameFileName, Game_Data);
		}
		else
		{
			SaveFile(GameFileName, Game_Data);
		}
		StatusData_Save();
	}

	public void DataLoad (string FileName)
	{
		// A missing file gives a fresh GameSaveData, but a file that exists and fails to
		// deserialize throws out of Deserialize instead.
		Game_Data = LoadFile<GameSaveData>(FileName);
		if(Game_Data == null)
		{
			Game_Data = new GameSaveData();
		}
		EventScriptReset();
	}

	public void DataReset ()
	{
		// 함대가 없는 데이터는 새 게임: 브릿지가 난이도와 이벤트를 정한 뒤 부르므로 그 값은 남긴다.
		if(Game_Data == null || Game_Data.ShipInfo.Count != 0)
		{
			Game_Data = new GameSaveData();
		}
		Game_Data.UnitInfo = new List<UnitInfomation>();

		// When the old data is kept, its ShipInfo is empty, so these appends leave exactly the
		// start ships.
		for(int i = 0; i < StartShipIndex.Length; i++)
		{
			Game_Data.ShipInfo.Add(new ShipInfomation(StartShipIndex[i]));
		}
		for(int i = 0; i < StartUnitIndex.Length; i++)
		{
			Game_Data.UnitInfo.Add(new UnitInfomation(StartUnitIndex[i]));
		}
		// 시작 함대와 부대가 출격 편성에 선다 (지상 튜토리얼은 FinalUnit[0] 을 보낸다).
		Game_Data.FinalShip = new int[3] {0,-1,-1};
		Game_Data.FinalUnit = new int[3] {0,1,2};
		EventScriptReset();
	}

	void StatusData_Save ()
	{
		SaveFile(StatusFileName, Status_Data);
	}

	T LoadFile<T> (string FileName) where T : class
	{
		// Returns null only when the file does not exist.
		string FilePath = Application.persistentDataPath + "/" + FileName;
		if(!File.Exists(FilePath))
		{
			return null;
		}
		XmlSerializer xs = new XmlSerializer(typeof(T));
		using(StreamReader Reader = new StreamReader(FilePath, Encoding.UTF8))
		{
			return (T)xs.Deserialize(Reader);
		}
	}

	void SaveFile<T> (string FileName, T Data)
	{
		XmlSerializer xs = new XmlSerializer(typeof(T));
		// false overwrites the file, and UTF8Encoding(false) writes it without a byte-order mark.
		using(StreamWriter Writer = new StreamWriter(Application.persistentDataPath + "/" + FileName, false, new UTF8Encoding(false)))
		{
			xs.Serialize(Writer, Data);
		}
	}
	#endregion

	#region[Text]
	public string StringConvert (string Table, string Key)
	{
		XmlNode Node;
		// A null or unknown key is returned unchanged, so the caller shows the raw key.
		if(Key != null && TextTable(Table).TryGetValue(Key, out Node))
		{
			return Node.Attributes[Status_Data.GameLanguage].InnerText;
		}
		return Key;
	}

	public string StringConvert (string Key)
	{
		// Each table loads on first use, so the first lookup of an unknown key loads all eleven
		// tables.
		for(int i = 0; i < KeyTables.Length; i++)
		{
			XmlNode Node;
			if(Key != null && TextTable(KeyTables[i]).TryGetValue(Key, out Node))
			{
				return Node.Attributes[Status_Data.GameLanguage].InnerText;
			}
		}
		return Key;
	}

	// Root 아래 텍스트 키 이름의 라벨마다 그 텍스트를 넣는다; 'D' 로 시작하는 이름은 동적이므로 그대로 둔다.
	public void TextUIConvert (GameObject Root)
	{
		// true includes labels on inactive objects.
		UILabel[] LabelList = Root.GetComponentsInChildren<UILabel>(true);

		for(int k = 0; k < LabelList.Length; k++)
		{
			string Key = LabelList[k].gameObject.name;
			if(Key[0] == 'D') { continue; }

			// The first table holding the key wins; a label with no match keeps its text.
			for(int i = 0; i < LabelTables.Length; i++)
			{
				XmlNode Node;
				if(TextTable(LabelTables[i]).TryGetValue(Key, out Node))
				{
					LabelList[k].text = Node.Attributes[Status_Data.GameLanguage].InnerText;
					break;
				}
			}
		}
	}

	public string EnterString (string Text)
	{
		// Table text marks line breaks with '$', e.g. "A$B" becomes "A", newline, "B".
		return Text.Replace("$", "\n");
	}

	Dictionary<string, XmlNode> TextTable (string Table)
	{
		Dictionary<string, XmlNode> Nodes;
		if(!TextTables.TryGetValue(Table, out Nodes))
		{
			Nodes = new Dictionary<string, XmlNode>();
			TextAsset TextFile = Resources.Load("XML/Text/" + Table) as TextAsset;
			XmlDocument Doc = new XmlDocument();
			Doc.LoadXml(TextFile.text);
			// LastChild is the document's root element; each child is keyed by its inner content,
			// and on duplicate keys the first node is kept.
			foreach(XmlNode xn in Doc.LastChild.ChildNodes)
			{
				if(!Nodes.ContainsKey(xn.InnerXml))
				{
					Nodes.Add(xn.InnerXml, xn);
				}
			}
			TextTables.Add(Table, Nodes);
		}
		return Nodes;
	}
	#endregion

	#region[Event Script]
	// XML/Bridge/Bridge_Event_List_01, _02 ... 의 모든 이벤트 스크립트, 제목과 설명은 한글과 영문.
	void EventScriptLoad ()
	{
		EventScriptList = new List<EventScript>();

		// Files are numbered 01 to 09 and loading stops at the first missing or empty one, so if
		// _03 is absent, _04 is never read.
		for(int FileNum = 1; FileNum < 10; FileNum++)
		{
			TextAsset EventFile = Resources.Load("XML/Bridge/Bridge_Event_List_0" + FileNum) as TextAsset;
			if(EventFile == null || EventFile.text == string.Empty)
			{
				break;
			}
			XmlDocument Doc = new XmlDocument();
			Doc.LoadXml(EventFile.text);

			foreach(XmlNode xn in Doc.GetElementsByTagName("EventList"))
			{
				EventScript Script = new EventScript(xn);
				XmlNode Node;

				// A matched title key is replaced by its Korean text with the English text stored
				// beside it; otherwise the key stays as the title.
				if(TextTable("Resource_String_Event_Title").TryGetValue(Script.Title, out Node))
				{
					Script.Title = Node.Attributes["Kor"].InnerText;
					Script.Title_Eng = Node.Attributes["Eng"].InnerText;
				}
				// The description table is picked by the key's first character, e.g. a key
				// starting with '2' reads Resource_String_Event_List_02.
				if(TextTable("Resource_String_Event_List_0" + Script.Description[0]).TryGetValue(Script.Description, out Node))
				{
					Script.Description = Node.Attributes["Kor"].InnerText;
					Script.Description_Eng = Node.Attributes["Eng"].InnerText;
				}
				EventScriptList.Add(Script);
			}
		}
		// Cleared so the bridge injects its selection scripts again.
		EventScriptInjectionCheck = false;
	}

	// 브릿지는 현재 모드의 선택 스크립트를 한 번 넣는다; 새 게임이나 다시 불러온 게임은 다시 요청한다.
	void EventScriptReset ()
	{
		// Every script gets a new empty selection list.
		for(int i = 0; i < EventScriptList.Count; i++)
		{
			EventScript Script = EventScriptList[i];
			Script.SelectScriptNum = new List<SelectScript>();
			EventScriptList[i] = Script;
		}
		EventScriptInjectionCheck = false;
	}
	#endregion

	#region[Sound]
	public void MusicVolumeControl (GameObject BGM)
	{
		// A null argument keeps the remembered source and falls back to the object named "BGM"
		// when none is remembered.
		if(BGM != null)
		{
			CurrentBGM = BGM;
		}
		if(CurrentBGM == null)
		{
			CurrentBGM = GameObject.Find("BGM");
		}
		CurrentBGM.GetComponent<AudioSource>().volume = Status_Data.MusicVolume;
		// Each volume change writes the settings file.
		StatusData_Save();
	}

	public void EffectVolumeControl ()
	{
		// Applies the effect volume to NGUI's global UI sound volume.
		NGUITools.soundVolume = Status_Data.EffectSoundVolume;
		StatusData_Save();
	}
	#endregion

	#region[Infinity Mode]
	// 메인 메뉴의 무한 모드 트레이가 열린다: 무한 모드 저장과, 일반 버튼처럼 보이는 그 버튼들.
	public void InfinityMode (Transform MainMenu)
	{
		// Game_Data holds the infinity save until InfinityModeBack reloads the story file.
		DataLoad(InfinityGameFileName);

		Transform Tray = MainMenu.FindChild("Bottom/ModeTray/InfinityTray");
		GameObject NewGameLabel = Tray.FindChild("InfinityNewGame/Frame").GetComponentInChildren<UILabel>(true).gameObject;
		GameObject ContinueLabel = Tray.FindChild("InfinityContinueGame/Frame").GetComponentInChildren<UILabel>(true).gameObject;

		// A saved fleet means there is a game to continue; the labels are renamed to text keys
		// because TextUIConvert translates by object name.
		if(Game_Data.ShipInfo.Count != 0)
		{
			NewGameLabel.name = "MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_02";
			ContinueLabel.name = "MAIN_COMMON_TEXT_CONTINUE_DESCRIPTION_03";

			Tray.FindChild("InfinityContinueGame/TITLE_INFINITE_BUTTON_NEWGAME").GetComponent<UILabel>().color = Color.white;
			Tray.FindChild("InfinityContinueGame").GetComponent<UISprite>().color = Color.red;
			Tray.FindChild("InfinityContinueGame/Icon").GetComponent<UISprite>().color = Color.white;
		}
		else
		{
			NewGameLabel.name = "MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_01";
			ContinueLabel.name = "MAIN_COMMON_TEXT_CONTINUE_DESCRIPTION_01";

			Tray.FindChild("InfinityContinueGame/TITLE_INFINITE_BUTTON_NEWGAME").GetComponent<UILabel>().color = new Color(110f/255, 110f/255, 110f/255);
			Color Temp = new Color(100f/255, 100f/255, 100f/255);
			Tray.FindChild("InfinityContinueGame").GetComponent<UISprite>().color = Temp;
			Tray.FindChild("InfinityContinueGame/Icon").GetComponent<UISprite>().color = Temp;
		}

		// Must run after the renaming above so the labels pick up the new keys.
		TextUIConvert(Tray.FindChild("InfinityNewGame").gameObject);
		TextUIConvert(Tray.FindChild("InfinityContinueGame").gameObject);
	}

	public void InfinityModeBack ()
	{
		DataLoad(GameFileName);
	}

	// 무한 모드 게임 시작 (InfiSettingCheck 이면 새 게임): 비용 보상은 첫 등급부터 다시 센다.
	public void InfinityModeStart ()
	{
		// From here on GameData_Save writes the infinity file.
		InfinityModeCheck = true;
		if(InfiSettingCheck)
		{
			Status_Data.InfinityRewardGrade = 0;
			StatusData_Save();
		}
		EventScriptReset();
	}

	public void AccountReset ()
	{
		Status_Data.InfinityCost = 0;
		Status_Data.InfinityRewardGrade = 0;
		// All twelve research levels return to 1; the unlock arrays are emptied and regrow in the
		// infinity reset methods.
		Status_Data.InfinityResearchLevel = new int[12] {1,1,1,1,1,1,1,1,1,1,1,1};
		Status_Data.InfinityShipUnLock = new bool[0];
		Status_Data.InfinityUnitUnLock = new bool[0];

		Status_Data.UpgradeUnitHealth = 0;
		Status_Data.UpgradeUnitDamage = 0;
		Status_Data.UpgradeUnitDodge = 0;
		Status_Data.UpgradeUnitCritical = 0;
		Status_Data.UpgradeUnitMoveDistance = 0;
		Status_Data.UpgradeShipHealth = 0;
		Status_Data.UpgradeShipEnergyRecovery = 0;
		Status_Data.UpgradeShipCannonDamage = 0;
		Status_Data.UpgradeShipMissileDamage = 0;
		Status_Data.UpgradeShipDroneDamage = 0;
		Status_Data.UpgradeShipDroneTime = 0;
		StatusData_Save();
	}

	// 고를 수 있는 부대: 계정의 강화가 적용된 Infinite_UnitSelect 의 모든 유닛,
	// 그리고 계정의 첫 두 연구에 따른 골드와 입자.
	public void Infinity_DataReset ()
	{
		List<UnitInfomation> UnitList = new List<UnitInfomation>();
		// false selects unit indexes.
		List<string> IndexList = InfinitySelectIndex(false);

		for(int i = 0; i < IndexList.Count; i++)
		{
			UnitInfomation Unit = new UnitInfomation(IndexList[i]);
			// Upgrades are flat additions, e.g. base health 50 with upgrade 10 gives 60 maximum
			// and current health.
			Unit.UnitMaxHealth += Status_Data.UpgradeUnitHealth;
			Unit.UnitCurrentHealth += Status_Data.UpgradeUnitHealth;
			Unit.DefaultDamage += Status_Data.UpgradeUnitDamage;
			Unit.DefaultDodge += Status_Data.UpgradeUnitDodge;
			Unit.DefaultCritical += Status_Data.UpgradeUnitCritical;
			Unit.UnitMoveRange += Status_Data.UpgradeUnitMoveDistance;
			UnitList.Add(Unit);
		}
		Game_Data.UnitInfo = UnitList;
		// The new roster starts with no deployed units.
		Game_Data.FinalUnit = new int[3] {-1,-1,-1};

		// Grows the unlock array to the roster size with new entries false; Array.Resize keeps
		// existing flags and the array never shrinks here.
		if(Status_Data.InfinityUnitUnLock.Length < UnitList.Count)
		{
			System.Array.Resize(ref Status_Data.InfinityUnitUnLock, UnitList.Count);
		}

		TextAsset Tex = Resources.Load("XML/Infinity/Infinite_User_Research") as TextAsset;
		XmlDocument Doc = new XmlDocument();
		Doc.LoadXml(Tex.text);
		XmlNodeList ResearchList = Doc.GetElementsByTagName("Research");

		// Level 1 leaves the constructed Gold untouched; higher levels overwrite it with the
		// research value. Research node 0 drives gold and node 1 particles.
		if(Status_Data.InfinityResearchLevel[0] > 1)
		{
			Game_Data.Gold = ResearchValue(ResearchList[0], Status_Data.InfinityResearchLevel[0]);
		}
		if(Status_Data.InfinityResearchLevel[1] > 1)
		{
			Game_Data.Particles = ResearchValue(ResearchList[1], Status_Data.InfinityResearchLevel[1]);
		}
		StatusData_Save();
	}

	// 고를 수 있는 함대: 계정의 강화가 적용된 Infinite_UnitSelect 의 모든 함선.
	public void Infinity_ShipDataReset ()
	{
		List<ShipInfomation> ShipList = new List<ShipInfomation>();
		// true selects ship indexes.
		List<string> IndexList = InfinitySelectIndex(true);

		for(int i = 0; i < IndexList.Count; i++)
		{
			ShipInfomation Ship = new ShipInfomation(IndexList[i]);
			Ship.ShipMaxHealth += Status_Data.UpgradeShipHealth;
			Ship.ShipCurrentHealth += Status_Data.UpgradeShipHealth;
			Ship.ShipEnergyRecovery += Status_Data.UpgradeShipEnergyRecovery;

			for(int j = 0; j < Ship.ShipSkill.Count; j++)
			{
				ShipSkillInfo Skill = Ship.ShipSkill[j];

				// Only indexes longer than four characters can be checked at position 4.
				if(Skill.SkillWeaponIndex != null && Skill.SkillWeaponIndex.Length > 4)
				{
					// 무기 인덱스 [4]: 1 주무기 (캐논), 3 유도 미사일
					if(Skill.SkillWeaponIndex[4] == '1')
					{
						Skill.SkillWeaponInfo.Weapon_Damage += Status_Data.UpgradeShipCannonDamage;
					}
					else if(Skill.SkillWeaponIndex[4] == '3')
					{
						Skill.SkillWeaponInfo.Weapon_Damage += Status_Data.UpgradeShipMissileDamage;
					}
					// The skill's damage mirrors the weapon damage truncated to int, e.g. 12.5
					// becomes 12, including weapons that got no upgrade.
					Skill.WeaponDamage = (int)Skill.SkillWeaponInfo.Weapon_Damage;
				}
				else if(Skill.SkillObjectIndex != null && Skill.SkillObjectIndex != "0")
				{
					// Skills with an object index other than "0" get the drone damage and lifetime
					// upgrades, and both damage fields copy the truncated damage.
					Skill.SkillObjInfo.UseDamage += Status_Data.UpgradeShipDroneDamage;
					Skill.SkillObjInfo.LifeTime += Status_Data.UpgradeShipDroneTime;
					Skill.WeaponDamage = (int)Skill.SkillObjInfo.UseDamage;
					Skill.ObjectDamage = Skill.WeaponDamage;
				}
				Ship.ShipSkill[j] = Skill;
			}
			ShipList.Add(Ship);
		}
		Game_Data.ShipInfo = ShipList;
		Game_Data.FinalShip = new int[3] {-1,-1,-1};

		// Grows the ship unlock array to the roster size; existing flags are kept.
		if(Status_Data.InfinityShipUnLock.Length < ShipList.Count)
		{
			System.Array.Resize(ref Status_Data.InfinityShipUnLock, ShipList.Count);
		}
		StatusData_Save();
	}

	// Infinite_UnitSelect 의 인덱스: 5 글자면 함선, 그 밖에는 유닛 (라운지 상품이 구분하는 방식).
	List<string> InfinitySelectIndex (bool Ship)
	{
		List<string> IndexList = new List<string>();

		TextAsset Tex = Resources.Load("XML/Infinity/Infinite_UnitSelect") as TextAsset;
		XmlDocument Doc = new XmlDocument();
		Doc.LoadXml(Tex.text);

		foreach(XmlNode xn in Doc.GetElementsByTagName("UnitSelect"))
		{
			// An index of exactly five characters counts as a ship and any other length as a unit;
			// file order is preserved.
			if((xn["UnitIndex"].InnerText.Length == 5) == Ship)
			{
				IndexList.Add(xn["UnitIndex"].InnerText);
			}
		}
		return IndexList;
	}

	// 한 레벨의 무한 모드 연구 값, 구매할 때 브릿지가 계산하는 대로.
	int ResearchValue (XmlNode xn, int Level)
	{
		// Level 2 yields DefaultValue01 and each further level adds IncreaseValue01, e.g. default
		// 500, increase 100, level 4 gives 700; callers pass only levels above 1.
		return int.Parse(xn["DefaultValue01"].InnerText) + int.Parse(xn["IncreaseValue01"].InnerText) * (Level - 2);
	}
	#endregion
}
