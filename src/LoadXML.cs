using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Reads the game's settings (Resources/settings.xml) in Awake, before gameConfigs starts: the ad
/// ids and limits, each page's actions, the promo link and the newest game's name.
/// </summary>
public class LoadXML : MonoBehaviour {
	// Page and action names, as the settings file writes them.
	public const string MENU_page = "Menu";
	public const string INGAME_page = "InGame";
	public const string LEVELCOMPLETE_page = "LevelComplete";
	public const string LEVELFAIL_page = "LevelFail";
	public const string ACTION_Admob = "Admob";
	public const string ACTION_Chart = "Chart";
	public const string ACTION_Rate = "Rate";
	public const string ACTION_Promo = "Promo";

	public static string ADMOB_ID;
	public static string CHARTBOOST_ID;
	public static string CHARTBOOST_ID2;
	public static float AdmobTimer;
	public static int AdmobMaxReq;
	public static List<string> MENUfs, INGAMEfs, LEVELCOMPLETEfs, LEVELFAILfs;
	public static string imgLinkTo;
	public static string newgamename;

	void Awake () {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml((Resources.Load("settings") as TextAsset).text);
		XmlElement root = doc.DocumentElement;

		ADMOB_ID = root["ADMOB_ID"].InnerText;
		CHARTBOOST_ID = root["CHARTBOOST_ID"].InnerText;
		CHARTBOOST_ID2 = root["CHARTBOOST_ID2"].InnerText;
		AdmobTimer = float.Parse(root["AdmobTimer"].InnerText, CultureInfo.InvariantCulture);
		AdmobMaxReq = int.Parse(root["AdmobMaxReq"].InnerText);
		imgLinkTo = root["imgLinkTo"].InnerText;
		newgamename = root["newgamename"].InnerText;

		MENUfs = actions(root, MENU_page);
		INGAMEfs = actions(root, INGAME_page);
		LEVELCOMPLETEfs = actions(root, LEVELCOMPLETE_page);
		LEVELFAILfs = actions(root, LEVELFAIL_page);
	}

	// A page's actions are written comma-separated in the element named after the page.
	List<string> actions (XmlElement root, string page) {
		return new List<string>(root[page].InnerText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
	}
}
