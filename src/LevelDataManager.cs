using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent level loader for the replay and next-level buttons: the City replaces the screens
/// and the level is added on it, as LevelSelect starts a level.
/// </summary>
public class LevelDataManager : MonoBehaviour {

	public static LevelDataManager instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void RestartLevel (int levelNumber) {
		LoadLevel (levelNumber);
	}

	public void LoadNextLevel (int levelNumber) {
		LoadLevel (levelNumber);
	}

	void LoadLevel (int levelNumber) {
		RALVENIXGameConstants.startLevelNo = levelNumber;
		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
		SceneManager.LoadScene ("City");
		SceneManager.LoadScene ("Level_1_" + levelNumber, LoadSceneMode.Additive);
		// Levels 40 and 42 also need the railway crossing, as LevelSelect loads them.
		if (levelNumber == 40 || levelNumber == 42) {
			SceneManager.LoadScene ("RailwayCrossing", LoadSceneMode.Additive);
		}
	}
}
