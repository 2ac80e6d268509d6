/*
 * Shows a more-games button whose texture reflects how many new game names are pending. Start adds
 * LoadXML.newgamename to an underscore-separated pending list in PlayerPrefs. A click moves that
 * list into the seen list, resets it and opens the more-games view.
 */
using UnityEngine;

public class moregamesBtn : MonoBehaviour {
GameObject count;
	GUIText countext;
	GUITexture notification;
	// Use this for initialization
	void Start () {

		string hasnew = PlayerPrefs.GetString ("newgamename");

		// A name is added only if it is a whole entry of neither the seen nor the pending list, so
		// relaunching never counts it twice.
		if (("_" + PlayerPrefs.GetString ("oldgames") + "_").IndexOf ("_" + LoadXML.newgamename + "_") < 0 && ("_" + hasnew + "_").IndexOf("_" + LoadXML.newgamename + "_") < 0) {

			PlayerPrefs.SetString ("newgamename", hasnew + "_" + LoadXML.newgamename);

				} else {
			Debug.Log("Unity no new game..");
				}
		
		// Each pending name adds one part after the split. An empty list plus one name gives "_X",
		// which splits into two parts and selects texture m1. The reset value newgms gives one
		// part and the plain m texture, and five or more names use m5.
		string[] list = PlayerPrefs.GetString ("newgamename").Split ('_');
		Debug.Log ("Unity all new games" + list.Length);
		count = GameObject.Find ("countTxt");
		if (list.Length > 1) {
			if (list.Length == 2) {
				transform.guiTexture.texture = Resources.Load ("m1") as Texture2D;
			} else if (list.Length == 3) {
				transform.guiTexture.texture = Resources.Load ("m2") as Texture2D;
			} else if (list.Length == 4) {
				transform.guiTexture.texture = Resources.Load ("m3") as Texture2D;
			} else if (list.Length == 5) {
				transform.guiTexture.texture = Resources.Load ("m4") as Texture2D;
			} else if (list.Length >= 6) {
				transform.guiTexture.texture = Resources.Load ("m5") as Texture2D;
			}

						} else {
				transform.guiTexture.texture = Resources.Load ("m") as Texture2D;

		}
					
	}

	void OnMouseDown(){
		PlayerPrefs.SetString ("oldgames", PlayerPrefs.GetString ("oldgames") + "_" + PlayerPrefs.GetString ("newgamename"));
		transform.guiTexture.texture = Resources.Load ("m") as Texture2D;
		PlayerPrefs.SetString("newgamename","newgms");
		gameConfigs.moreGames ();
	}
}
