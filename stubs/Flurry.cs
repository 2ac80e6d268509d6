// Stand-in for the Flurry analytics plug-in: nothing is sent; the session and each event are printed.
using UnityEngine;

public class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool initializeIfNeeded, bool enableCrashReporting) { Engine.Say("Flurry: session started"); }

	public static void logEvent(string eventName) { Engine.Say("Flurry: event " + eventName); }
}
