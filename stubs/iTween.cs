// Stand-in for iTween, the animation library that no registry serves: nothing is drawn here, so
// MoveTo and ScaleTo set the values given at once, and FadeTo changes nothing that a script reads.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { target.transform.position = To(target.transform.position, args); }

	public static void ScaleTo(GameObject target, Hashtable args) { target.transform.localScale = To(target.transform.localScale, args); }

	public static void FadeTo(GameObject target, Hashtable args) { }

	static Vector3 To(Vector3 v, Hashtable args)
	{
		return new Vector3(Value(args, "x", v.x), Value(args, "y", v.y), Value(args, "z", v.z));
	}

	static float Value(Hashtable args, string key, float current) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current; }
}
