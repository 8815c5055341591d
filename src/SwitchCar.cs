using UnityEngine;

/// <summary>
/// On multi-car levels each checkpoint hands the controls to the next car of the container.
/// </summary>
public class SwitchCar : MonoBehaviour {

	public void Switch () {
		GameObject[] cars = FindObjectOfType<AllCarsContainer> ().allCars;
		GameManager.gameManager.carCounter = (GameManager.gameManager.carCounter + 1) % cars.Length;
		GameManager.gameManager.chagecarfortimetrial (cars [GameManager.gameManager.carCounter]);
	}
}
