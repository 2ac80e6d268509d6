// Stand-in for the Chartboost plug-in: no ads are fetched or shown. Caching and showing an
// interstitial print a line and answer in a later frame.
using System;
using UnityEngine;

public class ChartboostAndroid
{
	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { Engine.Say("Chartboost: init " + appId); }

	public static void cacheInterstitial(string location)
	{
		Engine.Say("Chartboost: caching interstitial " + location);
		Engine.Later(() => ChartboostAndroidManager.didCacheInterstitialEvent?.Invoke(location));
	}

	public static void showInterstitial(string location)
	{
		Engine.Say("Chartboost: interstitial shown " + location);
		Engine.Later(() => ChartboostAndroidManager.didFinishInterstitialEvent?.Invoke(location));
	}
}

public class ChartboostAndroidManager
{
	public static Action<string> didCacheInterstitialEvent;
	public static Action<string> didFinishInterstitialEvent;
}
