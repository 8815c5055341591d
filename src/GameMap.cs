/*
 * Lays out level blips on the map screen by moving each blip onto one of the RectTransforms in
 * allBlipLocations. Blip n stands for level n+1, and GameConstants.CrazyCarName records each
 * level's car. Start blanks the car names, sets how many slots may hold playable levels and runs
 * the star reset check. It then pins level 1 or 2 to location 2, or runs the random layout.
 * AssignBlips fills random free locations with unplayed levels, and PlaceBlips keeps each unplayed
 * level at its location saved in RALVENIXGameConstants.LevelPositions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class GameMap : MonoBehaviour 
{
	public List<RectTransform> allBlipLocations = new List<RectTransform>();
	public List<GameObject> allLevelBlips = new List<GameObject>();
	/// <summary>
	/// Parallel to allBlipLocations: entry n turns true once location n is taken. Only the
	/// saved-position branch of PlaceBlips sets an entry back to false.
	/// </summary>
	public List<bool> isLocationOccupied = new List<bool>();

	public int maxVisibleLevels;
	public RectTransform viewportContent;
	/// <summary>
	/// Count of drawn locations that receive unlocked levels; the remaining drawn locations receive
	/// locked ones.
	/// </summary>
	private int accessibleLevelCount;
	private List<string> unlockedCars = new List<string>();
	private List<int> currentOccupiedLocations = new List<int>();
	private string nextLockedCar = string.Empty;

	void Start () 
	{
		//Reset Gameconstant CarName
		string[] tempCarNames = GameConstants.CrazyCarName;
		// Blanks entries 0 to 40, so each level's car is chosen again in this session. The array
		// must hold at least 41 entries.
		for(int i = 0; i < 41; i++)
		{
			tempCarNames[i] = string.Empty;
		}
		GameConstants.CrazyCarName = tempCarNames;

		// With fewer than 2 games completed, every drawn slot may hold an unlocked level. After
		// that only 3 may, unless AssignBlips finds every car unlocked.
		if(RALVENIXGameConstants.gamesCompleted < 2) {
			accessibleLevelCount =  maxVisibleLevels;
		}
		else {
			accessibleLevelCount =  3;
		}

		CheckForReset();
		SetViewPort();
		// Levels 1 and 2 are pinned in order until each has been played. AssignBlips(int) sends
		// any other number to the random layout.
		if(!RALVENIXGameConstants.isFirstLevelPlayed) {
            AssignBlips(1);
        }
        else if(!RALVENIXGameConstants.isSecondLevelPlayed) {
            AssignBlips(2);
        }
        else {
            AssignBlips();
        }
		
	}

	private void CheckForReset() {
		bool allLevelsStarred = false;
		// Stops at the first level with no stars, so allLevelsStarred ends true only if all of
		// levels 1 to 85 have a star.
		for(int i = 1;i<=85;i++) {
			var count = ScoreManager.GetStarsFor(i);
			if(count <= 0) {
				allLevelsStarred = false;
				break;
			}
			else {
				allLevelsStarred = true;
			}
		}

		if(allLevelsStarred) {
			for(int i = 1; i <= GameConstants.LevelCount; i++) {
				// Writes 0 under the KEY_LEVELSTARS + "License_1_" key for each level up to
				// GameConstants.LevelCount.
				P31Prefs.setInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + i.ToString(),0);
				Debug.Log("Score: " + ScoreManager.GetStarsFor(i));
			}
		}
	}

	private void SetViewPort() {
		viewportContent.anchoredPosition = new Vector2(-44f, 81f);
	}

    private void AssignBlips(int lvl) {
        if(lvl == 1) {
            // Moves level 1's blip to location 2 and fixes its car as Sedan; isLocationOccupied is
            // left unchanged.
            allLevelBlips[0].GetComponent<RectTransform>().position = allBlipLocations[2].position;
            string[] tempCarNames = GameConstants.CrazyCarName;
            tempCarNames[0] = "Sedan";
            GameConstants.CrazyCarName = tempCarNames;
        }
        else if (lvl == 2) {
            allLevelBlips[1].GetComponent<RectTransform>().position = allBlipLocations[2].position;
            string[] tempCarNames = GameConstants.CrazyCarName;
            tempCarNames[1] = "Sedan";
            GameConstants.CrazyCarName = tempCarNames;
        }
        else {
            AssignBlips();
        }
    }

	public void AssignBlips ()
	{
		unlockedCars.Clear();
		currentOccupiedLocations.Clear();

		for(int i = 0; i < CarProperties._instance.Cars.Length; i++)
		{
			// A car counts as unlocked when its saved CarIsUnlock_ flag is set or its
			// _IsCarUnlocked field is true.
			if(P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName)
				|| CarProperties._instance.Cars[i]._IsCarUnlocked) 
			{
				unlockedCars.Add(CarProperties._instance.Cars[i]._CarName);
			} 
			else 
			{
				nextLockedCar = CarProperties._instance.Cars[i]._CarName;
			}
		}

		// Draws maxVisibleLevels distinct locations by retrying until a free one comes up. This
		// needs at least that many false entries in isLocationOccupied to finish.
		for(int i = 0; i < maxVisibleLevels; i++)
		{
			int defaultLocIndex = 0;
			bool isContinueRandom = true;
			while (isContinueRandom) {
				defaultLocIndex = Random.Range(0, allBlipLocations.Count);

				if(!isLocationOccupied[defaultLocIndex]) 
				{
					isLocationOccupied[defaultLocIndex] = true;
					currentOccupiedLocations.Add(defaultLocIndex);
					isContinueRandom = false;
				}
			}
        }

		List<int> unlockedLevels = new List<int>();
		List<int> lockedLevels = new List<int>();

		for(int i = 0; i < GameConstants.CrazyCarName.Length; i++)
		{
			// A level joins the unlocked pool when its car is unlocked or it has no car yet, since
			// an empty entry is later given an unlocked car.
			if(unlockedCars.Contains(GameConstants.CrazyCarName[i]) || string.IsNullOrEmpty(GameConstants.CrazyCarName[i])) 
			{
				unlockedLevels.Add(i);
            } 
			else 
			{
				lockedLevels.Add(i);
            }
		}

		// Blip i is level i at pool index i-1. Any level with stars leaves both pools, so played
		// levels never get a slot.
		for(int i = 1; i <= allLevelBlips.Count; i++) 
		{
			if(ScoreManager.GetStarsFor(i) > 0) 
			{
				if(unlockedLevels.Contains(i-1)) 
				{
					unlockedLevels.Remove(i-1);
				}
				if(lockedLevels.Contains(i-1)) 
				{
					lockedLevels.Remove(i-1);
				}
			}
		}  

        if (unlockedCars.Count == CarProperties._instance.Cars.Length) {
            accessibleLevelCount = maxVisibleLevels;
        }

		List<int> randomIndexStack = new List<int>();
		for(int i = 0; i < currentOccupiedLocations.Count; i++) 
		{
			// Example: with 5 drawn slots and accessibleLevelCount 3, slots 0 to 2 get unlocked
			// levels and slots 3 and 4 get locked ones.
			if(i < accessibleLevelCount) 
			{
                int vacantLevel = 0;
                // The pick range grows with games completed: up to 5 games picks from the first 5
                // pool entries, 6 to 10 from 10, 11 to 15 from 20, and 16 to 20 from 30. Later
                // picks use the whole pool; a smaller pool narrows the range to its size.
                if(RALVENIXGameConstants.gamesCompleted<=5) {
                    vacantLevel = Random.Range(0, Mathf.Min(5, unlockedLevels.Count));
                }
                else if(RALVENIXGameConstants.gamesCompleted>5 
                    && RALVENIXGameConstants.gamesCompleted<=10) {
                    vacantLevel = Random.Range(0, Mathf.Min(10, unlockedLevels.Count));
                }
                else if(RALVENIXGameConstants.gamesCompleted>10 
                    && RALVENIXGameConstants.gamesCompleted<=15) {
                    vacantLevel = Random.Range(0, Mathf.Min(20, unlockedLevels.Count));
                }
                else if(RALVENIXGameConstants.gamesCompleted>15 
                    && RALVENIXGameConstants.gamesCompleted<=20) {
                    vacantLevel = Random.Range(0, Mathf.Min(30, unlockedLevels.Count));
                }
                else {
                    vacantLevel = Random.Range(0, unlockedLevels.Count);
                }

				// vacantLevel is a pool position, so the blip moved is
				// unlockedLevels[vacantLevel].
				allLevelBlips[unlockedLevels[vacantLevel]].GetComponent<RectTransform>().position 
					= allBlipLocations[currentOccupiedLocations[i]].position;

				// Only a level with no car gets one, drawn from unlockedCars. If unlockedCars is
				// empty, the lookup throws.
				if(GameConstants.CrazyCarName[unlockedLevels[vacantLevel]] == string.Empty) {
                    int randomCarIndex = Random.Range(0, unlockedCars.Count);
                    string carName = unlockedCars[randomCarIndex];
                    Debug.Log(carName);
                    string[] tempCarNames = GameConstants.CrazyCarName;
                    tempCarNames[unlockedLevels[vacantLevel]] = carName;
                    GameConstants.CrazyCarName = tempCarNames;
                }

                // Removing the pick stops one unlocked level from filling two slots.
                unlockedLevels.RemoveAt(vacantLevel);


			}
			else 
			{
				// Locked levels stay in their pool after use. Two slots can therefore move the
				// same locked blip, which ends at the later location.
				int lockedLevel = Random.Range(0, lockedLevels.Count);

				allLevelBlips[lockedLevels[lockedLevel]].GetComponent<RectTransform>().position 
					= allBlipLocations[currentOccupiedLocations[i]].position;
			}
		}
	}

    public void PlaceBlips() {
		foreach(GameObject lvl in allLevelBlips) 
		{
            lvl.SetActive(false);
        }


		int defaultLevelBlip = 1;
		List<int> gottenLevels = new List<int>();



        Dictionary<int, int> currentLevelPositions = RALVENIXGameConstants.LevelPositions;

        // Collects up to maxVisibleLevels unstarred levels in ascending order. It also drops
        // starred levels from LevelPositions, which maps a level number to a location index.
        for(int i = 1; i <= allLevelBlips.Count; i++) {
            if(ScoreManager.GetStarsFor(i) < 1 && gottenLevels.Count < maxVisibleLevels) {
                gottenLevels.Add(i);
            }
            else if(ScoreManager.GetStarsFor(i) >= 1) {
                if(currentLevelPositions.ContainsKey(i)) {
                    currentLevelPositions.Remove(i);
                }
            }
        }

        RALVENIXGameConstants.LevelPositions = currentLevelPositions;

		for(int i = 0; i < gottenLevels.Count; i++)
		{
			int defaultLocIndex = 0;
			bool isContinueRandom = true;
			while (isContinueRandom) {
				defaultLocIndex = Random.Range(0, allBlipLocations.Count);

				// A location is free only if it is unmarked and not saved for another level, so
				// saved locations stay reserved.
				if(!isLocationOccupied[defaultLocIndex] && !RALVENIXGameConstants.LevelPositions.ContainsValue(defaultLocIndex))
				{
					isLocationOccupied[defaultLocIndex] = true;
					isContinueRandom = false;
				}
			}
			// gottenLevels holds 1-based level numbers, and the blip list is 0-based.
			defaultLevelBlip = gottenLevels[i]-1;

            Dictionary<int, int> currentLevelPositionsInstance = RALVENIXGameConstants.LevelPositions;
            if(!currentLevelPositionsInstance.ContainsKey(defaultLevelBlip+1)) {
                allLevelBlips[defaultLevelBlip].GetComponent<RectTransform>().position = allBlipLocations[defaultLocIndex].position;
                allLevelBlips[defaultLevelBlip].SetActive(true);
                // Saving the level with its location keeps the blip in the same spot on later
                // calls until the level earns a star.
                currentLevelPositionsInstance.Add(defaultLevelBlip + 1, defaultLocIndex);
            }
            else {
                // A level already in LevelPositions goes back to its saved location, and the slot
                // drawn above is freed again.
                isLocationOccupied[defaultLocIndex] = false;
                allLevelBlips[defaultLevelBlip].GetComponent<RectTransform>().position = allBlipLocations[(currentLevelPositionsInstance[defaultLevelBlip+1])].position;
                allLevelBlips[defaultLevelBlip].SetActive(true);

            }
            RALVENIXGameConstants.LevelPositions = currentLevelPositionsInstance;
		}

		
	}

	void Update () {

	}
}
