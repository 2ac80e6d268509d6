using UnityEngine;

/// <summary>
/// Records which trigger object last touched an object named "front"; any other contact clears it.
/// </summary>
public class frontcheck : MonoBehaviour {
	public static string isfront;
	// Use this for initialization
	void Start () {
		// Reset on start so a value from an earlier scene is not kept.
		isfront=string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col) {

		if(col.gameObject.name =="front")
		{
		isfront=this.gameObject.name;
		}
		else
		{
			isfront=string.Empty;
		}
	}
}
