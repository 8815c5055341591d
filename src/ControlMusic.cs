using UnityEngine;

/// <summary>
/// Mutes the level's own audio when the music setting is off.
/// </summary>
public class ControlMusic : MonoBehaviour {

	void Start () {
		GetComponent<AudioSource> ().mute = RALVENIXGameConstants.music <= 0;
	}
}
