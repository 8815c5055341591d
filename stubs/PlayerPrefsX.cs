// Replacement for the PlayerPrefsX script (written here from its callers): bools, Vector2 and
// int, bool and string arrays kept in PlayerPrefs. A bool is the int 1 or 0; an array is one string.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	const char Separator = '|';

	public static bool GetBool(string name, bool defaultValue = false)
	{
		return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
	}

	public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }

	public static Vector2 GetVector2(string key, Vector2 defaultValue)
	{
		if (!PlayerPrefs.HasKey(key)) return defaultValue;
		float[] v = PlayerPrefs.GetString(key).Split(Separator).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		return new Vector2(v[0], v[1]);
	}

	public static void SetVector2(string key, Vector2 value)
	{
		PlayerPrefs.SetString(key, value.x.ToString("R", CultureInfo.InvariantCulture) + Separator + value.y.ToString("R", CultureInfo.InvariantCulture));
	}

	/// <summary>A missing key gives an empty array.</summary>
	public static int[] GetIntArray(string key) { return GetIntArray(key, 0, 0); }

	/// <summary>A missing key gives defaultSize copies of defaultValue.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		return Get(key, defaultValue, defaultSize, s => int.Parse(s, CultureInfo.InvariantCulture));
	}

	public static void SetIntArray(string key, int[] values) { Set(key, values.Select(v => v.ToString(CultureInfo.InvariantCulture))); }

	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		return Get(key, defaultValue, defaultSize, s => s == "1");
	}

	public static void SetBoolArray(string key, bool[] values) { Set(key, values.Select(v => v ? "1" : "0")); }

	public static string[] GetStringArray(string key)
	{
		return Get(key, string.Empty, 0, s => s);
	}

	static T[] Get<T>(string key, T defaultValue, int defaultSize, Func<string, T> parse)
	{
		if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
		string stored = PlayerPrefs.GetString(key);
		return stored.Length == 0 ? new T[0] : stored.Split(Separator).Select(parse).ToArray();
	}

	static void Set(string key, System.Collections.Generic.IEnumerable<string> values)
	{
		PlayerPrefs.SetString(key, string.Join(Separator.ToString(), values));
	}
}
