using System;
using UnityEngine;

/// <summary>
/// Persistent keeper of the first launch's date; returnDays counts the days since then, with the
/// fraction of the day.
/// </summary>
public class DateMaster : MonoBehaviour {

	public static DateMaster instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
		if (!PlayerPrefs.HasKey ("FirstLaunchDate")) {
			PlayerPrefs.SetString ("FirstLaunchDate", DateTime.Now.ToBinary ().ToString ());
			PlayerPrefs.Save ();
		}
	}

	public double returnDays () {
		DateTime firstLaunch = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("FirstLaunchDate", DateTime.Now.ToBinary ().ToString ())));
		return (DateTime.Now - firstLaunch).TotalDays;
	}
}
