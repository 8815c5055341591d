/*
 * Runs one level of a driving and parking game as a per-scene singleton. Awake resets shared flags
 * and loads the HUD scene additively. Start then spawns the chosen car, reads its health into
 * maxDamage, sets up traffic, audio and the compass, and logs analytics. Update is a state
 * machine: touch to start, steer and time during play, then a revive window or game over on a
 * loss, or star, coin and unlock bookkeeping on a win. Parking spots call Parked, which completes
 * the spots in array order and switches to GAMEWIN once none remain enabled. State is shared
 * through static fields, the constants classes and PlayerPrefs or P31Prefs keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System;
using UnityEngine.SceneManagement;
using Firebase.Analytics;
using Prime31;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Set of download packs; the assetType field below starts at ASSET_TYPE_NONE.
    /// </summary>
    private enum DOWNLOAD_ASSET_TYPE
    {
        PACK_1,
        PACK_2,
        PACK_3,        
        ASSET_TYPE_NONE
    }


	/// <summary>
	/// Set in Awake, so each newly loaded level replaces it with its own instance; the GAMELOSE and
	/// GAMEWIN branches also read their own fields through it.
	/// </summary>
	public static GameManager gameManager = null;
	/// <summary>
	/// Filled in Awake by Resources.Load("FallDown"); the `as` cast leaves it null if no asset of
	/// that type exists at that path.
	/// </summary>
	public RuntimeAnimatorController pedestrianFallDownAnimatorController;
	/// <summary>
	/// Set only in the GAMEWIN branch for License and Academy modes, and added to the stored coin
	/// balance in that same branch.
	/// </summary>
	public int totalCoinEarned;

	private string _Text="STAY TUNED TO EXPLORE MORE OF CITY WITH YOUR FRIENDS!";
	private DOWNLOAD_ASSET_TYPE assetType=DOWNLOAD_ASSET_TYPE.ASSET_TYPE_NONE;

	/// <summary>
	/// Update switches on this every frame; the first touch moves WAITING to INGAME, and Parked,
	/// the timers and the revive timeout move it on to the end states.
	/// </summary>
	public AllGameStates currentGameState;
	public allDrives currentDrive;
	/// <summary>
	/// Update reads only this field, not currentDrive, to pick between tilt, button and on-screen
	/// wheel steering.
	/// </summary>
	public allDrivesLocal currentDriveLocal;
	public bool isFirstLevel;
	/// <summary>
	/// Ordered list of parking targets; an enabled MainParker marks a spot still to be done, and
	/// index 0 must exist because Awake and Start read it without checks.
	/// </summary>
	public MainParker[] allParkings;
	public string startupText;

	/// <summary>
	/// Runs before this object's Start; it sets the static instance, damage values and free-drive
	/// flag that Start and other scripts read later.
	/// </summary>
	void Awake() {
        Camera.main.GetComponent<CarCameras> ().StartCam ();

        // Outside free drive, the dialogue and icon components are taken from levelEndPopup, but
        // only when the inspector left levelStartDialogue unassigned.
        if(RALVENIXGameConstants.GameMode != "FreeDrive" && levelStartDialogue == null)
        {
			levelStartDialogue = levelEndPopup.GetComponent<LevelStartDialoguePopup>();
			dynamicIcons = levelEndPopup.GetComponent<DynamicIcons>();
		}

		gameManager = this;

		// Game music starts only when the audio manager exists and holds more than one background
		// clip.
		if (AudioManager.aud != null && AudioManager.aud.BGAudio.Length > 1) {
			AudioManager.aud.GameAudio ();
		}

		// A spatialBlend of 0 makes this object's AudioSource play as plain 2D sound, whatever the
		// camera position.
		GetComponent<AudioSource> ().spatialBlend = 0;
		// Additive loading keeps the level scene loaded; the HUD and UIManager.ui arrive a frame
		// later, so code here and in Update checks UIManager.ui for null.
		SceneManager.LoadScene ("HUD", LoadSceneMode.Additive);
		// Provisional value only; Start replaces maxDamage with the spawned car's health and
		// resets currentDamage to match.
		maxDamage = 4;

		RALVENIXGameConstants.reviveCounter = 0;
		// currentDamage counts remaining health, not damage taken, and the win branch turns what
		// is left into stars.
		currentDamage = maxDamage;
		RALVENIXGameConstants.gameOverByPedestrian = false;
		gameOver = false;

		gameObject.AddComponent<ControlMusic>();


        // Copies the inspector flag into the static constant so that code in other scenes can tell
        // free-drive sessions apart.
        if (isFreeMode)
        {
            RALVENIXGameConstants.isPlayingFreeDrive = true;
        }
        else
        {
            RALVENIXGameConstants.isPlayingFreeDrive = false;
        }


        // The first spot is the initial target; an empty allParkings array throws here.
        currentParkingspot = allParkings[0].gameObject;

		// Only runs when the GameConstants singleton exists, so the level can be started on its
		// own in the editor.
		if (GameConstants.constants)
        {
			GameConstants.constants.currentScene = GameConstants.Scenes.LEVEL_SELECT;
		}


		// Load pedestrian fall down animation
		pedestrianFallDownAnimatorController = Resources.Load ("FallDown") as RuntimeAnimatorController;
	}

	void Start()
	{
		// Start of the level clock; GetLevelDuration uses it for the level_time analytics events
		// at every level end.
		RALVENIXGameConstants.levelStartTime = System.DateTime.Now;
		// Coin balance before any reward is added, kept so later screens can compare the old and
		// new balances.
		oldCoinsBalance = ScoreManager.GetCoinBalance();
        if (RALVENIXGameConstants.ComboPurchased) {
            GAHelper.LogEvent("all_car_iap_used", "car_name", RALVENIXGameConstants.CurrentCar);
        }
        
		// Free drive forces camera mode 3 and restarts the camera, then scans every loaded scene
		// for day or dusk city names.
		if(RALVENIXGameConstants.GameMode == "FreeDrive"){
			GameConstants.camCounter = 3;
			Camera.main.GetComponent<CarCameras> ().StartCam ();

			for(int i=0;i<SceneManager.sceneCount;i++)
			{
				// The loop does not stop at a match, so if day and dusk scenes were both loaded,
				// the one with the higher scene index sets freeDriveMode.
				if((SceneManager.GetSceneAt (i).name == "London_City1_Day" || SceneManager.GetSceneAt (i).name == "London_City2_Day")){
					RALVENIXGameConstants.freeDriveMode = "Day";
				}
				if((SceneManager.GetSceneAt (i).name == "London_City1_Dusk" || SceneManager.GetSceneAt (i).name == "London_City2_Dusk")){
					RALVENIXGameConstants.freeDriveMode = "Dusk";
				}
			}

		} else if(RALVENIXGameConstants.GameMode == "License" && RALVENIXGameConstants.gamesCompleted == 0) {
			GAHelper.LogEvent ("ftue", "start_level_1", string.Empty);
		}

		// The container's first car supplies the spawn position and rotation, and it becomes the
		// parent of the spawned car.
		carsContainer = GameObject.FindObjectOfType<AllCarsContainer> ();

		if (RALVENIXGameConstants.levelFromWhere) {
			RALVENIXGameConstants.levelFromWhere = false;
		} else {
			RALVENIXGameConstants.levelFromWhere = false;
		}
			
		// Single-car levels build the car from Resources; multi-parking levels must already have
		// myCar assigned, because the health read below dereferences it.
		if (!multiParkingLevel) {
			carNumber = PlayerPrefs.GetInt ("Car",0);
				// A missing or empty CurrentCar is saved as Taxi, so the Resources path becomes
				// "CarsPrefab/Taxi".
				if (PlayerPrefs.GetString ("CurrentCar") == null || PlayerPrefs.GetString ("CurrentCar") == string.Empty) {
                    PlayerPrefs.SetString ("CurrentCar", "Taxi");
				}
        
		// Instantiate takes the pose of allCars[0]; the next lines reparent the car and raise it
		// 0.55 units, so it drops onto the ground instead of starting inside it.
		GameObject carPrefab = (GameObject)Instantiate (Resources.Load ("CarsPrefab/"+PlayerPrefs.GetString ("CurrentCar")), carsContainer.allCars[0].transform.position, carsContainer.allCars[0].transform.rotation);
			carPrefab.transform.parent = carsContainer.gameObject.transform;
			carPrefab.transform.position = new Vector3 (carPrefab.transform.position.x, carPrefab.transform.position.y+0.55f, carPrefab.transform.position.z);
			carPrefab.SetActive (true);
			// These three cached references are what Update, Parked and the lose branches steer,
			// brake and read speed from.
			myCar = carPrefab.GetComponent<VehicleControl> ();
			curCar = carPrefab.GetComponent<Cars> ();
			myCarRigidbody = myCar.GetComponent<Rigidbody> ();
		}

		if (isRaining) {			
			// Rain is parented to myCar so it follows the car, once a single-car level has
			// spawned it.
			GameObject.Find ("Rain").transform.parent = myCar.transform;		
		}


		// lastPlayedLevel holds "free" for free drive, and otherwise the level number as text,
		// such as "7".
		if (isFreeMode) {
			RALVENIXGameConstants.lastPlayedLevel = "free";
		} else {
			RALVENIXGameConstants.lastPlayedLevel = thisLevelNumber.ToString ();
		}
		// The car's health becomes maxDamage; with health 3, currentDamage starts at 3 and a win
		// without a crash gives three stars.
		maxDamage = myCar.GetComponent<Cars>().health;
		print ("Max damage "+maxDamage);

		// Both objects are found by name and may be null; the level 40 and 42 branch at the end of
		// Start uses them without a check.
		GameObject trafficCarsContainer = GameObject.Find("TrafficCarsContainer");
		GameObject iTSManager = GameObject.Find ("iTSManager");

		// MOVE TRAFFIC CARS TO NEW SCENE
		if(trafficCarsContainer != null && thisLevelNumber != 40 && thisLevelNumber != 42)
		{
			// Moves the traffic container into a runtime scene named "traffic", except on levels
			// 40 and 42, where traffic is switched off instead.
			Scene newScene = SceneManager.CreateScene("traffic");
			SceneManager.MoveGameObjectToScene (trafficCarsContainer, newScene);
		}

		print (maxDamage+" health");
		comboPurchased = GameConstants.ComboPurchased;

		currentDamage = maxDamage;

		// The static levelEnd flag lasts across scene loads, so each level clears it at start.
		levelEnd = false;

		if (isFirstLevel) {
			Time.timeScale = 1;
		} else {
			Time.timeScale = 1;
		}

		// The guide arrow hovers 5 units above the first parking spot; Parked moves it to each
		// next spot.
		if (arrow != null) {
			arrow.position = new Vector3 (allParkings [0].transform.position.x, allParkings [0].transform.position.y + 5, allParkings [0].transform.position.z);
		}
        // The last argument tags the start_screen event as "pm" or "fd" depending on the game
        // mode.
        if(RALVENIXGameConstants.GameMode != "FreeDrive") {
            GAHelper.LogEvent("screen", "start_screen", "pm");
        }
        else {
            GAHelper.LogEvent("screen", "start_screen", "fd");
        }
		 
		// A persistent count of level starts, incremented by one on every Start.
		int count = PlayerPrefs.GetInt ("playcount", 0);
		PlayerPrefs.SetInt ("playcount",count+1);


		Dictionary<string, string> StartStop = new Dictionary<string, string>();
		currentCarNumber = PlayerPrefs.GetInt ("Car");
		if (myCar != null) {
			StartStop.Add ("Vehicle ",myCar.GetComponent<Cars> ().carName);
		}

		// A Pause scene left loaded from earlier play is unloaded, and the time scale is restored
		// to normal speed.
		if(GetLoadedSceneByName("Pause"))
		{
			SceneManager.UnloadScene ("Pause");
			Time.timeScale = 1;
		}

		starsCount = 0;
		gotHitwithAi = false;
		// StartAudio runs 2 seconds later (scaled time) and enables this object's AudioSource.
		Invoke ("StartAudio", 2f);
		// If the HUD is not ready yet, steer stays null and Update fetches the Steering component
		// from the UI wheel later.
		if (UIManager.ui != null) {
			steer = UIManager.ui.steering;
		}
		currentParkingspot = allParkings [0].gameObject;

		// Per-level rule counters; the lose branch reports them as "signal+city", such as "2+1".
		GameConstants.citydamage=0;
		GameConstants.signaldemage=0;
		GameConstants.gameplayCount++;
		// The map is found by name and hidden at level start.
		if (GameObject.Find ("Map") != null) {
			map = GameObject.Find ("Map");
			map.SetActive (false);
		}

		// GamePlayCounter counts plays, and the star count is cleared so that a win with no health
		// left keeps zero stars.
		RALVENIXGameConstants.GamePlayCounter++;
		RALVENIXGameConstants.currentStarCount = 0;

	
		// Restarts the compass so it picks up the first parking target.
		GetCompass ();


		// Checks the first Cars object found: the listed police cars play this object's sound at
		// volume 0.2, every other car at full volume.
		if((GameObject.FindObjectOfType<Cars>().carName == "Dodge_Charger_Police") ||
			(GameObject.FindObjectOfType<Cars>().carName == "Ford_Mustang_1969_PoliceCar") ||
			(GameObject.FindObjectOfType<Cars>().carName == "Hummer_H3_PoliceCar") ||
			(GameObject.FindObjectOfType<Cars>().carName == "GMC_Yukov_PoliceCar") ||
			(GameObject.FindObjectOfType<Cars>().carName == "Lamborghini_PoliceCar"))
		{
			GetComponent<AudioSource> ().volume = 0.2f;
		}
		else
		{
			GetComponent<AudioSource> ().volume = 1f;
		}

		// Levels 40 and 42 run with traffic switched off.
		if(thisLevelNumber == 40 || thisLevelNumber == 42)
		{
			iTSManager.SetActive (false);
			trafficCarsContainer.SetActive (false);
		}
	}

	/// <summary>
	/// Cached Compass, shared by GetCompass and Parked so that the scene search runs only while it
	/// is null.
	/// </summary>
	Compass tempCompass;
	
	/// <summary>
	/// Finds the compass once, then turns its object off and on, which re-runs its OnDisable and
	/// OnEnable so it sets itself up again for the current target.
	/// </summary>
	public void GetCompass(){
		if(tempCompass == null){
			tempCompass = GameObject.FindObjectOfType<Compass>();
		}
		
		if(tempCompass != null){
			tempCompass.gameObject.SetActive(false);
			tempCompass.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Restarts the car camera and loads the HUD additively through the older Application API.
	/// </summary>
	void RotateCamMission()
	{
		Camera.main.GetComponent<CarCameras> ().StartCam ();
		Application.LoadLevelAdditive ("HUD");
	}

	/// <summary>
	/// CancelInvoke clears any StartAudio calls still pending, so the AudioSource is enabled once
	/// per scheduling.
	/// </summary>
	void StartAudio()
	{
		CancelInvoke ("StartAudio");
		GetComponent<AudioSource>().enabled = true;
	}

	GameObject compassReference;

	GameObject tempObject;

	/// <summary>
	/// Guide marker placed 5 units above the current parking target; it may be left unassigned.
	/// </summary>
	public Transform arrow;
	[HideInInspector]
	public int currentParkingNumber;


	/// <summary>
	/// When manualSelect is set, _displayPointer sends to carsContainer.allCars[carCounter] instead
	/// of the driven car.
	/// </summary>
	public bool manualSelect;
	public int carCounter;


	[HideInInspector]
	public GameObject currentParkingspot;
	/// <summary>
	/// Seconds accumulated by settimer for levels where the time-since-load formula is not used.
	/// </summary>
	[HideInInspector]
	public float timer;
	private int starsCount;

	/// <summary>
	/// Whole seconds left; the time trial loses when it reaches zero or below.
	/// </summary>
	[HideInInspector]
	public int timeRemaining;
	[HideInInspector]
	public int timeToStartGame;

	[HideInInspector]
	public bool gotHitwithAi;

	// Update is called once per frame
	void Update () {

		switch (currentGameState) {

		case AllGameStates.WAITING:
			// Any touch, or a left mouse press in the editor, leaves the waiting screen.
			if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
				currentGameState = AllGameStates.INGAME;
			}	

			break;

		case AllGameStates.INGAME:
			
			// Tilt steering uses x·|x|, which keeps the sign and softens small tilts: x = 0.5
			// gives 0.25, times sensitivity[tiltSensitivity] times 2, so 0.5 at sensitivity 1.
			if (currentDriveLocal == allDrivesLocal.ACCELEROMETER) {

				if (myCar != null) {
					myCar.CarSteer (Input.acceleration.x * Mathf.Abs (Input.acceleration.x) * RALVENIXGameConstants.sensitivity [RALVENIXGameConstants.tiltSensitivity] *2 );
				}
	
				if (curCar != null) {
					if (curCar.steeringWheel != null) {
						// The wheel's z angle is steer × −200 degrees, so steer 0.5 draws the
						// wheel at −100 degrees.
						curCar.steeringWheel.localEulerAngles = new Vector3 (curCar.steeringWheel.localEulerAngles.x, curCar.steeringWheel.localEulerAngles.y, -myCar.steer * 200);
					}
				}
			
			} else if (currentDriveLocal == allDrivesLocal.BUTTONS) {


				if (myCar != null) {
					// Mathf.Lerp clamps t to 1, so this works out to
					// buttonSensitivity×10×min(2·deltaTime, 1); at buttonSensitivity 1 and
					// deltaTime 0.02 that is 0.4, and the value shrinks at higher frame rates.
					myCar.CarSteer (Mathf.Lerp (0, buttonSensitivity *10 , 2 * Time.deltaTime) * RALVENIXGameConstants.sensitivity [RALVENIXGameConstants.tiltSensitivity]);

					if (curCar != null) {
						if (curCar.steeringWheel != null) {
							curCar.steeringWheel.localEulerAngles = new Vector3 (curCar.steeringWheel.localEulerAngles.x, curCar.steeringWheel.localEulerAngles.y, -myCar.steer * 200);

							// Past 180 degrees either way, the wheel is set to minus or plus 200
							// degrees, on the side it is drawn.
							if(myCar.steer *200> 180)
							{
								curCar.steeringWheel.localEulerAngles = new Vector3 (curCar.steeringWheel.localEulerAngles.x, 
									curCar.steeringWheel.localEulerAngles.y, 
									-200);
							}
							if(myCar.steer *200< -180)
							{
								curCar.steeringWheel.localEulerAngles = new Vector3 (curCar.steeringWheel.localEulerAngles.x, 
									curCar.steeringWheel.localEulerAngles.y, 
									200);
							}
						}
					}
				}
			} else {
				//now with sensitivity
				if (steer == null) {
					// Fetches the Steering component from the UI wheel once the HUD exists, and
					// retries every frame until it does.
					if (UIManager.ui != null) {
						steer = UIManager.ui.steeringWheel.GetComponent<Steering> ();
					}

				}
				if (myCar != null) {
					if (steer != null) {
						// The wheel angle is scaled by the same sensitivity table entry that tilt
						// and button steering use.
						myCar.CarSteer (steer.GetAngle () * RALVENIXGameConstants.sensitivity [RALVENIXGameConstants.tiltSensitivity]);
					}
				}
			}

			// Zero drag is set every frame during play, which clears the high drag that the lose
			// and revive states put on the car.
			if (myCarRigidbody != null) {
				myCarRigidbody.drag = 0;
				myCarRigidbody.angularDrag = 0;

			}

			// Shortcut in the macOS editor only: Left Shift wins the level at once.
			if (Application.platform == RuntimePlatform.OSXEditor && Input.GetKeyDown (KeyCode.LeftShift)) {
				UIManager.ui.HideGoodText ();
				GameData.levelWon = true;
				currentGameState = AllGameStates.GAMEWIN;
				levelEnd = true;
			}


			if (UIManager.ui != null && myCar != null) {
				// Convert.ToInt16 rounds the speed to the nearest whole number before it is shown.
				UIManager.ui.UpdateSpeed (Convert.ToInt16 (myCar.speed));
			}


			// With a level timer and no time trial, remaining time = limit − seconds since load +
			// timeToStartGame; for example 120 − 30 + 5 = 95. Otherwise settimer adds up frame
			// time, so only frames spent in this state count.
			if (hasTimer && !isTimetrial) {
				timeRemaining = maxTimeInSeconds - (int)Time.timeSinceLevelLoad + timeToStartGame;
			} else {
				settimer();
			}

			// Only time trials write the countdown into the HUD timer text.
			if (UIManager.ui != null && isTimetrial) {
				UIManager.ui.timer.text = timeRemaining.ToString ();
			}

			// Reaching zero ends the level only in time trials.
			if (timeRemaining <= 0 && isTimetrial) {
				currentGameState = AllGameStates.GAMELOSE;
			}

			break;



		case AllGameStates.GAMELOSE:

			// Balance snapshot at the moment of loss, for the screens shown after it.
			oldCoinsBalance = ScoreManager.GetCoinBalance();

			if (UIManager.ui.map != null) {
				UIManager.ui.map.SetActive (false);
			}

			// With no health left, the revive popup gets the crash message.
			if (gameManager.currentDamage <= 0) {
				UIManager.ui.UpdateRevivePopup ("Oops! you crashed your car.");
			}


			// When no rewarded video is ready and the stored coins are below Revive_Coins_1,
			// revived is set so the revive offer is skipped and the level ends at once.
			if (!IronSource.Agent.isRewardedVideoAvailable () &&  P31Prefs.getInt (RALVENIXGameConstants.KEY_COINBALANCE, 0) < RALVENIXGameConstants.Revive_Coins_1) {
				revived = true;
			}

			// First loss with a revive possible: stop the car, set very high drag, release both
			// pedals, note the time and show the revive panel, then wait in REVIVE.
			if (!revived) {
				
				print ("should show revive screen");
				Time.timeScale = 1.0f;
				UIManager.ui.UpdateRevivePanel (IronSource.Agent.isRewardedVideoAvailable ());

				if (myCarRigidbody != null) {
					myCarRigidbody.velocity = Vector3.zero;
					myCarRigidbody.angularVelocity = Vector3.zero;
					myCarRigidbody.drag = 250;
					myCarRigidbody.angularDrag = 200;

					UIManager.ui.Accelerator (0);
					UIManager.ui.Brake (0);
				}

				// The REVIVE branch compares time since load against this value plus 6.5 seconds.
				reviveStartTimer = Time.timeSinceLevelLoad;
				UIManager.ui.ShowRevivePanel (true);
				currentGameState = AllGameStates.REVIVE;
				UIManager.ui.HideNotificationPanel ();

			} else {
				// Final loss: flags the end, hides the on-screen UI and Next button, shows zero
				// stars, then collects analytics details before loading GameOver.
				gameOver = true;
				UIManager.ui.ShowRevivePanel (false);
				levelEnd = true;

				myCar.GetComponent<AudioSource>().enabled = false;


				UIManager.ui.HideOnScreenUI ();
				UIManager.ui.nextButton.interactable = false;
				UIManager.ui.HideNotificationPanel ();


				RALVENIXGameConstants.Level_win_lose = false;

				UIManager.ui.UpdateStars (0);

				if (GameObject.Find ("Rate us Button") != null) {
					GameObject.Find ("Rate us Button").SetActive (false);
				}


				Dictionary<string, string> levelend = new Dictionary<string, string>();
				levelend.Add("Vehicle ",UnityEngine.Object.FindObjectOfType<Cars>().carName);
				// Remaining health 2, 1 and 0 get crash labels; any other value adds no trainer
				// entry.
				if (currentDamage == 2) {
					levelend.Add("Trainer pop up","Be Careful(1st Crash)");
				}
				else if (currentDamage == 1) {
					levelend.Add("Trainer pop up","Warning (2nd Crash)");
				}
				else if (currentDamage == 0) {
					levelend.Add("Trainer pop up","(3rd Crash)");
				}

				// Rule-based modes and free drive report the rule counters as the reason, a timed
				// level out of time reports "Out of time", and anything else reports "Damage".
				if (GameConstants.constants.currentMode == GameConstants.Modes.City_test || 
					GameConstants.constants.currentMode == GameConstants.Modes.Snow ||
					GameConstants.constants.currentMode == GameConstants.Modes.Rain || 
					isFreeMode || 
					GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs) {
					levelend.Add("Reason to lose ",GameConstants.signaldemage.ToString()+"+"+GameConstants.citydamage.ToString());
				} else if(timeRemaining <= 0&&hasTimer){
					levelend.Add("Reason to lose ","Out of time");
				}else
				{
					levelend.Add("Reason to lose ","Damage");
				}
				// Camera modes 0 and 3 are both labelled third person; values outside 0–4 add no
				// camera entry.
				if (GameConstants.camCounter == 1) {
					levelend.Add ("Camera view ", "Dash view");
				} else if (GameConstants.camCounter == 2) {
					levelend.Add ("Camera view ", "Bonnet view");
				} else if (GameConstants.camCounter == 3) {
					levelend.Add ("Camera view ", "Third person view");
				} else if (GameConstants.camCounter == 4) {
					levelend.Add ("Camera view ", "Reverse view");
				} else if (GameConstants.camCounter == 0) {
					levelend.Add ("Camera view ", "Third person view");
				}


				// Free drive adds a duration bucket; other modes move to OTHER, which keeps adding
				// drag to the car until GameOver loads.
				if(isFreeMode){
					levelend.Add("Duration",GetDuration());
				} else {
					currentGameState = AllGameStates.OTHER;
				}


				RALVENIXGameConstants.Level_win_lose = false;
				// These three level_time events carry duration in seconds, "fd" or "pm", and the
				// level number.
				GAHelper.LogEvent ("level_time", "seconds", (int)RALVENIXGameConstants.GetLevelDuration());
				GAHelper.LogEvent ("level_time", "chapter_name", (RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm"));
				GAHelper.LogEvent ("level_time", "levelNumber", thisLevelNumber);


				// A single-mode load that replaces every open scene, this level included.
				SceneManager.LoadScene ("GameOver");

			}

			break;

		// Runs in one frame: it sets stars and coins, saves progress and unlocks, then switches to
		// OTHER and loads the interim screen.
		case AllGameStates.GAMEWIN:

			gameOver = true;
			if (UIManager.ui.map != null) {
				UIManager.ui.map.SetActive (false);
			}


			// The counter grows only when level 1 is won with full health.
			if(thisLevelNumber == 1 && currentDamage == maxDamage){
				RALVENIXGameConstants.winCounterforAchiv += 1;
			}

			RALVENIXGameConstants.Level_win_lose = true;
			oldCoinsBalance = ScoreManager.GetCoinBalance();

			// LastUnlockedLevel only ever goes up; a missing key reads as 0, so the first win
			// always stores nextLevelNumber.
			if (nextLevelNumber > PlayerPrefs.GetInt ("LastUnlockedLevel")) {
				PlayerPrefs.SetInt ("LastUnlockedLevel", nextLevelNumber);
			}
			PlayerPrefs.Save ();

			// The day count from DateMaster is truncated to int; days 1 to 3 each have their own
			// counter, and other days change nothing.
			Debug.Log ("DayCount: " + (int)DateMaster.instance.returnDays ());

			switch ((int)DateMaster.instance.returnDays ()) {
			case 1:
				RALVENIXGameConstants.RateUs_3_StarCountDay_1 += 1;
				break;
			case 2:
				RALVENIXGameConstants.RateUs_3_StarCountDay_2 += 1;
				break;
			case 3:
				RALVENIXGameConstants.RateUs_3_StarCountDay_3 += 1;
				break;
			default:
				break;
			}


			// Stars come from remaining health: above 2 gives 3, 2 gives 2, 1 gives 1, and 0 or
			// less keeps the 0 set in Start.
			if (currentDamage > 2) {
				RALVENIXGameConstants.currentStarCount = 3;
				// For three-star wins on levels 1 to 3, the counter is raised to the level number
				// and never lowered.
				if(thisLevelNumber == 1 && RALVENIXGameConstants.firstThreeLevelStarCounter < 1){
					RALVENIXGameConstants.firstThreeLevelStarCounter = 1;
				}
				else if(thisLevelNumber == 2 && RALVENIXGameConstants.firstThreeLevelStarCounter < 2){ 
					RALVENIXGameConstants.firstThreeLevelStarCounter = 2;
				}
				else if(thisLevelNumber == 3 && RALVENIXGameConstants.firstThreeLevelStarCounter < 3){
					RALVENIXGameConstants.firstThreeLevelStarCounter = 3;
				}
			} else if (currentDamage == 2) {
				RALVENIXGameConstants.currentStarCount = 2;
			} else if (currentDamage == 1) {
				RALVENIXGameConstants.currentStarCount = 1;
			}

            // Best stars stored before this win; it decides the coin payout and whether the new
            // count is saved.
            int oldStarCount = 0;
            if (RALVENIXGameConstants.GameMode == "License")
            {
                // License stars are stored under KEY_LEVELSTARS + "License_1_" + level number.
                oldStarCount = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + gameManager.thisLevelNumber, 0);

                int[] bronzeTest = PlayerPrefsX.GetIntArray("license_test_star_1");
                int[] silverTest = PlayerPrefsX.GetIntArray("license_test_star_2");
                int[] goldTest = PlayerPrefsX.GetIntArray("license_test_star_3");
                int[] bonus = PlayerPrefsX.GetIntArray("license_test_bonus");

                // License coins come from CoinCalculator for the car and star count; every branch
                // reports the full amount as bonus and zero as rewarded. isLevelRewarded is true
                // only when the new stars beat the stored best, and a stored value outside the
                // listed cases matches no branch, so no coins are added.
                if (currentDamage > 2)
                {
                    totalCoinEarned = CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), 3);

                        if (oldStarCount == 3)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);                            
                        }
                }
                else if (currentDamage == 2)
                {
                    totalCoinEarned = CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), 2);

                        if (oldStarCount >= 2)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                }
                else if (currentDamage == 1)
                {
                    totalCoinEarned = CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), 1);

                        if (oldStarCount >= 1)
                        {
                            RALVENIXGameConstants.isLevelRewarded = false;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                        else if (oldStarCount == 0)
                        {
                            RALVENIXGameConstants.isLevelRewarded = true;

                            RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                            RALVENIXGameConstants.rewardedCoinsEarned = 0;

                            Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                            Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                        }
                }

            }
            else if(RALVENIXGameConstants.GameMode == "Academy")
            {
                // Academy stars are stored under KEY_LEVELSTARS + "Level_1_" + level number.
                oldStarCount = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_" + gameManager.thisLevelNumber, 0);

                Debug.Log("oldStarCount: " + oldStarCount);
                Debug.Log("currentStarCount " + RALVENIXGameConstants.currentStarCount);

                // Per-level coin tables; element thisLevelNumber − 1 is used, so level 1 reads
                // index 0 and every table needs at least thisLevelNumber entries.
                int[] bronzePark = PlayerPrefsX.GetIntArray("academy_star_1");
                int[] silverPark = PlayerPrefsX.GetIntArray("academy_star_2");
                int[] goldPark = PlayerPrefsX.GetIntArray("academy_star_3");
                int[] bonus = PlayerPrefsX.GetIntArray("academy_bonus");


                // Each star tier above the stored best pays its table value once, and the bonus ×
                // stars is paid on every win. For example, with bronze 10, silver 20, gold 30,
                // bonus 5, a stored best of 1 and three stars now: 20 + 30 + 15 = 65, of which 15
                // is bonus and 50 is rewarded.
                if (currentDamage > 2)
                {
                    if (oldStarCount == 3)
                    {
                        RALVENIXGameConstants.isLevelRewarded = false;

                        totalCoinEarned = 3 * bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                        RALVENIXGameConstants.rewardedCoinsEarned = 0;

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                    else if (oldStarCount == 2)
                    {
                        RALVENIXGameConstants.isLevelRewarded = true;

                        totalCoinEarned = goldPark[gameManager.thisLevelNumber - 1] + 3 * bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = 3 * bonus[gameManager.thisLevelNumber - 1];
                        RALVENIXGameConstants.rewardedCoinsEarned = goldPark[gameManager.thisLevelNumber - 1];

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                    else if (oldStarCount == 1)
                    {
                        RALVENIXGameConstants.isLevelRewarded = true;

                        totalCoinEarned = silverPark[gameManager.thisLevelNumber - 1] + goldPark[gameManager.thisLevelNumber - 1] + 3 * bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = 3 * bonus[gameManager.thisLevelNumber - 1];
                        RALVENIXGameConstants.rewardedCoinsEarned = silverPark[gameManager.thisLevelNumber - 1] + goldPark[gameManager.thisLevelNumber - 1];

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                    else if (oldStarCount == 0)
                    {
                        RALVENIXGameConstants.isLevelRewarded = true;

                        totalCoinEarned = bronzePark[gameManager.thisLevelNumber - 1] + silverPark[gameManager.thisLevelNumber - 1] + goldPark[gameManager.thisLevelNumber - 1] + 3 * bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = 3 * bonus[gameManager.thisLevelNumber - 1];
                        RALVENIXGameConstants.rewardedCoinsEarned = bronzePark[gameManager.thisLevelNumber - 1] + silverPark[gameManager.thisLevelNumber - 1] + goldPark[gameManager.thisLevelNumber - 1];

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                }
                else if (currentDamage == 2)
                {
                    // For two stars, only the bronze and silver tiers above the stored best are
                    // paid, plus 2 × bonus.
                    if (oldStarCount >= 2)
                    {
                        RALVENIXGameConstants.isLevelRewarded = false;

                        totalCoinEarned = 2 * bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                        RALVENIXGameConstants.rewardedCoinsEarned = 0;

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                    else if (oldStarCount == 1)
                    {
                        RALVENIXGameConstants.isLevelRewarded = true;

                        totalCoinEarned = silverPark[gameManager.thisLevelNumber - 1] + 2 * bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = 2 * bonus[gameManager.thisLevelNumber - 1];
                        RALVENIXGameConstants.rewardedCoinsEarned = silverPark[gameManager.thisLevelNumber - 1];

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                    else if (oldStarCount == 0)
                    {
                        RALVENIXGameConstants.isLevelRewarded = true;

                        totalCoinEarned = silverPark[gameManager.thisLevelNumber - 1] + bronzePark[gameManager.thisLevelNumber - 1] + 2 * bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = 2 * bonus[gameManager.thisLevelNumber - 1];
                        RALVENIXGameConstants.rewardedCoinsEarned = silverPark[gameManager.thisLevelNumber - 1] + bronzePark[gameManager.thisLevelNumber - 1];

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                }
                else if (currentDamage == 1)
                {
                    // For one star, bronze is paid only on a first star, and the single bonus is
                    // paid every time.
                    if (oldStarCount >= 1)
                    {
                        RALVENIXGameConstants.isLevelRewarded = false;

                        totalCoinEarned = bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = totalCoinEarned;
                        RALVENIXGameConstants.rewardedCoinsEarned = 0;

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                    else if (oldStarCount == 0)
                    {
                        RALVENIXGameConstants.isLevelRewarded = true;

                        totalCoinEarned = bronzePark[gameManager.thisLevelNumber - 1] + bonus[gameManager.thisLevelNumber - 1];

                        RALVENIXGameConstants.bonusCoinsEarned = bonus[gameManager.thisLevelNumber - 1];
                        RALVENIXGameConstants.rewardedCoinsEarned = bronzePark[gameManager.thisLevelNumber - 1];

                        Debug.Log("bonusCoinsEarned " + RALVENIXGameConstants.bonusCoinsEarned);
                        Debug.Log("rewardedCoinsEarned " + RALVENIXGameConstants.rewardedCoinsEarned);

                        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() + totalCoinEarned);
                    }
                }
            }


            // Stars are written only when the new count is at least the stored best, so the best
            // result is kept and a tie rewrites the same value.
            if (RALVENIXGameConstants.GameMode == "License")
            {
                if (RALVENIXGameConstants.currentStarCount >= oldStarCount)
                {
                    P31Prefs.setInt (RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + gameManager.thisLevelNumber, RALVENIXGameConstants.currentStarCount);
                    Debug.Log("Score: " + ScoreManager.GetStarsFor(thisLevelNumber));
                }
            }
            else if(RALVENIXGameConstants.GameMode == "Academy")
            {
                if (RALVENIXGameConstants.currentStarCount >= oldStarCount)
                {
                    P31Prefs.setInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_" + gameManager.thisLevelNumber, RALVENIXGameConstants.currentStarCount);
                }
            }

			// Tells the UI manager that the level was won.
			UIManager.ui.bGameWon = true;

			// Marks the next level unlocked under the same mode prefix used for its stars.
			if (RALVENIXGameConstants.GameMode == "License")
            {
                PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "License_1_" + gameManager.nextLevelNumber, 1);
                Debug.Log("game win " + PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "License_1_" + gameManager.nextLevelNumber));
            }
            else if(RALVENIXGameConstants.GameMode == "Academy")
            {
                PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + gameManager.nextLevelNumber, 1);
                Debug.Log("game win " + PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + gameManager.nextLevelNumber));
            }


			// Flushes PlayerPrefs to disk.
			SaveUnlockedCars ();

			UIManager.ui.HideNotificationPanel ();


			Dictionary<string, string> levelwin = new Dictionary<string, string>();
			levelwin.Add("Vehicle ",UnityEngine.Object.FindObjectOfType<Cars>().carName);
			// Camera labels here also depend on isBackCam; combinations not listed add no camera
			// entry.
			if (GameConstants.camCounter == 1) {
				levelwin.Add ("Camera view ", "Dash view");
			} else if (GameConstants.camCounter == 2) {
				levelwin.Add ("Camera view ", "Bonnet view");
			} else if (GameConstants.camCounter == 3 && Camera.main.GetComponent<CarCameras>().isBackCam) {
				levelwin.Add ("Camera view ", "Third person view");
			} else if (GameConstants.camCounter == 4 && !Camera.main.GetComponent<CarCameras>().isBackCam) {
				levelwin.Add ("Camera view ", "Reverse view");
			} else if (GameConstants.camCounter == 0 && Camera.main.GetComponent<CarCameras>().isBackCam) {
				levelwin.Add ("Camera view ", "Third person view");
			} else if (GameConstants.camCounter == 0 && !Camera.main.GetComponent<CarCameras>().isBackCam) {
				levelwin.Add ("Camera view ", "Reverse view");
			}

			UIManager.ui.HideOnScreenUI();

			#region Clapboard GA

                // Clears the flag that records revive use, in both scored modes.
                if (RALVENIXGameConstants.GameMode == "License")
                {
                    if (RALVENIXAdHelper.GA_ReviveUsed)
                    {
                        RALVENIXAdHelper.GA_ReviveUsed = false;
                    }
                }
                else if (RALVENIXGameConstants.GameMode == "Academy")
                {
                    if (RALVENIXAdHelper.GA_ReviveUsed)
                    {
                        RALVENIXAdHelper.GA_ReviveUsed = false;
                    }
                }

                #endregion
                // Leaving GAMEWIN right away keeps this branch from paying coins again on the next
                // frame.
                currentGameState = AllGameStates.OTHER;

			RALVENIXGameConstants.Level_win_lose = true;


			// Logs level-end analytics and replaces the level with the interim screen.
			LevelEndPopup ();


			break;

		case AllGameStates.REVIVE:
			Time.timeScale = 1;

			// Runs every frame in REVIVE: the loss reason picks the lose-screen texts, and
			// children 0, 1 and 3 of loseScreen must hold Text components.
			if (ignoredRule) {
				
				LevelEnd levelEndUI = UnityEngine.Object.FindObjectOfType<LevelEnd>();
                if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs && levelEndUI != null)
                {
                    levelEndUI.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "RETRY!";
                    levelEndUI.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                    levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "FOLLOW THE RULES!";
                    levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f,0.8f);
                }
                else if (levelEndUI != null)
                {
                    levelEndUI.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                    levelEndUI.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
                    levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                    levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
                }
			} else {
				LevelEnd levelEndUI = UnityEngine.Object.FindObjectOfType<LevelEnd>();
                if(levelEndUI != null)
                {
					levelEndUI.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
					levelEndUI.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
					levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
					levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
				}
			}

			// Drag grows by 100 per second until it reaches 250; after the stop applied when the
			// revive panel opened it is already there, so it stays.
			if (myCarRigidbody.drag < 250) {
				myCarRigidbody.drag += Time.deltaTime * 100;
				myCarRigidbody.angularDrag += Time.deltaTime * 100;
			}

			Time.timeScale = 1;

			// 6.5 seconds after the revive panel appeared, the level counts as lost, analytics are
			// sent and GameOver loads directly.
			if (Time.timeSinceLevelLoad > reviveStartTimer + 6.5f) {
				RALVENIXGameConstants.Level_win_lose = false;
				currentGameState = AllGameStates.GAMELOSE;

				AudioManager.aud.LevelLose ();

				AudioManager.aud.LevelLose ();
                GAHelper.LogEvent("level_time", "seconds", (int)RALVENIXGameConstants.GetLevelDuration());
                GAHelper.LogEvent("level_time", "chapter_name", (RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm"));
                GAHelper.LogEvent("level_time", "levelNumber", gameManager.thisLevelNumber);
                SceneManager.LoadScene ("GameOver");
			}
			break;


		case AllGameStates.OTHER:

			// After the level ends, drag keeps rising to bring the car to rest; this path looks up
			// LevelEnd without a null check, so one must be loaded when ignoredRule is set.
			if (myCarRigidbody.drag < 250) {
				if (ignoredRule) {
					
					LevelEnd levelEndUI = UnityEngine.Object.FindObjectOfType<LevelEnd>();
                    if (GameConstants.constants.currentMode == GameConstants.Modes.Road_Signs)
                    {
                        levelEndUI.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "RETRY!";
                        levelEndUI.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "FOLLOW THE RULES!";
                        levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
                    }
                    else
                    {
                        levelEndUI.loseScreen.transform.GetChild(1).GetComponent<Text>().text = string.Empty;
                        levelEndUI.loseScreen.transform.GetChild(0).GetComponent<Text>().text = "CRASHED!";
                        levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().text = "TOO MANY ACCIDENTS!";
                        levelEndUI.loseScreen.transform.GetChild(3).GetComponent<Text>().rectTransform.localScale = new Vector2(0.8f, 0.8f);
                    }
				}

				myCarRigidbody.drag += Time.deltaTime * 100;
				myCarRigidbody.angularDrag += Time.deltaTime * 100;
			}
			break;
		}
	}

	/// <summary>
	/// Sends the level_time events and two level_end_info events, whose chapter is always "pm",
	/// then opens the interim screen.
	/// </summary>
	public void LevelEndPopup(){
		GAHelper.LogEvent ("level_time", "seconds", (int)RALVENIXGameConstants.GetLevelDuration());
		GAHelper.LogEvent ("level_time", "chapter_name", (RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm"));
		GAHelper.LogEvent ("level_time", "levelNumber", thisLevelNumber);
		GAHelper.LogEvent ("level_end_info", "chapter_name", "pm");
		GAHelper.LogEvent ("level_end_info", "level", thisLevelNumber);
		ShowInterimScreen ();
	}

	public void ShowInterimScreen(){
		// A single-mode load, so the level and the additive HUD are unloaded.
		SceneManager.LoadScene ("InterimScreen");
	}

	/// <summary>
	/// Adds one to the stored achievement counter and returns it as a one-entry dictionary; a
	/// stored 4 is saved as 5 and returned as {"Properties:": "5"}.
	/// </summary>
	public Dictionary<string, string> achievementcount(){
		int count = PlayerPrefs.GetInt ("achievementcount");
		PlayerPrefs.SetInt ("achievementcount", count + 1);
		Dictionary<string, string> achievement = new Dictionary<string, string>();
		achievement.Add ("Properties:", PlayerPrefs.GetInt ("achievementcount").ToString ());
		return achievement;
	}


	/// <summary>
	/// Inspector group of companion toggles and their sprite sets; justin starts switched on.
	/// </summary>
	[System.Serializable]
	public class characterSlect{
		public bool justin = true;
		public bool olivia;
		public bool micheal;
		public bool Mia;
		public Sprite[] sp_justin;

		public Sprite[] sp_olivia;

		public Sprite[] sp_micheal;

		public Sprite[] sp_mia;

	}

	[HideInInspector]
	public int carNumber;
	[HideInInspector]
	public int starCollectedInFreeDrive;
	public characterSlect CompanionSelect;
	public Sprite character;
	public Image AssignCharater;

    public bool isFreeMode;

	public Sprite normalInstructorImage;
	public Sprite happyInstructorImage;
	public Sprite angryInstructorImage;

	AllCarsContainer carsContainer;

	/// <summary>
	/// Update has a case for every state but PAUSED, so a paused manager does nothing each frame.
	/// </summary>
	public enum AllGameStates {
		WAITING,
		INGAME,
		PAUSED,
		GAMEWIN,
		GAMELOSE,
		REVIVE,
		OTHER
	}
	/// <summary>
	/// Drive layouts; Update steers from currentDriveLocal, not from this enum.
	/// </summary>
	public enum allDrives{
		LEFT_HAND,
		RIGHT_HAND,
		ACCELEROMETER,
		BUTTONS,
		BUTTONS_RIGHT
	}
	public enum allDrivesLocal{
		STEERING,
		BUTTONS,
		ACCELEROMETER
	}

	/// <summary>
	/// Time since level load when the revive panel was shown; the REVIVE timeout counts from here.
	/// </summary>
	[HideInInspector]
	private float reviveStartTimer;
    /// <summary>
    /// Chooses the rule-breaking lose texts over the crash texts in the REVIVE and OTHER branches.
    /// </summary>
    [HideInInspector]
    public bool ignoredRule;
    public bool headlightsON;

	/// <summary>
	/// Once set, the next pass through GAMELOSE goes straight to the final loss.
	/// </summary>
	private bool revived;

	[HideInInspector]
	public bool addedNewHud;

	[HideInInspector]
	public int HudCounter;

	[HideInInspector]
	public bool hasStartButton;

	public GameObject map;

	public bool hasInstructor;

	/// <summary>
	/// Used in star and unlock keys, as the coin table index (minus one) and in analytics; levels
	/// 40 and 42 also turn traffic off.
	/// </summary>
	public int thisLevelNumber;
	public int nextLevelNumber;
	public bool multiParkingLevel;

    public SwitchCar switchCar;

    public GameObject levelEndPopup;

    public LevelStartDialoguePopup levelStartDialogue;
	public DynamicIcons dynamicIcons;


    //all coins calculation

    [HideInInspector]
	public int coinsDeductedForSeatBelt;
    [HideInInspector]
	public int coinsDeductedForBlinker;
    [HideInInspector]
	public int coinsDeductedForRoadsigns;
    [HideInInspector]
	public int coinsAddedForBlinkers;
    [HideInInspector]
	public int coinsAddedForSeatBelt;
    [HideInInspector]
	public int coinsAddedForRoadSigns;


	private bool comboPurchased;
	private int firstThreeLevelStarCounter;
	public static bool gameOver;
	public int oldCoinsBalance;

    [HideInInspector]
	public float buttonSensitivity;


	int successCount;
	public static bool levelEnd;
    /// <summary>
    /// Remaining health, not damage taken; Awake and Start overwrite this default with maxDamage,
    /// and higher values earn more stars.
    /// </summary>
    [HideInInspector]
    public int currentDamage = 5;
    /// <summary>
    /// Replaced in Start by the spawned car's health.
    /// </summary>
    public int maxDamage = 3;
    public int maxTimeInSeconds = 120;
    [HideInInspector]
    public VehicleControl myCar;
    [HideInInspector]
    public Steering steer;
    [HideInInspector]
    public Cars curCar;
    public GameObject pointercompass;

    [HideInInspector]
    public Rigidbody myCarRigidbody;

	public bool isRaining;
	public bool hasTimer;
	public bool isTimetrial;
	public TimeTrail tt;

	int currentCarNumber;

	public int notificationTime = 5;
	public int NoOfcheckpoints;
	public GameObject[] levelEndPopupButtons = new GameObject[3];

	/// <summary>
	/// Called with a spot index when the car reaches a spot or checkpoint, and acts only in INGAME.
	/// A spot completes only if it is the first one or the one before it is already done, which
	/// keeps the order; e.g. Parked(2) before spot 1 is done changes nothing.
	/// </summary>
	public void Parked(int parkingNumber, string message, bool isCheckpoint){

		currentParkingNumber = parkingNumber;

		if(tempCompass == null){
			tempCompass = FindObjectOfType<Compass>();
		}


		bool done = true;


		if (currentGameState == AllGameStates.INGAME) {
			// A parking needs the car almost stopped (speed below 0.2); a moving non-checkpoint
			// call skips every step except the final win check.
			if (myCarRigidbody.velocity.magnitude < 0.2f && !isCheckpoint) {

				if (parkingNumber == 0) {
					allParkings [parkingNumber].enabled = false;
					UIManager.ui.ShowGoodText ();
				} else if (!allParkings [parkingNumber - 1].enabled) {
					allParkings [parkingNumber].enabled = false;
					UIManager.ui.ShowGoodText ();
				}

				if(message!=string.Empty)
				{
					UIManager.ui.ShowNotificationPanel(message,true);
				}

				// Moves on only when there is a next spot, this one is now done and the next is
				// still open: activate it, move the arrow and compass, and hide this one.
				if (parkingNumber < allParkings.Length - 1 && !allParkings [parkingNumber].enabled && allParkings [parkingNumber + 1].enabled) {

					if (arrow != null) {
						arrow.position = new Vector3 (allParkings [parkingNumber + 1].transform.position.x, allParkings [parkingNumber + 1].transform.position.y + 5, allParkings [parkingNumber + 1].transform.position.z);
					}
					allParkings [parkingNumber + 1].gameObject.SetActive (true);
					currentParkingspot = allParkings [parkingNumber + 1].gameObject;
					if(tempCompass != null){
						tempCompass.enabled = false;
						tempCompass.enabled = true;
					}

					if(isTimetrial)
					{
						// successCount is increased first and the new value passed, so the first
						// success sends 1.
						tt.carchanging(successCount += 1);
					}

					compassReference = allParkings [parkingNumber + 1].GetComponent<MainParker> ().refrence_for_compass;					
					// Spots flagged for a reverse pointer aim it at their compass reference, or at
					// the spot itself when none is set.
					if (allParkings [parkingNumber + 1].GetComponent<MainParker> ().showReversePointer) {
						if (compassReference != null) {
							_displayPointer (compassReference.transform);
						} else {
							Debug.Log("No tranform object has been found for compass");
							_displayPointer (allParkings [parkingNumber + 1].gameObject.transform);
						}
					}

					if (parkingNumber != allParkings.Length) {
						allParkings [parkingNumber].gameObject.SetActive (false);
				}
				}
				
			}else if(isCheckpoint){
				if(tempCompass != null){
					tempCompass.enabled = false;
					tempCompass.enabled = true;
				}

				// Checkpoints need no speed check and follow the same order rule; in multi-parking
				// levels they also switch the controlled car.
				if (parkingNumber == 0) {
					allParkings [parkingNumber].enabled = false;
				} else if (!allParkings [parkingNumber - 1].enabled) {
					allParkings [parkingNumber].enabled = false;
				}

				if(multiParkingLevel)
                {
                    switchCar.Switch();
                }

				if(message!=string.Empty)
				{
					UIManager.ui.ShowNotificationPanel(message,true);
				}

				if (parkingNumber < allParkings.Length- 1 && !allParkings [parkingNumber].enabled && allParkings [parkingNumber + 1].enabled) {

					if (arrow != null) {
						arrow.position = new Vector3 (allParkings [parkingNumber + 1].transform.position.x, allParkings [parkingNumber + 1].transform.position.y + 5, allParkings [parkingNumber + 1].transform.position.z);
					}
					allParkings [parkingNumber + 1].gameObject.SetActive (true);
					currentParkingspot = allParkings [parkingNumber + 1].gameObject;

						if (parkingNumber != allParkings.Length) {
							allParkings [parkingNumber].gameObject.SetActive (false);
						}
				}
			}
			// The level is won only when every MainParker in allParkings is disabled.
			for (int i = 0; i < allParkings.Length; i++) {
				if (allParkings [i].enabled) {
					done = false;
				}
			}

			if (done) {
				UIManager.ui.HideGoodText ();
				GameData.levelWon = true;
				currentGameState = AllGameStates.GAMEWIN;
				levelEnd = true;
			}

		}
	}

	/// <summary>
	/// Adds scaled frame time and truncates: a timer of 30.7 with a 120-second limit leaves 90.
	/// </summary>
	public void settimer(){
		timer = timer + Time.deltaTime;
		timeRemaining = maxTimeInSeconds - (int)timer;
	}

	/// <summary>
	/// Same as Next.
	/// </summary>
	public void gamecomplete(){
		Next ();
	}


	public void Next(){
		// Loads the Loading scene additively through the older Application API.
		Application.LoadLevelAdditive ("Loading");
	}

	/// <summary>
	/// Has to be started with StartCoroutine; it waits one scaled second, then additively loads the
	/// build index nextLevelNumber.
	/// </summary>
	IEnumerator StartLevelDelayed1(){
		yield return new WaitForSeconds (1);
		Application.LoadLevelAdditive (nextLevelNumber);
	}

	/// <summary>
	/// Records the reason for the GameOver scene and loads it, replacing the level.
	/// </summary>
	public void TimeUp(){
		GameData.reasonToLose = "Time Up";
		SceneManager.LoadScene ("GameOver");
		levelEnd = true;
	}

	/// <summary>
	/// Sends EnablePointer to the selected car when manualSelect is set, and otherwise to
	/// tempObject, the car being driven.
	/// </summary>
	public void _displayPointer(Transform target){
		// With SendMessage's default options, a target that has no EnablePointer method logs an
		// error; carCounter must be a valid index into allCars.
		Debug.Log("it came to display");
		if (!manualSelect) {
			tempObject = myCar.gameObject;
			tempObject.SendMessage ("EnablePointer", target);
		} else {
			carsContainer.allCars[carCounter].SendMessage ("EnablePointer",target);
		}
	}

	/// <summary>
	/// Only flushes PlayerPrefs to disk.
	/// </summary>
	public void SaveUnlockedCars(){
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// Swaps the controlled car and its body for time trials; curCar and steer are left unchanged.
	/// </summary>
	public void chagecarfortimetrial(GameObject car){
		myCar = car.GetComponent<VehicleControl> ();
		myCarRigidbody = car.GetComponent<Rigidbody> ();
	}


	/// <summary>
	/// Buckets the time since load into 30-second labels for free-drive analytics; 45.2 seconds
	/// gives "31 - 60", and exactly 30 gives "0 - 30".
	/// </summary>
	private string GetDuration()
	{
		if ((Time.timeSinceLevelLoad >= 0 && Time.timeSinceLevelLoad <= 30))
		{
			return "0 - 30";
		} else if ((Time.timeSinceLevelLoad > 30f && Time.timeSinceLevelLoad <= 60f))
		{
			return "31 - 60";
		}else if ((Time.timeSinceLevelLoad > 60 && Time.timeSinceLevelLoad <= 90))
		{
			return "61 - 90";
		}
		else if ((Time.timeSinceLevelLoad > 90 && Time.timeSinceLevelLoad <= 120))
		{
			return "91 - 120";
		}
		else if ((Time.timeSinceLevelLoad > 120 && Time.timeSinceLevelLoad <= 150))
		{
			return "121 - 150";
		}
		else if ((Time.timeSinceLevelLoad > 150 && Time.timeSinceLevelLoad <= 180))
		{
			return "151 - 180";
		}
		else if ((Time.timeSinceLevelLoad > 180 && Time.timeSinceLevelLoad <= 210))
		{
			return "181 - 210";
		}
		else if ((Time.timeSinceLevelLoad > 210 && Time.timeSinceLevelLoad <= 240))
		{
			return "211 - 240";
		}
		else if ((Time.timeSinceLevelLoad > 240 && Time.timeSinceLevelLoad <= 270))
		{
			return "241 - 270";
		}else if ((Time.timeSinceLevelLoad >= 270 && Time.timeSinceLevelLoad <= 300))
		{
			return "270 - 300";
		}else
		{
			return "300+";
		}
	}


	/// <summary>
	/// Used to check the scene is loaded or not.
	/// This will check against the scene with scene name as the input in function.
	/// </summary>
	/// <param name="name">Name.</param>
	public bool GetLoadedSceneByName(string name){
		// Scans the scenes that are loaded now and compares names for an exact match.
		for(int i=0;i<SceneManager.sceneCount;i++)
		{
			if (SceneManager.GetSceneAt (i).name == name) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Unity calls this on both pause and resume, and both release the accelerator.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
        if (UIManager.ui != null)
        {
            UIManager.ui.Accelerator(0);
        }
	}


	/// <summary>
	/// Turns a star count into an analytics label; 12 gives "10 - 15", and any value not matched by
	/// a range, negatives included, gives "40+".
	/// </summary>
	private string GetCollectedStarsRange(int tempCollectedStars)
	{
		if (tempCollectedStars == 0)
		{
			return "0";
		}
		else if(tempCollectedStars >= 1 && tempCollectedStars <= 3)
		{
			return "1 - 3";
		} else if(tempCollectedStars >= 4 && tempCollectedStars <= 6)
		{
			return "4 - 6";
		}else if(tempCollectedStars >= 7 && tempCollectedStars <= 9)
		{
			return "7 - 9";
		}else if(tempCollectedStars >= 10 && tempCollectedStars <= 15)
		{
			return "10 - 15";
		}else if(tempCollectedStars >= 16 && tempCollectedStars <= 20)
		{
			return "16 - 20";
		}else if(tempCollectedStars >= 21 && tempCollectedStars <= 25)
		{
			return "21 - 25";
		}else if(tempCollectedStars >= 26 && tempCollectedStars <= 30)
		{
			return "26 - 30";
		}else if(tempCollectedStars >= 31 && tempCollectedStars <= 35)
		{
			return "31 - 35";
		}else if(tempCollectedStars >= 36 && tempCollectedStars <= 40)
		{
			return "36 - 40";
		}
		else
		{
			return "40+";
		}
	}

	int totalstarsachieved(){
		int count=0;

		return count;

	}


	/// <summary>
	/// Takes the car at index carIndex from the TimeTrail list, puts it under the car container at unit
	/// scale and makes it the controlled car.
	/// </summary>
	public void SwitchCar(int carIndex){
		// Only myCar and myCarRigidbody are replaced; carIndex must be valid for the TimeTrail's
		// cars list.
		carNumber = PlayerPrefs.GetInt ("Car",0);
		GameObject carPrefab = GameObject.FindObjectOfType<TimeTrail> ().cars [carIndex];

		carPrefab.transform.parent = carsContainer.gameObject.transform;
		carPrefab.SetActive (true);
		carPrefab.transform.localScale = Vector3.one;
		myCar = carPrefab.GetComponent<VehicleControl> ();
		myCarRigidbody = myCar.GetComponent<Rigidbody> ();

	}
}
