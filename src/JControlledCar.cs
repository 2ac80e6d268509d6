using UnityEngine;

/// <summary>
/// The player's car; currentlevel is the level being played, named in the analytics events.
/// </summary>
public class JControlledCar : MonoBehaviour {
	public static int currentlevel;
}
