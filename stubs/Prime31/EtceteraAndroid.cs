// Stand-in for Prime31's EtceteraAndroid (not Prime31's code): native alerts and runtime
// permissions of the Android device. An alert is printed; a permission is granted once requested.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		static readonly HashSet<string> granted = new HashSet<string>();

		public static void showAlert(string title, string message, string positiveButton)
		{
			Debug.Log("EtceteraAndroid alert: " + title + " | " + message + " [" + positiveButton + "]");
		}

		public static bool checkSelfPermission(string permission) { return granted.Contains(permission); }

		/// <summary>The user has never refused here, so no rationale is due.</summary>
		public static bool shouldShowRequestPermissionRationale(string permission) { return false; }

		public static void requestPermissions(string[] permissions, int requestCode)
		{
			Debug.Log("EtceteraAndroid requestPermissions (" + requestCode + "): " + string.Join(", ", permissions) + " granted");
			granted.UnionWith(permissions);
		}
	}
}
