using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The car deals screen opened from the garage: a chosen car is shown in 3D by DealsCarView.
/// </summary>
public class Deals : MonoBehaviour {

	/// <summary>Name of the car DealsCarView shows.</summary>
	public static string CarViewin3D;

	/// <summary>The deal pack the screen opens on; 3 is the police cars pack.</summary>
	public static int LastOpenPack;

	public void ViewCar (string carName) {
		CarViewin3D = carName;
		SceneManager.LoadScene ("DealsCarView");
	}

	public void BackToGarage () {
		SceneManager.LoadScene ("Garage");
	}
}
