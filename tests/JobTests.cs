/*
 * Runs each job in shared/jobs.md through the example's scenes frame by frame. Every test starts
 * with Game.Launch, which restores the statics, clears paid items and, unless told to keep them,
 * clears PlayerPrefs. The test then opens scenes, taps, presses keys or waits, and checks
 * PlayerPrefs, the scene's objects and Engine.output. Game.Said counts output lines by prefix, so
 * each count covers all matching lines logged up to that point. Game.Open runs two frames before
 * anything is checked, and a test adds Engine.Frame where it needs a result that appears a frame
 * later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/jobs.md, run as the engine runs it: the example's scenes, frame by frame.
public class JobTests
{
	/// <summary>
	/// Store product ids: the Noads tap should log a buy request for the first one, and marking the
	/// second one paid should unlock every bus.
	/// </summary>
	const string NoAdsSku = "com.calvivia.bussimulator3d.noads", AllBusSku = "com.calvivia.bussimulator3d.unlockallbus";

	[Fact]
	public void StartUpSetsUpPluginsAndMissingDefaultsThenOpensTheMenu()
	{
		// A first launch with nothing saved: the menu is loaded, each plugin logs its init line,
		// and the missing defaults are written (bus 3 "false", one level unlocked).
		Game.Launch();
		Assert.Equal("Menu", Engine.loadedLevel);
		foreach (string line in new[] { "Facebook: init", "AdMob: init YOUR_ADMOB_ID", "AdMob: interstitial requested", "Chartboost: init YOUR_CHARTBOOST_APP_ID", "didCacheInterstitialEvent: splash-screen", "Rate dialog: remind delay 00:00:01", "Flurry: session started" })
			Assert.Contains(line, Engine.output);
		Assert.Equal("false", PlayerPrefs.GetString(gameEnum.Bus3unlocked));
		Assert.Equal(1, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));

		// Values saved before a relaunch survive it, so defaults are written only when a key is
		// missing.
		PlayerPrefs.SetString(gameEnum.Bus3unlocked, "true");
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, 7);
		Game.Launch(keepSaved: true);
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.Bus3unlocked));
		Assert.Equal(7, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		// The gameConfigs object can still be found after the Store scene has loaded.
		Game.Open("Store");
		Assert.True(Game.Shown("gameConfigs"));
	}

	[Fact]
	public void StoreAsksBillingAndUnlocksOnlyWhatIsPaid()
	{
		Game.Launch();
		Game.Open("Store");
		Assert.Equal(.35f, GameObject.Find("Noads").transform.position.y);
		// After the extra frame, the tap has logged one buy request and two billing queries in
		// total. Nothing is marked paid, so lock1 stays and NoAds stays "false".
		Game.Tap("Noads");
		Engine.Frame();
		Assert.Equal(1, Game.Said("Billing: buy " + NoAdsSku));
		Assert.Equal(2, Game.Said("Billing: query"));
		Assert.True(Game.Shown("lock1"));
		Assert.Equal("false", PlayerPrefs.GetString(gameEnum.NoAds));

		// The product is already paid when trucks is tapped, so the tap unlocks bus 5 and hides
		// lock2 at once.
		GoogleIAB.markPaid(AllBusSku);
		Game.Tap("trucks");
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.Bus5unlocked));
		Assert.False(Game.Shown("lock2"));

		// While the more-games view is open, tapping levels must log no buy request. Escape closes
		// the view, as the back-key test shows, and home then returns to Menu.
		Game.Tap("mgames");
		Assert.True(WebViewTest.ismoreGamesShowing);
		Game.Tap("levels");
		Assert.Equal(0, Game.Said("Billing: buy com.calvivia.bussimulator3d.unlockallbusandlevels"));
		Engine.Key(KeyCode.Escape);
		Game.Tap("home");
		Assert.Equal("Menu", Engine.loadedLevel);
	}

	[Fact]
	public void VehicleSelectionShowsTheHeldThumbnailsModelAndLoadsItsLevel()
	{
		Game.Launch();
		Game.Open("Selection");
		// A click at (100,420) before any vehicle is chosen leaves selectedflight null and stays
		// in Selection.
		Engine.Click(100, 420);
		Assert.Null(flightselection.selectedflight);
		Assert.Equal("Selection", Engine.loadedLevel);

		// While the press at (746,300) is held, truck3's model replaces truck1's. The later click
		// at (280,240) selects flight3 and loads world1 through Loading.levelName.
		Engine.Press(746, 300);
		Assert.True(Game.Shown("truck3"));
		Assert.False(Game.Shown("truck1"));
		Engine.Release(746, 300);
		Engine.Click(280, 240);
		Assert.Equal("flight3", flightselection.selectedflight);
		Assert.Equal("world1", Loading.levelName);
		Assert.Equal("world1", Engine.loadedLevel);
	}

	[Fact]
	public void TriggerRecordsItsNameOnlyWhenTheFrontTouchesIt()
	{
		Game.Launch();
		Game.Open("world1");
		// A touch by front sets isfront to the trigger's name, and a touch by any other object,
		// here bus, sets it back to "".
		Engine.Touch(GameObject.Find("trigger1"), GameObject.Find("front"));
		Assert.Equal("trigger1", frontcheck.isfront);
		Engine.Touch(GameObject.Find("trigger1"), GameObject.Find("bus"));
		Assert.Equal("", frontcheck.isfront);
	}

	[Fact]
	public void LandingSoundStopsFifteenSecondsAfterTheSceneStarts()
	{
		Game.Launch();
		Game.Open("world1");
		AudioSource sound = GameObject.Find("bus").GetComponent<AudioSource>();
		// The two waits fall on either side of 15 s: the sound is still playing at 14.8 s and has
		// stopped at 15.1 s.
		Engine.Wait(14.8f);
		Assert.True(sound.isPlaying);
		Engine.Wait(.3f);
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void MoreGamesBadgeCountsTheNewGameOnceAndClearsOnTap()
	{
		// Launching twice still stores the new game only once, so the badge counts one pending
		// game (m1).
		Game.Launch();
		Game.Launch(keepSaved: true);
		Assert.Equal("_NewestGame", PlayerPrefs.GetString("newgamename"));
		Assert.Equal("m1", GameObject.Find("moregames").guiTexture.texture.name);

		// Tapping clears the badge and opens the view, and the badge stays clear after a relaunch.
		// Only a different LoadXML.newgamename brings m1 back.
		Game.Tap("moregames");
		Assert.Equal("m", GameObject.Find("moregames").guiTexture.texture.name);
		Assert.True(WebViewTest.ismoreGamesShowing);
		Game.Launch(keepSaved: true);
		Assert.Equal("m", GameObject.Find("moregames").guiTexture.texture.name);

		LoadXML.newgamename = "Newest";
		Game.Open("Menu");
		Assert.Equal("m1", GameObject.Find("moregames").guiTexture.texture.name);
	}

	[Fact]
	public void SwipeOnTheGearMovesItRight()
	{
		Game.Launch();
		Game.Open("world1");
		// This drag starts on the gear and goes 100 px to the right, which moves its inset to x
		// 80.
		Engine.Drag(720, 100, 820, 100);
		Assert.Equal(80, GameObject.Find("gear").guiTexture.pixelInset.x);
	}

	[Fact]
	public void FacebookShareLogsInGainsPublishPostsOnceAndRewards()
	{
		Game.Launch();
		// The two calls come before the half-second wait, yet only one login, one reauthorize and
		// one post are logged. Split(' ')[1] keeps the word after "Facebook:", so "Facebook: post"
		// becomes "post". The finished post unlocks bus 2.
		gameConfigs.postOnFacebook();
		gameConfigs.postOnFacebook();
		Engine.Wait(.5f);
		Assert.Equal(new[] { "login", "reauthorize", "post" }, Engine.output.Where(l => l.StartsWith("Facebook: ") && l != "Facebook: init").Select(l => l.Split(' ')[1]));
		Assert.Equal("true", PlayerPrefs.GetString(gameEnum.Bus2unlocked));

		// After resetAll a second post goes out without a second login.
		gameConfigs.resetAll();
		gameConfigs.postOnFacebook();
		Assert.Equal(2, Game.Said("Facebook: post"));
		Assert.Equal(1, Game.Said("Facebook: login"));
	}

	[Fact]
	public void ScreenActionsRunEachPagesConfiguredActions()
	{
		Game.Launch();
		// Each action configured for a page logs exactly once when that page runs.
		gameConfigs.mee.runActions(LoadXML.MENU_page);
		foreach (string line in new[] { "AdMob: banner hidden", "AdMob: interstitial shown", "Rate dialog: Congratulationsss..", "Flurry: event Menu" })
			Assert.Equal(1, Game.Said(line));
		gameConfigs.mee.runActions(LoadXML.INGAME_page);
		Assert.Equal(1, Game.Said("Chartboost: interstitial shown"));
		gameConfigs.mee.runActions(LoadXML.LEVELCOMPLETE_page);
		Assert.True(Game.Shown("PromoSet(Clone)"));
		gameConfigs.mee.runActions(LoadXML.LEVELFAIL_page);
		// Skip(1) drops the menu page's "event Menu" line, so the rest are the in-game,
		// level-complete and level-fail events, in that order.
		Assert.Equal(new[] { "Flurry: event Level 0", "Flurry: event Complete Lvl 0", "Flurry: event Try Again Lvl 0" }, Engine.output.Where(l => l.StartsWith("Flurry: event")).Skip(1));

		// Shop is not one of the LoadXML page constants. Running it logs only the running line, a
		// hidden banner and a Flurry event named after it.
		int shown = Engine.output.Count;
		gameConfigs.mee.runActions("Shop");
		Assert.Equal(new[] { "Unittyy Running ActionsShop", "AdMob: banner hidden", "Flurry: event Shop" }, Engine.output.Skip(shown));
	}

	[Fact]
	public void ClosedInterstitialIsRequestedAgainAndReqDoneReturnsAfterTenSeconds()
	{
		Game.Launch();
		// One frame after the menu's interstitial, a second request is logged, yet AdMobReqDone
		// stays false until 10 s have passed: false at 9.9 s, true at 10.1 s.
		gameConfigs.mee.runActions(LoadXML.MENU_page);
		Engine.Frame();
		Assert.False(gameConfigs.AdMobReqDone);
		Assert.Equal(2, Game.Said("AdMob: interstitial requested"));
		Engine.Wait(9.9f);
		Assert.False(gameConfigs.AdMobReqDone);
		Engine.Wait(.2f);
		Assert.True(gameConfigs.AdMobReqDone);
	}

	[Fact]
	public void BackClosesTheMoreGamesViewElseShowsTheQuitPromptThatTheNextBackCloses()
	{
		// The first Escape closes the open view. With nothing open, the next Escape shows the quit
		// prompt in the same view, and a third Escape closes that.
		Game.Launch();
		gameConfigs.moreGames();
		Assert.True(WebViewTest.ismoreGamesShowing);
		Engine.Key(KeyCode.Escape);
		Assert.False(WebViewTest.ismoreGamesShowing);
		Engine.Key(KeyCode.Escape);
		Assert.True(WebViewTest.ismoreGamesShowing);
		Assert.Equal(1, Game.Said("Java: WebViewPlugin.showQuitPrompt"));
		Engine.Key(KeyCode.Escape);
		Assert.False(WebViewTest.ismoreGamesShowing);
	}

	[Fact]
	public void LinksOpenOnceUntilResetAllAndThePromoOnceARun()
	{
		Game.Launch();
		// Two passes, each calling every link twice and then resetAll. Only the first call in a
		// pass opens the store link, so rateUs and buyPro give 2 × 2 = 4 lines. The promo opens
		// once for the whole run, because resetAll does not re-arm it.
		for (int i = 0; i < 2; i++)
		{
			gameConfigs.rateUs();
			gameConfigs.buyPro();
			gameConfigs.promoUs();
			gameConfigs.rateUs();
			gameConfigs.buyPro();
			gameConfigs.promoUs();
			gameConfigs.resetAll();
		}
		Assert.Equal(4, Game.Said("Open URL market://details?id=com.calvivia.bussimulator3d"));
		Assert.Equal(1, Game.Said("Open URL market://details?id=YOUR_PROMOTED_APP_ID"));
	}

	[Fact]
	public void RateDialogAnswersReachGameConfigsAndClearBackClicked()
	{
		Game.Launch();
		// Each pass: Escape sets backClicked, the menu page shows the rate dialog, and the answer
		// is taken; one frame later backClicked is clear. The loop gives each answer once.
		foreach (bool rate in new[] { true, false })
		{
			Engine.Key(KeyCode.Escape);
			Assert.True(gameConfigs.backClicked);
			gameConfigs.mee.runActions(LoadXML.MENU_page);
			Assert.True(RateMe.answer(rate));
			Engine.Frame();
			Assert.False(gameConfigs.backClicked);
		}
		Assert.Equal(1, Game.Said("RateMePluginExample - Rate button clicked"));
		Assert.Equal(1, Game.Said("Rate RemindMe button clicked"));
	}
}
