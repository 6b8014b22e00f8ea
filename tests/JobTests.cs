// One test for each job of the game, each played through the example host.
using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests share the host's static state, which is why the assembly disables parallel runs. Each
/// Game.Play starts afresh because Boot drops the previous run's objects and PlayerPrefs.Open
/// reloads from the given file.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Output [0] is what the start printed after its first second. A prefs file with no LIFE line
	/// is expected to show three lives.
	/// </summary>
	[Fact]
	public void StartShowsSavedCoinsAndLivesAndStartsTheServices()
	{
		string[] _out = Game.Play(Game.Prefs("DIAMOND=1200", "LIFE=2"));
		Assert.Contains("text coins: x 1200", _out[0]);
		Assert.Contains("text lives: x 2", _out[0]);
		Assert.Contains("anim main panel: MainContent_Show", _out[0]);
		Assert.Contains("[Unity Ads] banner hidden", _out[0]);
		Assert.Contains("[Chartboost] interstitial cached", _out[0]);
		Assert.Contains("[Google billing] started", _out[0]);
		Assert.Contains("[Play Games] silent sign-in", _out[0]);
		Assert.Contains("text lives: x 3", Game.Play(Game.Prefs())[0]);
	}

	/// <summary>
	/// The purchase is made before Play starts, and the start output is expected to consume it and
	/// add its 2500 coins to the saved 100, giving 2600.
	/// </summary>
	[Fact]
	public void StartConsumesAnUnconsumedPurchase()
	{
		GoogleIAB.PayNextPurchase();
		GoogleIAB.purchaseProduct("gokitty.coins2500");
		string[] _out = Game.Play(Game.Prefs("DIAMOND=100"));
		Assert.Contains("[Google billing] gokitty.coins2500: consumed", _out[0]);
		Assert.Contains("text coins: x 2600", _out[0]);
	}

	/// <summary>
	/// For each panel, step [1] opens it, [2] closes it with its close button, [3] reopens it and
	/// [4] sends the back key, which is expected to bring the main panel back. Each step's second
	/// outlasts the 0.25 s clips, so both the hide and the show states have been reached.
	/// </summary>
	[Fact]
	public void PanelsOpenAndCloseThroughTheirAnimationEvents()
	{
		string[][] _panels = { new[] { "kitties", "kitty panel" }, new[] { "coins", "coin panel" }, new[] { "lives", "lives panel" }, new[] { "play", "world panel" } };
		foreach (string[] _panel in _panels)
		{
			string[] _out = Game.Play(Game.Prefs(), "click " + _panel[0], "click close", "click " + _panel[0], "escape");
			Assert.Contains("anim main panel: MainContent_Hide", _out[1]);
			Assert.Contains("anim " + _panel[1] + ": LargePanel_Show", _out[1]);
			Assert.Contains("anim main panel: MainContent_Show", _out[2]);
			Assert.Contains("anim " + _panel[1] + ": LargePanel_Hide", _out[2]);
			Assert.Contains("anim " + _panel[1] + ": LargePanel_Show", _out[3]);
			Assert.Contains("anim main panel: MainContent_Show", _out[4]);
		}
	}

	/// <summary>
	/// Step [1] opens page 0, [2] and [3] go to pages 1 and 2, [4] goes back to page 1, [5] closes
	/// the panel and [6] reopens it, which is expected to land on page 0 again. Page 2 is locked
	/// while page 1 is unbought, so it shows the locked text and no unlock button.
	/// </summary>
	[Fact]
	public void KittyPagesFollowTheUnlockChainAndResetOnClose()
	{
		string[] _out = Game.Play(Game.Prefs(), "click kitties", "click next", "click next", "click back", "click close", "click kitties");
		Assert.Contains("text kitty: Nyana Jones", _out[1]);
		Assert.DoesNotContain("button select", _out[1]);
		Assert.Contains("text kitty: Agent 9", _out[2]);
		Assert.Contains("button unlock", _out[2]);
		Assert.Contains("text locked: get Agent 9 first", _out[3]);
		Assert.DoesNotContain("button unlock", _out[3]);
		Assert.Contains("text kitty: Agent 9", _out[4]);
		Assert.Contains("text kitty: Nyana Jones", _out[6]);
	}

	/// <summary>
	/// 600 coins less Agent 9's 500 leaves 100. The file is read after Play returns, because Quit
	/// in Play's finally block is what saves the prefs.
	/// </summary>
	[Fact]
	public void BuyingAKittySpendsItsPriceAndSavesIt()
	{
		string _prefs = Game.Prefs("DIAMOND=600");
		string[] _out = Game.Play(_prefs, "click kitties", "click next", "click unlock");
		Assert.Contains("[sound] purchase", _out[3]);
		Assert.Contains("text coins: x 100", _out[3]);
		Assert.Contains("button select", _out[3]);
		Assert.DoesNotContain("button unlock", _out[3]);
		Assert.Contains("#gotAgent9=1", File.ReadAllText(_prefs));
	}

	/// <summary>
	/// The second Play reuses the same file, so the selection saved by the first run's Quit is
	/// expected on the preview already in [0], before any tap.
	/// </summary>
	[Fact]
	public void SelectedKittyIsPreviewedAndKeptOnTheNextStart()
	{
		string _prefs = Game.Prefs("#gotAgent9=1");
		string[] _out = Game.Play(_prefs, "click kitties", "click next", "click select");
		Assert.Contains("[sound] select", _out[3]);
		Assert.Contains("anim preview: Agent9", _out[3]);
		Assert.DoesNotContain("button select", _out[3]);
		_out = Game.Play(_prefs, "click kitties", "click next");
		Assert.Contains("anim preview: Agent9", _out[0]);
		Assert.DoesNotContain("button select", _out[2]);
	}

	/// <summary>
	/// Step [1] opens the store, and in [2] the video adds 100 coins to 0. In [3] the first pack
	/// tap signs in, and in [4] the second asks for payment and is refused. Step [5] pays for the
	/// next purchase and prints nothing, since an Action step runs no frames. In [6] the pack is
	/// bought: 100 + 500 = 600.
	/// </summary>
	[Fact]
	public void CoinStoreGivesVideoCoinsAndSellsAPackOnlyWhenSignedInAndPaid()
	{
		string[] _out = Game.Play(Game.Prefs(), "click coins", "click video", "click coins 500", "click coins 500", (Action)GoogleIAB.PayNextPurchase, "click coins 500");
		Assert.Contains("text coins: x 100", _out[2]);
		Assert.Contains("[Play Games] signed in", _out[3]);
		Assert.Contains("[Google billing] gokitty.coins500: not paid", _out[4]);
		Assert.Contains("text coins: x 100", _out[4]);
		Assert.Contains("text coins: x 600", _out[6]);
	}

	/// <summary>
	/// The trailing newline in [1] checks that no " (not interactable)" follows the name. In [2]
	/// the video raises lives from 1 to 2. In [3] one life bought with coins takes 1300 to 800, and
	/// with 3 lives the "1 life" button is expected to turn off.
	/// </summary>
	[Fact]
	public void LivesStoreSellsLivesForCoinsAndForAVideo()
	{
		string[] _out = Game.Play(Game.Prefs("DIAMOND=1300", "LIFE=1"), "click lives", "click video", "click 1 life");
		Assert.Contains("button 2 lives\n", _out[1]);
		Assert.Contains("text lives: x 2", _out[2]);
		Assert.Contains("text lives: x 3", _out[3]);
		Assert.Contains("text coins: x 800", _out[3]);
		Assert.Contains("button 1 life (not interactable)", _out[3]);
	}

	/// <summary>
	/// Step [1] shows the interstitial cached at start, and [2] finds none left. Step [4] loads the
	/// fields with the banner up. "wait 30" is 31 seconds with the added one and prints no banner
	/// line in [5], while "wait 5" brings a banner back in [6].
	/// </summary>
	[Fact]
	public void AdsShowTheInterstitialOnceAndKeepTheBannerUpInGame()
	{
		Action _showAd = () => AdManager.instance.ShowAd();
		string[] _out = Game.Play(Game.Prefs(), _showAd, _showAd, "click play", "click start", "wait 30", "wait 5");
		Assert.Contains("[Chartboost] interstitial shown", _out[1]);
		Assert.Contains("[Chartboost] no interstitial cached", _out[2]);
		Assert.Contains("[Unity Ads] banner shown", _out[4]);
		Assert.DoesNotContain("banner", _out[5]);
		Assert.Contains("[Unity Ads] banner shown", _out[6]);
	}

	/// <summary>
	/// Step [2] captures GameCore in the menu, and [4] checks that the same object is found after
	/// the load, because its object is kept. The menu's coin text is dropped with the menu, and the
	/// 42 saved coins remain.
	/// </summary>
	[Fact]
	public void StartButtonLoadsTheFieldsAndKeepsGameCore()
	{
		GameCore _core = null;
		string[] _out = Game.Play(Game.Prefs("DIAMOND=42"), "click play", () => { _core = GameCore._instance; }, "click start",
			() => Assert.Same(_core, UnityEngine.Object.FindObjectOfType<GameCore>()));
		Assert.Contains("== Stage_Fields", _out[3]);
		Assert.DoesNotContain("text coins", _out[3]);
		Assert.Equal(42, _core.GetDiamonds());
	}

	/// <summary>
	/// In [1] the report comes before sign-in, so nothing reaches Play Games. Step [2] signs in, so
	/// the reports in [3] get through; [4] shows the leaderboard and [5] the achievements.
	/// </summary>
	[Fact]
	public void LeaderboardAndAchievementsSignInFirst()
	{
		Action _report = () =>
		{
			AchievementAndLeaderboardManager._instance.UnlockAchievement(1);
			AchievementAndLeaderboardManager._instance.SubmitHighScore(120);
		};
		string[] _out = Game.Play(Game.Prefs(), _report, "click achievements", _report, "click leaderboard", "click achievements");
		Assert.DoesNotContain("[Play Games]", _out[1]);
		Assert.Contains("[Play Games] signed in", _out[2]);
		Assert.Contains("[Play Games] achievement unlocked: achievement_1", _out[3]);
		Assert.Contains("[Play Games] leaderboard leaderboard_jumps: best 120", _out[4]);
		Assert.Contains("[Play Games] achievements: ", _out[5]);
	}

	/// <summary>
	/// The second Play reads the file the first one saved. The unlocked world is kept, while
	/// SetWorldType on its own does not unlock TEMPLE_OF_MEOW.
	/// </summary>
	[Fact]
	public void WorldsUnlockAndStaySaved()
	{
		string _prefs = Game.Prefs();
		string[] _out = Game.Play(_prefs, "click leaderboard", () =>
		{
			Assert.True(GameCore._instance.IsWorldUnlocked(GameCore.WorldType.FURRY_FIELDS));
			Assert.False(GameCore._instance.IsWorldUnlocked(GameCore.WorldType.PAWESOME_CLOUDS));
			GameCore._instance.UnlockWorld(GameCore.WorldType.PAWESOME_CLOUDS);
			GameCore._instance.SetWorldType(GameCore.WorldType.TEMPLE_OF_MEOW);
			Assert.Equal(GameCore.WorldType.TEMPLE_OF_MEOW, GameCore._instance.GetWorldType());
		});
		Assert.Contains("[Play Games] achievement unlocked: achievement_pawesome_clouds", _out[2]);
		Game.Play(_prefs, () =>
		{
			Assert.True(GameCore._instance.IsWorldUnlocked(GameCore.WorldType.PAWESOME_CLOUDS));
			Assert.False(GameCore._instance.IsWorldUnlocked(GameCore.WorldType.TEMPLE_OF_MEOW));
		});
	}

	/// <summary>
	/// Step [2] checks that the music source is muted between the two mute taps. In [4], opening
	/// the kitty panel plays the button sound.
	/// </summary>
	[Fact]
	public void MuteFlipsTheMusicAndItsSpriteAndButtonsPlayTheirSounds()
	{
		string[] _out = Game.Play(Game.Prefs(), "click mute", () => Assert.True(UnityEngine.Object.FindObjectOfType<SoundManager>()._musicSource.mute),
			"click mute", "click kitties");
		Assert.Contains("image mute icon: muted", _out[1]);
		Assert.Contains("image mute icon: unmuted", _out[3]);
		Assert.Contains("[sound] button", _out[4]);
	}

	/// <summary>
	/// Elapsed seconds per output: [2] is "wait 4" plus the added second, 5 s, giving 0.50; [4] is
	/// 2 s more after stopping and still 0.50. In the fields, [6] is 1 s for 0.10 and [7] is 9 s
	/// for 0.90. Output [8] is 11 s, past 1.00 and wrapped back to about 0.10, which the pattern
	/// allows to print as 0.09 or 0.10.
	/// </summary>
	[Fact]
	public void BackgroundsScrollAndWrapAtOne()
	{
		string[] _out = Game.Play(Game.Prefs(), () => BGTextureScroller._instance.StartScrolling(), "wait 4",
			() => BGTextureScroller._instance.StopScrolling(), "wait 1", "click play", "click start", "wait 7", "wait 1");
		Assert.Contains("background menu: offset 0.50, 0.50", _out[2]);
		Assert.Contains("background menu: offset 0.50, 0.50", _out[4]);
		Assert.Contains("background fields: offset 0.10, 0.00", _out[6]);
		Assert.Contains("background fields: offset 0.90, 0.00", _out[7]);
		Assert.Matches("background fields: offset 0.(09|10), 0.00", _out[8]);
	}

	/// <summary>
	/// With 0 lives, the continue button is off and three free retries show. Step [3] buys 3 lives,
	/// leaving 1300 − 1250 = 50 coins, frees the continue button and turns the "3 lives" button
	/// off.
	/// </summary>
	[Fact]
	public void InGameLivesButtonsBuyLivesAndFreeTheContinueButton()
	{
		string[] _out = Game.Play(Game.Prefs("DIAMOND=1300", "LIFE=0", "#gotFuzz=1", "#curKitty=6"), "click play", "click start", "click 3 lives");
		Assert.Contains("button continue (not interactable)", _out[2]);
		Assert.Contains("text free retries: x 3", _out[2]);
		Assert.Contains("image freebie kitty: fuzz", _out[2]);
		Assert.Contains("button continue\n", _out[3]);
		Assert.Contains("button 3 lives (not interactable)", _out[3]);
		Assert.Equal(50, GameCore._instance.GetDiamonds());
	}

	/// <summary>
	/// Each button is expected to print the store address it opens.
	/// </summary>
	[Fact]
	public void RateAndMoreGamesOpenTheStorePages()
	{
		string[] _out = Game.Play(Game.Prefs(), "click rate", "click more games");
		Assert.Contains("[open] https://play.google.com/store/apps/details?id=com.evrefen.gokitty", _out[1]);
		Assert.Contains("[open] http://play.google.com/store/apps/dev?id=", _out[2]);
	}
}
