using UnityEngine;

/// <summary>
/// Holds the level's car slots; the player's car is spawned at the first one.
/// </summary>
public class AllCarsContainer : MonoBehaviour {
	public GameObject[] allCars;
}
