/*
 * Builds one crew unit's stats from the Ingame_User_Status table by its index, in the same way as
 * ShipInfomation. It sets defaults, copies the first matching Status row, and replaces the name
 * and description keys with Korean and English text from the unit string table. It then creates
 * Equip objects for non-empty weapon slots and turns ResearchIndex01 to 06 into a training list
 * through ShipInfomation.ResearchList. The lounge constructor adds rolled HP and damage and prices
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public struct UnitInfomation
{
	public string UnitIndex;				// 2XXXXXX
	public string UnitName;
	public string UnitName_Eng;
	public string UnitDescription;
	public string UnitDescription_Eng;

	public int UnitMaxHealth;
	public int UnitCurrentHealth;
	public int UnitCurrentShield;
	public int UnitBuffHealth;
	public int UnitBuffHealthPercent;
	public float UnitMoveSpeed;
	public float UnitMoveRange;

	public int DefaultDamage;
	public int DefaultDodge;
	public int DefaultCritical;
	public int DefaultItemDrop;

	public int PanicStatus;					//0 = 이상 없음
	public int PanicMaxStatus;
	public int FractureStatus;
	public int FractureMaxStatus;
	public int BleedStatus;
	public int BleedMaxStatus;

	public string DieSoundIndex;
	public string ReloadSoundIndex;

	public int GoldPrice;
	public int ParticlePrice;

	public Equip[] UnitEquip;				//0 보조무기, 1 주무기, 2 장신구, 3 방어구, 4 보급품
	public List<ResearchInfo> UnitSkillList;

	public UnitInfomation(string Index)
	{
		// These defaults remain if no row matches. Unlike ShipInfomation, no infinite-mode table
		// is consulted here.
		UnitIndex = UnitName = UnitName_Eng = UnitDescription = UnitDescription_Eng = "0";
		DieSoundIndex = ReloadSoundIndex = "0";
		UnitMaxHealth = UnitCurrentHealth = UnitCurrentShield = UnitBuffHealth = UnitBuffHealthPercent = 0;
		UnitMoveSpeed = UnitMoveRange = 0f;
		DefaultDamage = DefaultDodge = DefaultCritical = DefaultItemDrop = 0;
		PanicStatus = PanicMaxStatus = FractureStatus = FractureMaxStatus = BleedStatus = BleedMaxStatus = 0;
		GoldPrice = ParticlePrice = 0;
		UnitEquip = new Equip[5];
		UnitSkillList = new List<ResearchInfo>();

		TextAsset XmlText = Resources.Load("XML/Unit/Ingame_User_Status") as TextAsset;
		XmlDocument Doc = new XmlDocument();
		Doc.LoadXml(XmlText.text);
		XmlNodeList UnitNodes = Doc.GetElementsByTagName("Status");

		XmlText = Resources.Load("XML/Text/Resource_String_Unit_Status") as TextAsset;
		XmlDocument TextDoc = new XmlDocument();
		TextDoc.LoadXml(XmlText.text);
		XmlNodeList TextNode = TextDoc.LastChild.ChildNodes;

		foreach (XmlNode xn in UnitNodes)
		{
			if (xn["Index"].InnerText != Index)
				continue;

			UnitIndex = xn["Index"].InnerText;
			// XML element lookups are case-sensitive: this table uses "NameKor", while the ship
			// table uses "Namekor".
			UnitName = xn["NameKor"].InnerText;
			UnitDescription = xn["Description"].InnerText;
			// UnitBuffHealth and UnitBuffHealthPercent are not read from the row and stay 0.
			UnitMaxHealth = UnitCurrentHealth = int.Parse(xn["HP"].InnerText);
			UnitCurrentShield = int.Parse(xn["Shield"].InnerText);
			UnitMoveSpeed = float.Parse(xn["MoveSpeed"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
			UnitMoveRange = float.Parse(xn["MoveRange"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
			DefaultDamage = int.Parse(xn["Damage"].InnerText);
			DefaultDodge = int.Parse(xn["Dodge"].InnerText);
			DefaultCritical = int.Parse(xn["Critical"].InnerText);
			DefaultItemDrop = int.Parse(xn["ItemDrop"].InnerText);
			PanicMaxStatus = int.Parse(xn["PanicMaxStatus"].InnerText);
			FractureMaxStatus = int.Parse(xn["FractureMaxStatus"].InnerText);
			BleedMaxStatus = int.Parse(xn["BleedMaxStatus"].InnerText);
			DieSoundIndex = xn["DieSoundIndex"].InnerText;
			ReloadSoundIndex = xn["ReloadSoundIndex"].InnerText;

			// The field keeps the raw key, and its _Eng text stays "0", when the key is absent
			// from the string table.
			int search = 0;
			for (int i = 0; i < TextNode.Count; i++)
			{
				if (UnitName == TextNode[i].InnerXml)
				{
					UnitName = TextNode[i].Attributes["Kor"].InnerText;
					UnitName_Eng = TextNode[i].Attributes["Eng"].InnerText;
					search++;
				}
				else if (UnitDescription == TextNode[i].InnerXml)
				{
					UnitDescription = TextNode[i].Attributes["Kor"].InnerText;
					UnitDescription_Eng = TextNode[i].Attributes["Eng"].InnerText;
					search++;
				}

				if (search >= 2)
					break;
			}

			//기본 장비 (EquipWeapon01 ~ 05, "0" = 빈 슬롯)
			for (int i = 0; i < 5; i++)
			{
				// Slot i reads EquipWeapon0(i+1), so EquipWeapon01 fills UnitEquip[0], the sub
				// weapon. Unlike the training list, positions are fixed, and a "0" slot leaves
				// null in place.
				string EquipIndex = xn["EquipWeapon0" + (i + 1)].InnerText;
				if (EquipIndex != "0")
					UnitEquip[i] = new Equip(EquipIndex);
			}

			//훈련 목록 (ResearchIndex01 ~ 06, "0" = 없음)
			List<string> ResearchIndexList = new List<string>();
			for (int i = 1; i < 7; i++)
			{
				XmlNode ResearchNode = xn["ResearchIndex0" + i];
				if (ResearchNode != null && ResearchNode.InnerText != "0")
					ResearchIndexList.Add(ResearchNode.InnerText);
			}
			// The training names come from the bridge string table that ResearchList loads, not
			// from the unit string table.
			UnitSkillList = ShipInfomation.ResearchList(ResearchIndexList);
			break;
		}
	}

	/// <summary>
	/// Base stats come from ProductIndex before any bonus is applied.
	/// </summary>
	public UnitInfomation(SpaceStationLoungeProduct Product) : this(Product.ProductIndex)
	{
		//라운지 상품 : 무작위 체력, 공격력 증가량에 따른 가격
		int IncreaseHp = Mathf.RoundToInt(Product.ResultIncreaseHp);
		int IncreasePower = Mathf.RoundToInt(Product.ResultIncreasePower);

		UnitMaxHealth += IncreaseHp;
		UnitCurrentHealth = UnitMaxHealth;
		// Here the second bonus raises damage, where the ship version raises energy.
		DefaultDamage += IncreasePower;

		GoldPrice = Product.DefaultGoldPrice + Product.GoldPriceFactor * (IncreaseHp + IncreasePower);
		// The price formula matches the ship one. For example, a particle default of 10, a factor
		// of 2, HP +4 and damage +1 gives 10 + 2 × 5 = 20.
		ParticlePrice = Product.DefaultParticlePrice + Product.ParticlePriceFactor * (IncreaseHp + IncreasePower);
	}
}
