using System.IO;
using System.Xml.Serialization;
using Xunit;

public class SaveLoadTests
{
	static string Serialized(GameSaveData data)
	{
		StringWriter writer = new StringWriter();
		new XmlSerializer(typeof(GameSaveData)).Serialize(writer, data);
		return writer.ToString();
	}

	[Fact]
	public void ANewGameSavedAndLoadedAgainGivesBackTheSameGameData()
	{
		Game.Open("01_Main");
		Game.Send("UI Root", "GameStart", "UI Root/Bottom/ModeTray/NormalTray/NewGame");
		Game.Send("UI Root", "NewGameData", "UI Root/DifficultPanel/Frame/Easy");
		GameSaveData saved = XmlSaveLoad.Game_Data;
		Assert.NotEmpty(saved.ShipInfo);
		Assert.NotEmpty(saved.UnitInfo);
		XmlSaveLoad.XmlScript.DataLoad("GameSaveData.xml");
		Assert.NotSame(saved, XmlSaveLoad.Game_Data);
		Assert.Equal(Serialized(saved), Serialized(XmlSaveLoad.Game_Data));
		Assert.Equal(0.5f, XmlSaveLoad.Game_Data.DifficultFactor);
		Assert.Equal(saved.ShipInfo[0].ShipName_Eng, XmlSaveLoad.Game_Data.ShipInfo[0].ShipName_Eng);
	}

	[Fact]
	public void TextUIConvertShowsTheChosenLanguageAndLeavesTheDynamicLabels()
	{
		Game.Open("01_Main");
		const string Title = "UI Root/Bottom/ModeTray/NormalTray/ContinueGame/MAIN_COMMON_BUTTON_CONTINUE_TITLE";
		const string Score = "UI Root/Top/TopScore/DynamicLabel";
		Game.Find(Score).GetComponent<UILabel>().text = "1,234";
		XmlSaveLoad.Status_Data.GameLanguage = "Eng";
		XmlSaveLoad.XmlScript.TextUIConvert(Game.Find("UI Root"));
		Assert.Equal("Continue", Game.Label(Title));
		Assert.Equal("1,234", Game.Label(Score));
		XmlSaveLoad.Status_Data.GameLanguage = "Kor";
		XmlSaveLoad.XmlScript.TextUIConvert(Game.Find("UI Root"));
		Assert.Equal("이어하기", Game.Label(Title));
		Assert.Equal("1,234", Game.Label(Score));
	}
}
