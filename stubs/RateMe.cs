// Stand-in for the rate-me dialog plug-in: the dialog is a printed question. The person's answer is
// given through answer() (the example's rate and remind commands) and reaches the listeners in a
// later frame.
using System;
using UnityEngine;

public class RateMe
{
	static bool open;
	static TimeSpan remindMeDelay;

	public static void askToRate(string appId, string title, string message, string rateButton, string remindButton, string cancelButton)
	{
		open = true;
		Engine.Say("Rate dialog: " + title + " " + message + " [" + rateButton + "] [" + remindButton + "] [" + cancelButton + "]");
	}

	public static void setRemindMeDelay(TimeSpan delay)
	{
		remindMeDelay = delay;
		Engine.Say("Rate dialog: remind delay " + delay);
	}

	// The person's answer to an open dialog: rate, or remind me later; false when none is open.
	public static bool answer(bool rate)
	{
		if (!open) return false;
		open = false;
		Engine.Later(() =>
		{
			if (rate) RateMeListener.OnRateClickedEvent?.Invoke();
			else RateMeListener.OnRemindMeClickedEvent?.Invoke();
		});
		return true;
	}
}

public class RateMeListener
{
	public static Action OnRateClickedEvent;
	public static Action OnRemindMeClickedEvent;
}
