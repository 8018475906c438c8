/*
 * Drives the main menu scene and the two endings. Most steps send the menu handler's message to UI
 * Root, usually with the clicked object's path as its argument. Each case then checks panel
 * visibility with activeSelf, label text, Game_Data and Status_Data fields, the save files under
 * Game.DataPath and the scene that follows. NewGame walks the start button, the overwrite question
 * when it is shown, and the difficulty. Wherever a test reopens a scene after writing a save, it
 * uses the two-argument Game.Open(..., true).
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// Ends with a slash so tray and button names append directly.
	/// </summary>
	const string Tray = "UI Root/Bottom/ModeTray/";

	/// <summary>
	/// activeSelf ignores the parents, so a page under a hidden panel can still count as active.
	/// </summary>
	static bool Active(string path) { return Game.Find(path).activeSelf; }

	static bool SaveExists(string file) { return File.Exists(Path.Combine(Game.DataPath, file)); }

	// A new normal game from the menu, the save-overwrite question answered when it is asked.
	static void NewGame(string button, string difficulty)
	{
		Game.Send("UI Root", "GameStart", Tray + "NormalTray/" + button);
		// The confirm panel is answered only when it shows, so the helper works both with and
		// without an existing save.
		if (Active("UI Root/ConfirmPanel")) Game.Send("UI Root", "DifficultSetting", "UI Root/ConfirmPanel/Frame/Confirm");
		Game.Send("UI Root", "NewGameData", "UI Root/DifficultPanel/Frame/" + difficulty);
	}

	[Fact]
	public void MainMenuOpensWithTheRecordAndContinueGreyedWithoutAFleet()
	{
		Game.Open("01_Main");
		// With a fresh profile the top score reads "0", and the Continue sprite is not red while
		// no fleet exists.
		Assert.Equal("0", Game.Label("UI Root/Top/TopScore/DynamicLabel"));
		Assert.Equal("새로운 여정을 시작합니다.", Game.Label("UI Root/Bottom/ModeTray/NormalTray/NewGame/Frame/MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_01"));
		Assert.NotEqual(Color.red, Game.Find("UI Root/Bottom/ModeTray/NormalTray/ContinueGame").GetComponent<UISprite>().color);
		Assert.NotEqual("", Game.Label("UI Root/Bottom/ModeTray/NormalTray/ContinueGame/MAIN_COMMON_BUTTON_CONTINUE_TITLE"));
		Game.NoErrors();
	}

	[Fact]
	public void NewGameWithTutorialOnEasyGoesThroughOpeningSecToTheGroundTutorial()
	{
		Game.Open("01_Main");
		NewGame("FirstGame", "Easy");
		// Easy gives a factor of 0.5; Original gives 1.
		Assert.Equal(0.5f, XmlSaveLoad.Game_Data.DifficultFactor);
		Assert.NotEmpty(XmlSaveLoad.Game_Data.ShipInfo);
		Assert.True(SaveExists("GameSaveData.xml"));
		Assert.Equal(0, XmlSaveLoad.Game_Data.FinalUnit[0]);
		Assert.True(Game.WaitScene("OpeningSec"));
		Assert.True(Game.WaitScene("10005101N"));
	}

	[Fact]
	public void NewGameOverASaveAsksFirstThenReplacesItAndGoesThroughChapterSelectToTheBridge()
	{
		Game.Open("01_Main");
		NewGame("FirstGame", "Easy");
		Game.Open("01_Main", true);
		// Continue turns red once a save exists.
		Assert.Equal(Color.red, Game.Find(Tray + "NormalTray/ContinueGame").GetComponent<UISprite>().color);
		Game.Send("UI Root", "GameStart", Tray + "NormalTray/NewGame");
		Assert.True(Active("UI Root/ConfirmPanel"));
		Assert.False(Active("UI Root/DifficultPanel"));
		// The panel's own Cancel button: the handler that takes the clicked object closes its panel.
		Game.Send("UI Root", "Cancel", "UI Root/ConfirmPanel/Frame/Cancel");
		Assert.False(Active("UI Root/ConfirmPanel"));
		NewGame("NewGame", "Original");
		Assert.Equal(1f, XmlSaveLoad.Game_Data.DifficultFactor);
		Game.NoErrors();
		Assert.True(Game.WaitScene("ChapterSelect"));
		Assert.True(Game.WaitScene("04_Bridge"));
		// Read from the file itself, so the check covers what was written and not only the value
		// held in memory.
		Assert.Contains("<DifficultFactor>1</DifficultFactor>", File.ReadAllText(Path.Combine(Game.DataPath, "GameSaveData.xml")));
	}

	[Fact]
	public void ContinueGoesToTheBridgeWithTheSavedFleetAndDoesNothingWithoutOne()
	{
		Game.Open("01_Main");
		// Without a save, Continue must leave the menu loaded a second later.
		Game.Send("UI Root", "ContinueGame");
		Game.Wait(1);
		Assert.Equal("01_Main", Application.loadedLevelName);
		NewGame("NewGame", "Original");
		Game.Open("01_Main", true);
		// Counted before Continue; the Bridge must keep the same number, and it must not be zero.
		int ships = XmlSaveLoad.Game_Data.ShipInfo.Count;
		Game.Send("UI Root", "ContinueGame");
		Assert.True(Game.WaitScene("04_Bridge"));
		Assert.Equal(ships, XmlSaveLoad.Game_Data.ShipInfo.Count);
		Assert.NotEqual(0, ships);
	}

	[Fact]
	public void InfinityModeStartsAFreshGameContinuesTheInfinitySaveAndResetsTheAccount()
	{
		Game.Open("01_Main");
		// The button in the normal tray sets InfinityModeCheck; the infinity tray's Back clears
		// it.
		Game.Send("UI Root", "InfinityMode", Tray + "NormalTray/InfinityMode");
		Assert.True(XmlSaveLoad.InfinityModeCheck);
		// Without an infinity save, continuing does nothing.
		Game.Send("UI Root", "ContinueInfinityModeGame");
		Game.Wait(1);
		Assert.Equal("01_Main", Application.loadedLevelName);
		Game.Send("UI Root", "GameStart", Tray + "InfinityTray/InfinityNewGame");
		Assert.True(Active("UI Root/ConfirmPanel"));
		Game.Send("UI Root", "DifficultSetting", "UI Root/ConfirmPanel/Frame/Confirm");
		Assert.True(XmlSaveLoad.InfiSettingCheck);
		// An infinity new game starts with an empty ShipInfo and still goes to the Bridge.
		Assert.Empty(XmlSaveLoad.Game_Data.ShipInfo);
		Assert.True(Game.WaitScene("04_Bridge"));

		// An infinity save (the Bridge writes it), then the menu again: continue, and reset.
		XmlSaveLoad.XmlScript.DataReset();
		// InfinityModeCheck is still set from the earlier press, so this save goes to the infinity
		// file that is checked next.
		XmlSaveLoad.XmlScript.GameData_Save();
		Assert.True(SaveExists("Infinite_GameSaveData.xml"));
		Game.Open("01_Main", true);
		Game.Send("UI Root", "InfinityMode", Tray + "NormalTray/InfinityMode");
		Assert.Equal(Color.red, Game.Find(Tray + "InfinityTray/InfinityContinueGame").GetComponent<UISprite>().color);
		// Set above zero so that the reset can be seen clearing it, together with the file and the
		// red Continue.
		XmlSaveLoad.Status_Data.InfinityCost = 500;
		Game.Send("UI Root", "InfinityDataReset");
		Assert.False(SaveExists("Infinite_GameSaveData.xml"));
		Assert.Equal(0, XmlSaveLoad.Status_Data.InfinityCost);
		Assert.NotEqual(Color.red, Game.Find(Tray + "InfinityTray/InfinityContinueGame").GetComponent<UISprite>().color);
		Game.Send("UI Root", "InfinityMode", Tray + "InfinityTray/Back");
		Assert.False(XmlSaveLoad.InfinityModeCheck);
		Game.NoErrors();
	}

	[Fact]
	public void ContinueInfinityGoesToTheBridgeWithTheInfinityFleet()
	{
		Game.Open("01_Main");
		// The flag is set before the reset and the save, so they write the infinity file.
		XmlSaveLoad.InfinityModeCheck = true;
		XmlSaveLoad.XmlScript.DataReset();
		XmlSaveLoad.XmlScript.GameData_Save();
		Game.Open("01_Main", true);
		// The normal fleet is empty after the reopen; only continuing fills ShipInfo from the
		// infinity save.
		Assert.Empty(XmlSaveLoad.Game_Data.ShipInfo);
		Game.Send("UI Root", "InfinityMode", Tray + "NormalTray/InfinityMode");
		Game.Send("UI Root", "ContinueInfinityModeGame");
		Assert.True(Game.WaitScene("04_Bridge"));
		Assert.True(XmlSaveLoad.InfinityModeCheck);
		Assert.NotEmpty(XmlSaveLoad.Game_Data.ShipInfo);
	}

	[Fact]
	public void HowToPlayShowsTheClickedTabsPageAndClosesBackOnTheFirst()
	{
		Game.Open("01_Main");
		Game.Send("UI Root", "HowToPlay");
		Assert.True(Active("UI Root/HowPanel"));
		// TutoClick shows the clicked tab's page and hides the first tab's page; TutorialEnd hides
		// the panel and restores the first page.
		Game.Send("UI Root/HowPanel", "TutoClick", "UI Root/HowPanel/05_InshipBat");
		Assert.True(Active("UI Root/HowPanel/05_InshipBat/Page"));
		Assert.False(Active("UI Root/HowPanel/01_Bridge/Page"));
		Game.Send("UI Root/HowPanel", "TutorialEnd");
		Assert.False(Active("UI Root/HowPanel"));
		Assert.False(Active("UI Root/HowPanel/05_InshipBat/Page"));
		Assert.True(Active("UI Root/HowPanel/01_Bridge/Page"));
		Game.NoErrors();
	}

	[Fact]
	public void OptionsSetGraphicsVolumesAndSensitivityAndSaveThemOnMainScene()
	{
		Game.Open("01_Main");
		const string Panel = "UI Root/Option/GameObject/";
		Game.Send("UI Root", "Option");
		Assert.True(Active("UI Root/Option"));
		// Low sets both the saved level and Unity's quality level to 0 and moves the check mark.
		Game.Send("UI Root/Option", "GraphicOption", Panel + "GraphicFrame/LowCheck");
		Assert.Equal(0, XmlSaveLoad.Status_Data.GraphicLevel);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.True(Active(Panel + "GraphicFrame/LowCheck/Check"));
		Assert.False(Active(Panel + "GraphicFrame/HighCheck/Check"));
		// Each slide command sets a slider to the given value; the asserts compare to three
		// decimal places.
		Program.Command("slide \"" + Panel + "MusicFrame/ProgressBar\" 0.3");
		Program.Command("slide \"" + Panel + "EffectSoundFrame/ProgressBar\" 0.6");
		Program.Command("slide \"" + Panel + "SensitiveFrame/ProgressBar\" 0.8");
		Assert.Equal(0.3f, XmlSaveLoad.Status_Data.MusicVolume, 3);
		// The music volume reaches the BGM source, and the effect volume reaches
		// NGUITools.soundVolume.
		Assert.Equal(0.3f, Game.Find("UI Root/BGM").GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0.6f, NGUITools.soundVolume, 3);
		Assert.Equal(0.8f, XmlSaveLoad.Status_Data.SensitiveLevel, 3);
		Game.Send("UI Root/Option", "Tutorial");
		Assert.True(Active("UI Root/Option/HowPanel"));
		// MainScene closes the panel and writes StatusSaveData.xml, which the reopened menu reads
		// back into the slider.
		Game.Send("UI Root/Option", "MainScene");
		Assert.False(Active("UI Root/Option"));
		Assert.Contains("<GraphicLevel>0</GraphicLevel>", File.ReadAllText(Path.Combine(Game.DataPath, "StatusSaveData.xml")));
		Game.Open("01_Main", true);
		Assert.Equal(0.3f, Game.Find(Panel + "MusicFrame/ProgressBar").GetComponent<UISlider>().value, 3);
		Game.NoErrors();
	}

	[Fact]
	public void LanguageFlagReloadsTheMenuInThatLanguageAndTheCurrentOneDoesNothing()
	{
		Game.Open("01_Main");
		const string Title = "UI Root/Bottom/ModeTray/NormalTray/ContinueGame/MAIN_COMMON_BUTTON_CONTINUE_TITLE";
		string korean = Game.Label(Title);
		Game.Send("UI Root", "Option");
		// The flag of the current language leaves the panel open and changes nothing.
		Game.Send("UI Root/Option", "LangueOption", "UI Root/Option/GameObject/Flag_KR/Background");
		Game.Wait(0.2f);
		Assert.True(Active("UI Root/Option"));
		Game.Send("UI Root/Option", "LangueOption", "UI Root/Option/GameObject/Flag_US/Background");
		Game.Wait(0.2f);
		Assert.Equal("Eng", XmlSaveLoad.Status_Data.GameLanguage);
		Assert.NotEqual(korean, Game.Label(Title));
		// The new label must equal the string table's value for its key in the chosen language.
		Assert.Equal(XmlSaveLoad.XmlScript.StringConvert("Resource_String_Main", "MAIN_COMMON_BUTTON_CONTINUE_TITLE"), Game.Label(Title));
		Assert.False(Active("UI Root/Option"));
		Assert.True(Active("UI Root/Option/GameObject/Flag_US/Background/Check"));
		Assert.False(Active("UI Root/Option/GameObject/Flag_KR/Background/Check"));
		Game.NoErrors();
	}

	[Fact]
	public void EscapeClosesTheOpenPanelFirstThenTogglesTheExitPanel()
	{
		Game.Open("01_Main");
		Game.Send("UI Root", "CreatorButton", "UI Root/Bottom/Creator");
		Assert.True(Active("UI Root/CreatorPanel"));
		// Escape first closes the creator panel without opening the exit panel; on an empty menu
		// it toggles the exit panel.
		Program.Command("key Escape");
		Assert.False(Active("UI Root/CreatorPanel"));
		Assert.False(Active("UI Root/EXITGamePanel"));
		Game.Send("UI Root", "Option");
		Program.Command("key Escape");
		Assert.False(Active("UI Root/Option"));
		Program.Command("key Escape");
		Assert.True(Active("UI Root/EXITGamePanel"));
		Program.Command("key Escape");
		Assert.False(Active("UI Root/EXITGamePanel"));
		Game.NoErrors();
	}

	[Fact]
	public void ExitPanelCancelsAndConfirmQuits()
	{
		Game.Open("01_Main");
		Game.Send("UI Root", "GameExit", "UI Root/Bottom/Exit");
		Assert.True(Active("UI Root/EXITGamePanel"));
		// Three routes close the exit panel without quitting: GameExit with the Cancel path,
		// QuitCancel, and Cancel with no object.
		Game.Send("UI Root", "GameExit", "UI Root/EXITGamePanel/Frame/Buttons/Cancel");
		Assert.False(Active("UI Root/EXITGamePanel"));
		Game.Send("UI Root", "GameExit", "UI Root/Bottom/Exit");
		Game.Send("UI Root/EXITGamePanel/Frame/Buttons", "QuitCancel", "UI Root/EXITGamePanel/Frame/Buttons/Cancel");
		Assert.False(Active("UI Root/EXITGamePanel"));
		Game.Send("UI Root", "GameExit", "UI Root/Bottom/Exit");
		Game.Send("UI Root", "Cancel");
		Assert.False(Active("UI Root/EXITGamePanel"));
		Assert.False(UnityHost.QuitRequested);
		Game.Send("UI Root", "GameExit", "UI Root/Bottom/Exit");
		Game.Send("UI Root/EXITGamePanel/Frame/Buttons", "QuitGame", "UI Root/EXITGamePanel/Frame/Buttons/Confirm");
		Assert.True(UnityHost.QuitRequested);
		Game.Open("01_Main");
		Game.Send("UI Root", "GameExit", "UI Root/Bottom/Exit");
		// GameExit with the Confirm button's path quits as well.
		Game.Send("UI Root", "GameExit", "UI Root/EXITGamePanel/Frame/Buttons/Confirm");
		Assert.True(UnityHost.QuitRequested);
		Game.NoErrors();
	}

	[Fact]
	public void EndingReportsItsAchievementCountsTheWinKeepsTheHighScoreAndTheCreditsEndTheGame()
	{
		Game.Open("01_Main");
		NewGame("NewGame", "Original");
		// A high score of 500 above the game's 300 must stay at 500; the other ending test raises
		// it to 7000.
		XmlSaveLoad.Status_Data.GameHighScore = 500;
		XmlSaveLoad.Game_Data.Score = 300;
		XmlSaveLoad.XmlScript.GameData_Save();
		Game.Open("999_ChindyEnding", true);
		TextWriter console = Console.Out;
		// Console output is captured while the ending runs and is restored in finally, even when
		// the wait fails.
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { Assert.True(Game.WaitScene("EndingCredit", 10)); }
		finally { Console.SetOut(console); }
		Assert.Contains("YOUR_ACHIEVEMENT_ID_1", log.ToString());
		Assert.Equal(1, XmlSaveLoad.Status_Data.GameWinCount);
		Assert.Equal(500, XmlSaveLoad.Status_Data.GameHighScore);

		// EndButton returns to the menu, deletes the normal save, empties ShipInfo and shows one
		// win.
		Game.Send("UI Root", "EndButton");
		Assert.True(Game.WaitScene("01_Main"));
		Assert.False(SaveExists("GameSaveData.xml"));
		Assert.Empty(XmlSaveLoad.Game_Data.ShipInfo);
		Assert.Equal("1", Game.Label("UI Root/Top/WinGameCount/DynamicLabel"));
		Game.NoErrors();
	}

	[Fact]
	public void EndingClosesItsExitPanelAndRaisesTheHighScoreToTheGamesScore()
	{
		Game.Open("01_Main");
		NewGame("NewGame", "Original");
		XmlSaveLoad.Game_Data.Score = 7000;
		XmlSaveLoad.XmlScript.GameData_Save();
		Game.Open("999_UnhappyEnding", true);
		Program.Command("key Escape");
		Assert.True(Active("UI Root/EXITGamePanel"));
		// In the ending the exit panel's Cancel sits under Frame and not under Frame/Buttons.
		Game.Send("UI Root", "GameExit", "UI Root/EXITGamePanel/Frame/Cancel");
		Assert.False(Active("UI Root/EXITGamePanel"));
		Assert.True(Game.WaitScene("EndingCredit", 10));
		Game.Send("UI Root", "EndButton");
		Assert.True(Game.WaitScene("01_Main"));
		// The top score label shows the score with a thousands separator.
		Assert.Equal("7,000", Game.Label("UI Root/Top/TopScore/DynamicLabel"));
	}
}
