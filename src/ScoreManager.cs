/*
 * Static helpers that read level progress from PlayerPrefs and balances from P31Prefs. Level keys
 * join a RALVENIXGameConstants prefix, a mode tag ("License_1_" or "Level_1_") chosen by GameMode,
 * and the level number. isNextLevelUnlocked chains NextLogicalLevel into IsLevelUnlocked.
 */
using UnityEngine;
using Prime31;





public class ScoreManager : MonoBehaviour {


	// Use this for initialization


	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public	static	bool	isNextLevelUnlocked	(int levelNum){


			// Level 50 checks level 102; for any other level the result depends on
			// GameManager.gameManager.nextLevelNumber and not on levelNum.
			return IsLevelUnlocked (NextLogicalLevel (levelNum));	



	}

	/// <summary>
	/// Reads the unlock key that MainController and a win write, under the current mode's prefix;
	/// any other mode, or a missing key, reads locked.
	/// </summary>
	public static bool IsLevelUnlocked(int levelNum){

		bool isUnlocked = false;

		if (RALVENIXGameConstants.GameMode == "License") {
			// GetInt returns 0 for a missing key, so only a stored 1 counts as unlocked.
			isUnlocked = PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "License_1_" + levelNum) == 1;
		} else if (RALVENIXGameConstants.GameMode == "Academy") {
			isUnlocked = PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + levelNum) == 1;
		}

			return isUnlocked;

	}

	public	static	int	GetStarsFor	(int levelNum){

				if (RALVENIXGameConstants.GameMode == "License") {
						
								return	PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + levelNum);
			
						} else if (RALVENIXGameConstants.GameMode == "Academy") {

								return	PlayerPrefs.GetInt (RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_" + levelNum);
			
						}

		// An unknown mode, or a missing key, gives zero stars.
		return 0;
				
		}

	public	static	float	GetScoreFor	(int levelNum){

	
					// Unlike stars, the score key ignores GameMode and always uses the Level_1_
					// tag; a missing key reads 0.
					return PlayerPrefs.GetFloat (RALVENIXGameConstants.KEY_LEVELSCORE +  "Level_1_" + levelNum);
			
		
				}

	/// <summary>
	/// Each set logs the value and writes it at once; a missing key reads 0.
	/// </summary>
	public static int CreditBalance {

				get {
						return 	P31Prefs.getInt (RALVENIXGameConstants.KEY_CREDITBALANCE, 0);
				}
				set {

			Debug.Log ("CreditBalance " + value);
						P31Prefs.setInt (RALVENIXGameConstants.KEY_CREDITBALANCE, value);
				}
		}

	public	static	int	GetCoinBalance	(){
				return P31Prefs.getInt (RALVENIXGameConstants.KEY_COINBALANCE, 0);
		}
	
	static public	int	NextLogicalLevel	(int levelNum){

		// Only 50 is mapped by its number.
		if (levelNum == 50) {

						return 102;
				}

		return GameManager.gameManager.nextLevelNumber;
		
		}

	
	
	

	}
