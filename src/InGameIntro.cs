/*
 * Shows intro pages one at a time. Awake leaves only the first page active, and Start fills in the
 * current level's text and the chosen character's portrait. Each Continue moves pageCounter
 * forward by one. Once the counter passes the last page, the intro starts the car camera, hides
 * itself and sets the banner for the City scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class InGameIntro : MonoBehaviour {

	public GameObject[] allPages;
	int pageCounter = 0;
	public Image characterImage;
	public Text levelIntroText;

	public Sprite[] characterImages;



	public string[] levelIntroTexts;

	void Awake () {

		for (int i=0; i<allPages.Length; i++) {
						allPages [i].SetActive (false);
				
						// Each pass turns page 0 back on, so when the loop ends only page 0 is
						// active.
						allPages [0].SetActive (true);
				}

		}

	// Use this for initialization
	void Start () {



		if (levelIntroTexts.Length > 0) {

			Debug.Log ("thisLevelNumber " + GameManager.gameManager.thisLevelNumber);
			// Level numbers start at 1, so level 3 reads levelIntroTexts[2]; an empty array skips
			// this and the text keeps its scene value.
			levelIntroText.text = levelIntroTexts [GameManager.gameManager.thisLevelNumber - 1];
				}


		// Sprite order must match Amelia, Daniel, Emma, Jason; any other name leaves the sprite
		// unchanged.
		switch (RALVENIXGameConstants.CurrentlyChosenCharacter) {
		case ("Amelia"):
			characterImage.sprite = characterImages[0];
			break;
		case ("Daniel"):
			characterImage.sprite = characterImages[1];
			break;
		case ("Emma"):
			characterImage.sprite = characterImages[2];
			break;
		case ("Jason"):
			characterImage.sprite = characterImages[3];
			break;

				}






		}
	
	// Update is called once per frame
	void Update () {


	}

	public void Continue () {
	
		pageCounter++;

		// With three pages and pageCounter 1, page 1 ends active and pages 0 and 2 end inactive.
		for (int i=0; i<allPages.Length; i++) {
						allPages [i].SetActive (false);
						if (i == pageCounter) {

			allPages [i].SetActive (true);

						}

						if (GameObject.FindObjectOfType<Cars>() != null) {


				if (GameObject.FindObjectOfType<Cars>().carName == "Bmw_PoliceCar" || GameObject.FindObjectOfType<Cars>().carName == "Lamborghini_PoliceCar") {
							GameObject.FindObjectOfType<Cars>().PoliceSiren.Play ();
						}


			}
		
				}


					// With three pages, the third Continue makes the counter 3; the loop above has
					// already turned every page off.
					if (pageCounter == allPages.Length) {

			Camera.main.GetComponent<CarCameras>().StartCam ();
						gameObject.SetActive (false);
			string sceneName = SceneManager.GetActiveScene ().name;

						Debug.Log ("OnLevelWasLoaded sceneName " + sceneName);

			// Only the City scene touches the banner: 0 hides it, 1 shows it, and any other value
			// leaves it as it is.
			if (sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 0) {

				Debug.Log ("OnLevelWasLoaded sceneName " + sceneName + " hide banner");
				RALVENIXAdHelper.ToggleBanner (false);
			}else if (sceneName == "City" && RALVENIXGameConstants.IsInGameBannerOn == 1) {

								Debug.Log ("OnLevelWasLoaded sceneName " + sceneName + " show banner");
								RALVENIXAdHelper.ToggleBanner (true);


					}


		
				}	





		}
}
