/*
 * Ends the tutorial screen. StartGame records completion, logs the chosen drive side, adds the
 * Loading scene and starts a coroutine. After 0.1 seconds the coroutine adds the starting level
 * and removes the tutorial scene.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

using System.Collections;

public class CrazyTutorial : MonoBehaviour {

	public static int startingLevel;

	void Start(){


	}

	void Update () {
		
	}

	public void StartGame() {

		InGameHUD.tutorialCompleted = true;

		// A missing drive preference defaults to 2 and is logged as lhd.
		if(PlayerPrefs.GetInt("drive", 2) == 2) {

		   GAHelper.LogEvent("ftue", "controls", "lhd");
		}
		else {
			GAHelper.LogEvent("ftue", "controls", "rhd");
		}

		SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
		StartCoroutine(StartSceneCo("" + startingLevel));
	}

	IEnumerator StartSceneCo(string levelName) {

		// For example, startingLevel 12 gives the scene name Level_1_12.
		levelName = "Level_1_" + levelName;
		int tempRandomLevel = Random.Range(0,2);

		yield return new WaitForSeconds(0.1f);
		
		if(RALVENIXGameConstants.GameMode == "License") {
			ChooseLicenseTestCityScene(RALVENIXGameConstants.startLevelNo);
		}

		SceneManager.LoadScene(levelName, LoadSceneMode.Additive);

		// Levels 40 and 42 also need the RailwayCrossing scene added.
		if(levelName == "Level_1_40" || levelName == "Level_1_42") {

			SceneManager.LoadScene("RailwayCrossing", LoadSceneMode.Additive);
		}

		SceneManager.UnloadSceneAsync("CrazyTutorial");



	}

	private void ChooseLicenseTestCityScene(int lvlNum) {
		// Every branch loads City in single mode.
		if(lvlNum == 1 || lvlNum == 4 || lvlNum == 6 || lvlNum == 16 || lvlNum == 18 || lvlNum == 22 || lvlNum == 23 || lvlNum == 24 || lvlNum == 25)
		{
			SceneManager.LoadScene("City");
		}
		else if(lvlNum == 2 || lvlNum == 3 || lvlNum == 5 || lvlNum == 8 || lvlNum == 13 || lvlNum == 19 || lvlNum == 20 || lvlNum == 21)
		{
			SceneManager.LoadScene("City");
		}
		else
		{
			SceneManager.LoadScene("City");
		}
	}
}
