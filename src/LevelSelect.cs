/*
 * Drives the level-select screen. It refreshes the coin balance and car-unlock badge every frame
 * and turns a level name or a typed number into a level start, branching on
 * RALVENIXGameConstants.GameMode. In License mode, StartLevel only opens a start popup tied to the
 * level's car. The player then starts through BeginCrazyTownLevel or buys the car through
 * BuyCrazyVehicle, and both rely on the car index and level name that StartLevel stored. Academy
 * and FreeDrive modes load scenes at once. Gameplay starts load a City scene in single mode and
 * stack the level and helper scenes additively, mostly through the StartSceneCo coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31;
using System.Text.RegularExpressions;


public class LevelSelect : MonoBehaviour
{
	public Text coinBalance;
	/// <summary>
	/// StartLevel hides every element, then shows element 0 when the level's car is unlocked and
	/// element 1 when it is locked.
	/// </summary>
	public GameObject[] levelStartPopupButtons = new GameObject[3];

	public GameObject CarUnlockBlip;
	public Image CarOnGarageBtn;
	public Sprite[] carImages;
	private string tempLevelNo;

	public GameObject noInternetPopup;
	public Text noInternetText;

	public GameObject levelStartPopup;
	public LevelStartDialoguePopup levelStartDialogue;

	public GameObject noCoinsPopup;
	public GameObject carPurchasedPopup;
	private string currentLevelName;
	private string currentLevelCode;

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened LevelSelect.
	/// </summary>
	public static LevelSelect instance;

	/// <summary>
	/// These static flags outlive scene reloads, so each first-session analytics event fires at
	/// most once per run.
	/// </summary>
	public static bool isFirstLevelTapped;
	public static bool isFirstLevelStarted;

	public InputField inputLevelNo;

	/// <summary>
	/// Cars index of the current License level's car. StartLevel sets it and BuyCrazyVehicle reads
	/// it; it keeps its previous value when no car name matches.
	/// </summary>
	int index;

	void Awake ()
	{
		instance = this;
		RALVENIXGameConstants.GarageFromFreeDrive = false;
	}

	void Start ()
	{
		AudioManager.aud.Map ();
		coinBalance.text = ScoreManager.GetCoinBalance ().ToString ();
		noInternetText.text = RALVENIXGameConstants.Grace_plays_message;
		// Closes a Pause scene that is still open; the time scale is reset to 1 whether or not
		// Pause was found.
		if (GetLoadedSceneByName ("Pause")) {
			SceneManager.UnloadScene ("Pause");
			Time.timeScale = 1;
		}
		Time.timeScale = 1;

	}

	/// <summary>
	/// Scans every loaded scene and returns true when any of them has this exact name.
	/// </summary>
	public bool GetLoadedSceneByName(string name) {
		for (int i = 0; i < SceneManager.sceneCount; i++) {
			if (SceneManager.GetSceneAt (i).name == name) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Wraps the whole loaded texture in a sprite with a centred pivot at 100 pixels per unit.
	/// </summary>
	Sprite GetSpriteFromResources(string name)
	{
		Texture2D tex = Resources.Load (name) as Texture2D;
		Sprite s = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f), 100);

		return s;
	}

	void Update ()
	{
		// Re-reads the balance every frame, so a change made anywhere shows without an explicit
		// refresh call.
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();

		if(RALVENIXGameConstants.CarUnlockBlip)
		{
			CarUnlockBlip.SetActive(true);
		}
		else
		{
			CarUnlockBlip.SetActive(false);
		}
	}

	public void BeginCrazyTownLevel()
	{
		GAHelper.LogEvent ("start_level", "opening_coin_balance",ScoreManager.GetCoinBalance ());
		RALVENIXGameConstants.DirectLevel_FromCarUnlock = currentLevelName;
		// CrazyCarName is indexed from zero, so level 3 reads element 2; an empty or null entry
		// falls back to "Sedan".
		if(!string.IsNullOrEmpty(GameConstants.CrazyCarName[RALVENIXGameConstants.startLevelNo-1]))
		{
			PlayerPrefs.SetString("CurrentCar", GameConstants.CrazyCarName[RALVENIXGameConstants.startLevelNo-1]);
		}
		else
		{	
			PlayerPrefs.SetString("CurrentCar", "Sedan");
		}
		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
		GAHelper.LogEvent ("start_level", "chapter_name","pm");
		GAHelper.LogEvent ("start_level", "Level", RALVENIXGameConstants.startLevelNo);
		GAHelper.LogEvent ("start_level", "source", "level_select");
		GAHelper.LogEvent ("start_level", "sequence",RALVENIXGameConstants.GameSequence);

		print ("Sequence"+RALVENIXGameConstants.GameSequence);

		if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstLevelStarted) { // First Level Only
			isFirstLevelStarted = true;
			GAHelper.LogEvent ("ftue", "tap_level_info", string.Empty);
		}

		// Until the tutorial is complete, the tutorial scene is stacked with the chosen level
		// number; otherwise Loading is stacked and StartSceneCo loads the level StartLevel stored.
		if(!InGameHUD.tutorialCompleted)
		{
			CrazyTutorial.startingLevel = RALVENIXGameConstants.startLevelNo;
			SceneManager.LoadScene("CrazyTutorial", LoadSceneMode.Additive);
		}
		else{
			SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
			StartCoroutine("StartSceneCo", currentLevelName);
		}
	}

	public void BuyCrazyVehicle()
	{
		GAHelper.LogEvent("car","get","get");
		GAHelper.LogEvent ("car", "car_name", CarProperties._instance.Cars [index]._CarName);
		GAHelper.LogEvent ("car", "chapter_name", RALVENIXGameConstants.GameMode == "FreeDrive"?"fd":"pm");
		GAHelper.LogEvent ("car", "level", RALVENIXGameConstants.startLevelNo);
		GAHelper.LogEvent ("car", "source", "Level Select");
		GAHelper.LogEvent ("car", "session", RALVENIXGameConstants.SessionCounter);
		GAHelper.LogEvent ("car", "coin_used" , CarProperties._instance.Cars[index].CoinValue);
		GAHelper.LogEvent ("car", "gameplays" , RALVENIXGameConstants.gamesCompleted);

		// A balance equal to the price is enough. For example, a balance of 500 and a price of 300
		// stores 200 and marks that car unlocked.
		if(ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[index].CoinValue)
		{
			GAHelper.UserProperty ("unlock_car", index.ToString ());
			GAHelper.LogEvent("car","buy","buy");
			P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - CarProperties._instance.Cars[index].CoinValue);
			P31Prefs.setBool ("CarIsUnlock_" + CarProperties._instance.Cars[index]._CarName, true);

			carPurchasedPopup.SetActive(true);

			if(CarProperties._instance.Cars[index]._CarName == "Taxi")
			{
				GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_LicensedDriver);
			}

			// allCarsUnlocked ends true only when every car is unlocked; one locked car breaks the loop with
			// false. With no cars it stays false.
			bool allCarsUnlocked = false;
			for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
			{
				if (P31Prefs.getBool ("CarIsUnlock_" + CarProperties._instance.Cars [i]._CarName) == false) {
					allCarsUnlocked = false;
					break;
				} else {
					allCarsUnlocked = true;
				}
			}
			// Runs after the new unlock flag is written, so buying the last locked car counts
			// toward the achievement.
			if (allCarsUnlocked) {
				GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_CrazyCollector);
			}
			GAHelper.LogEvent ("spend_virtual_currency", "item_name", "vehicles");
			GAHelper.LogEvent ("spend_virtual_currency", "virtual_currency_name", "coins");
			GAHelper.LogEvent ("spend_virtual_currency", "value", CarProperties._instance.Cars [index].CoinValue);
		}else
		{
			GAHelper.LogEvent ("not_enough_coins", "chapter_name", "pm");
			GAHelper.LogEvent ("not_enough_coins", "source", "pm");
			
			noCoinsPopup.SetActive (true);		
		}
	}

	public void StartLevel ()
	{
		string levelStr = inputLevelNo.text;
		// Only a typed level number from 1 to the last level starts one.
		int typedLevelNo;
		// NumberStyles.None rejects signs and spaces, so inputs such as -1 or " 5" return
		// silently, as do numbers outside 1 to the number of CrazyCarName entries.
		if (!int.TryParse (levelStr, System.Globalization.NumberStyles.None, null, out typedLevelNo) || typedLevelNo < 1 || typedLevelNo > GameConstants.CrazyCarName.Length)
			return;
		// The typed text is appended as entered; for example, 12 becomes Level_1_12.
		levelStr = "Level_1_" + levelStr;

		StartLevel (levelStr);
			
	}

	public void StartLevel (string levelName)
	{	
		// The groups split a name into letters, digits, letters and digits. For example,
		// Level_1_12 gives Level_, 1, _ and 12, and Numeric_2 is used as the level number. A name
		// such as Day fills only Alpha_1, and FreeDrive does not parse the number.
		Regex regex = new Regex (@"(?<Alpha_1>[a-zA-Z_]*)(?<Numeric_1>[0-9]*)(?<Alpha_2>[a-zA-Z_]*)(?<Numeric_2>[0-9]*)");
		Match match = regex.Match (levelName);

		string Alpha_1 = match.Groups ["Alpha_1"].Value;
		string Numeric_1 = match.Groups ["Numeric_1"].Value;

		string Alpha_2 = match.Groups ["Alpha_2"].Value;
		string Numeric_2 = match.Groups ["Numeric_2"].Value;



		if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstLevelTapped) { // Tap first level only
			isFirstLevelTapped = true;
			GAHelper.LogEvent ("ftue", "tap_level_1", string.Empty);
		}


		if (RALVENIXGameConstants.GameMode == "License") {
			// Once gamesCompleted reaches Grace_plays, starting a level needs a reachable network;
			// otherwise the no-internet popup is shown and nothing else changes.
			if (RALVENIXGameConstants.gamesCompleted >= RALVENIXGameConstants.Grace_plays) {
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					noInternetPopup.SetActive (true);
					return;
				}
			}

			// Stored for BeginCrazyTownLevel and LevelCarUnlockedPanelPopup, which run later from
			// the popup.
			currentLevelCode = Numeric_2;
			currentLevelName = levelName;

			levelStartDialogue.ShowLevelText (Convert.ToInt32 (currentLevelCode));

			levelStartPopup.SetActive (true);

			foreach (GameObject obj in levelStartPopupButtons) {
				obj.SetActive (false);
			}

			// Matches the level's car name from CrazyCarName (level number minus one) against Cars
			// to find the index used by the unlock check and the purchase.
			for(int i=0; i<CarProperties._instance.Cars.Length; i++)
			{
				if(CarProperties._instance.Cars[i]._CarName == GameConstants.CrazyCarName[Convert.ToInt32(currentLevelCode) - 1])
				{
					index = i;
					break;
				}
			}
			RALVENIXGameConstants.startLevelNo = Convert.ToInt32(currentLevelCode);
			DynamicIcons.instance.ApplyCurrentIcons();
			// Incremented each time the popup opens; BackFunctionality undoes it through
			// DecrementSequence when the popup is closed without starting.
			RALVENIXGameConstants.GameSequence++;

			if (P31Prefs.getBool ("CarIsUnlock_" + CarProperties._instance.Cars [index]._CarName)) {
				levelStartPopupButtons [0].SetActive (true);

				GAHelper.LogEvent ("game_flow", "chapter_name","pm");
				GAHelper.LogEvent ("game_flow", "sequence",RALVENIXGameConstants.GameSequence);
			print ("Sequence"+RALVENIXGameConstants.GameSequence);
				GAHelper.LogEvent ("game_flow", "level", RALVENIXGameConstants.startLevelNo);
				GAHelper.LogEvent ("game_flow", "car_name", RALVENIXGameConstants.CurrentCar);

				print("Game Flow Car Name: "+RALVENIXGameConstants.CurrentCar);

				GAHelper.LogEvent ("game_flow", "car_state", "unlocked");
			} else {
				levelStartPopupButtons [1].SetActive (true);

				GAHelper.LogEvent ("game_flow", "chapter_name","pm");
				GAHelper.LogEvent ("game_flow", "sequence",RALVENIXGameConstants.GameSequence);
			print ("Sequence"+RALVENIXGameConstants.GameSequence);

				GAHelper.LogEvent ("game_flow", "level", RALVENIXGameConstants.startLevelNo);

				GAHelper.LogEvent ("game_flow", "car_state", "locked");
				GAHelper.LogEvent ("game_flow", "car_name", CarProperties._instance.Cars[index]._CarName);

				print("Game Flow Car Name: "+CarProperties._instance.Cars[index]._CarName);
			}
		}
		else if (RALVENIXGameConstants.GameMode == "Academy") {
			// Academy sets startLevelNo before the grace check, so it is updated even when the
			// start is refused.
			RALVENIXGameConstants.startLevelNo = Convert.ToInt32(Numeric_2);
			if (RALVENIXGameConstants.gamesCompleted >= RALVENIXGameConstants.Grace_plays) {
				if (Application.internetReachability == NetworkReachability.NotReachable) {
					noInternetPopup.SetActive (true);
					return;
				}
			}

			SceneManager.LoadScene("Loading", LoadSceneMode.Additive);

			RALVENIXGameConstants.DirectLevel_FromCarUnlock = levelName;
			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;

			StartCoroutine("StartSceneCo", levelName);
		}
		else if (RALVENIXGameConstants.GameMode == "FreeDrive") {
			if (RALVENIXGameConstants.gamesCompleted >= RALVENIXGameConstants.Grace_plays)
			{
				if (Application.internetReachability == NetworkReachability.NotReachable) 
				{
					noInternetPopup.SetActive (true); 
					return;
				}
			}

			GAHelper.LogEvent ("start_level", "chapter_name", "fd");
			GAHelper.LogEvent ("start_level", "opening_coin_balance",ScoreManager.GetCoinBalance() );
			GAHelper.LogEvent ("game_flow", "chapter_name", "fd");
			GAHelper.LogEvent ("game_flow", "car_state", "unlocked");
			GAHelper.LogEvent ("game_flow", "car_name", RALVENIXGameConstants.CurrentCar);

			SceneManager.LoadScene("Loading", LoadSceneMode.Additive);

			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;

			// Day or any other name picks the Day or Dusk counter. Each start flips that counter
			// between 1 and 2: 2 becomes 1, and any other value becomes 2. The scenes loaded are
			// the same in every branch.
			if(levelName == "Day")
			{
				if(RALVENIXGameConstants.FreeDriveCurrentCityDay == 2)
				{
					RALVENIXGameConstants.FreeDriveCurrentCityDay = 1;
					SceneManager.LoadScene("City");
					SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
					SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
				}
				else
				{
					RALVENIXGameConstants.FreeDriveCurrentCityDay = 2;
					SceneManager.LoadScene("City");
					SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
					SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
				}
			}
			else
			{
				if(RALVENIXGameConstants.FreeDriveCurrentCityDusk == 2)
				{
					RALVENIXGameConstants.FreeDriveCurrentCityDusk = 1;
					SceneManager.LoadScene("City");
					SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
					SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
				}
				else
				{
					RALVENIXGameConstants.FreeDriveCurrentCityDusk = 2;
					SceneManager.LoadScene("City");
					SceneManager.LoadScene("Level_0_Freedrive", LoadSceneMode.Additive);
					SceneManager.LoadScene("StarSpawn", LoadSceneMode.Additive);
				}
			}
		}
	}

	IEnumerator StartSceneCo (string levelName)
	{
		// The integer overload excludes the upper bound, so the value is 0 or 1, giving an even
		// Day or Dusk choice for Academy.
		int tempRandomLevel = UnityEngine.Random.Range(0,2);

		yield return new WaitForSeconds (0.1f);

		string levelCondition = string.Empty;


		// City is requested in single mode before the level, which is then stacked additively on
		// top of it.
		if (RALVENIXGameConstants.GameMode == "License") {
			ChooseLicenseTestCityScene (RALVENIXGameConstants.startLevelNo);
		}

		if (RALVENIXGameConstants.GameMode == "Academy") {
			if (tempRandomLevel == 0) {
				levelCondition = "_Day";
			} else {
				levelCondition = "_Dusk";
			}

			ChooseAcademyCityScene (RALVENIXGameConstants.startLevelNo, levelCondition);
		}

		SceneManager.LoadScene (levelName, LoadSceneMode.Additive);
		// Levels 40 and 42 also stack the RailwayCrossing scene.
		if (levelName == "Level_1_40" || levelName == "Level_1_42")
			SceneManager.LoadScene ("RailwayCrossing", LoadSceneMode.Additive);
	}

		

	/// <summary>
	/// Every branch loads City, so the level number does not change the result.
	/// </summary>
	void ChooseLicenseTestCityScene (int lvlNum)
	{
		if (lvlNum == 1 || lvlNum == 4 || lvlNum == 6 ||
			lvlNum == 16 || lvlNum == 18 || lvlNum == 22 ||
			lvlNum == 23 || lvlNum == 24 || lvlNum == 25) {
			SceneManager.LoadScene ("City");

		} else if (lvlNum == 2 || lvlNum == 3 || lvlNum == 5 ||
			lvlNum == 8 || lvlNum == 13 || lvlNum == 19 ||
			lvlNum == 20 || lvlNum == 21) {
			SceneManager.LoadScene ("City");

		} else {
			SceneManager.LoadScene ("City");
		}
	}

	/// <summary>
	/// Loads City whatever the level number or condition.
	/// </summary>
	void ChooseAcademyCityScene (int lvlNum, string condition)
	{
		SceneManager.LoadScene("City");
	}

	/// <summary>
	/// Starts the stored level straight away, without the car selection and analytics that
	/// BeginCrazyTownLevel performs.
	/// </summary>
	public void LevelCarUnlockedPanelPopup()
	{
		SceneManager.LoadScene ("Loading", LoadSceneMode.Additive);
		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;

		StartCoroutine ("StartSceneCo", currentLevelName);
	}
		
	public void CarLockPopupClose()
	{
		GAHelper.LogEvent ("not_enough_coins", "later_close", 1);
	}

	/// <summary>
	/// Panel 0 also logs a buy-coins event; the panel number is handed to Store through a static
	/// field before the Store scene is stacked.
	/// </summary>
	public void OpenStore (int panelNum)
	{
		if (panelNum == 0)
			GAHelper.LogEvent ("not_enough_coins", "buy_coins", 1);

		GAHelper.LogEvent ("open_store", "source", "level_select");

		GAHelper.LogRichEvent ("Open Store");

		RALVENIXGameConstants.gameState = GameStates.STORE;

		Store.storePanelActiveNum = panelNum;
		SceneManager.LoadScene ("Store", LoadSceneMode.Additive);
	}

	public void BackButton()
	{
		RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
		SceneManager.LoadScene("ChapterSelect");
	}

	/// <summary>
	/// Closes the topmost popup in a fixed order. Closing the purchase popup starts the level,
	/// closing the start popup undoes the sequence count, and with no popup open it goes back to
	/// ChapterSelect.
	/// </summary>
	public void BackFunctionality()
	{
		if (noInternetPopup.activeSelf) {
			noInternetPopup.SetActive (false);
		} else if (noCoinsPopup.activeSelf) {
			noCoinsPopup.SetActive (false);
		}else if (carPurchasedPopup.activeSelf) {
			carPurchasedPopup.SetActive (false);
			BeginCrazyTownLevel ();
		}else if(levelStartPopup.activeSelf)
		{
			DecrementSequence();
			levelStartPopup.SetActive(false);
		}
		else
		{
			BackButton ();
		}
	}

	public void DecrementSequence()
	{
		RALVENIXGameConstants.GameSequence--;
	}

	public void GarageBtn()
	{
		print ("OPEN GARAGE************");

		RALVENIXGameConstants.GarageFromLevelSelect = true;
		SceneManager.LoadScene ("Garage");
	}

	public void SettingsBtn()
	{
		SceneManager.LoadScene ("Settings", LoadSceneMode.Additive);
	}

	#region PLAYERPREFS

	/// <summary>
	/// Saved to disk on every set; it reads (0, 20) until a value has been stored.
	/// </summary>
	public static Vector2 LTContainerAnchoredPosition {
		set {
			PlayerPrefsX.SetVector2 ("LTContainerAnchoredPosition", value);
			PlayerPrefs.Save ();

		}
		get {
			return PlayerPrefsX.GetVector2 ("LTContainerAnchoredPosition", new Vector2 (0, 20));
		}
	}

	public static Vector2 AContainerAnchoredPosition {
		set {
			PlayerPrefsX.SetVector2 ("AContainerAnchoredPosition", value);
			PlayerPrefs.Save ();

		}
		get {
			return PlayerPrefsX.GetVector2 ("AContainerAnchoredPosition", new Vector2 (0, 20));
		}
	}

	#endregion

}
