// The rules that the jobs rest on, where a fault would hide, each played through the example host.
using System;
using Prime31;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Each test builds saved preferences with Game.Prefs, runs Game.Play over a list of steps (named
/// clicks and keys, or actions run in between), and checks the text snapshot returned for each
/// step. Entry k of the result holds the output after the k-th step, so for "click lives", "click
/// close", entry 1 follows the lives click. Counting the steps gives each index the asserts use.
/// </summary>
public class RuleTests
{
	[Fact]
	public void EachKittyPageIsLockedUntilThePreviousKittyIsOwned()
	{
		// Only four kitties are marked owned, so from the second page the pages alternate between
		// a locked text and an unlock button.
		string[] _out = Game.Play(Game.Prefs("#gotAgent9=1", "#gotPurrsidon=1", "#gotLeopawto=1", "#gotKing=1"),
			"click kitties", "click next", "click next", "click next", "click next", "click next", "click next", "click next", "click next",
			() => KittyChangeMenu._instance.NextPage(), "click back");
		// Entry 11 follows "click back", after the eight nexts and the direct NextPage call.
		Assert.Contains("text locked: get Fuzz Flightgear first", _out[11]);
		for (int _page = 2; _page <= 8; _page++)
		{
			Assert.Equal(_page % 2 == 1, _out[_page + 1].Contains("text locked: get"));
			Assert.Equal(_page % 2 == 0, _out[_page + 1].Contains("button unlock"));
		}
	}

	[Fact]
	public void UnlockingCateliaUnlocksTheAllKittiesAchievement()
	{
		// Entry 11 follows the unlock, which comes after the leaderboard, kitties and eight next
		// clicks.
		string[] _out = Game.Play(Game.Prefs("DIAMOND=7500", "#gotKing=1"), "click leaderboard", "click kitties",
			"click next", "click next", "click next", "click next", "click next", "click next", "click next", "click next", "click unlock");
		Assert.Contains("[Play Games] achievement unlocked: achievement_all_kitties", _out[11]);
	}

	[Fact]
	public void LivesButtonsAreEnabledByTheLivesCountInTheMenuAndInGame()
	{
		string[] _buttons = { "video", "1 life", "2 lives", "3 lives" };
		for (int _lives = 0; _lives <= 3; _lives++)
		{
			string[] _out = Game.Play(Game.Prefs("LIFE=" + _lives), "click lives", "click close", "click play", "click start");
			for (int _i = 0; _i < _buttons.Length; _i++)
			{
				// An enabled button is matched with a trailing newline, so "button video" cannot
				// also match the "(not interactable)" line. With 1 life, buttons 0 to 2 are
				// enabled and "3 lives" is not; with 3 lives, none are.
				string _shown = "button " + _buttons[_i] + (_lives < 3 && _i <= 3 - _lives ? "\n" : " (not interactable)");
				Assert.Contains(_shown, _out[1]);
				// The video button (index 0) is checked only in the menu, not in game.
				Assert.True(_i == 0 || _out[4].Contains(_shown), _shown + " in game");
			}
		}
	}

	[Fact]
	public void EachCoinPackCreditsItsOwnAmount()
	{
		// A payment is queued before each pack click, one per purchase.
		Action _pay = GoogleIAB.PayNextPurchase;
		string[] _out = Game.Play(Game.Prefs(), "click leaderboard", "click coins", _pay, "click coins 2500", _pay, "click coins 10000");
		Assert.Contains("text coins: x 2500", _out[4]);
		// The total is cumulative: 2500 plus 10000 gives 12500.
		Assert.Contains("text coins: x 12500", _out[6]);
	}

	[Fact]
	public void WallAccelRateGoesByWorldAndKitty()
	{
		Game.Play(Game.Prefs("#curKitty=1"), () =>
		{
			GameCore._instance.SetWorldType(GameCore.WorldType.FURRY_FIELDS);
			// The third argument compares to three decimal places.
			Assert.Equal(22f, GameCore._instance.GetWallAccelRate(), 3);
			GameCore._instance.SetWorldType(GameCore.WorldType.PAWESOME_CLOUDS);
			Assert.Equal(77f, GameCore._instance.GetWallAccelRate(), 3);
			GameCore._instance.SetWorldType(GameCore.WorldType.TEMPLE_OF_MEOW);
			Assert.Equal(55f, GameCore._instance.GetWallAccelRate(), 3);
		});
	}

	[Fact]
	public void TooFewCoinsOpenTheCoinStoreAndEscapeGoesBackToTheKittyLivesOrWorldPanel()
	{
		// Steps 1 to 4 cover the kitty panel, 5 to 9 the lives panel, and 10 to 14 the world panel
		// and its escapes.
		string[] _out = Game.Play(Game.Prefs("DIAMOND=100", "LIFE=2"), "click kitties", "click next", "click unlock", "escape",
			"click close", "click lives", "click 1 life", "escape", "click close", "click play",
			() => MainMenu._instance.TemporarilyShowCoinStore(false, true), "wait 1", "escape", "escape");
		Assert.Contains("anim coin panel: LargePanel_Show", _out[3]);
		Assert.Contains("anim kitty panel: LargePanel_Hide", _out[3]);
		Assert.Contains("anim kitty panel: LargePanel_Show", _out[4]);
		Assert.Contains("text kitty: Agent 9", _out[4]);
		Assert.Contains("anim coin panel: LargePanel_Show", _out[7]);
		Assert.Contains("anim lives panel: LargePanel_Hide", _out[7]);
		Assert.Contains("anim main panel: MainContent_Hide", _out[7]);
		Assert.Contains("anim lives panel: LargePanel_Show", _out[8]);
		Assert.Contains("anim coin panel: LargePanel_Hide", _out[8]);
		// The coin store opened from code shows only after "wait 1", at entry 12.
		Assert.Contains("anim world panel: LargePanel_Hide", _out[12]);
		Assert.Contains("anim coin panel: LargePanel_Show", _out[12]);
		Assert.Contains("anim world panel: LargePanel_Show", _out[13]);
		// The second escape leaves the world panel and brings back the main content.
		Assert.Contains("anim main panel: MainContent_Show", _out[14]);
	}

	[Fact]
	public void ASkippedOrFailedVideoGivesNoReward()
	{
		Action _skip = () => Advertisement.nextResult = ShowResult.Skipped;
		Action _fail = () => Advertisement.nextResult = ShowResult.Failed;
		// Each outcome is set just before the "click video" it applies to.
		string[] _out = Game.Play(Game.Prefs("LIFE=1"), "click coins", _skip, "click video", _fail, "click video", "escape",
			"click lives", _skip, "click video", _fail, "click video");
		Assert.Contains("text coins: x 0", _out[3]);
		Assert.Contains("text coins: x 0", _out[5]);
		Assert.Contains("text lives: x 1", _out[9]);
		Assert.Contains("text lives: x 1", _out[11]);
	}

	[Fact]
	public void InGameShortOfCoinsCallsTheMainMenusCoinStoreAndFreebiesShowOnlyForFuzzAndCatelia()
	{
		string[] _out = Game.Play(Game.Prefs("LIFE=0", "#curKitty=8"), "click play", "click start", "click 1 life");
		Assert.Contains("image freebie kitty: catelia", _out[2]);
		Assert.True(MainMenu._instance._temporarilyShowCoinStoreFromLivesMenu);
		Assert.Contains("button continue (not interactable)", _out[3]);
		// With default preferences, the in-game output shows no freebie.
		Assert.DoesNotContain("freebie", Game.Play(Game.Prefs(), "click play", "click start")[2]);
	}
}
