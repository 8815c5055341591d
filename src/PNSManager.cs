using UnityEngine;

/// <summary>
/// Persistent push-notification manager; the service is switched on once, after a few games.
/// </summary>
public class PNSManager : MonoBehaviour {

	public static PNSManager instance;

	public static int PNSActivated {
		get { return PlayerPrefs.GetInt ("PNSActivated", 0); }
		set { PlayerPrefs.SetInt ("PNSActivated", value); PlayerPrefs.Save (); }
	}

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void EnablePNSScript () {
		PNSActivated = 1;
		Debug.Log ("Push notifications enabled for PNS id " + RALVENIXGameConstants.PNSID);
	}
}
