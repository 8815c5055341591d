using UnityEngine;

/// <summary>
/// A parking spot or a checkpoint of the level. While the car stays inside, GameManager.Parked
/// decides whether it counts (spots in order, parked cars nearly stopped).
/// </summary>
public class MainParker : MonoBehaviour {

	public int parkingNumber;
	public string message = string.Empty;
	public bool isCheckpoint;
	public GameObject refrence_for_compass;
	public bool showReversePointer;

	void OnTriggerStay (Collider col) {
		if (col.gameObject.tag == "Car" && GameManager.gameManager != null) {
			GameManager.gameManager.Parked (parkingNumber, message, isCheckpoint);
		}
	}
}
