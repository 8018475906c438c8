/*
 * Builds one ship's stats from the game's XML resources by its index. The index constructor loads
 * the vessel status table (the infinite-mode table when XmlSaveLoad.InfinityModeCheck is set) and
 * copies the first row whose Index matches. It then swaps that row's name and description keys for
 * Korean and English text from the ship string table, and builds the default skills and the
 * research list. The lounge constructor runs the index constructor first, then adds the product's
 * rolled bonuses and prices them. ResearchList is static and is also used by UnitInfomation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public struct ShipInfomation
{
	public string ShipIndex;				// 1XXXX
	public string ShipName;
	public string ShipName_Eng;
	public string ShipDescription;
	public string ShipDescription_Eng;

	public int ShipMaxHealth;				//최대 내구도
	public int ShipCurrentHealth;			//현재 내구도
	public float ShipHealthRecovery;
	public int ShipEnergy;					//보조동력
	public int ShipEnergyRecovery;			//충전량
	public float ShipDestroyEnergyResist;
	public float ShipSpeed;
	public float ShipAccel;
	public float ShipRotateAngle;
	public float ShipRotateAccel;
	public float ShipMaxRotateAccel;
	public float ShipBreakResist;

	public int EngineStatus;				//0 = 손상 없음
	public int EngineMaxStatus;
	public int GeneratorStatus;
	public int GeneratorMaxStatus;
	public int CrackStatus;
	public int CrackMaxStatus;
	public int BreakRecoveryTime;
	public float WarpBreakRecovery;

	public bool ShipInjury;

	public int GoldPrice;
	public int ParticlePrice;

	public List<ShipSkillInfo> ShipSkill;
	public List<ResearchInfo> ShipResearch;
	public ShipItemStatus[] ShipEquip;

	public ShipInfomation(string Index)
	{
		// Every field gets a default before the lookup. So if no row matches Index, the strings
		// stay "0", the numbers stay 0, the lists stay empty, and the five ShipEquip slots are
		// never filled here.
		ShipIndex = ShipName = ShipName_Eng = ShipDescription = ShipDescription_Eng = "0";
		GoldPrice = ParticlePrice = 0;
		ShipMaxHealth = ShipCurrentHealth = ShipEnergy = ShipEnergyRecovery = BreakRecoveryTime = 0;
		EngineStatus = EngineMaxStatus = GeneratorStatus = GeneratorMaxStatus = CrackStatus = CrackMaxStatus = 0;
		ShipHealthRecovery = ShipDestroyEnergyResist = ShipSpeed = ShipAccel = ShipRotateAngle = ShipRotateAccel = ShipMaxRotateAccel = ShipBreakResist = WarpBreakRecovery = 0f;
		ShipInjury = false;
		ShipSkill = new List<ShipSkillInfo>();
		ShipResearch = new List<ResearchInfo>();
		ShipEquip = new ShipItemStatus[5];

		// When the flag is set, the infinite-mode table replaces the normal one entirely rather
		// than adding to it.
		TextAsset XmlText = Resources.Load("XML/Ship/Inship_User_Vessel_Status") as TextAsset;
		if (XmlSaveLoad.InfinityModeCheck)
			XmlText = Resources.Load("XML/Infinity/Infinite_Inship_User_Vessel_Status") as TextAsset;
		XmlDocument Doc = new XmlDocument();
		Doc.LoadXml(XmlText.text);
		XmlNodeList ShipNodes = Doc.GetElementsByTagName("UserVesselStatus");

		XmlText = Resources.Load("XML/Text/Resource_String_Ship_Status") as TextAsset;
		XmlDocument TextDoc = new XmlDocument();
		TextDoc.LoadXml(XmlText.text);
		// The string entries are the children of the string document's last top-level node. Each
		// entry holds its key as inner XML, with the Kor and Eng texts as attributes.
		XmlNodeList TextNode = TextDoc.LastChild.ChildNodes;

		foreach (XmlNode xn in ShipNodes)
		{
			// The match is exact text. The break at the end of the body means only the first
			// matching row is used.
			if (xn["Index"].InnerText != Index)
				continue;

			ShipIndex = xn["Index"].InnerText;
			ShipName = xn["Namekor"].InnerText;
			ShipDescription = xn["Description"].InnerText;
			// Integers are parsed with the current culture and floats with InvariantCulture, so
			// "1.5" reads the same on any locale. A missing element makes InnerText throw a
			// NullReferenceException.
			ShipMaxHealth = ShipCurrentHealth = int.Parse(xn["HP"].InnerText);
			ShipEnergy = int.Parse(xn["Power"].InnerText);
			ShipEnergyRecovery = int.Parse(xn["PowerRecovery"].InnerText);
			ShipDestroyEnergyResist = float.Parse(xn["DestroyPowerResist"].InnerText, CultureInfo.InvariantCulture);
			ShipSpeed = float.Parse(xn["MoveSpeed"].InnerText, CultureInfo.InvariantCulture);
			ShipAccel = float.Parse(xn["MoveSpeedAccel"].InnerText, CultureInfo.InvariantCulture);
			ShipRotateAngle = float.Parse(xn["VesselRotateAngle"].InnerText, CultureInfo.InvariantCulture);
			ShipRotateAccel = float.Parse(xn["RotateAccel"].InnerText, CultureInfo.InvariantCulture);
			ShipMaxRotateAccel = float.Parse(xn["RotateAngle"].InnerText, CultureInfo.InvariantCulture);
			ShipBreakResist = float.Parse(xn["BreakResist"].InnerText, CultureInfo.InvariantCulture);
			EngineMaxStatus = int.Parse(xn["MaxBreakResistType01"].InnerText);
			GeneratorMaxStatus = int.Parse(xn["MaxBreakResistType02"].InnerText);
			CrackMaxStatus = int.Parse(xn["MaxBreakResistType03"].InnerText);
			BreakRecoveryTime = int.Parse(xn["BreakRecoveryTime"].InnerText);
			WarpBreakRecovery = float.Parse(xn["WarpBreakRecovery"].InnerText, CultureInfo.InvariantCulture);

			// search counts how many of the two keys were replaced, and the scan stops at two. If
			// a key is never found, the field keeps the raw key and its _Eng text stays "0".
			int search = 0;
			for (int i = 0; i < TextNode.Count; i++)
			{
				if (ShipName == TextNode[i].InnerXml)
				{
					ShipName = TextNode[i].Attributes["Kor"].InnerText;
					ShipName_Eng = TextNode[i].Attributes["Eng"].InnerText;
					search++;
				}
				else if (ShipDescription == TextNode[i].InnerXml)
				{
					ShipDescription = TextNode[i].Attributes["Kor"].InnerText;
					ShipDescription_Eng = TextNode[i].Attributes["Eng"].InnerText;
					search++;
				}

				if (search >= 2)
					break;
			}

			//기본 스킬 (DefaultSkill01 ~ 06, "0" = 빈 슬롯)
			for (int i = 1; i < 7; i++)
			{
				// DefaultSkill01 to 06 are added even when a slot is "0", so a matched row always
				// gives six ShipSkill entries.
				ShipSkill.Add(new ShipSkillInfo(xn["DefaultSkill0" + i].InnerText, TextNode));
			}

			//연구 목록 (ResearchIndex01 ~ 07, "0" = 없음)
			List<string> ResearchIndexList = new List<string>();
			// Only the existing, non-"0" slots are kept, in order, so gaps close up. For example,
			// 01="A", 02="0", 03="B" gives ["A","B"].
			for (int i = 1; i < 8; i++)
			{
				XmlNode ResearchNode = xn["ResearchIndex0" + i];
				if (ResearchNode != null && ResearchNode.InnerText != "0")
					ResearchIndexList.Add(ResearchNode.InnerText);
			}
			// The position numbers come from the compressed list, not the XML slot numbers. In the
			// example above, B gets SlotNum 1, not 2.
			ShipResearch = ResearchList(ResearchIndexList);
			break;
		}
	}

	public ShipInfomation(SpaceStationLoungeProduct Product) : this(Product.ProductIndex)
	{
		//라운지 상품 : 무작위 체력, 전력 증가량에 따른 가격
		int IncreaseHp = Mathf.RoundToInt(Product.ResultIncreaseHp);
		// Mathf.RoundToInt rounds halves to even, so a rolled bonus of 2.5 becomes 2 and 3.5
		// becomes 4.
		int IncreasePower = Mathf.RoundToInt(Product.ResultIncreasePower);

		ShipMaxHealth += IncreaseHp;
		// Current health is reset to the raised maximum, so a bought ship starts at full health.
		ShipCurrentHealth = ShipMaxHealth;
		ShipEnergy += IncreasePower;

		// The price grows with the sum of both bonuses. For example, a default of 100, a factor of
		// 5, HP +12 and Power +3 gives 100 + 5 × 15 = 175.
		GoldPrice = Product.DefaultGoldPrice + Product.GoldPriceFactor * (IncreaseHp + IncreasePower);
		ParticlePrice = Product.DefaultParticlePrice + Product.ParticlePriceFactor * (IncreaseHp + IncreasePower);
	}

	// XML/Bridge/Bridge_Research 에서 인덱스 순서대로 연구 정보를 만든다.
	public static List<ResearchInfo> ResearchList(List<string> ResearchIndexList)
	{
		List<ResearchInfo> Result = new List<ResearchInfo>();
		// An empty list returns before either XML file is loaded.
		if (ResearchIndexList.Count == 0)
			return Result;

		TextAsset XmlText = Resources.Load("XML/Bridge/Bridge_Research") as TextAsset;
		XmlDocument Doc = new XmlDocument();
		Doc.LoadXml(XmlText.text);
		XmlNodeList ResearchNodes = Doc.GetElementsByTagName("Research");

		XmlText = Resources.Load("XML/Text/Resource_String_Bridge") as TextAsset;
		XmlDocument TextDoc = new XmlDocument();
		TextDoc.LoadXml(XmlText.text);
		XmlNodeList TextNode = TextDoc.LastChild.ChildNodes;

		// The outer loop keeps the caller's order, and each index takes the first matching
		// Research node. An index with no match is skipped, so Result can be shorter than the
		// input and its SlotNum values skip that number; a repeated index adds a repeated entry.
		for (int i = 0; i < ResearchIndexList.Count; i++)
		{
			foreach (XmlNode xn in ResearchNodes)
			{
				if (xn["ResearchIndex"].InnerText == ResearchIndexList[i])
				{
					ResearchInfo Research = new ResearchInfo(xn, TextNode);
					Research.SlotNum = i;
					Result.Add(Research);
					break;
				}
			}
		}
		return Result;
	}
}
