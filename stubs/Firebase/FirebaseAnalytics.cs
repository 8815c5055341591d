// Stand-in for Firebase Analytics (not Firebase's code): each event and user property is recorded
// in memory and logged; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static readonly List<string> Recorded = new List<string>();

		public static void LogEvent(string name) { Record("event " + name); }
		public static void LogEvent(string name, string parameterName, string parameterValue) { Record("event " + name + " " + parameterName + "=" + parameterValue); }
		public static void LogEvent(string name, string parameterName, long parameterValue) { Record("event " + name + " " + parameterName + "=" + parameterValue); }
		public static void SetUserProperty(string name, string property) { Record("user property " + name + "=" + property); }

		static void Record(string entry)
		{
			Recorded.Add(entry);
			Debug.Log("Firebase " + entry);
		}
	}
}
