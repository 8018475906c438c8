using UnityEngine;
using Xunit;

// The Player's scene table: every scene the game loads is built and runs its first frames without an exception.
public class PlayerTests
{
	[Fact]
	public void EachSceneOfTheTableIsBuiltAndRuns()
	{
		Game.Open("01_Main");
		XmlSaveLoad.XmlScript.DataReset();
		XmlSaveLoad.Game_Data.InShipMissionNumber = "2010101101";
		XmlSaveLoad.XmlScript.GameData_Save();
		foreach (string scene in new[] { "01_Main", "03_ClearLoadScene", "OpeningSec", "ChapterSelect", "04_Bridge", "04_Bridge Tutorial",
			"02_InShip", "02_InShip Tutorial", "998_InshipEnding", "11001101", "10005101N", "999_ChindyEnding", "999_GrayEnding",
			"999_UnhappyEnding", "EndingCredit" })
		{
			Game.Open(scene, true);
			UnityHost.RunFrames(30);
			Assert.True(UnityHost.RootObjects().GetEnumerator().MoveNext(), scene);
			Game.NoErrors();
		}
	}
}
