using UnityEngine;

/// <summary>
/// A car model. myMaterials holds its four palette paints and, in slot 4, the colour picked on
/// the garage's slider; the body shows the one saved for this car.
/// </summary>
public class Cars : MonoBehaviour {

	public string carName;
	public int health = 3;
	public Transform steeringWheel;
	public AudioSource PoliceSiren;
	public Material[] myMaterials = new Material[5];
	public MeshRenderer body;

	void Start () {
		myMaterials [4].color = new Color (PlayerPrefs.GetFloat ("ColorCodeOf5thMat_red_" + carName, 1f),
			PlayerPrefs.GetFloat ("ColorCodeOf5thMat_green_" + carName, 0f),
			PlayerPrefs.GetFloat ("ColorCodeOf5thMat_blue_" + carName, 0f));
		SwitchColor (PlayerPrefs.GetInt ("CurrentColorOf_" + carName));
	}

	public void SwitchColor (int colorNumber) {
		body.material = myMaterials [colorNumber];
	}
}
