using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void MainMenuOpensWithTheRecordAndContinueGreyedWithoutAFleet()
	{
		Game.Open("01_Main");
		Assert.Equal("0", Game.Label("UI Root/Top/TopScore/DynamicLabel"));
		Assert.NotNull(Game.Find("UI Root/Bottom/ModeTray/NormalTray/NewGame/Frame/MAIN_COMMON_TEXT_NEWGAME_DESCRIPTION_01"));
		Assert.NotEqual(Color.red, Game.Find("UI Root/Bottom/ModeTray/NormalTray/ContinueGame").GetComponent<UISprite>().color);
		Assert.NotEqual("", Game.Label("UI Root/Bottom/ModeTray/NormalTray/ContinueGame/MAIN_COMMON_BUTTON_CONTINUE_TITLE"));
		Game.NoErrors();
	}
}
