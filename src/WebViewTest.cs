using UnityEngine;

/// <summary>
/// More-games and quit view, shown by the device's web view through Unity's Java bridge; on the
/// first scene's object beside gameConfigs.
/// </summary>
public class WebViewTest : MonoBehaviour {
	public static bool ismoreGamesShowing;
	public static WebViewTest mee;

	AndroidJavaObject webView;

	void Awake () {
		mee = this;
		webView = new AndroidJavaObject("WebViewPlugin");
	}

	public void myStart () {
		webView.Call("showMoreGames");
		ismoreGamesShowing = true;
	}

	// Quit prompt; flagged like the more-games page so that the next Back closes it.
	public void myStart2 () {
		webView.Call("showQuitPrompt");
		ismoreGamesShowing = true;
	}

	public void hidWebView () {
		webView.Call("hide");
		ismoreGamesShowing = false;
	}
}
