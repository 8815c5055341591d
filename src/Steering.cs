using UnityEngine;

/// <summary>
/// The HUD steering wheel; the player turns it up to maximumSteeringAngle either way, and GetAngle
/// gives that turn from -1 to 1.
/// </summary>
public class Steering : MonoBehaviour {

	public float maximumSteeringAngle = 200f;
	public float wheelAngle;

	public float GetAngle () {
		return Mathf.Clamp (wheelAngle, -maximumSteeringAngle, maximumSteeringAngle) / maximumSteeringAngle;
	}
}
