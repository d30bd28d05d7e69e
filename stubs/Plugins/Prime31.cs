// Stand-in for the Prime31 plugins' shared helpers (Prime31.Utils): logObject logs an object.
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(obj); }
	}
}
