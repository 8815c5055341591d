using UnityEngine;

/// <summary>
/// Time-trial level: after each cleared spot the trial goes on in the next car of cars.
/// </summary>
public class TimeTrail : MonoBehaviour {

	public GameObject[] cars;

	public void carchanging (int carNumber) {
		GameManager.gameManager.myCar.gameObject.SetActive (false);
		GameManager.gameManager.SwitchCar (carNumber);
	}
}
