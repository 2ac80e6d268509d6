/*
 * Stops this object's audio fifteen seconds after the scene starts, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class landing : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine ( wait (15f));
	}

	IEnumerator wait(float sec){

		yield return new WaitForSeconds(sec);
		transform.audio.Stop();

	}
}
