// Stand-in for the Facebook plug-in: no sign-in and no network. A login opens a session with the
// permissions asked, reauthorizing adds the publish ones, and a post is printed and answered with no
// error. Each answer comes in a later frame, as the device's does.
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public enum FacebookSessionDefaultAudience { Everyone }

public class FacebookAndroid
{
	static List<string> permissions;

	public static void init(bool printDebug) { Engine.Say("Facebook: init"); }

	public static bool isSessionValid() { return permissions != null; }

	public static List<string> getSessionPermissions() { return permissions ?? new List<string>(); }

	public static void loginWithReadPermissions(string[] asked)
	{
		Engine.Say("Facebook: login asking " + string.Join(", ", asked));
		Engine.Later(() =>
		{
			permissions = new List<string>(asked);
			FacebookManager.sessionOpenedEvent?.Invoke();
		});
	}

	public static void reauthorizeWithPublishPermissions(string[] asked, FacebookSessionDefaultAudience audience)
	{
		Engine.Say("Facebook: reauthorize asking " + string.Join(", ", asked));
		Engine.Later(() =>
		{
			permissions.AddRange(asked);
			FacebookManager.reauthorizationSucceededEvent?.Invoke();
		});
	}
}

public class FacebookManager
{
	public static Action sessionOpenedEvent;
	public static Action reauthorizationSucceededEvent;
	public static Action<Dictionary<string, object>> shareDialogSucceededEvent;
	public static Action<P31Error> shareDialogFailedEvent;
}

public class Facebook
{
	public static Facebook instance = new Facebook();

	public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
	{
		Engine.Say("Facebook: post \"" + message + "\" " + link);
		Dictionary<string, object> posted = new Dictionary<string, object> { { "message", message }, { "link", link }, { "name", linkName }, { "picture", linkToImage }, { "caption", caption } };
		Engine.Later(() => completionHandler(null, posted));
	}
}
