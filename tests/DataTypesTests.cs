using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// A ship and a unit built from their index carry the values of their rows in the XML that ships with the game.
public class DataTypesTests
{
	static XmlNode Row(string file, string tag, string index)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(UnityHost.ResourcesPath, file + ".xml"));
		foreach (XmlNode xn in doc.GetElementsByTagName(tag))
			if (xn["Index"].InnerText == index) return xn;
		return null;
	}

	static string English(string table, string key)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(UnityHost.ResourcesPath, "XML/Text/" + table + ".xml"));
		foreach (XmlNode xn in doc.LastChild.ChildNodes)
			if (xn.InnerXml == key) return xn.Attributes["Eng"].InnerText;
		return null;
	}

	[Fact]
	public void AShipBuiltFromItsIndexCarriesItsDataRow()
	{
		Game.Open("01_Main");
		XmlNode row = Row("XML/Ship/Inship_User_Vessel_Status", "UserVesselStatus", "10102");
		ShipInfomation ship = new ShipInfomation("10102");
		Assert.Equal("10102", ship.ShipIndex);
		Assert.Equal(int.Parse(row["HP"].InnerText), ship.ShipMaxHealth);
		Assert.Equal(int.Parse(row["Power"].InnerText), ship.ShipEnergy);
		Assert.Equal(float.Parse(row["MoveSpeed"].InnerText), ship.ShipSpeed);
		Assert.Equal(English("Resource_String_Ship_Status", row["Namekor"].InnerText), ship.ShipName_Eng);
		Assert.Equal(row["DefaultSkill01"].InnerText, ship.ShipSkill[0].SkillIndex);
		Assert.Equal(row["ResearchIndex01"].InnerText, ship.ShipResearch[0].ResearchIndex);
	}

	[Fact]
	public void AUnitBuiltFromItsIndexCarriesItsDataRow()
	{
		Game.Open("01_Main");
		XmlNode row = Row("XML/Unit/Ingame_User_Status", "Status", "2000104");
		UnitInfomation unit = new UnitInfomation("2000104");
		Assert.Equal("2000104", unit.UnitIndex);
		Assert.Equal(int.Parse(row["HP"].InnerText), unit.UnitMaxHealth);
		Assert.Equal(int.Parse(row["Dodge"].InnerText), unit.DefaultDodge);
		Assert.Equal(float.Parse(row["MoveRange"].InnerText), unit.UnitMoveRange);
		Assert.Equal(English("Resource_String_Unit_Status", row["NameKor"].InnerText), unit.UnitName_Eng);
		Assert.Equal(row["EquipWeapon02"].InnerText, unit.UnitEquip[1].EquipIndex);
		Assert.Equal(row["ResearchIndex01"].InnerText, unit.UnitSkillList[0].ResearchIndex);
	}
}
