// Stand-in for Prime31's P31Prefs (not Prime31's code): ints and bools kept in PlayerPrefs, a bool
// as the int 1 or 0, as PlayerPrefsX keeps it, so both read each other's flags.
using UnityEngine;

namespace Prime31
{
	public static class P31Prefs
	{
		public static int getInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void setInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static bool getBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
		public static void setBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	}
}
