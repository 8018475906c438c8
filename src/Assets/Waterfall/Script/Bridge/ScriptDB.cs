/*
 * Holds data records built from XML: each constructor copies named child elements into fields.
 * EventScriptDB, SoundStatus and Achievements read a node supplied by the caller, while
 * RandomShipItemDropDB and AchievementsStatus load their own XML resource when constructed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// NPC 대사 출력용 DB
/// </summary>
public struct EventScriptDB
{
	public string Index;//이벤트 인덱스
	public string Kor;//스크립트 한국어
	public EventScriptDB(XmlNode xn)
	{
		Index = xn["ScriptIndex"].InnerText;
		Kor = xn["Kor"].InnerText;
	}
}
/// <summary>
/// 인쉽에서 탐색시 아이템을 드롭시키기 위한 DB
/// </summary>
public struct RandomShipItemDropDB
{
	public string EnemyIndex;//에너미 인덱스
	public int DropItemCount;//드롭가능한 아이템의 갯수
	public List<string> DropItemIndex;//드롭 가능한 아이템의 인덱스
	public int DropRate;//드랍 확률
	public List<int> DropItemRate;//아이템별 드랍확률
	/// <summary>
	/// Loads the drop table on every construction and copies the first Enemy whose EnemyIndex
	/// equals Index. If none matches, EnemyIndex stays null, the numbers stay 0 and both lists stay
	/// empty.
	/// </summary>
	public RandomShipItemDropDB(string Index)
	{
		EnemyIndex = null;
		DropRate = 0;
		DropItemCount = 0;
		DropItemIndex = new List<string>();
		DropItemRate = new List<int>();

		TextAsset text = Resources.Load("XML/Ship/Inship_ItemRandomDrop_Enemy") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(text.text);
		XmlNodeList elem = xmldoc.GetElementsByTagName("Enemy");
		foreach (XmlNode xn in elem)
		{
			if (xn["EnemyIndex"].InnerText == Index)
			{
				EnemyIndex = xn["EnemyIndex"].InnerText;
				DropItemCount = int.Parse(xn["DropItemCount"].InnerText);
				DropRate = int.Parse(xn["DropRate"].InnerText);
				for (int i = 0; i < DropItemCount; i++)
				{
					// Element names are built as DropItemIndex01, DropItemIndex02 and onward,
					// paired by position with DropItemRate01, DropItemRate02.
					DropItemIndex.Add(xn["DropItemIndex0" + (i + 1)].InnerText);
					DropItemRate.Add(int.Parse(xn["DropItemRate0" + (i + 1)].InnerText));
				}
				break;
			}
		}

	}
}
/// <summary>
/// 인게임 AudioClip DB
/// </summary>
public struct SoundStatus
{
	public string Index;//사운드 인덱스
	public List<AudioClip> SoundResources;//사운드 이펙트 리소스들
	public bool LoopType;//반복 출력에 관해서
	public SoundStatus(XmlNode xn)
	{
		SoundResources = new List<AudioClip>();
		// Any count other than "01" loads ResourceName plus "0" plus each number, so a count of
		// "03" loads names ending 01, 02 and 03. A count of "01" loads one clip named ResourceName
		// + "01".
		if (xn["ResourceMaxCount"].InnerText != "01")
		{
			for (int i = 0; i < int.Parse(xn["ResourceMaxCount"].InnerText); i++)
			{
				SoundResources.Add(Resources.Load("Sound/InGame/" + xn["ResourceName"].InnerText + "0" + (i + 1).ToString()) as AudioClip);
			}
		}
		else
		{
			SoundResources.Add(Resources.Load("Sound/InGame/" + xn["ResourceName"].InnerText + xn["ResourceMaxCount"].InnerText) as AudioClip);
		}
		Index = xn["Index"].InnerText;
		LoopType = bool.Parse(xn["LoopType"].InnerText);
	}
}
public class AchievementsStatus
{
	public List<Achievements> AchievementsList;
	public AchievementsStatus()
	{
		AchievementsList = new List<Achievements>();

		// Adds one Achievements entry per Achievement element, in document order, then unloads the
		// text asset.
		TextAsset textXML = Resources.Load("XML/Bridge/Game_Achievement_DB") as TextAsset;
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(textXML.text);
		XmlNodeList elem = xmldoc.GetElementsByTagName("Achievement");
		for (int i = 0; i < elem.Count; i++)
		{
			AchievementsList.Add(new Achievements(elem[i]));
		}
		Resources.UnloadAsset(textXML);
	}
	public class Achievements
	{
		public int Index;
		public string Namekor;
		public bool AttainmentCheck;
		public float AttainmentCount;
		public int Score;
		public int AchieveValue;

		public Achievements()
		{
			Index = 0;
			Namekor = null;
			AttainmentCheck = false;
			AttainmentCount = 0;
			Score = 0;
			AchieveValue = 0;
		}

		public Achievements(XmlNode xn)
		{
			Index = 0;
			Namekor = null;
			AttainmentCheck = false;
			AttainmentCount = 0;
			Score = 0;
			AchieveValue = 0;

			// Only children named Index, Namekor, Score and AchieveValue are copied; other
			// children are ignored, and AttainmentCheck and AttainmentCount keep their defaults.
			for (int i = 0; i < xn.ChildNodes.Count; i++)
			{
				switch (xn.ChildNodes[i].Name)
				{
					case "Index":
						Index = int.Parse(xn.ChildNodes[i].InnerText);
						break;
					case "Namekor":
						Namekor = xn.ChildNodes[i].InnerText;
						break;
					case "Score":
						Score = int.Parse(xn.ChildNodes[i].InnerText);
						break;
					case "AchieveValue":
						AchieveValue = int.Parse(xn.ChildNodes[i].InnerText);
						break;
				}
			}
		}
	}
}
