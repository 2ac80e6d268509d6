// Stand-in for the plug-ins' shared helpers (namespace Prime31): logObject writes an object to the
// log, a list item by item; P31Error is the error type that the Facebook plug-in hands on.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public class Utils
	{
		public static void logObject(object obj)
		{
			if (obj is IEnumerable && !(obj is string))
				foreach (object item in (IEnumerable)obj) Debug.Log(item);
			else
				Debug.Log(obj);
		}
	}

	public class P31Error
	{
		public string message;
	}
}
