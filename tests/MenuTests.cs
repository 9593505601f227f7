/*
 * Drives the menu scene through typed commands: panel slides, the exit dialog, the rate link, shop
 * purchases with their costs and unlock rule, and Play resetting the run. The last test instead
 * starts the built game as two separate processes sharing this test's prefs file, to check that a
 * purchase saved by one start is shown by the next.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	/// <summary>
	/// FindChild takes slash paths such as "UpgradeLevel/Level1", reaching nested children under
	/// the shop item.
	/// </summary>
	static Transform Item(string item, string child) {
		return GameObject.Find(item).transform.FindChild(child);
	}

	[Fact]
	public void ShopAndHelpSlideInFromTheLeftWhileTheMenuLeavesRight() {
		Type("click BtnShop", "wait 1.1");
		// Panels rest at x 0 on screen; the shop and help panels wait off screen at -1500 and the
		// menu leaves to 1500.
		Assert.Equal(0, X("ShopPanel"));
		Assert.Equal(1500, X("MainMenu"));
		Type("click BtnHome", "wait 1.1");
		Assert.Equal(-1500, X("ShopPanel"));
		Assert.Equal(0, X("MainMenu"));
		Type("click BtnHelp", "wait 1.1");
		Assert.Equal(0, X("HelpPanel"));
		Assert.Equal(1500, X("MainMenu"));
		Type("click BtnBackExit", "wait 1.1");
		Assert.Equal(-1500, X("HelpPanel"));
		Assert.Equal(0, X("MainMenu"));
	}

	[Fact]
	public void EscapeShowsTheExitDialogWhoseButtonsResumeOrQuit() {
		Type("key escape");
		Assert.Equal(0, X("ExitPanel"));
		Type("click BtnResume");
		Assert.Equal(1500, X("ExitPanel"));
		Assert.False(Host.QuitCalled);
		Type("key escape", "click BtnYes");
		Assert.True(Host.QuitCalled);
	}

	[Fact]
	public void RateOpensTheStorePage() {
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Type("click BtnRate"));
	}

	[Fact]
	public void ShopBuysTheNextLevelWithSavedCoinsAndRefusesWhenTooFew() {
		GameProperty.init.totalCoin = 100;
		// Fire level 1 costs 75, leaving 25; the item then shows the next level's text and cost,
		// with bought levels white and the rest grey.
		Type("click BtnShop", "wait 1.1", "click BtnFireDamage");
		Assert.Equal("25", Text("txtTotalCoin"));
		Assert.Equal(25, GameProperty.init.totalCoin);
		Assert.Equal("Increase Damage 100%", Item("fireDamage", "txtDescription").GetComponent<UILabel>().text);
		Assert.Equal("250", Item("fireDamage", "txtCost").GetComponent<UILabel>().text);
		Assert.Equal(new Color(1, 1, 1, 1), Item("fireDamage", "UpgradeLevel/Level1").GetComponent<UISprite>().color);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1), Item("fireDamage", "UpgradeLevel/Level2").GetComponent<UISprite>().color);

		// With only 25 coins the purchase is refused: the star icon animates, and coins and level
		// stay unchanged.
		Type("click BtnFireCoolDown");
		Assert.Equal("IsTrigger", Get<Animator>("StarIcon").lastTrigger);
		Assert.Equal(25, GameProperty.init.totalCoin);
		Assert.Equal(0, GameProperty.init.levelCoolDown);
	}

	[Fact]
	public void HealthRegenIsSecretUntilTheOtherThreeReachLevelFour() {
		GameProperty.init.levelFire = 4;
		GameProperty.init.levelCoolDown = 4;
		GameProperty.init.levelMagnet = 3;
		GameProperty.init.totalCoin = 1700;
		Type("click BtnShop", "wait 1.1");
		// Health regen stays hidden while magnet is at 3; fire at its top level 4 shows a tick,
		// and clicking it spends nothing.
		Assert.Equal("ItemSecret", Item("healthRegen", "Icon").GetComponent<UISprite>().spriteName);
		Assert.False(Item("healthRegen", "BtnHealthRegen").gameObject.activeSelf);
		Assert.Equal("BtnTick", Item("fireDamage", "BtnFireDamage/Background").GetComponent<UISprite>().spriteName);

		Type("click BtnFireDamage");
		Assert.Equal(1700, GameProperty.init.totalCoin);
		Assert.Equal("IsTrigger", Get<Animator>("StarIcon").lastTrigger);

		// Magnet level 4 costs 1500 (1700 to 200), which unlocks health regen at a cost of 200.
		Type("click BtnMagnet");
		Assert.Equal("200", Text("txtTotalCoin"));
		Assert.Equal("BtnTick", Item("magnet", "BtnMagnet/Background").GetComponent<UISprite>().spriteName);
		Assert.Equal("itemHealthUpdate", Item("healthRegen", "Icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("200", Item("healthRegen", "txtCost").GetComponent<UILabel>().text);

		Type("click BtnHealthRegen");
		Assert.Equal("0", Text("txtTotalCoin"));
		Assert.Equal(1, GameProperty.init.levelHealthRegen);
		Assert.Equal(new Color(1, 1, 1, 1), Item("healthRegen", "UpgradeLevel/Level1").GetComponent<UISprite>().color);
	}

	[Fact]
	public void PlayLiftsTheHighScoreToAThousandAndStartsAFreshRun() {
		// Play raises a high score under 1000 to 1000 and clears the score; a restart leaves a
		// higher record as it is.
		GameProperty.init.highScore = 200;
		GameProperty.init.score = 500;
		string printed = Type("click BtnPlay", "wait 0.04");
		Assert.Contains("Scene Loading", printed);
		Assert.Contains("Scene Main", printed);
		Assert.Equal(1000, GameProperty.init.highScore);
		Assert.True(GameProperty.init.score < 5);

		GameProperty.init.highScore = 5000;
		Type("click BtnRestart", "wait 0.04");
		Assert.Equal(5000, GameProperty.init.highScore);
	}

	/// <summary>
	/// Runs Game.dll from the test output folder with PLAYERPREFS_FILE set to the given file.
	/// Closing stdin after the commands ends the game's input; stdout is read to the end before
	/// WaitForExit, so a full output pipe cannot stall the child.
	/// </summary>
	static string Start(string prefs, string commands) {
		var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Game.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true
		};
		start.Environment["PLAYERPREFS_FILE"] = prefs;
		using (Process game = Process.Start(start)) {
			game.StandardInput.Write(commands);
			game.StandardInput.Close();
			string printed = game.StandardOutput.ReadToEnd();
			game.WaitForExit();
			return printed;
		}
	}

	[Fact]
	public void WhatOneStartSavedTheNextStartShows() {
		// Seeds 100 saved coins; the first start buys fire level 1 and quits, the second only
		// shows the shop, so 25 coins and the next level's text prove the save reached the file.
		File.WriteAllText(prefsFile, "totalCoinpp=100\n");
		Start(prefsFile, "click BtnShop\nwait 1.1\nclick BtnFireDamage\nquit\n");
		string shown = Start(prefsFile, "click BtnShop\nwait 1.1\nshow ShopPanel\n");
		Assert.Contains("txtTotalCoin active pos=(0.00, 0.00, 0.00) text=\"25\"", shown);
		Assert.Contains("text=\"Increase Damage 100%\"", shown);
	}
}
