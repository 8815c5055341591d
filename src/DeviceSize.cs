using UnityEngine;

/// <summary>
/// Tells phones from tablets by the screen's diagonal, so the matching ad units are used.
/// </summary>
public static class DeviceSize {
	const float TabletDiagonalInches = 6.5f;

	public static bool isPhone () {
		float diagonal = Mathf.Sqrt (Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
		return diagonal < TabletDiagonalInches;
	}
}
