/*
 * Builds one ship equipment item by finding its index in the user vessel item XML and replacing
 * the text keys it holds with Korean and English strings from the ship item string table. The
 * product constructor starts from that base item. It may then roll extra options that raise effect
 * values, and it sets buy prices from how many options were rolled. Every field gets a default
 * before the lookup, so an unknown index leaves an empty slot: Index null, "0" strings and zero
 * numbers.
 */
using System.Xml;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

// 함선 장비 아이템. 빈 슬롯은 Index == null 인 기본값이다.
public struct ShipItemStatus
{
	public string Index;					// 함선 아이템 인덱스 (스프라이트 이름)
	public string ItemName;
	public string ItemName_Eng;
	public string ItemDescription;			// '$' 줄바꿈, '00' '11' -> Value[0] Value[1] (숫자 뒤 한 글자는 변환 때 함께 빠진다)

	public string[] ItemEffectCondition;	// 효과 코드 101 ~ 123, "0" = 없음
	public float[] Value;
	public string[] ItemEffectDescription;
	public string[] ItemEffectDescription_Eng;

	public int OptionStackCount;			// 추가 옵션 개수 (별 0 ~ 5)

	public string ProductText01, ProductText02, ProductText03;
	public string ProductText01_Eng, ProductText02_Eng, ProductText03_Eng;

	public int BuyGoldPrice;
	public int BuyParticlePrice;
	public int SellGoldPrice;
	public int SellParticlePrice;

	/// <summary>
	/// Each call loads and parses both XML resources again. The matching node's values then
	/// overwrite the defaults set just below.
	/// </summary>
	public ShipItemStatus(string ItemIndex)
	{
		Index = null;
		ItemName = ItemName_Eng = ItemDescription = "0";
		ProductText01 = ProductText02 = ProductText03 = ProductText01_Eng = ProductText02_Eng = ProductText03_Eng = "0";
		ItemEffectCondition = new string[3] { "0", "0", "0" };
		Value = new float[3];
		ItemEffectDescription = new string[3] { "0", "0", "0" };
		ItemEffectDescription_Eng = new string[3] { "0", "0", "0" };
		OptionStackCount = 0;
		BuyGoldPrice = BuyParticlePrice = SellGoldPrice = SellParticlePrice = 0;

		TextAsset ta = Resources.Load("XML/Ship/Inship_User_Vessel_Item") as TextAsset;
		XmlDocument xd = new XmlDocument();
		xd.LoadXml(ta.text);
		XmlNodeList ItemNodes = xd.GetElementsByTagName("UserVesselItem");

		ta = Resources.Load("XML/Text/Resource_String_Ship_Item") as TextAsset;
		XmlDocument TextDoc = new XmlDocument();
		TextDoc.LoadXml(ta.text);
		XmlNodeList TextNode = TextDoc.LastChild.ChildNodes;

		// Only the first node whose Index equals ItemIndex is read; the break at the end of the
		// body stops the scan.
		foreach (XmlNode xn in ItemNodes)
		{
			if (xn["Index"].InnerText != ItemIndex)
				continue;

			Index = xn["Index"].InnerText;
			ItemName = xn["ItemName"].InnerText;
			ItemDescription = xn["Description"].InnerText;
			ProductText01 = xn["ProductText01"].InnerText;
			ProductText02 = xn["ProductText02"].InnerText;
			ProductText03 = xn["ProductText03"].InnerText;
			for (int i = 0; i < 3; i++)
			{
				ItemEffectCondition[i] = xn["ItemEffectCondition0" + (i + 1)].InnerText;
				// Invariant culture makes a value such as "1.5" parse the same on every system
				// locale.
				Value[i] = float.Parse(xn["Value0" + (i + 1)].InnerText, CultureInfo.InvariantCulture);
				ItemEffectDescription[i] = xn["EffectDescription0" + (i + 1)].InnerText;
			}
			// Buy prices are not read from this node; they stay 0 unless the product constructor
			// sets them.
			SellGoldPrice = int.Parse(xn["SellGoldPrice"].InnerText);
			SellParticlePrice = int.Parse(xn["SellParticlePrice"].InnerText);

			// Every string-table entry is compared with each key field, and a match swaps in its
			// Kor and Eng attributes. ItemDescription takes only the Korean text. An English field
			// keeps "0" when no entry matches its key.
			for (int i = 0; i < TextNode.Count; i++)
			{
				string Key = TextNode[i].InnerXml;
				string Kor = TextNode[i].Attributes["Kor"].InnerText;
				string Eng = TextNode[i].Attributes["Eng"].InnerText;
				if (ItemName == Key) { ItemName = Kor; ItemName_Eng = Eng; }
				if (ItemDescription == Key) { ItemDescription = Kor; }
				if (ProductText01 == Key) { ProductText01 = Kor; ProductText01_Eng = Eng; }
				if (ProductText02 == Key) { ProductText02 = Kor; ProductText02_Eng = Eng; }
				if (ProductText03 == Key) { ProductText03 = Kor; ProductText03_Eng = Eng; }
				for (int j = 0; j < 3; j++)
				{
					if (ItemEffectDescription[j] == Key)
					{
						ItemEffectDescription[j] = Kor;
						ItemEffectDescription_Eng[j] = Eng;
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// The chained constructor runs first, so ItemEffectCondition and the base Value entries are
	/// already filled before any option is rolled.
	/// </summary>
	public ShipItemStatus(SpaceStationItemProduct Temp) : this(Temp.ProductIndex)
	{
		//추가 옵션 : 발동 확률, 개수 확률(1 ~ 5)에 따라 아이템 효과 수치를 무작위로 올린다.
		int RandomValue = UnityEngine.Random.Range(0, 100);
		// StatusRandom acts as a percent chance, because Range(0, 100) on ints returns 0 to 99.
		if (RandomValue < Temp.StatusRandom)
		{
			int StatusCount = 5;
			int Stack = 0;
			RandomValue = UnityEngine.Random.Range(0, 100);
			// StatusCount holds cumulative percent weights for 1 to 5 options. For weights
			// {40,30,20,10,0} and a roll of 75, the running sums are 40, 70, 90, so the loop picks
			// 3. A roll that no sum exceeds keeps the default of 5.
			for (int i = 0; i < 5; i++)
			{
				Stack += Temp.StatusCount[i];
				if (RandomValue < Stack)
				{
					StatusCount = i + 1;
					break;
				}
			}

			List<int> EffectNumberList = new List<int>();
			for (int i = 0; i < 3; i++)
			{
				if (ItemEffectCondition[i] != "0")
					EffectNumberList.Add(i);
			}
			// If all three conditions are "0", no option is applied and OptionStackCount stays 0.
			if (EffectNumberList.Count > 0)
			{
				// The same effect slot can be picked more than once; each pick adds a fresh
				// RandomShipItemStatusDB StatusValue to it.
				for (int i = 0; i < StatusCount; i++)
				{
					int EffectNumber = EffectNumberList[UnityEngine.Random.Range(0, EffectNumberList.Count)];
					RandomShipItemStatusDB RandomStatus = new RandomShipItemStatusDB(ItemEffectCondition[EffectNumber]);
					Value[EffectNumber] += RandomStatus.StatusValue;
				}
				OptionStackCount = StatusCount;
			}
		}
		// Example: default gold 100, factor 20 and 3 options give 100 + 20*3 = 160.
		BuyGoldPrice = Temp.DefaultGoldPrice + Temp.GoldPriceFactor * OptionStackCount;
		BuyParticlePrice = Temp.DefaultParticlePrice + Temp.ParticlePriceFactor * OptionStackCount;
	}
}
