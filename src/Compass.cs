using UnityEngine;

/// <summary>
/// Arrow pointing from the car to the current parking spot; it takes the new spot each time it is
/// enabled again.
/// </summary>
public class Compass : MonoBehaviour {

	public Transform target;

	void OnEnable () {
		if (GameManager.gameManager != null && GameManager.gameManager.currentParkingspot != null) {
			target = GameManager.gameManager.currentParkingspot.transform;
		}
	}

	void Update () {
		if (target == null || GameManager.gameManager == null || GameManager.gameManager.myCar == null) {
			return;
		}
		Vector3 toTarget = target.position - GameManager.gameManager.myCar.transform.position;
		transform.eulerAngles = new Vector3 (0, Mathf.Atan2 (toTarget.x, toTarget.z) * Mathf.Rad2Deg, 0);
	}
}
