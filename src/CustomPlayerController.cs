using UnityEngine;

/// <summary>
/// Player-side state of the driven car; noDamage is set when a road sign has already taken its
/// life.
/// </summary>
public class CustomPlayerController : MonoBehaviour {
	public bool noDamage;
}
