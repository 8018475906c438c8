using System;
using System.IO;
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
		// A saved mission number gives the scenes that read the save something to load. This
		// number leads to 02_InShip.
		XmlSaveLoad.Game_Data.InShipMissionNumber = "2010101101";
		XmlSaveLoad.XmlScript.GameData_Save();
		foreach (string scene in new[] { "01_Main", "03_ClearLoadScene", "OpeningSec", "ChapterSelect", "04_Bridge", "04_Bridge Tutorial",
			"02_InShip", "02_InShip Tutorial", "998_InshipEnding", "11001101", "10005101N", "999_ChindyEnding", "999_GrayEnding",
			"999_UnhappyEnding", "EndingCredit" })
		{
			Game.Open(scene, true);
			// Thirty frames let each scene's start-up run. A scene with no root objects fails, and
			// the assertion message names it.
			UnityHost.RunFrames(30);
			Assert.True(UnityHost.RootObjects().GetEnumerator().MoveNext(), scene);
			Game.NoErrors();
		}
	}

	// The console reaches only what the scene holds, and a click only a shown and enabled button; # starts a comment; a wrong
	// key name or a slide on what has no bar is reported, and the Player goes on.
	[Fact]
	public void AMissingPathIsReportedAndAHiddenOrDisabledButtonIsNotClicked()
	{
		Game.Open("01_Main");
		XmlSaveLoad.XmlScript.DataReset();
		XmlSaveLoad.XmlScript.GameData_Save();
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Program.Command("# a comment line");
			Program.Command("show \"UI Root/Bottom/NoSuchTray\"");
			// Confirm sits in the hidden exit panel, so the click is refused as not active and no
			// quit is requested.
			Program.Command("send \"UI Root\" GameExit \"UI Root/EXITGamePanel/Frame/Buttons/Confirm\"");
			// The trailing # starts a comment. Neither line may print the usage text or look up an
			// object named #.
			Program.Command("send \"UI Root\" Option   # opens the options");
			Program.Command("key NoSuchKey");
			// UI Root has no slider, so the slide is reported and the Player goes on.
			Program.Command("slide \"UI Root\" 0.5");
			Assert.True(Game.Find("UI Root/Option").activeSelf);
			// On the Bridge the language flags are switched off (their colliders disabled).
			Game.Open("04_Bridge", true);
			Program.Command("key Escape");
			// The flag is refused as not enabled, so the language stays Kor.
			Program.Command("send \"UI Root/Option\" LangueOption \"UI Root/Option/GameObject/Flag_US/Background\"");
		}
		finally { Console.SetOut(console); }
		Assert.DoesNotContain("commands:", log.ToString());
		Assert.DoesNotContain("no object #", log.ToString());
		Assert.Contains("no object UI Root/Bottom/NoSuchTray", log.ToString());
		Assert.Null(Game.Find("UI Root/Bottom/NoSuchTray"));
		Assert.Contains("not active", log.ToString());
		Assert.Contains("no key NoSuchKey", log.ToString());
		Assert.Contains("no progress bar on UI Root", log.ToString());
		Assert.False(UnityHost.QuitRequested);
		Assert.Contains("not enabled, not clickable: UI Root/Option/GameObject/Flag_US/Background", log.ToString());
		Assert.Equal("Kor", XmlSaveLoad.Status_Data.GameLanguage);
		Assert.Equal("04_Bridge", Application.loadedLevelName);
	}
}
