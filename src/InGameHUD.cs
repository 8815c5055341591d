using UnityEngine;

/// <summary>
/// In-game help; the tutorial shown before the first level is played once per install.
/// </summary>
public class InGameHUD : MonoBehaviour {

	public static bool tutorialCompleted {
		get { return PlayerPrefsX.GetBool ("tutorialCompleted", false); }
		set { PlayerPrefsX.SetBool ("tutorialCompleted", value); PlayerPrefs.Save (); }
	}
}
