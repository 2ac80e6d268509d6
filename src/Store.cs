/*
 * Runs an in-app store screen. On start it sets up Google Play billing, subscribes to its purchase
 * and inventory events, asks which items are owned, then sizes and animates the store textures
 * with iTween and hides the locks of owned items. Each frame, a held mouse button is hit-tested
 * against the buttons, and a product button starts a purchase only while its lock is shown and no
 * purchase is pending. Purchase and inventory results write unlock flags to PlayerPrefs and rerun
 * checkLocks, which reads those flags to hide locks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class Store : MonoBehaviour
{

	// GUITextures
	GUITexture background;
	GUITexture brsh;
	GUITexture lboard;
	GUITexture google;
	GUITexture achiev;
	GUITexture home;
	GUITexture lvlcomtext;
	GUITexture lvlcombox;
	GUITexture next;
	GUITexture title;
	GUITexture mgames;
	GUITexture fb;
	GUITexture lvltext;
	GUITexture noads;
	GUITexture trucks;
	GUITexture levels;
	/// <summary>
	/// lockTex1, lockTex2 and lockTex3 sit over the noads, trucks and levels buttons. An active
	/// lock means the item can still be bought, so both clicking and hiding depend on its active
	/// state.
	/// </summary>
	GUITexture lockTex1;
	GUITexture lockTex2;
	GUITexture lockTex3;
	
	// GUITextures' positions
	Vector3 _titlePos = new Vector3 (.45f, .81f, 1f);
	/// <summary>
	/// Where these are used in Start, only the y component is passed to iTween.MoveTo as the target
	/// height.
	/// </summary>
	Vector3 _lvlconboxpos = new Vector3 (.01f, .079f, 1f);
	Vector3 _homepos = new Vector3 (.3f, .1f, 1f);
	Vector3 _mgamespos = new Vector3 (.37f, .08f, 1f);
	Vector3 _nextpos = new Vector3 (.44f, .075f, 1f);
	Vector3 _fbpos = new Vector3 (.15f, .06f, 1f);
	Vector3 _lvlcomtxtpos = new Vector3 (.15f, .67f, 1f);
	Vector3 _lvltxtpos = new Vector3 (.06f, .75f, 1f);
	Vector3 _lboardpos = new Vector3 (.01f, .0f, 1f);
	Vector3 _googlepos = new Vector3 (.632f, .09f, 1f);
	Vector3 _achpos = new Vector3 (.1f, .0f, 1f);
	Vector3 _brshpos = new Vector3 (.2f, .2f, 1f);
	Vector3 _noadspos = new Vector3 (.23f, .35f, 1f);
	Vector3 _truckspos = new Vector3 (.23f, .35f, 1f);
	Vector3 _levelspos = new Vector3 (.23f, .35f, 1f);
	Vector3 _lock1pos = new Vector3 (.23f, .28f, 1f);
	Vector3 _lock2pos = new Vector3 (.23f, .28f, 1f);
	Vector3 _lock3pos = new Vector3 (.23f, .28f, 1f);
	
	int nextlevel;
	
	/// <summary>
	/// Set when a purchase request is sent and cleared by purchase success or failure, so a button
	/// held over many frames sends one request.
	/// </summary>
	bool onTimeclick;
	bool mgamesclicked;
	
	// The SKUs of all our items. These should match the product Ids you setup in the Google Play console.
	static string[] skus = new string[]
	{
		"com.calvivia.bussimulator3d.noads",
		"com.calvivia.bussimulator3d.unlockallbus",
		"com.calvivia.bussimulator3d.unlockallbusandlevels"
	};
	
	void Start ()
	{
		// set the Google Play store public key so GoogleIAB can verify purchases and restores
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init( key );
		
		// The same method references are removed in OnDisable. They are added before
		// queryInventory so the inventory result has a listener.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

	
		onTimeclick = false;
		
		GoogleIAB.queryInventory( skus ); 
		
		//create and resize GUITextures
		
		background = GameObject.Find("BG").guiTexture;
		// Sizes come from Screen.width in pixels. On a 1080-pixel-wide screen, home and mgames get
		// 120 by 108, the product buttons about 317.6 by 216, and each lock 135 by 67, since
		// integer division drops the fraction.
		background.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		
		
		home = GameObject.Find ("home").guiTexture;
		home.pixelInset = new Rect(0, 0, Screen.width/9, Screen.width/10);
		
		mgames = GameObject.Find ("mgames").guiTexture;
		mgames.pixelInset = new Rect(0, 0, Screen.width/9, Screen.width/10);

		title = GameObject.Find ("title").guiTexture; 
		title.pixelInset = new Rect(0, 0, Screen.width/24,0);
		
		noads = GameObject.Find ("Noads").guiTexture; 
		noads.pixelInset = new Rect(0, 0, Screen.width/3.4f,Screen.width/5);
		
		trucks = GameObject.Find ("trucks").guiTexture; 
		trucks.pixelInset = new Rect(0, 0, Screen.width/3.4f,Screen.width/5);
		
		levels = GameObject.Find ("levels").guiTexture; 
		levels.pixelInset = new Rect(0, 0, Screen.width/3.4f,Screen.width/5);
		
		lockTex1 = GameObject.Find("lock1").guiTexture;
		lockTex1.pixelInset = new Rect(0, 0, Screen.width/8, Screen.width/16);
		
		lockTex2 = GameObject.Find("lock2").guiTexture;
		lockTex2.pixelInset = new Rect(0, 0, Screen.width/8, Screen.width/16);
		
		lockTex3 = GameObject.Find("lock3").guiTexture;
		lockTex3.pixelInset = new Rect(0, 0, Screen.width/8, Screen.width/16);
		
	
		//fade alpha in textures and objects
		iTween.FadeTo (background.gameObject,iTween.Hash("alpha",1,"time",.5,"delay",0,"easetype","easeincubic"));
		
		// The title fades in after 0.2 s while scaling and rising with an elastic ease. The
		// buttons and locks below start moving after a 1 s delay.
		iTween.FadeTo (title.gameObject,iTween.Hash("alpha",1,"time",1,"delay",.2,"easetype","easeincubic"));
		iTween.ScaleTo (title.gameObject,iTween.Hash("x",.10,"y",.10,"time",1,"delay",0,"easetype","easeOutElastic"));
		iTween.MoveTo (title.gameObject,iTween.Hash("y", _titlePos.y,"time",1,"delay",0,"easetype","easeOutElastic"));
		
		
		
		iTween.MoveTo (home.gameObject,iTween.Hash("y", _homepos.y,"time",.5,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo (mgames.gameObject,iTween.Hash("y", _mgamespos.y,"time",1,"delay",1,"easetype","easeOutQuint"));
		
		iTween.MoveTo (noads.gameObject,iTween.Hash("y", _noadspos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));

		iTween.MoveTo (trucks.gameObject,iTween.Hash("y", _truckspos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo (levels.gameObject,iTween.Hash("y", _levelspos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));
		
		iTween.MoveTo (lockTex1.gameObject,iTween.Hash("y", _lock1pos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo (lockTex2.gameObject,iTween.Hash("y", _lock2pos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));
		iTween.MoveTo (lockTex3.gameObject,iTween.Hash("y", _lock3pos.y,"time",.75,"delay",1,"easetype","easeOutQuint"));
		
		// Hides locks from flags saved in earlier sessions. The inventory query above reports back
		// through queryInventorySucceededEvent, which runs this again.
		checkLocks();

	}
	
	
	void Update ()
	{

		//if user click mouse
		if(Input.GetMouseButton(0)){
			
			//if you receive touch input while more games are showing, ignore the input
			if (!WebViewTest.ismoreGamesShowing) {				
				MovementControl (Input.mousePosition);
			}
		}
		
	}
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		
	}
	
	
	//function that checks the coordanates that gameobjects were clicked
	void MovementControl(Vector2 position){
		
		//if home was clicked then switch to the menu scene
		if(home.GetScreenRect().Contains(position)){
			Application.LoadLevel("Menu");
		
		}
		
		
		
		// A purchase starts only if the point is inside the button, no request is pending, and the
		// lock is still active. Once the lock is hidden the item counts as owned and clicks do
		// nothing.
		if(noads.GetScreenRect().Contains(position) && onTimeclick == false && lockTex1.gameObject.activeInHierarchy){
			
			GoogleIAB.purchaseProduct( "com.calvivia.bussimulator3d.noads", "payload that gets stored and returned" ); 

			onTimeclick = true;
		}

		if(trucks.GetScreenRect().Contains(position) && onTimeclick == false && lockTex2.gameObject.activeInHierarchy){
			
			GoogleIAB.purchaseProduct( "com.calvivia.bussimulator3d.unlockallbus", "payload that gets stored and returned" ); 
			
			
			onTimeclick = true;
		}
		
		if(levels.GetScreenRect().Contains(position) && onTimeclick == false && lockTex3.gameObject.activeInHierarchy){
			
			GoogleIAB.purchaseProduct( "com.calvivia.bussimulator3d.unlockallbusandlevels", "payload that gets stored and returned" ); 

			onTimeclick = true;
		}	

		if(mgames.GetScreenRect().Contains(position)){
			
			if(mgamesclicked == false){
				gameConfigs.moreGames();
            }
		}
		
			
	}
	
	/// <summary>
	/// Each lock is hidden only when every flag it needs is the string "true"; any other stored
	/// value keeps it shown. Locks are only hidden here, never shown again.
	/// </summary>
	void checkLocks(){
		
		if(PlayerPrefs.GetString(gameEnum.NoAds) == "true" && lockTex1){
			lockTex1.gameObject.SetActive(false);
		}
		
		if(PlayerPrefs.GetString(gameEnum.Bus2unlocked) == "true" &&
			PlayerPrefs.GetString(gameEnum.Bus3unlocked) == "true" &&
			PlayerPrefs.GetString(gameEnum.Bus4unlocked) == "true" &&
			PlayerPrefs.GetString(gameEnum.Bus5unlocked) == "true" &&
			PlayerPrefs.GetString(gameEnum.gplusclicked) == "true" && lockTex2){
			
			lockTex2.gameObject.SetActive(false);
		}
		
		// The levels lock needs the same five flags as the trucks lock, plus LevelsUnlocked of at
		// least 10. The levels purchase stores 11, which passes; buying the trucks item alone
		// never hides this lock.
		if(PlayerPrefs.GetInt(gameEnum.LevelsUnlocked) >= 10 && lockTex3.gameObject.activeInHierarchy &&
			PlayerPrefs.GetString(gameEnum.Bus2unlocked) == "true" &&
			PlayerPrefs.GetString(gameEnum.Bus3unlocked) == "true" &&
			PlayerPrefs.GetString(gameEnum.Bus4unlocked) == "true" &&
			PlayerPrefs.GetString(gameEnum.Bus5unlocked) == "true" &&
			PlayerPrefs.GetString(gameEnum.gplusclicked) == "true" && lockTex3){
		
			lockTex3.gameObject.SetActive(false);
		
		}
	}
	
	/// <summary>
	/// Records the flags for the bought product ID and hides its lock at once. It then reruns
	/// checkLocks so locks of overlapping items also update; for example, the levels bundle sets
	/// all bus flags, which hides lockTex2 too.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
	
        onTimeclick = false;

        if(purchase.productId == "com.calvivia.bussimulator3d.noads"){
          
			PlayerPrefs.SetString(gameEnum.NoAds,"true");
			
			lockTex1.gameObject.SetActive(false);
        }
			
		if(purchase.productId == "com.calvivia.bussimulator3d.unlockallbus"){
			
			PlayerPrefs.SetString(gameEnum.Bus2unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Bus3unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Bus4unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Bus5unlocked,"true");
			PlayerPrefs.SetString(gameEnum.gplusclicked,"true");

			
			lockTex2.gameObject.SetActive(false);
		}
		if(purchase.productId == "com.calvivia.bussimulator3d.unlockallbusandlevels"){
			
			PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,11);
			PlayerPrefs.SetString(gameEnum.Bus2unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Bus3unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Bus4unlocked,"true");
			PlayerPrefs.SetString(gameEnum.Bus5unlocked,"true");
			PlayerPrefs.SetString(gameEnum.gplusclicked,"true");
	

			
			lockTex3.gameObject.SetActive(false);
		}
			
		checkLocks();
		
	
		
	}
	
	/// <summary>
	/// Clearing the pending flag lets another button start a purchase. Querying again lets owned
	/// items be restored through queryInventorySucceededEvent.
	/// </summary>
	void purchaseFailedEvent(string error)
	{
		
		onTimeclick = false;
		
		GoogleIAB.queryInventory( skus );
	}
	
	void queryInventoryFailedEvent(string error)
	{
	}
	
	/// <summary>
	/// Rebuilds ownership from the store's list: each returned purchase writes the same flags as
	/// purchaseSucceededEvent, then checkLocks hides the matching locks. Flags are only set, never
	/// cleared, so an item absent from the list keeps its saved state. The skus parameter hides the
	/// static field here and is only logged.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
      
			foreach (GooglePurchase purchase in purchases)
			{
			
			if(purchase.productId == "com.calvivia.bussimulator3d.noads"){

				PlayerPrefs.SetString(gameEnum.NoAds,"true");
				
			}
				
			if(purchase.productId == "com.calvivia.bussimulator3d.unlockallbus"){
				

				PlayerPrefs.SetString(gameEnum.Bus2unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Bus3unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Bus4unlocked,"true");
				PlayerPrefs.SetString(gameEnum.Bus5unlocked,"true");
				PlayerPrefs.SetString(gameEnum.gplusclicked,"true");

			}
				
				if(purchase.productId == "com.calvivia.bussimulator3d.unlockallbusandlevels"){
					
					PlayerPrefs.SetInt(gameEnum.LevelsUnlocked,11);
					PlayerPrefs.SetString(gameEnum.Bus2unlocked,"true");
					PlayerPrefs.SetString(gameEnum.Bus3unlocked,"true");
					PlayerPrefs.SetString(gameEnum.Bus4unlocked,"true");
					PlayerPrefs.SetString(gameEnum.Bus5unlocked,"true");
					PlayerPrefs.SetString(gameEnum.gplusclicked,"true");				
				}
			}

			
		checkLocks();
	}
	
}
