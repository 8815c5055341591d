using UnityEngine;

/// <summary>
/// The level camera. GameConstants.camCounter picks the view: 1 dash, 2 bonnet, 0 or 3 third
/// person from behind, 4 reverse.
/// </summary>
public class CarCameras : MonoBehaviour {

	[HideInInspector]
	public bool isBackCam;

	public void StartCam () {
		isBackCam = GameConstants.camCounter != 4;
		transform.localEulerAngles = new Vector3 (0, isBackCam ? 0 : 180, 0);
	}
}
