using UnityEngine;

/// <summary>
/// Loading screen: loads the level that levelName names, set by the screen that opened it.
/// </summary>
public class Loading : MonoBehaviour {
	public static string levelName;

	void Start () {
		Application.LoadLevel(levelName);
	}
}
