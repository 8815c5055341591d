using UnityEngine;

/// <summary>
/// A crossroad: active while the car is inside it; its TurnSubColliders children judge the
/// blinker as the car leaves by another side.
/// </summary>
public class BlinkerReward : MonoBehaviour {

	public bool isActive;
	public VehicleControl myCar;

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Car" && GameManager.gameManager != null) {
			isActive = true;
			myCar = GameManager.gameManager.myCar;
		}
	}

	void OnTriggerExit (Collider col) {
		if (col.gameObject.tag == "Car") {
			isActive = false;
		}
	}
}
