/*
 * Runs the screen shown after a level ends. Start counts the finished game, unlocks milestone
 * achievements and syncs the per-car popup flags. It sets the daily-reward and unlock blips, then
 * picks one follow-up (a coin car just out of reach, a combo upsell, or a rotating in-app-purchase
 * car) and shows the stars. Most state lives in static RALVENIXGameConstants members and
 * PlayerPrefs, so the rate-us, combo and garage counters advanced here carry over between visits.
 * Public methods are button handlers that load other scenes, and the daily-reward listener added
 * in Start is removed in OnDisable.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using NiobiumStudios;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InterimScreen : MonoBehaviour {
#region GameObjects
	/// <summary>
	/// Largest number of coins a locked coin car may cost above the current balance and still be
	/// showcased; copied from the constants at the start of Start.
	/// </summary>
	private int priceRange;
	/// <summary>
	/// nearestCarAvailableNum is written by CheckCarAvailableWithinRange and read by
	/// ShowCarWithinRangePopup, so the check must run first.
	/// </summary>
	int nearestCarAvailableNum, randomCarAvailableNum;
	bool carAvailableWithinRange;
	[Header("Gameobjects")]
	public Transform carSpawnPoint;
	/// <summary>
	/// Compared only after a match has been found in the current search, so a value left from an
	/// earlier call has no effect.
	/// </summary>
	int coinsRequiredToUnlockCar;
	/// <summary>
	/// SetStars indexes elements 0 to 2, so this array needs at least three entries.
	/// </summary>
	public GameObject[] star;
	/// <summary>
	/// Assigned in Start, so it is null until this screen's Start has run, and a later instance
	/// replaces it.
	/// </summary>
	public static InterimScreen instance;
	/// <summary>
	/// Stays 0 unless ShowChapterUnlockPopup sets it to 3. The chapter methods below branch on 2
	/// and 3; with 0, OpenLevelSelect takes its free-drive branch.
	/// </summary>
	int chapterToUnlock;
	public GameObject carCamera, carUnlockBlip;
	public GameObject dailyRewardButton, dailyRewardBlip, mainCamera;
	public GameObject RateUsPanel;
#endregion

#region UI
	[Header("UI")]
	public Text coinBalanceText, captionText, characterInterimText;
#endregion

#region Sprites
	[Header("Sprites")]
	public Sprite StarON, StarOff, academyModeSprite, freeDriveModeSprite;
#endregion

#region Variables
	/// <summary>
	/// Static, so it outlives this screen. It is raised when CheckForRateUsPopup opens the panel
	/// and is not cleared in this class.
	/// </summary>
	public static bool showingApprater = false;
	int popupNum;
	/// <summary>
	/// Holds one entry per car, in CarProperties order, filled in Start. ShowCarUnlockPoupup
	/// indexes it by car index, so it must not run before Start.
	/// </summary>
	public List<bool> _CarPopUpshown = new List<bool> ();
#endregion

	void Start () {
		instance = this;
		priceRange = RALVENIXGameConstants.InterimScreenCarPriceRange;
		Debug.Log("Interim screen price range: " + RALVENIXGameConstants.InterimScreenCarPriceRange);
		
		// Incremented before the milestone checks, so the first visit sees 1. The equality tests
		// fire each achievement only on the visit where the count lands exactly on 1, 25 or 50.
		RALVENIXGameConstants.gamesCompleted++;

		if(RALVENIXGameConstants.gamesCompleted == 1) {
		GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_DrivingHero);

 		if (RALVENIXGameConstants.GameMode == "License") {
			GAHelper.LogEvent("ftue","end_level_1",string.Empty);
		}

		} 
		else if(RALVENIXGameConstants.gamesCompleted == 25) {
			GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_TheCharmer);
		}
		else if(RALVENIXGameConstants.gamesCompleted == 50) {
			GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_MostWanted);
		}
		// When the combo is owned, every saved flag is forced to true, so no car can qualify for
		// the unlock popup. Otherwise the saved flags are copied as they are. Either way,
		// isCarUnlockPopUpShown must be at least as long as Cars.
		if (!RALVENIXGameConstants.ComboPurchased) {

				for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
					_CarPopUpshown.Add (RALVENIXGameConstants.isCarUnlockPopUpShown [i]);
				}
		} else {
			for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
				RALVENIXGameConstants.isCarUnlockPopUpShown [i] = true;
				_CarPopUpshown.Add (RALVENIXGameConstants.isCarUnlockPopUpShown [i]);
			}
		}
		// Paired with RemoveListener in OnDisable, so a disabled screen is not called back.
		DailyRewardsInterface.interimScreenCameraEvent.AddListener(HandleDailyRewardsClaim);

		// The button is hidden once the saved day reaches 30 or the device is offline. Otherwise
		// the blip shows whether a reward is waiting, and Update keeps it off after the reward
		// goes away.
		if(PlayerPrefs.GetInt("currentDay") >= 30 || Application.internetReachability == NetworkReachability.NotReachable)
		{
			dailyRewardButton.SetActive(false);
		}
		else
		{
			
			if(RALVENIXGameConstants.isRewardAvailable)
			{
				dailyRewardBlip.SetActive (true);
			}
			else
			{
				dailyRewardBlip.SetActive(false);
			}
		}
		coinBalanceText.text = ScoreManager.GetCoinBalance().ToString();
		// The chapter popup and the car popup exclude each other on a visit, even when
		// ShowChapterUnlockPopup ends up doing nothing.
		if (ShouldShowChapterUnlockPopup ()) {
			ShowChapterUnlockPopup ();
		} else {
			ShowCarUnlockPoupup ();
		}

		if (RALVENIXGameConstants.CarUnlockBlip) {
			carUnlockBlip.SetActive (true);
		} else {
			carUnlockBlip.SetActive (false);
		}

		// The within-range car wins. Otherwise the saved InterimOption decides: 2, the default,
		// gives the combo upsell, and 3 shows an in-app-purchase car only if one is still locked.
		if (CheckCarAvailableWithinRange()) {
			ShowCarWithinRangePopup ();
		} else if (InterimOption == 2) {
			ShowComboUpsellPopup ();
        }
        else if (InterimOption == 3 && IsRandomCarAvailable ()) {
			ShowRandomGarageCars ();
		}
        // *** Show Stars.
        SetStars ();

		// Both this method and ShouldShowRateUsPopup advance RateUsPopupCount, so their order
		// changes which visits reach each count.
		CheckForRateUsPopup ();

		// ShouldShowRateUsPopup runs on every visit for its counter change. Push notifications are
		// enabled only when it returns false or rating is done, at least four games are finished,
		// the level was won, and PNS is not yet active.
		if (ShouldShowRateUsPopup () && !RALVENIXGameConstants.RateUsDone) {
		} else if (RALVENIXGameConstants.gamesCompleted >= 4 && RALVENIXGameConstants.Level_win_lose && PNSManager.PNSActivated == 0) {
			PNSManager.instance.EnablePNSScript ();
		}
		// startLevelNo is 1-based and must not exceed the dialogue array length.
		DisplayCharacterInterimText (RALVENIXGameConstants.startLevelNo);

		// Drops the current level's entry from LevelPositions.
		RALVENIXGameConstants.LevelPositions.Remove (RALVENIXGameConstants.startLevelNo);
		DynamicIcons.instance.ApplyCurrentIcons ();

		// *** Play Sound Effect.
		AudioManager.aud.LevelWin();

		GAHelper.LogEvent("interim_screen", "chapter_name", "pm");

		GAHelper.LogEvent("interim_screen", "level", GameManager.gameManager.thisLevelNumber);

		GAHelper.LogEvent("interim_screen", "stars", RALVENIXGameConstants.currentStarCount);

	}

	/// <summary>
	/// Runs only while the count is at most 3. The day number from DateMaster picks a threshold on
	/// that day's 3-star count: 3 on day 1, 1 on days 2 and 3. Each day's panel opens at most once
	/// through its shown flag, and other day numbers do nothing.
	/// </summary>
	void CheckForRateUsPopup() {
		Debug.Log ("RateUsCount: " + RALVENIXGameConstants.RateUsPopupCount);
		
		if(RALVENIXGameConstants.RateUsPopupCount <= 3) {
			Debug.Log ("ReturnDays " + DateMaster.instance.returnDays ());
			switch((int)DateMaster.instance.returnDays()) {
			case 1:
				Debug.Log ("RateUsCountDay: " + RALVENIXGameConstants.RateUs_3_StarCountDay_1);
				if(RALVENIXGameConstants.RateUs_3_StarCountDay_1 >= 3 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_1) {
					RateUsPanel.SetActive(true);
                    showingApprater = true;
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_1 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
				}
				break;
			case 2:
				Debug.Log ("RateUsCountDay: " + RALVENIXGameConstants.RateUs_3_StarCountDay_2);
				if(RALVENIXGameConstants.RateUs_3_StarCountDay_2 >= 1 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_2) {
					RateUsPanel.SetActive(true);
                    showingApprater = true;
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_2 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
				}
				break;
			case 3:
				Debug.Log ("RateUsCountDay: " + RALVENIXGameConstants.RateUs_3_StarCountDay_3);
				if(RALVENIXGameConstants.RateUs_3_StarCountDay_3 >= 1 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_3) {
					RateUsPanel.SetActive(true);
                    showingApprater = true;
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_3 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
				}
				break;
			}
			Debug.Log ("RateUsCount2: " + RALVENIXGameConstants.RateUsPopupCount);
			// Wraps the count. For example, a count of 2 plus a popup shown on day 2 gives 3,
			// which is reset to 0.
			if(RALVENIXGameConstants.RateUsPopupCount >= 3) {
    			RALVENIXGameConstants.RateUsPopupCount = 0;
			}

			Debug.Log ("RateUsCount3: " + RALVENIXGameConstants.RateUsPopupCount);
		}
	}

	/// <summary>
	/// The panel closes in both cases. RateUsDone is set only when the link is opened online, so an
	/// offline press leaves rating open for later visits.
	/// </summary>
	public void RateUsNow() {
		RateUsPanel.SetActive(false);
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			Application.OpenURL(RALVENIXGameConstants.RateUsLink);
			RALVENIXGameConstants.RateUsDone=true;
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.","YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.","OK");
		}
	}

	void DisplayCharacterInterimText(int lvl) {
		characterInterimText.text = GameConstants.CrazyCharacterDialogue3[lvl - 1];
	}

	/// <summary>
	/// Each call adds one, and every third call returns true and resets the count. For example, 0→1
	/// false, 1→2 false, 2→3 true and back to 0.
	/// </summary>
	bool ShouldShowRateUsPopup() {
		RALVENIXGameConstants.RateUsPopupCount++;
		if (RALVENIXGameConstants.RateUsPopupCount >= 3)
		{
			RALVENIXGameConstants.RateUsPopupCount = 0;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Works only after a win. It finds the highest-priced unshown car the balance covers, then
	/// saves the shown flags.
	/// </summary>
	void ShowCarUnlockPoupup()
	{
		if (RALVENIXGameConstants.Level_win_lose) {


					// popUpValue ends as the highest CoinValue among cars the balance covers whose popup is
					// not yet marked shown; it stays 0 when none qualify. Example: balance 500,
					// unshown cars at 300 and 450 give popUpValue = 450.
					int popUpValue = 0;
					for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
						// A car with CoinValue 0 always passes this test, so with nothing else
						// affordable popUpValue stays 0.
						if (ScoreManager.GetCoinBalance () >= CarProperties._instance.Cars [i].CoinValue) {
							if (!_CarPopUpshown [i])
								if (CarProperties._instance.Cars [i].CoinValue >= popUpValue) {
									popUpValue = CarProperties._instance.Cars [i].CoinValue;
								}
						}
					}

					for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
						if (!CarProperties._instance.Cars [i]._IsCarUnlocked && PlayerPrefs.GetString ("CurrentCar") != CarProperties._instance.Cars[i]._CarName && CarProperties._instance.Cars [i]._UnlockByCoin && !CarProperties._instance.Cars [i]._UnlockByIAP)
                        {
							if (CarProperties._instance.Cars [i].CoinValue != 0) {
								if (ScoreManager.GetCoinBalance () >= CarProperties._instance.Cars [i].CoinValue) {
									if (!_CarPopUpshown [i]) {
										if (CarProperties._instance.Cars [i].CoinValue == popUpValue) {
										}
									}
								}
							}
						} else if (!CarProperties._instance.Cars [i]._IsCarUnlocked && PlayerPrefs.GetString ("CurrentCar") != CarProperties._instance.Cars [i]._CarName && CarProperties._instance.Cars [i]._UnlockByCoin && CarProperties._instance.Cars [i]._UnlockByIAP) {
							if (CarProperties._instance.Cars [i].CoinValue == popUpValue) {
								if (ScoreManager.GetCoinBalance () >= CarProperties._instance.Cars [i].CoinValue) {
									if (!_CarPopUpshown [i]) {
										break;
									}
								}
							}
						}
					}

					// Every car the balance now covers is saved as shown, and cars already marked
					// shown stay so.
					bool[] popUpShown = new bool[CarProperties._instance.Cars.Length];
					for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
						if (_CarPopUpshown [i] || ScoreManager.GetCoinBalance () >= CarProperties._instance.Cars [i].CoinValue) {
							popUpShown [i] = true;
						}
					}
					// Written straight to PlayerPrefs; the in-memory _CarPopUpshown list is left
					// as it was for the rest of this visit.
					PlayerPrefsX.SetBoolArray ("isCarUnlockPopUpShown", popUpShown);
			
		}
	}


	void OnDisable()
	{
		DailyRewardsInterface.interimScreenCameraEvent.RemoveListener(HandleDailyRewardsClaim);
	}
	/// <summary>
	/// Looks for the locked coin car nearest above the balance, at most priceRange coins away; its
	/// index goes in nearestCarAvailableNum.
	/// </summary>
	bool CheckCarAvailableWithinRange() {
		// Reset on each call, so the first qualifying car is always accepted. Ties keep the
		// earlier index because the later test is strict. For example, with balance 1000 and range
		// 500, locked coin cars at 1200 and 1400 need 200 and 400 more, so index of the 1200 car
		// wins. Cars the balance already covers need 0 or less and are skipped.
		carAvailableWithinRange = false;
		for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
			_CarProperties car = CarProperties._instance.Cars [i];
			int coinsRequired = car.CoinValue - ScoreManager.GetCoinBalance ();
			if (!car._IsCarUnlocked && car._UnlockByCoin && coinsRequired > 0 && coinsRequired <= priceRange
				&& (!carAvailableWithinRange || coinsRequired < coinsRequiredToUnlockCar)) {
				carAvailableWithinRange = true;
				coinsRequiredToUnlockCar = coinsRequired;
				nearestCarAvailableNum = i;
			}
		}
		return carAvailableWithinRange;
	}


	/// <summary>
	/// Loads Resources/CarsPrefab/&lt;car name&gt;. The prefab must exist and have an Interior
	/// child, which is hidden before the model is scaled to 0.3 and framed. Last_Current_Index
	/// records the car's index in Cars.
	/// </summary>
	void ShowCarWithinRangePopup() {
		string carName = CarProperties._instance.Cars[nearestCarAvailableNum]._CarName;

		GameObject _car = Instantiate(Resources.Load("CarsPrefab/" + carName), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
		_car.transform.FindChild ("Interior").gameObject.SetActive (false);
		_car.transform.localScale = new Vector3 (.3f, .3f, .3f);
		SetCamera (carName);
		// Only this car name maps to the bus vehicle type; every other car is treated as a car.
		if (carName == "AecRm1954") {
			BaseGarage.currentVehicleType = BaseGarage.vehicleType.bus;
		} else {
			BaseGarage.currentVehicleType = BaseGarage.vehicleType.car;
		}
		RALVENIXGameConstants.Last_Current_Index = nearestCarAvailableNum;
		captionText.text = "Good Job!";
	}

	/// <summary>
	/// Two fixed camera poses: the bus name gets its own position and a field of view of 65, and
	/// every other car gets 40.
	/// </summary>
	void SetCamera(string carName) {
		if (carName == "AecRm1954") {
			carCamera.transform.position = new Vector3 (96.7f, 104.1f, 107.86f);
			carCamera.GetComponent<Camera> ().fieldOfView = 65;
		} else {
			carCamera.transform.position = new Vector3 (97.88f, 103.26f, 107.89f);
			carCamera.GetComponent<Camera> ().fieldOfView = 40;
		}
	}

	/// <summary>
	/// The saved counter picks a popup number from the order table. Number 0 is skipped when no-ads
	/// is owned and number 4 when the combo is owned, with the counter stepped and the number drawn
	/// again. The counter then steps once more, so the next visit moves on. For example, if counter
	/// 1 gives 0 and no-ads is owned, the counter becomes 2 and the number is drawn again.
	/// </summary>
	void ShowComboUpsellPopup() {
			
			Debug.Log("InterimScreenComboUpsellCounter " + RALVENIXGameConstants.InterimScreenComboUpsellCounter.ToString());
			popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);

		if(popupNum == 0 && RALVENIXGameConstants.NoAdsPurchased) {
			IncrementComboCounter();
			popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);

			if(popupNum == 4 && RALVENIXGameConstants.ComboPurchased) {
				IncrementComboCounter();
				popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);
			}
		}
		if(popupNum == 4 && RALVENIXGameConstants.ComboPurchased) {
			IncrementComboCounter();
			popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);

			if(popupNum == 0 && RALVENIXGameConstants.NoAdsPurchased) {
				IncrementComboCounter();
				popupNum = RALVENIXGameConstants.GetintermScreenComboUpsellOrder(RALVENIXGameConstants.InterimScreenComboUpsellCounter);
			}
		}

			SetComboTexts(popupNum);
			IncrementComboCounter();
	}

	/// <summary>
	/// Keeps the counter in 0..4; 4 becomes 5, which wraps to 0.
	/// </summary>
	void IncrementComboCounter() {
		RALVENIXGameConstants.InterimScreenComboUpsellCounter++;
		if(RALVENIXGameConstants.InterimScreenComboUpsellCounter > 4)
			RALVENIXGameConstants.InterimScreenComboUpsellCounter = 0;
	}

	void SetComboTexts(int num) {
		
	}

	/// <summary>
	/// True when at least one locked car unlocks by in-app purchase. Start uses it as the gate for
	/// ShowRandomGarageCars.
	/// </summary>
	bool IsRandomCarAvailable() {
		int cnt = 0;
		for(int i = 0; i < CarProperties._instance.Cars.Length; i++) {
			if(!CarProperties._instance.Cars[i]._IsCarUnlocked) {
				if(CarProperties._instance.Cars[i]._UnlockByIAP) {
					cnt++;
				}
			}
		}
		if (cnt > 0)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Cars are sorted by garage number, and table positions are 1-based ranks in that order. From
	/// the saved counter up to 11, the first position holding a locked purchase-only car is
	/// spawned, and the counter steps and wraps after 11. Each miss also steps the counter. Once it
	/// reaches 11, the first locked purchase car in garage order is shown instead and the counter
	/// goes back to 0.
	/// </summary>
	void ShowRandomGarageCars() {
		List<_CarProperties> _cars = new List<_CarProperties> ();
		for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
			_cars.Add (CarProperties._instance.Cars [i]);
		}
		// garagePosition - 1 indexes this sorted list, so GetInterimScreenGarageOrder must return
		// values from 1 to the number of cars.
		_cars = _cars.OrderBy (x => x._CarNumbInGarage).ToList();
		for (int i = RALVENIXGameConstants.InterimScreenGarageCarCounter; i < 12; i++) {
			int garagePosition = RALVENIXGameConstants.GetInterimScreenGarageOrder(i);

							if (!(_cars [garagePosition - 1])._IsCarUnlocked) { 
								if (_cars [garagePosition - 1]._UnlockByIAP) {
									string carName = _cars [garagePosition - 1]._CarName;
									InstantiateCar (carName);
									RALVENIXGameConstants.Last_Current_Index	= (garagePosition - 1);
									RALVENIXGameConstants.InterimScreenGarageCarCounter++;
									if (RALVENIXGameConstants.InterimScreenGarageCarCounter > 11)
										RALVENIXGameConstants.InterimScreenGarageCarCounter = 0;
									return;
							}
						}
				RALVENIXGameConstants.InterimScreenGarageCarCounter++;
				if (RALVENIXGameConstants.InterimScreenGarageCarCounter >= 11) {
						for (int k = 0; k < _cars.Count; k++) {
								if (!(_cars [k])._IsCarUnlocked) { 
									if (_cars [k]._UnlockByIAP) {
										InstantiateCar (_cars [k]._CarName);
										RALVENIXGameConstants.InterimScreenGarageCarCounter = 0;
									// This branch stores _CarNumbInGarage, while the branch above
									// stores the list index garagePosition - 1.
									RALVENIXGameConstants.Last_Current_Index	=  ((_cars [k])._CarNumbInGarage);
										return;
									}
							}
						}
				}
		}

	}

	/// <summary>
	/// Same spawn steps as ShowCarWithinRangePopup: a prefab loaded by name, the Interior child
	/// hidden, a 0.3 scale and the matching camera pose. The caller sets Last_Current_Index.
	/// </summary>
	void InstantiateCar(string carName) {
		GameObject _car = Instantiate(Resources.Load("CarsPrefab/" + carName), carSpawnPoint.position, carSpawnPoint.rotation) as GameObject;
		if (carName == "AecRm1954") {
			BaseGarage.currentVehicleType = BaseGarage.vehicleType.bus;
		} else {
			BaseGarage.currentVehicleType = BaseGarage.vehicleType.car;
		}

		captionText.text = "Good Job!";

		string price = GetCarPrice (carName); 

		_car.transform.FindChild ("Interior").gameObject.SetActive (false);
		_car.transform.localScale = new Vector3 (.3f, .3f, .3f);
		SetCamera (carName);
	}

	/// <summary>
	/// Maps each car name to its in-app-purchase price string constant; any other name gives an
	/// empty string.
	/// </summary>
	string GetCarPrice(string name) {
		switch(name) {
		case "AecRm1954":
			return RALVENIXGameConstants.AecRm1954_IAP;
		case "Aston_Martin_DB5":
			return RALVENIXGameConstants.Aston_Martin_DB5_IAP;
		case "Bmw_PoliceCar":
			return RALVENIXGameConstants.Bmw_PoliceCar_IAP;
		case "Dodge_Charger":
			return RALVENIXGameConstants.Dodge_Charger_IAP;
		case "GMC_Yukov":
			return RALVENIXGameConstants.GMC_Yukov_IAP;
		case "Jaguar_XJ_220":
			return RALVENIXGameConstants.Jaguar_XJ_220_IAP;
		case "Jeep_Compass":
			return RALVENIXGameConstants.Jeep_Compass_IAP;
		case "Lamborghini_PoliceCar":
			return RALVENIXGameConstants.Lamborghini_PoliceCar_IAP;
		case "London_Taxi":
			return RALVENIXGameConstants.London_Taxi_IAP;
		case "Mclaren_MP4":
			return RALVENIXGameConstants.Mclaren_MP4_IAP;
		case "Nissan_GTR":
			return RALVENIXGameConstants.Nissan_GTR_IAP;
		case "Rolls_Royce":
			return RALVENIXGameConstants.Rolls_Royce_IAP;
		}
		return string.Empty;
	}

	/// <summary>
	/// Static, so the value survives the Garage scene load that OpenGarage starts.
	/// </summary>
	public static bool comingFromInterimScreenPopup = false;
	public void OpenGarage(bool comingFromPopup) {
		// Presses in the first three seconds after the scene loads are ignored.
		if (Time.timeSinceLevelLoad > 3) {
			comingFromInterimScreenPopup = comingFromPopup;
			RALVENIXGameConstants.GarageFromInterimScreen = true;
			SceneManager.LoadScene ("Garage");
		}
	}

	public void OpenStore() {
		GAHelper.LogEvent("open_store", "source", "interim_screen");
			// Loaded additively, so this screen stays loaded under the store.
			SceneManager.LoadScene ("Store", LoadSceneMode.Additive);
	}
	
	public void LogStoreIAPUpsellEvent() {
		
		
	}
	
	public void LogCarWithinRangeEvent() {
		
		
	}
	
	public void LogRandomCarUpsellEvent() {
		
		
	}

	public void ShowEndScreen() {
		GAHelper.LogEvent("interim_screen", "action", "collect fare");
		SceneManager.LoadScene("GameOver");
	}

	/// <summary>
	/// Stored in PlayerPrefs and read as 2 when the key is missing; the setter saves at once.
	/// </summary>
	private static int InterimOption {
		get {
			return PlayerPrefs.GetInt ("InterimOption", 2);
		}
		set {
			PlayerPrefs.SetInt ("InterimOption", value);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// The stars are visible only after a win. The sprite blocks run in rising order and each one
	/// overwrites the last, so a count of 2 gives on, on, off, and a count of 0 leaves the scene's
	/// sprites. Each call adds the level's stars to TotalStarCount, so it must run once per visit.
	/// </summary>
	void SetStars() {
		if (RALVENIXGameConstants.Level_win_lose) {
			star [0].SetActive (true);
			star [1].SetActive (true);
			star [2].SetActive (true);
		} else {
			star [0].SetActive (false);
			star [1].SetActive (false);
			star [2].SetActive (false);
		}
		if (RALVENIXGameConstants.currentStarCount >= 1) {
			star [0].GetComponent<Image> ().sprite = StarON;
			star [1].GetComponent<Image> ().sprite = StarOff;
			star [2].GetComponent<Image> ().sprite = StarOff;
		}
		if (RALVENIXGameConstants.currentStarCount >= 2) {
			star [0].GetComponent<Image> ().sprite = StarON;
			star [1].GetComponent<Image> ().sprite = StarON;
			star [2].GetComponent<Image> ().sprite = StarOff;
		}
		if (RALVENIXGameConstants.currentStarCount >= 3) {
			star [0].GetComponent<Image> ().sprite = StarON;
			star [1].GetComponent<Image> ().sprite = StarON;
			star [2].GetComponent<Image> ().sprite = StarON;
		}
			RALVENIXGameConstants.TotalStarCount += RALVENIXGameConstants.currentStarCount;
	}
	public void FeedbackButton()
	{
		// Ignores presses in the first three seconds. Online, it only turns the car camera off;
		// offline, it shows an alert.
		if (Time.timeSinceLevelLoad > 3) {
						if (Application.internetReachability != NetworkReachability.NotReachable) {
								carCamera.SetActive (false);
						} else {
								EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
						}
				}
	}
	
    /// <summary>
    /// The banner is shown first. The DailyReward scene loads additively only when no
    /// DailyRewardsInterface exists; otherwise the existing one's canvas is shown again. Both paths
    /// set the free-gift flag.
    /// </summary>
    public void DailyRewardButton() {
        
        MoPub.showBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, false);
        
        RALVENIXGameConstants.isRewardedScreenOpen = true;
		if(FindObjectOfType<DailyRewardsInterface>() ==  null) {
			RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;

			GAHelper.LogEvent("select_daily_rewards", "source", "interim_screen");

			SceneManager.LoadScene("DailyReward", LoadSceneMode.Additive);
		} else {
			FindObjectOfType<DailyRewardsInterface>().canvas.gameObject.SetActive(true);
			RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
		}

	}

	/// <summary>
	/// Both balance tests are strictly greater than, and the academy test runs first. A chapter
	/// qualifies only while its popup is unshown and its mode is still locked (flag 0).
	/// </summary>
	bool ShouldShowChapterUnlockPopup() {
		if (ScoreManager.GetCoinBalance() > RALVENIXGameConstants.UnlockAcademy_Coins &&
			!RALVENIXGameConstants.AcademyChapterUnlockPopupShown &&
			RALVENIXGameConstants.IsAcademyModeUnlocked == 0) {
			return true;
		}
		if (ScoreManager.GetCoinBalance() > RALVENIXGameConstants.UnlockFreeDrive_Coins &&
			!RALVENIXGameConstants.FreeDriveUnlockPopupShown &&
			RALVENIXGameConstants.IsFreeDriveModeUnlocked == 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the free-drive case is handled, and only once TotalStarCount reaches the required
	/// stars. Otherwise nothing is shown and chapterToUnlock stays 0.
	/// </summary>
	void ShowChapterUnlockPopup() {
		if (RALVENIXGameConstants.TotalStarCount >= RALVENIXGameConstants.FreeDriveUnlockStarCount) {
			RALVENIXGameConstants.FreeDriveUnlockPopupShown = true;
			chapterToUnlock = 3;
			carCamera.SetActive (false);
		}
	}

	/// <summary>
	/// Turns the car camera back on after ShowChapterUnlockPopup or FeedbackButton has turned it
	/// off.
	/// </summary>
	public void CloseChapterUnlockPopup() {
		carCamera.SetActive (true);
		if (chapterToUnlock == 2) {

		} else if (chapterToUnlock == 3) {

		}
	}

	/// <summary>
	/// Any chapter other than 2, including the default 0, opens free-drive level select.
	/// </summary>
	public void OpenLevelSelect() {
		RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
		if (chapterToUnlock == 2) {
			RALVENIXGameConstants.GameMode = "Academy";
			SceneManager.LoadScene("LevelSelect");
		} else {
			RALVENIXGameConstants.GameMode = "FreeDrive";
			SceneManager.LoadScene ("LevelSelectFreeDrive");
		}
	}
	
	/// <summary>
	/// Only ever hides the blip. Showing it again happens in Start alone.
	/// </summary>
	void Update () {
		if (!RALVENIXGameConstants.isRewardAvailable) {
			dailyRewardBlip.SetActive (false);
		}
	}
	/// <summary>
	/// Turns the main camera off and on again when a daily reward is claimed.
	/// </summary>
	private void HandleDailyRewardsClaim() {
		mainCamera.SetActive (false);
		mainCamera.SetActive (true);
	}
	/// <summary>
	/// Subtracts the chapter's cost from the stored balance, read with a default of 0. For example,
	/// 5000 coins and a cost of 3000 leave 2000. No balance check is made here; the test in
	/// ShouldShowChapterUnlockPopup comes earlier.
	/// </summary>
	public void UnlockChapter() {
		if (chapterToUnlock == 2) {
			Prime31.P31Prefs.setInt (RALVENIXGameConstants.KEY_COINBALANCE, Prime31.P31Prefs.getInt (RALVENIXGameConstants.KEY_COINBALANCE, 0) - RALVENIXGameConstants.UnlockAcademy_Coins);
			RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
			ShowChapterUnlockedPopup (2);
		} else if (chapterToUnlock == 3) {
			Prime31.P31Prefs.setInt (RALVENIXGameConstants.KEY_COINBALANCE, Prime31.P31Prefs.getInt (RALVENIXGameConstants.KEY_COINBALANCE, 0) - RALVENIXGameConstants.UnlockFreeDrive_Coins);
			RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
			ShowChapterUnlockedPopup (3);
		}
	}

	void ShowChapterUnlockedPopup(int num) {
	}

	public void ChapterUnlockedOpenChapter() {
		if (chapterToUnlock == 2) {
			OpenChapter ("Academy");
		} else if (chapterToUnlock == 3) {
			OpenChapter ("FreeDrive");
		}
	}

	/// <summary>
	/// Unlike the other two modes, the FreeDrive branch leaves gameState as it is. Any other mode
	/// string only sets GameMode.
	/// </summary>
	void OpenChapter(string mode) {
		RALVENIXGameConstants.GameMode = mode;
		if (mode == "License") {
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			SceneManager.LoadScene ("LevelSelectLicenseTest");
		} else if (mode == "Academy") {
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			SceneManager.LoadScene ("LevelSelect");
		} else if (mode == "FreeDrive") {
			SceneManager.LoadScene ("LevelSelectFreeDrive");
		}
	}

	/// <summary>
	/// The interstitial check runs first. In free drive, each time of day alternates its city. For
	/// example, a stored 2 becomes 1 and loads FreeDriveCity1, and any other value becomes 2 and
	/// loads FreeDriveCity2, each added on top of City.
	/// </summary>
	public void Retry () {
		RALVENIXAdHelper.CheckForInterstitial();
		if (RALVENIXGameConstants.GameMode == "FreeDrive") {

			GAHelper.LogEvent("start_level", "chapter_name", "fd");

			GAHelper.LogEvent("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());

			SceneManager.LoadScene("Loading",LoadSceneMode.Additive);
			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
			if(RALVENIXGameConstants.freeDriveMode == "Day") {
				if(RALVENIXGameConstants.FreeDriveCurrentCityDay == 2) {
					RALVENIXGameConstants.FreeDriveCurrentCityDay = 1;				
					SceneManager.LoadScene("City");			
					SceneManager.LoadScene("FreeDriveCity1", LoadSceneMode.Additive);	
				} else {
					RALVENIXGameConstants.FreeDriveCurrentCityDay = 2;				
					SceneManager.LoadScene("City");			
					SceneManager.LoadScene("FreeDriveCity2", LoadSceneMode.Additive);	
				}			
			} else {
				if(RALVENIXGameConstants.FreeDriveCurrentCityDusk == 2) {
					RALVENIXGameConstants.FreeDriveCurrentCityDusk = 1;				
					SceneManager.LoadScene("City");			
					SceneManager.LoadScene("FreeDriveCity1", LoadSceneMode.Additive);	
				} else {
					RALVENIXGameConstants.FreeDriveCurrentCityDusk = 2;				
					SceneManager.LoadScene("City");			
					SceneManager.LoadScene("FreeDriveCity2", LoadSceneMode.Additive);	
				}
			}		
		} else {

			GAHelper.LogEvent("start_level", "chapter_name", "pm");

			GAHelper.LogEvent("start_level", "Level", RALVENIXGameConstants.startLevelNo);

			GAHelper.LogEvent("start_level", "source", "replay_interim");

			GAHelper.LogEvent("start_level", "sequence", RALVENIXGameConstants.GameSequence);

			Debug.Log("Sequence" + RALVENIXGameConstants.GameSequence);

			// Coins earned in this run are taken back out of the stored balance before the
			// restart, so a replay does not keep them. For example, a balance of 800 with 120
			// earned becomes 680.
			if(GameManager.gameManager.totalCoinEarned > 0) {
				Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - GameManager.gameManager.totalCoinEarned);
			}
			GAHelper.LogEvent("start_level", "opening_coin_balance", ScoreManager.GetCoinBalance());

			GAHelper.LogEvent("interim_screen", "action", "retry");

			LevelDataManager.instance.RestartLevel(GameManager.gameManager.thisLevelNumber);
		}
	}

}
