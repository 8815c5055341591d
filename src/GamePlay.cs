/*
 * Escape toggles between play and pause by showing or hiding pauseScreenPanel and writing the
 * shared RALVENIXGameConstants.gameState. The other public methods set that state first and then
 * load the GameOver, LevelSelect or GamePlay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour {

	public GameObject pauseScreenPanel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


	// GetKeyUp fires once per key release, so one press toggles once; in any state other than play
	// or pause, Escape does nothing.
	if (Input.GetKeyUp(KeyCode.Escape)) {

						switch (RALVENIXGameConstants.gameState) {
			
						case(GameStates.GAME_PLAY):
								
				
								PauseGame ();
				

								break;
						case(GameStates.GAME_PAUSE):
								ResumeGame ();
								break;
		
			
						}

			 
				}
	}

	public void PauseGame (){
		pauseScreenPanel.SetActive (true);


		RALVENIXGameConstants.gameState = GameStates.GAME_PAUSE;
		}

	public void ResumeGame () {
		pauseScreenPanel.SetActive (false);


		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;

		}

	public void GameOverWin () {
		RALVENIXGameConstants.gameState = GameStates.GAME_WIN;


		// GameOverWin and GameOverLose differ only in the state they leave in gameState before
		// loading the same GameOver scene.
		SceneManager.LoadScene ("GameOver");
		}

	public void GameOverLose () {
		RALVENIXGameConstants.gameState = GameStates.GAME_LOSE;
		SceneManager.LoadScene ("GameOver");
		}

	public void OpenLevelSelect () {

			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			RALVENIXAdHelper.CheckForInterstitial ();
			SceneManager.LoadScene ("LevelSelect");
		
		}

	public void Retry () {
		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
	// Retry reloads GamePlay with the state already set to play, after the same interstitial check
	// that OpenLevelSelect makes.
	RALVENIXAdHelper.CheckForInterstitial ();		
			SceneManager.LoadScene ("GamePlay");

		}


}
