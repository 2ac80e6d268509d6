/*
 * Checks the rules behind the jobs, each case starting from a fresh Game.Launch. The tests set
 * PlayerPrefs or LoadXML statics directly, then open a scene or run a page's actions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases together.
public class RuleTests
{
	[Fact]
	public void StoreLocksHideOnlyWhenEveryConditionHolds()
	{
		// Each row sets NoAds, all four bus flags, gplus and the level count, and lists whether
		// lock1 to lock3 are shown. Row 1 hides lock1 through NoAds alone but keeps lock2 and
		// lock3 with gplus false. Rows 2 and 3 differ only in levels, so lock3 hides at 10 but not
		// at 9.
		var cases = new[]
		{
			new { noAds = "true", buses = "true", gplus = "false", levels = 15, locks = new[] { false, true, true } },
			new { noAds = "false", buses = "true", gplus = "true", levels = 9, locks = new[] { true, false, true } },
			new { noAds = "false", buses = "true", gplus = "true", levels = 10, locks = new[] { true, false, false } },
		};
		foreach (var c in cases)
		{
			Game.Launch();
			PlayerPrefs.SetString(gameEnum.NoAds, c.noAds);
			foreach (string bus in new[] { gameEnum.Bus2unlocked, gameEnum.Bus3unlocked, gameEnum.Bus4unlocked, gameEnum.Bus5unlocked })
				PlayerPrefs.SetString(bus, c.buses);
			PlayerPrefs.SetString(gameEnum.gplusclicked, c.gplus);
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked, c.levels);
			Game.Open("Store");
			Assert.Equal(c.locks, new[] { Game.Shown("lock1"), Game.Shown("lock2"), Game.Shown("lock3") });
		}
	}

	[Fact]
	public void StoreRestoresOwnedItemsWhenItOpens()
	{
		Game.Launch();
		// The combined product is paid before the store opens. After one more frame the store
		// restores it: 11 levels unlocked, lock2 and lock3 hidden, and lock1 still shown because
		// NoAds is unset.
		GoogleIAB.markPaid("com.calvivia.bussimulator3d.unlockallbusandlevels");
		Game.Open("Store");
		Engine.Frame();
		Assert.Equal(11, PlayerPrefs.GetInt(gameEnum.LevelsUnlocked));
		Assert.Equal(new[] { true, false, false }, new[] { Game.Shown("lock1"), Game.Shown("lock2"), Game.Shown("lock3") });
	}

	[Fact]
	public void AdMobShowsOncePerTimerNeverWithNoAdsAndGivesWayToChartboostPastMaxReq()
	{
		Game.Launch();
		// With the menu limited to the AdMob action, a second run within the timer shows nothing.
		// After AdmobTimer + 1 s it shows again.
		LoadXML.MENUfs = new List<string> { LoadXML.ACTION_Admob };
		gameConfigs.mee.runActions(LoadXML.MENU_page);
		Engine.Frame();
		gameConfigs.mee.runActions(LoadXML.MENU_page);
		Assert.Equal(1, Game.Said("AdMob: interstitial shown"));
		Engine.Wait(LoadXML.AdmobTimer + 1);
		gameConfigs.mee.runActions(LoadXML.MENU_page);
		Assert.Equal(2, Game.Said("AdMob: interstitial shown"));

		// Once AdmobMaxReq is passed, the menu falls back to Chartboost, and the two runs show it
		// only once.
		LoadXML.AdmobMaxReq = 1;
		Engine.Wait(LoadXML.AdmobTimer + 1);
		gameConfigs.mee.runActions(LoadXML.MENU_page);
		gameConfigs.mee.runActions(LoadXML.MENU_page);
		Assert.Equal(2, Game.Said("AdMob: interstitial shown"));
		Assert.Equal(1, Game.Said("Chartboost: interstitial shown"));

		// With NoAds "true", neither the menu's AdMob nor the in-game Chartboost interstitial is
		// shown.
		PlayerPrefs.SetString(gameEnum.NoAds, "true");
		Engine.Wait(LoadXML.AdmobTimer + 1);
		gameConfigs.mee.runActions(LoadXML.MENU_page);
		gameConfigs.mee.runActions(LoadXML.INGAME_page);
		Assert.Equal(1, Game.Said("Chartboost: interstitial shown"));
		Assert.Equal(2, Game.Said("AdMob: interstitial shown"));
	}

	[Fact]
	public void BadgeShowsHowManyGamesArePendingAndAnEmptyNameAddsNone()
	{
		// With i names saved, opening Menu adds the new game, so the badge shows i + 1. For
		// example, "_a_b" gives m3.
		string[] pending = { "", "_a", "_a_b", "_a_b_c", "_a_b_c_d" };
		for (int i = 0; i < pending.Length; i++)
		{
			Game.Launch();
			PlayerPrefs.SetString("newgamename", pending[i]);
			Game.Open("Menu");
			Assert.Equal("m" + (i + 1), GameObject.Find("moregames").guiTexture.texture.name);
		}

		// With an empty LoadXML.newgamename, nothing is added: the stored list stays "" and the
		// badge shows plain m.
		Game.Launch();
		LoadXML.newgamename = "";
		PlayerPrefs.SetString("newgamename", "");
		Game.Open("Menu");
		Assert.Equal("", PlayerPrefs.GetString("newgamename"));
		Assert.Equal("m", GameObject.Find("moregames").guiTexture.texture.name);
	}

	[Fact]
	public void GearMovesOnlyPastEightyPixelsAndNotAcrossItsCurrentSide()
	{
		Game.Launch();
		Game.Open("world1");
		GUITexture gear = GameObject.Find("gear").guiTexture;
		// Each swipe starts 40 px inside the gear's current screen rect, so it moves with the
		// gear.
		System.Action<float, float> swipe = (dx, dy) =>
		{
			Rect r = gear.GetScreenRect();
			Engine.Drag(r.x + 40, r.y + 40, r.x + 40 + dx, r.y + 40 + dy);
		};
		// An 80 px swipe is not past eighty, so the inset stays where it started.
		swipe(80, 0);
		Assert.Equal(new Rect(0, -79.9f, 80, 80), gear.pixelInset);
		swipe(0, 100);
		Assert.Equal(80, gear.pixelInset.y);
		// After the +100 vertical swipe, a left swipe leaves the inset unchanged.
		swipe(-100, 0);
		Assert.Equal(new Rect(0, 80, 80, 80), gear.pixelInset);
		swipe(0, -100);
		swipe(-100, 0);
		Assert.Equal(new Rect(-80 / 18f, -80 / 1.5f, 80, 80), gear.pixelInset);
		// The right swipe sets x to 80. The following +100 vertical swipe leaves y at -80/1.5.
		swipe(100, 0);
		swipe(0, 100);
		Assert.Equal(new Rect(80, -80 / 1.5f, 80, 80), gear.pixelInset);
	}

	[Fact]
	public void FacebookPostAnsweredWithAnErrorLeavesBus2Locked()
	{
		Game.Launch();
		// A completion handler given an error logs it and does not unlock bus 2.
		gameConfigs.completionHandler("denied", null);
		Assert.Equal("false", PlayerPrefs.GetString(gameEnum.Bus2unlocked));
		Assert.Contains("Error: denied", Engine.output);
	}
}
