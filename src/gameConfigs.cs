/*
 * Persistent controller that survives scene loads and is reachable through the static mee field.
 * Start initializes the Facebook, AdMob, Chartboost, rate prompt and Flurry plugins, subscribes to
 * their events, writes a default for any missing PlayerPrefs key and then loads the Menu scene.
 * Static click-once flags gate the store links and sharing until resetAll clears them. Other code
 * calls runActions with a page name, and loadActions then runs that page's LoadXML action list in
 * order, showing ads, a rate prompt or a promo prefab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Prime31;

public class gameConfigs : MonoBehaviour 
{
	public static bool isLoggedinOnFacebook;
	public static bool haspublishpermissions;
	
	public static gameConfigs mee;
	public static int levelNo;
	
	static AndroidJavaObject pushwoosh;
	
	public static bool rateClcikedOnce;
	public static bool promoteClickOnce;
	static bool mgClickedOnce;
	static bool FbClickedOnce;
	static bool buyProClickedOnce;
	static bool gamePromoClickedOnce;
	static bool gamePromoClickedOnce2;
	
	public static int adMobsCount;
	
	public static bool sharedSuccess;
	
	/// <summary>
	/// DontDestroyOnLoad keeps this object alive across Application.LoadLevel calls, including the
	/// switch to Menu at the end of Start.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		print("AWAke function called in gameconfigs");
		
		mee = this;
	}
	
	void Start ()
	{
		// initialize FacebookManager if it isnt already
		FacebookAndroid.init( true );
		// One interstitial is requested at startup. After that, a new one is requested only when
		// the previous one is dismissed, in interstitialDismissingScreenEvent.
		AdMobAndroid.init(LoadXML.ADMOB_ID);
		AdMobAndroid.requestInterstital(LoadXML.ADMOB_ID);
		#region Admob Listeners

		AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
		AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
		
		#endregion
		ChartboostAndroid.init(LoadXML.CHARTBOOST_ID,LoadXML.CHARTBOOST_ID2,true);

		ChartboostAndroid.cacheInterstitial("splash-screen");
		ChartboostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;

		RateMeListener.OnRateClickedEvent += OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent += OnRemindMeClicked;
		// The arguments are days, hours, minutes and seconds, so the remind-me delay is one
		// second.
		RateMe.setRemindMeDelay(new TimeSpan(0,0,0,1));

		
		print("Not new...game configs startteddd");
		
		// Each default is written only when its key is absent, so saved progress survives
		// restarts. Flags are stored as the strings "true" and "false" and are read back by string
		// comparison, as in NoAds != "true".
		if(!PlayerPrefs.HasKey(gameEnum.Bus2unlocked))
		{
			PlayerPrefs.SetString(gameEnum.Bus2unlocked,"false");
		}
		if(!PlayerPrefs.HasKey(gameEnum.Bus3unlocked))
		{
			PlayerPrefs.SetString(gameEnum.Bus3unlocked,"false");
		}
		if(!PlayerPrefs.HasKey(gameEnum.Bus4unlocked))
		{
			PlayerPrefs.SetString(gameEnum.Bus4unlocked,"false");
		}
		if(!PlayerPrefs.HasKey(gameEnum.Bus5unlocked))
		{
			PlayerPrefs.SetString(gameEnum.Bus5unlocked,"false");
		}
		if(!PlayerPrefs.HasKey(gameEnum.NoAds))
		{
			PlayerPrefs.SetString(gameEnum.NoAds,"false");
		}
		if(!PlayerPrefs.HasKey(gameEnum.LevelsUnlocked))
		{
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,1);
		}
		if(!PlayerPrefs.HasKey(gameEnum.Score))
		{
			PlayerPrefs.SetInt(gameEnum.Score,0);
		}		
		
		if(!PlayerPrefs.HasKey(gameEnum.gplusclicked))
		{
			PlayerPrefs.SetString(gameEnum.gplusclicked,"false");
		}

		
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, true);


		// Menu is loaded last, so every default above is already written when menu code runs.
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// Writes the same values that Start uses as first-launch defaults, overwriting any saved
	/// progress.
	/// </summary>
	void ResetAllPlayerPrefs()
	{
		PlayerPrefs.SetString(gameEnum.Bus2unlocked,"false");
		PlayerPrefs.SetString(gameEnum.Bus3unlocked,"false");
		PlayerPrefs.SetString(gameEnum.Bus4unlocked,"false");
		PlayerPrefs.SetString(gameEnum.Bus5unlocked,"false");
		PlayerPrefs.SetString(gameEnum.gplusclicked,"false");
		PlayerPrefs.SetString(gameEnum.NoAds,"false");
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,1);
		PlayerPrefs.SetInt(gameEnum.Score,0);
	}
	
	/// <summary>
	/// Sets every bus flag and gplusclicked to "true", with 15 unlocked levels and a score of 100.
	/// NoAds is left unchanged.
	/// </summary>
	void UnlockAllPlayerPrefs()
	{
		PlayerPrefs.SetString(gameEnum.Bus2unlocked,"true");
		PlayerPrefs.SetString(gameEnum.Bus3unlocked,"true");
		PlayerPrefs.SetString(gameEnum.Bus4unlocked,"true");
		PlayerPrefs.SetString(gameEnum.Bus5unlocked,"true");
		PlayerPrefs.SetString(gameEnum.gplusclicked,"true");
		PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,15);
		PlayerPrefs.SetInt(gameEnum.Score,100);
	}
	
	
	
	
		void didCacheInterstitialEvent( string location )
	{
		Debug.Log( "didCacheInterstitialEvent: " + location );
	}
	
	
	void didFinishInterstitialEvent( string param )
	{
		Debug.Log( "didFinishInterstitialEvent: " + param );
	}
	


	
	/// <summary>
	/// Clears the click-once guards so each guarded action can fire again. promoteClickOnce is not
	/// in this list, so promoUs stays blocked after its first use.
	/// </summary>
	public static void resetAll()
	{
		rateClcikedOnce = false;
		mgClickedOnce = false;
		FbClickedOnce = false;
		buyProClickedOnce = false;
		gamePromoClickedOnce = false;
		gamePromoClickedOnce2 = false;
	}

	/// <summary>
	/// Guarded by FbClickedOnce so repeated taps start only one share until resetAll runs.
	/// </summary>
	public static void postOnFacebook()
	{
		if(!FbClickedOnce)
		{
			
			FbClickedOnce = true;
			facebookfunctionforpost();
			print("facebook function statement testing.... gameConfigs.postOnFacebook()");
			
		}
	}
	
	/// <summary>
	/// Works as a chain of callbacks. With no valid session it logs in with read permission and
	/// waits for sessionOpenedEvent. With a session that lacks publish_actions, it requests that
	/// permission and waits for reauthorizationSucceededEvent, which calls this method again. With
	/// both, it posts and listens for the share result.
	/// </summary>
	public static void facebookfunctionforpost()
	{
		isLoggedinOnFacebook = FacebookAndroid.isSessionValid(  );
		haspublishpermissions = FacebookAndroid.getSessionPermissions().Contains( "publish_actions" );

		if( !isLoggedinOnFacebook )
		{
			FacebookAndroid.loginWithReadPermissions( new string[] { "email" } );
			FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
			print("facebook test sam new.........facebookfunctionforpost()"   );
			
	
			
		}
		else
		{
			if(haspublishpermissions)
			{
				Facebook.instance.postMessageWithLinkAndLinkToImage("Play the best Bus simulator games ", "https://play.google.com/store/apps/details?id=com.calvivia.bussimulator3d", "Airport Bus Simulator 3D", "http://bribevia.com/mg/bussimulator3d/main.png", string.Empty, completionHandler);
				FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
				FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
				
			}
			else
			{
				print("facebook test sam new.........facebookfunctionforpost()...2"   );
				FacebookAndroid.reauthorizeWithPublishPermissions( new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Everyone );
				FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
			}
			print("facebook test sam new.........facebookfunctionforpost()...3"   );
		}
	}
	
	/// <summary>
	/// Removes itself first, so a later session event does not request publish permission a second
	/// time, then continues the chain.
	/// </summary>
	public static void sessionOpenedEvent()
	{
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookAndroid.reauthorizeWithPublishPermissions( new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Everyone );
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
	}
	
	
	public static void reauthorizationSucceededEvent()
	{
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
		
		facebookfunctionforpost();
	}
	
	
	public static void shareDialogSucceededEvent(Dictionary<string, object> dict)
	{
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
		Debug.Log( "shareDialogSucceededEvent" );
		Utils.logObject( dict );
		sharedSuccess = true;
	}
	
	
	public static void shareDialogFailedEvent(P31Error error)
	{
		FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		Debug.Log( "shareDialogFailedEvent" );
		

	}

/// <summary>
/// A null error means the post went through. In that case the second bus is unlocked by writing
/// Bus2unlocked.
/// </summary>
public static void completionHandler( string error, object result )
{
    if( error != null )
        Debug.LogError( error );
    else
	{
        Utils.logObject( result );
		PlayerPrefs.SetString(gameEnum.Bus2unlocked,"true");
				
	}
}
	/// <summary>
	/// Opens the more-games view through WebViewTest.mee, but only while mgClickedOnce is false.
	/// </summary>
	public static void moreGames()
	{
		if(!mgClickedOnce)
			{
			WebViewTest.mee.myStart();
			}
	}
	
	
	/// <summary>
	/// rateUs and buyPro open the same store page, each at most once until resetAll runs.
	/// </summary>
	public static void rateUs()
	{
		if(!rateClcikedOnce)
		{
			Application.OpenURL("market://details?id=com.calvivia.bussimulator3d");
			rateClcikedOnce = true;
		}
	}

	
	public static void buyPro()
	{
		if(!buyProClickedOnce)
		{
			Application.OpenURL("market://details?id=com.calvivia.bussimulator3d");
			buyProClickedOnce = true;
		}
	}
	
	public static void promoUs()
	{
		if(!promoteClickOnce)
		{
			Application.OpenURL(LoadXML.imgLinkTo);
			promoteClickOnce = true;
		}
	}

//AdMob control

	public static bool AdMobReqDone = true;

	void failedToReceiveAdEvent(string error)
	{
	}
	/// <summary>
	/// Records the dismissal time and marks the request as pending; Update sets AdMobReqDone back
	/// to true ten seconds later. A new interstitial is requested at once for the next showAdMobAd
	/// call.
	/// </summary>
	void interstitialDismissingScreenEvent()
	{
		delaytoAdMobReq = Time.time;
		AdMobReqDone = false;
		AdMobAndroid.requestInterstital(LoadXML.ADMOB_ID);
		Debug.Log("interstitialDismissingScreenEvent");
	}

	public static float delaytoAdMobReq = 0;
	/// <summary>
	/// The start value of -60 lets the first ad pass the timer check early. With an AdmobTimer of
	/// 30, Time.time &gt; -60 + 30 holds from launch.
	/// </summary>
	public static float adshowenAt = -60f;
	public static bool rated;
	public static bool backClicked = false;


	/// <summary>
	/// Shows an interstitial only when AdmobTimer seconds have passed since the last one and NoAds
	/// is not "true". Once adMobsCount exceeds AdmobMaxReq, the Chartboost interstitial is shown
	/// instead. For example, with AdmobMaxReq 3, counts 0 to 3 use AdMob and the fifth ad uses
	/// Chartboost.
	/// </summary>
	private void showAdMobAd(){
		if(Time.time > adshowenAt + LoadXML.AdmobTimer && PlayerPrefs.GetString(gameEnum.NoAds) != "true"){
			if(adMobsCount > LoadXML.AdmobMaxReq){

				adshowenAt = Time.time;
				ChartboostAndroid.showInterstitial("splash-screen");

			}else{
				adshowenAt = Time.time;
				AdMobAndroid.displayInterstital();
			

			}

			adMobsCount ++;
			print("showAdMobAd adMobsCount" + adMobsCount);
		}else{
			print("no showadmob");
		}
	

	}

	//Check for pause click rate

	private void forRateCheck(){
		// In Unity, the Escape key maps to the Android back button. It closes the more-games web
		// view if it is showing, otherwise calls myStart2. It also sets backClicked, which the
		// rate dialog handlers clear.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("unity Clicked...onEscp");
			backClicked = true;
			if(WebViewTest.ismoreGamesShowing == true){
				Debug.Log("unityy Hidinggg clicked hidWebView");
				
				WebViewTest.mee.hidWebView();
			}else{
				Debug.Log("unityy showing queit add...");
				WebViewTest.mee.myStart2();
			}
		}
	}

	public void OnRateClicked()
	{
		backClicked = false;
		Debug.Log( "RateMePluginExample - Rate button clicked");
	}
	
	
	public void OnRemindMeClicked()
	{
		
		
		Debug.Log( "Rate RemindMe button clicked backClicked" + backClicked);
		
		backClicked = false;
	}

	
	

/// <summary>
/// Runs resetAll whenever this persistent object is disabled, including when it is destroyed.
/// </summary>
void OnDisable()
	{
		resetAll();
	
	}

void Update(){
		 forRateCheck();
		if(Time.time > delaytoAdMobReq + 10f && AdMobReqDone == false){
			AdMobReqDone = true;

		}


}


	/// <summary>
	/// The banner is hidden before any page actions run. Known page names run their LoadXML list
	/// and log a Flurry event, with the level pages tagged by JControlledCar.currentlevel. Any
	/// other string is only logged as an event.
	/// </summary>
	public void runActions(string actionn){
		print("Unittyy Running Actions"+actionn);
		AdMobAndroid.hideBanner(true);

		if(actionn == LoadXML.MENU_page){

			loadActions(LoadXML.MENUfs);
		
			FlurryAndroid.logEvent("Menu");

		}else if(actionn == LoadXML.INGAME_page){
			loadActions(LoadXML.INGAMEfs);

			FlurryAndroid.logEvent("Level "+JControlledCar.currentlevel);
			
		}else if(actionn == LoadXML.LEVELCOMPLETE_page){
			loadActions(LoadXML.LEVELCOMPLETEfs);

			FlurryAndroid.logEvent("Complete Lvl "+JControlledCar.currentlevel);
		}else if(actionn == LoadXML.LEVELFAIL_page){
			loadActions(LoadXML.LEVELFAILfs);
			FlurryAndroid.logEvent("Try Again Lvl "+JControlledCar.currentlevel);
		}else{
			FlurryAndroid.logEvent( actionn);
		}

		 
	}

	/// <summary>
	/// Loop state is kept in fields, so after loadActions returns they hold the last action and the
	/// list count.
	/// </summary>
	private string actionn = string.Empty;
	int k = 0;
	/// <summary>
	/// Loads the actions passed.
	/// </summary>
	/// <param name="allActions">All actions.</param>
	private void loadActions(List<string> allActions){

		// Actions run in list order, and unknown names are skipped. The Chartboost action checks
		// NoAds itself, while the AdMob action goes through the timer and NoAds check in
		// showAdMobAd.
		for(k=0;k < allActions.Count;k++){
			actionn = allActions[k];
			Debug.Log("unity Run Action****************" + actionn);
			if(actionn == LoadXML.ACTION_Admob){
				showAdMobAd();
			
			}else if(actionn == LoadXML.ACTION_Chart){

				if(PlayerPrefs.GetString(gameEnum.NoAds) != "true"){

					ChartboostAndroid.showInterstitial("splash-screen");

				}
			}else if(actionn == LoadXML.ACTION_Rate){
				RateMe.askToRate(APP_ID, "Congratulationsss..", "Please Rate Airport Bus Simulator 3D", "Rate", null, "Cancle");
			}else if(actionn == LoadXML.ACTION_Promo){
				print("can load Promo Img");
				Instantiate(Resources.Load("PromoSet"));

			
			}
		}

	}
	
	public static string APP_ID = "com.calvivia.bussimulator3d";

}
