// Stand-in for the AdMob plug-in: no ads are fetched or shown. A requested interstitial is loaded at
// once; showing it prints a line, and it is closed in a later frame.
using System;
using UnityEngine;

public class AdMobAndroid
{
	static bool loaded;

	public static void init(string publisherId) { Engine.Say("AdMob: init " + publisherId); }

	public static void requestInterstital(string unitId)
	{
		loaded = true;
		Engine.Say("AdMob: interstitial requested");
	}

	public static void displayInterstital()
	{
		if (!loaded)
		{
			Engine.Say("AdMob: no interstitial loaded");
			return;
		}
		loaded = false;
		Engine.Say("AdMob: interstitial shown");
		Engine.Later(() => AdMobAndroidManager.interstitialDismissingScreenEvent?.Invoke());
	}

	public static void hideBanner(bool shouldHide) { Engine.Say(shouldHide ? "AdMob: banner hidden" : "AdMob: banner shown"); }
}

public class AdMobAndroidManager
{
	public static Action<string> failedToReceiveAdEvent;
	public static Action interstitialDismissingScreenEvent;
}
