/*
 * Runs the chapter-selection menu. On wake it claims the static instance slot, shows the first
 * welcome screen once per install and keeps the title music playing. On start it fills the coin
 * label, picks a default car, may raise a location-permission prompt, loads any downloaded
 * cross-promotion images and reports how many cars are unlocked. Button handlers set the shared
 * game state and then load the level-select, garage, store, settings, intro or free-drive scenes.
 * The lock and unlock popups share chapterUnlockPopupOption: ShowChapterLockedPopup sets it,
 * UnlockChapter spends coins according to it, and ChapterUnlockedOpenChapter opens the matching
 * chapter.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChapterSelect : MonoBehaviour
{
	/// <summary>
	/// Static, so it lasts across scene reloads but not across launches. It limits the
	/// rationale-path prompt in Start to once per run, while the first-ask path is limited by a
	/// saved pref instead.
	/// </summary>
	public static bool HasAskedForPermission;

	/// <summary>
	/// Set only while empty and never reset here, so the first instance created keeps the slot.
	/// </summary>
	public static ChapterSelect _inst;

	[Header("UI")]
	public RawImage alsoPlayImg01;

	public RawImage alsoPlayImg02;

	public RawImage alsoPlayImg03;

	public RawImage alsoPlayImg04;

	public RawImage alsoPlayImg05;

	public RawImage alsoPlayImg06;

	public Text coinBalance;

	public RawImage alsoPlayPanelImg;

	public Text chapterLockText;

	public Text chapterLockInfoText;

	public Text chapterUnlockedInfoText;

	public Image chapterLockPopupIcon;

	public Image chapterUnlockedPopupIcon;

	[Header("Gameobjects")]
	public GameObject permissionPopup;

	public GameObject chapterLockedPopup;

	public GameObject chapterUnlockedPopup;

	public GameObject chapterLockBuyCoinsBtn;

	public GameObject chapterLockUnlockNowbtn;

	public GameObject noInternetPopup;

	/// <summary>
	/// Indexed one-based through ShowWelcome, so ID 1 shows element 0.
	/// </summary>
	public GameObject[] welcomeScreens;

	[Header("Sprites")]
	public Sprite academyModeSprite;

	public Sprite freeDriveModeSprite;

	/// <summary>
	/// 1 means Academy and 2 means Free Drive. Any other value makes UnlockChapter and
	/// ChapterUnlockedOpenChapter do nothing.
	/// </summary>
	public static int chapterUnlockPopupOption;

	/// <summary>
	/// These first-tap flags are static, so each matching first-session event is logged at most
	/// once per process. Each one is also gated on the session counter being 1.
	/// </summary>
	public static bool isFirstPassengerModeTapped;

	public static bool isFirstFreeDriveTapped;

	public static bool isFirstGarageTapped;

	public static bool isFirstAlsoPlayTapped;

	public static bool isFirstArrowTapped;

	/// <summary>
	/// Backed by a saved bool that defaults to false, so the welcome screen appears only until the
	/// first Awake that shows it.
	/// </summary>
	public static bool isWelcomeShown
	{
		get
		{
			return PlayerPrefsX.GetBool("isWelcomeShown", false);
		}
		set
		{
			PlayerPrefsX.SetBool("isWelcomeShown", value);
		}
	}

	private void Awake()
	{
		if (_inst == null)
		{
			_inst = this;
		}
		// Cleared on every menu load; only OpenChapter("FreeDrive") sets it to true before loading
		// Garage.
		RALVENIXGameConstants.GarageFromFreeDrive = false;
		if (!isWelcomeShown)
		{
			ShowWelcome(1);
			// The flag is written right after the screen is shown, so the screen never returns on
			// later loads, whether or not the player finished it.
			isWelcomeShown = true;
		}
		// The music is checked by track name, so returning to the menu does not restart a title
		// track that is already playing.
		if (!AudioManager.aud.isPlaying(AudioManager.aud.titleMusic.name))
		{
			AudioManager.aud.Title();
		}
	}

	public void ShowWelcome(int ID)
	{
		// ID must run from 1 to welcomeScreens.Length; 0 or a larger value throws an index
		// exception.
		welcomeScreens[ID - 1].SetActive(true);
	}

	private void silentDailyRewardLoad()
	{
		GAHelper.LogEvent("select_daily_rewards", "source", "store");
		// Loaded additively, so the menu stays underneath the daily reward scene.
		SceneManager.LoadScene("DailyReward", LoadSceneMode.Additive);
	}

	private void Start()
	{
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
		// A default car is chosen only when none has been saved. The loop does not break, so if
		// several cars have garage number 0, the last one in the array is stored.
		if (!PlayerPrefs.HasKey("CurrentCar"))
		{
			for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
			{
				if (CarProperties._instance.Cars[i]._CarNumbInGarage == 0)
				{
					PlayerPrefs.SetString("CurrentCar", CarProperties._instance.Cars[i]._CarName);
				}
			}
			PlayerPrefs.Save();
			RALVENIXGameConstants.Last_Current_Index = 0;
		}
		string permission = "android.permission.ACCESS_COARSE_LOCATION";
		// The first branch covers a denied permission that has never been asked about; its saved
		// flag keeps that branch from firing again. The else branch catches a later denial that
		// the OS says needs a rationale, at most once per run.
		if (!Prime31.EtceteraAndroid.checkSelfPermission(permission) && !PlayerPrefs.HasKey("LocationPermissionAsked"))
		{
			PlayerPrefs.SetInt("LocationPermissionAsked", 1);
			HasAskedForPermission = true;
			permissionPopup.SetActive(true);
		}
		else if (!Prime31.EtceteraAndroid.checkSelfPermission(permission) && Prime31.EtceteraAndroid.shouldShowRequestPermissionRationale(permission) && !HasAskedForPermission)
		{
			HasAskedForPermission = true;
			permissionPopup.SetActive(true);
		}
		// If a paused game's overlay scene is still loaded, it is removed so it does not sit over
		// the menu.
		if (GetLoadedSceneByName("Pause"))
		{
			SceneManager.UnloadScene("Pause");
			Time.timeScale = 1f;
		}
		// The time scale is forced back to normal speed whatever state the previous scene left it
		// in.
		Time.timeScale = 1f;
		print("persistentDataPath " + Application.persistentDataPath);
		// Each cross-promotion slot reads a file stored under persistentDataPath; a slot whose file
		// has not been downloaded yet keeps the image it has in the scene.
		if (File.Exists(Application.persistentDataPath + "/alsoPlayImg_1.alsoplay"))
		{
			byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/alsoPlayImg_1.alsoplay");
			// The 250×250 size is only initial; LoadImage resizes the texture to match the decoded
			// image.
			Texture2D texture2D = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture2D.LoadImage(data);
			alsoPlayImg01.texture = texture2D;
		}
		if (File.Exists(Application.persistentDataPath + "/alsoPlayImg_2.alsoplay"))
		{
			byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/alsoPlayImg_2.alsoplay");
			Texture2D texture2D = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture2D.LoadImage(data);
			alsoPlayImg02.texture = texture2D;
		}
		if (File.Exists(Application.persistentDataPath + "/alsoPlayImg_3.alsoplay"))
		{
			byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/alsoPlayImg_3.alsoplay");
			Texture2D texture2D = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture2D.LoadImage(data);
			alsoPlayImg03.texture = texture2D;
		}
		if (File.Exists(Application.persistentDataPath + "/alsoPlayImg_4.alsoplay"))
		{
			byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/alsoPlayImg_4.alsoplay");
			Texture2D texture2D = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture2D.LoadImage(data);
			alsoPlayImg04.texture = texture2D;
		}
		// Counts cars whose saved unlock flag is set. For example, 3 flags set out of 10 cars
		// reports "3" as the user property.
		int unlockedCarCount = 0;
		for (int j = 0; j < CarProperties._instance.Cars.Length; j++)
		{
			if (Prime31.P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[j]._CarName))
			{
				unlockedCarCount++;
			}
		}
		GAHelper.UserProperty("cars_unlocked", unlockedCarCount.ToString());
	}

	public void RequestPermission()
	{
		GAHelper.LogEvent("ftue", "ad_permission", 1);
		permissionPopup.SetActive(false);
		// Invoke looks up the target by its string name, so renaming ShowNativePermissionPopup
		// breaks this silently. The 0.5 s delay lets the custom popup close before the native
		// dialog appears.
		Invoke("ShowNativePermissionPopup", 0.5f);
	}

	private void ShowNativePermissionPopup()
	{
		// Requests the same coarse-location permission that Start checks.
		Prime31.EtceteraAndroid.requestPermissions(new string[1] { "android.permission.ACCESS_COARSE_LOCATION" }, 575757);
	}

	private void Update()
	{
		// Polled every frame so that balance changes made by additively loaded scenes, such as
		// Store, show without a callback.
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
	}

	/// <summary>
	/// Scans every loaded scene with an exact, case-sensitive name comparison and returns false
	/// when none matches.
	/// </summary>
	public bool GetLoadedSceneByName(string name)
	{
		for (int i = 0; i < SceneManager.sceneCount; i++)
		{
			if (SceneManager.GetSceneAt(i).name == name)
			{
				return true;
			}
		}
		return false;
	}

	private Sprite GetSpriteFromResources(string name)
	{
		// If the asset is missing or is not a Texture2D, the cast yields null and reading its
		// width in the next line throws.
		Texture2D texture2D = Resources.Load(name) as Texture2D;
		// The pivot passed to Sprite.Create is relative to the rect, so (0.5, 0.5) is its centre.
		Sprite sprite = Sprite.Create(texture2D, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f), 100f);
		return sprite;
	}

	public void OpenChapter(string mode)
	{
		// GameMode is stored before the branch, so an unrecognised mode is still recorded even
		// though no scene loads.
		RALVENIXGameConstants.GameMode = mode;
		if (mode == "License")
		{
			if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstPassengerModeTapped)
			{
				isFirstPassengerModeTapped = true;
				GAHelper.LogEvent("ftue", "chapter_select", "pm");
			}
			GAHelper.LogEvent("select_content", "content_type", "unlocked");
			GAHelper.LogEvent("select_content", "content_id", "pm");
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			SceneManager.LoadScene("LevelSelectLicenseTest");
		}
		else if (mode == "Academy")
		{
			RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
			SceneManager.LoadScene("LevelSelect");
		}
		else if (mode == "FreeDrive")
		{
			// Free Drive needs an internet connection once the grace period is used up. For
			// example, with Grace_plays 3 and gamesCompleted 3 while offline, the popup shows; at
			// gamesCompleted 2 the garage opens offline.
			if (RALVENIXGameConstants.gamesCompleted >= RALVENIXGameConstants.Grace_plays && Application.internetReachability == NetworkReachability.NotReachable)
			{
				noInternetPopup.SetActive(true);
			}
			else
			{
				// Tells the Garage scene it was entered on the way to Free Drive; Awake clears
				// this on every return to the menu.
				RALVENIXGameConstants.GarageFromFreeDrive = true;
				SceneManager.LoadScene("Garage");
			}
		}
	}

	public void OpenFreeDrive()
	{
		if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstFreeDriveTapped)
		{
			isFirstFreeDriveTapped = true;
			GAHelper.LogEvent("ftue", "chapter_select", "fd");
		}
		// The sequence runs only when the saved unlock flag is already true; otherwise this tap
		// just logs the first-tap event.
		if (!Prime31.P31Prefs.getBool("IsFreeDriveUnlocked"))
		{
		}
		else
		{
			Prime31.P31Prefs.setBool("IsFreeDriveUnlocked", value: true);
			// The Loading scene is added on top first, so it is visible during the coroutine's
			// short wait. StartCoroutine by string needs the exact method name and a single
			// argument.
			Application.LoadLevelAdditive("Loading");
			print("added loading scene");
			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
			StartCoroutine("StartSceneCo", "Level_free");
		}
	}

	private IEnumerator StartSceneCo(string levelno)
	{
		// Random.Range with integers excludes the upper bound, so this yields 0 or 1. That splits
		// evenly between the day and dusk road-sign scenes.
		int tempRandomLevel = UnityEngine.Random.Range(0, 2);
		yield return new WaitForSeconds(0.1f);
		if (tempRandomLevel == 0)
		{
			// A single-mode load replaces every open scene, the Loading overlay included. The
			// level is then added on top of the chosen environment.
			SceneManager.LoadScene("roadsigns");
		}
		else
		{
			SceneManager.LoadScene("roadsigns_dusk");
		}
		SceneManager.LoadScene(levelno, LoadSceneMode.Additive);
	}

	public void OpenStore(int panelNum)
	{
		GAHelper.LogEvent("open_store", "source", "chapter_select");
		GAHelper.LogRichEvent("Open Store");
		RALVENIXGameConstants.gameState = GameStates.STORE;
		// The panel number is stored in the Store's static field before the scene loads, so the
		// Store scene can find it when it opens.
		Store.storePanelActiveNum = panelNum;
		// The Store is loaded additively over the menu, which is why Update keeps refreshing the
		// coin label.
		SceneManager.LoadScene("Store", LoadSceneMode.Additive);
	}

	public void Garage()
	{
		if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstGarageTapped)
		{
			isFirstGarageTapped = true;
			GAHelper.LogEvent("ftue", "chapter_select", "cars");
		}
		GAHelper.LogEvent("open_garage", "source", "chapter_select");
		RALVENIXGameConstants.gameState = GameStates.GARAGE;
		// GarageFromFreeDrive stays false here, as Awake left it, so the garage opens as a normal
		// garage.
		SceneManager.LoadScene("Garage");
	}

	public void openAlsoPlay()
	{
		if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstArrowTapped)
		{
			isFirstArrowTapped = true;
			GAHelper.LogEvent("ftue", "chapter_select", "arrow");
		}
		// Only records analytics; the panel change itself is not done here.
		GAHelper.LogEvent("next_screen");
	}

	public void OpenSettings()
	{
		SceneManager.LoadScene("Settings", LoadSceneMode.Additive);
	}

	public void BacktoIntro()
	{
		RALVENIXGameConstants.gameState = GameStates.INTRO;
		SceneManager.LoadScene("Intro");
	}

	public void Request()
	{
		// The phone or tablet ad unit is chosen by device size. Show uses the same choice, so it
		// displays the ad that was requested.
		MoPub.requestInterstitialAd(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID, string.Empty);
		print("Request Interstitial");
	}

	public void Show()
	{
		MoPub.showInterstitialAd(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID);
		print("Show Interstitial");
	}

	public void LaterUnlocked()
	{
	}

	public void ChallengeLaterUnlocked()
	{
	}

	/// <summary>
	/// The new balance is the ScoreManager balance minus the free-drive price, for example 500 −
	/// 300 = 200. It is saved together with the unlock flag, and then the label is refreshed.
	/// </summary>
	public void UnlockNowUnlocked()
	{
		Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.UnlockFreeDrive_Coins);
		Prime31.P31Prefs.setBool("IsFreeDriveUnlocked", value: true);
		PlayerPrefs.Save();
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
	}

	/// <summary>
	/// Works the same way as UnlockNowUnlocked, but uses the Academy price and the challenges flag.
	/// </summary>
	public void ChallengeUnlockedNowUnlocked()
	{
		Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.UnlockAcademy_Coins);
		Prime31.P31Prefs.setBool("IsChallengesUnlocked", value: true);
		PlayerPrefs.Save();
		coinBalance.text = ScoreManager.GetCoinBalance().ToString();
	}

	public void LaterLocked()
	{
	}

	public void ChallegneLaterLocked()
	{
	}

	public void StoreLocked()
	{
	}

	public void ChallengeStoreLocked()
	{
	}

	public void LaterCongrats()
	{
	}

	public void ChallengeLaterCongrats()
	{
	}

	public void DriveNowCongrats()
	{
		// Repeats the OpenFreeDrive load sequence without checking the unlock flag.
		Application.LoadLevelAdditive("Loading");
		print("added loading scene");
		RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
		StartCoroutine("StartSceneCo", "Level_free");
	}

	public void ChallengeDriveNowCongrats()
	{
		RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
	}

	public void OnGameCenter()
	{
		// While online, the first tap signs in to game services and later taps open achievements.
		// Offline, a native alert is shown instead.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (!GameServicesHelper.isAuthenticated())
			{
				GameServicesHelper.authenticate();
			}
			else
			{
				GameServicesHelper.showAchievements();
			}
		}
		else
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void promoClick1()
	{
		if (RALVENIXGameConstants.SessionCounter == 1 && !isFirstAlsoPlayTapped)
		{
			isFirstAlsoPlayTapped = true;
			GAHelper.LogEvent("ftue", "chapter_select", "arrow");
		}
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// The default link is opened only when no click URL has been configured. The image_url
			// event below reads the same key without a default, so it logs an empty string in that
			// case.
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_1", "https://play.google.com/store/apps/details?id=com.ralnovan.drivingacademy&referrer=utm_source%3Dalso_play%26utm_campaign%3DDA_in_CTD"));
			GAHelper.LogEvent("cross_promotion", "slot", 1);
			GAHelper.LogEvent("cross_promotion", "image_url", PlayerPrefs.GetString("also_play_click_url_1"));
			GAHelper.LogEvent("cross_promotion", "session", RALVENIXGameConstants.SessionCounter);
			// Days since install are truncated to a whole number, so 2.9 days is logged as 2.
			GAHelper.LogEvent("cross_promotion", "days_since_install", (int)DateMaster.instance.returnDays());
			// The chapter is reported as "fd" when Free Drive is unlocked and "pm" otherwise.
			if (!Prime31.P31Prefs.getBool("IsFreeDriveUnlocked"))
			{
				GAHelper.LogEvent("cross_promotion", "last_unlocked_chapter", "pm");
			}
			else
			{
				GAHelper.LogEvent("cross_promotion", "last_unlocked_chapter", "fd");
			}
		}
		else
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void promoClick2()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_2", "https://play.google.com/store/apps/details?id=com.ralnovan.highschooldt&referrer=utm_source%3Dalso_play%26utm_campaign%3DHSDT_in_CTD"));
			GAHelper.LogEvent("cross_promotion", "slot", 2);
			GAHelper.LogEvent("cross_promotion", "image_url", PlayerPrefs.GetString("also_play_click_url_2"));
			GAHelper.LogEvent("cross_promotion", "session", RALVENIXGameConstants.SessionCounter);
			GAHelper.LogEvent("cross_promotion", "days_since_install", (int)DateMaster.instance.returnDays());
			if (!Prime31.P31Prefs.getBool("IsFreeDriveUnlocked"))
			{
				GAHelper.LogEvent("cross_promotion", "last_unlocked_chapter", "pm");
			}
			else
			{
				GAHelper.LogEvent("cross_promotion", "last_unlocked_chapter", "fd");
			}
		}
		else
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void promoClick3()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_3", "https://play.google.com/store/apps/details?id=com.ralnovan.drivingpresidenttrump&referrer=utm_source%3Dalso_play%26utm_campaign%3DDPT_in_CTD"));
			GAHelper.LogEvent("cross_promotion", "slot", 3);
			GAHelper.LogEvent("cross_promotion", "image_url", PlayerPrefs.GetString("also_play_click_url_3"));
			GAHelper.LogEvent("cross_promotion", "session", RALVENIXGameConstants.SessionCounter);
			GAHelper.LogEvent("cross_promotion", "days_since_install", (int)DateMaster.instance.returnDays());
			if (!Prime31.P31Prefs.getBool("IsFreeDriveUnlocked"))
			{
				GAHelper.LogEvent("cross_promotion", "last_unlocked_chapter", "pm");
			}
			else
			{
				GAHelper.LogEvent("cross_promotion", "last_unlocked_chapter", "fd");
			}
		}
		else
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void promoClick4()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_4", "https://play.google.com/store/apps/details?id=com.ralnovan.conceptcars&referrer=utm_source%3Dalso_play%26utm_campaign%3DCC_in_CTD"));
			GAHelper.LogEvent("cross_promotion", "slot", 4);
			GAHelper.LogEvent("cross_promotion", "image_url", PlayerPrefs.GetString("also_play_click_url_4"));
			GAHelper.LogEvent("cross_promotion", "session", RALVENIXGameConstants.SessionCounter);
			GAHelper.LogEvent("cross_promotion", "days_since_install", (int)DateMaster.instance.returnDays());
			if (!Prime31.P31Prefs.getBool("IsFreeDriveUnlocked"))
			{
				GAHelper.LogEvent("cross_promotion", "last_unlocked_chapter", "pm");
			}
			else
			{
				GAHelper.LogEvent("cross_promotion", "last_unlocked_chapter", "fd");
			}
		}
		else
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void promoClick5()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_5", "http://itunes.apple.com/app/apple-store/id516558326?pt=273704&ct=pf_also_ios&mt=8"));
			// This slot sends only the rich event, not the detailed cross-promotion events that
			// slots 1 to 4 send.
			if (PlayerPrefs.GetString("also_play_click_url_5") != null)
			{
				GAHelper.LogRichEvent("Cross promotion - 5");
			}
		}
		else
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void promoClick6()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_6", "https://itunes.apple.com/app/apple-store/id1242365789?pt=273704&ct=ftr_also_play_in_dauk&mt=8"));
			if (PlayerPrefs.GetString("also_play_click_url_6") != null)
			{
				GAHelper.LogRichEvent("Cross promotion - 6");
			}
		}
		else
		{
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void ShowChapterLockedPopup(string chapter)
	{
		// The popup is turned on before the chapter is checked. An unrecognised chapter returns
		// with it open and leaves its text and the option unchanged.
		chapterLockedPopup.SetActive(value: true);
		if (chapter == "Academy")
		{
			chapterUnlockPopupOption = 1;
			// The Academy info line includes the wording, while the Free Drive branch below shows
			// only the bare price.
			chapterLockInfoText.text = $"UNLOCK WITH {RALVENIXGameConstants.UnlockAcademy_Coins} COINS";
			chapterLockPopupIcon.sprite = academyModeSprite;
			// The buttons are switched by balance. With 250 coins and a price of 300, only Buy
			// Coins shows; with 300 or more, only Unlock Now shows.
			if (ScoreManager.GetCoinBalance() < RALVENIXGameConstants.UnlockAcademy_Coins)
			{
				chapterLockUnlockNowbtn.SetActive(value: false);
				chapterLockBuyCoinsBtn.SetActive(value: true);
				chapterLockText.text = "Sorry, you do not have enough\ncoins to unlock this mode";
				chapterLockText.gameObject.SetActive(value: true);
			}
			else
			{
				chapterLockUnlockNowbtn.SetActive(value: true);
				chapterLockBuyCoinsBtn.SetActive(value: false);
				chapterLockText.text = "You can now unlock the\nAcademy Mode.";
				chapterLockText.gameObject.SetActive(value: true);
			}
		}
		else
		{
			if (!(chapter == "FreeDrive"))
			{
				return;
			}
			chapterUnlockPopupOption = 2;
			chapterLockInfoText.text = RALVENIXGameConstants.UnlockFreeDrive_Coins.ToString();
			chapterLockPopupIcon.sprite = freeDriveModeSprite;
			if (ScoreManager.GetCoinBalance() < RALVENIXGameConstants.UnlockFreeDrive_Coins)
			{
				chapterLockUnlockNowbtn.SetActive(value: false);
				chapterLockBuyCoinsBtn.SetActive(value: true);
				chapterLockText.text = "Sorry, you do not have enough\ncoins to unlock this mode";
				chapterLockText.gameObject.SetActive(value: true);
				GAHelper.LogEvent("not_enough_coins", "chapter_name", "fd");
				GAHelper.LogEvent("not_enough_coins", "source", "fd");
			}
			else
			{
				chapterLockUnlockNowbtn.SetActive(value: true);
				chapterLockBuyCoinsBtn.SetActive(value: false);
				chapterLockText.text = "You can now unlock the\nFree Drive Mode.";
				chapterLockText.gameObject.SetActive(value: true);
			}
		}
	}

	public void FreeDriveLockedLater()
	{
		GAHelper.LogEvent("not_enough_coins", "later_close", 1);
	}

	/// <summary>
	/// Acts on the chapter chosen by the last ShowChapterLockedPopup call. Either way the locked
	/// popup closes afterwards.
	/// </summary>
	public void UnlockChapter()
	{
		if (chapterUnlockPopupOption == 1)
		{
			// Reads the balance straight from the saved coin key with a default of 0, then
			// subtracts the Academy price. For example, 400 − 300 leaves 300 − 300 = 100 when the
			// price is 300.
			Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, Prime31.P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0) - RALVENIXGameConstants.UnlockAcademy_Coins);
			RALVENIXGameConstants.IsAcademyModeUnlocked = 1;
			ShowChapterUnlockedPopup(1);
		}
		else if (chapterUnlockPopupOption == 2)
		{
			Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, Prime31.P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0) - RALVENIXGameConstants.UnlockFreeDrive_Coins);
			GAHelper.LogEvent("unlock_chapter", "chapter_name", "fd");
			// Logged after the deduction, so this is the remaining balance.
			GAHelper.LogEvent("unlock_chapter", "coin_balance", Prime31.P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0));
			// Records Passenger Mode as the chapter unlocked before this one.
			GAHelper.LogEvent("unlock_chapter", "last_unlocked_chapter", "pm");
			GAHelper.LogEvent("unlock_chapter", "last_unlocked_level", RALVENIXGameConstants.gamesCompleted);
			RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
			ShowChapterUnlockedPopup(2);
			GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_DrivingPro);
		}
		chapterLockedPopup.SetActive(value: false);
	}

	public void ChapterLockPopupOpenStore()
	{
		GAHelper.LogEvent("open_store", "source", "chapter_locked");
		GAHelper.LogEvent("not_enough_coins", "buy_coins", 1);
		RALVENIXGameConstants.gameState = GameStates.STORE;
		// The locked popup is closed and the Store is added on top, so the menu remains after the
		// Store scene closes.
		chapterLockedPopup.SetActive(value: false);
		SceneManager.LoadScene("Store", LoadSceneMode.Additive);
	}

	public void ShowChapterUnlockedPopup(int num)
	{
		chapterUnlockedPopup.SetActive(value: true);
		// Any number other than 1 shows the Free Drive version of the popup.
		if (num == 1)
		{
			chapterUnlockedPopupIcon.sprite = academyModeSprite;
			chapterUnlockedInfoText.text = "Academy Mode Unlocked!";
		}
		else
		{
			chapterUnlockedPopupIcon.sprite = freeDriveModeSprite;
			chapterUnlockedInfoText.text = "Free Drive Mode Unlocked!";
		}
	}

	public void ChapterUnlockedOpenChapter()
	{
		// Reuses OpenChapter, so Free Drive still passes through its internet check and the
		// garage.
		if (chapterUnlockPopupOption == 1)
		{
			OpenChapter("Academy");
		}
		else if (chapterUnlockPopupOption == 2)
		{
			OpenChapter("FreeDrive");
		}
	}
}
