using UnityEngine;
using Xunit;

// 03_ClearLoadScene moves on by what the caller set in Game_Data.InShipMissionNumber before the load.
public class LoaderTests
{
	// A game in progress, the mission number set as the caller sets it, then the load the caller makes.
	static void LoadFrom(string missionNumber)
	{
		Game.Open("01_Main");
		XmlSaveLoad.XmlScript.DataReset();
		XmlSaveLoad.Game_Data.InShipMissionNumber = missionNumber;
		// The mission number decides where the load goes. It is set before the load so the scene
		// reads it on arrival.
		Time.timeScale = 0;	// as a battle's option panel leaves it
		Program.Command("load 03_ClearLoadScene");
		Assert.Equal("03_ClearLoadScene", Application.loadedLevelName);
	}

	[Fact]
	public void ASortieGoesToItsBattle()
	{
		LoadFrom("2010101101");
		Assert.True(Game.WaitScene("02_InShip"));
		LoadFrom("10005101N");
		Assert.True(Game.WaitScene("10005101N"));
		LoadFrom("1111111111");
		Assert.True(Game.WaitScene("02_InShip Tutorial"));
	}

	[Fact]
	public void AnEndedBattleGoesBackToTheBridge()
	{
		// An empty mission number is not null. Empty goes to the Bridge, while null goes to the
		// main menu.
		LoadFrom("");
		Assert.True(Game.WaitScene("04_Bridge"));
		LoadFrom("2222222222");
		Assert.True(Game.WaitScene("04_Bridge Tutorial"));
		LoadFrom("998_InshipEnding");
		Assert.True(Game.WaitScene("998_InshipEnding"));
	}

	[Fact]
	public void GameOverOrBackToMainGoesToTheMainMenu()
	{
		LoadFrom(null);
		Assert.True(Game.WaitScene("01_Main"));
		// After DataReset, the record label reads 0.
		Assert.Equal("0", Game.Label("UI Root/Top/TopScore/DynamicLabel"));
	}
}
