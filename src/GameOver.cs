#define PRIME31
#define ANDROID_ONLY
#define MOPUB

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NiobiumStudios;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

#if PRIME31
using Prime31;
#endif


public class GameOver : MonoBehaviour {

	public static GameOver _inst = null;
	public CarUpsell carUpseller;


	[Header ("Attributes/Values")]
	public List<bool> _CarPopUpshown = new List<bool>();

	[Header ("UI"),Space (10)]
	public Text coinBalance;
	public RawImage yoyoRawImage;
	public Text LevelStatusText;
	public Text LevelLoseTryAgain;
	public Image CarOnGarageBtn;
	public Text ComboPrice,NoAdsPrice;
	public Text FreeDriveCoinsText,ChallengeCoinsText;
	public Text unlockedCarText;
	public Text LevelRewardText;
	public Text LevelBonusText;
	public Text TotalCoinText, TotalText;
	public Image unlockedCarImage;
	public Text noInternetText;
  
	[Header ("Gameobjects"),Space (10)]
	public GameObject nextButton;
  	public GameObject[] star;
  	public GameObject FeedbackPanel;
  	public GameObject CarUnlockBlip;
  	public GameObject[] objectsToHideForFreeDrive;
	public GameObject freeDriveButtonsPanel;
	public GameObject ComboButton,NoAdsButton;	
	public GameObject freeDriveUnlockedPopup;
	public GameObject academyUnlockedPopup;
	public GameObject RateUsPanel;
	public GameObject doubleCoinButton;
	public GameObject levelCarUnlockedPanel;
	public GameObject LevelBonus;
	public GameObject LevelReward;
	public GameObject levelTotal;
	public GameObject dailyRewardButton;
	public GameObject dailyRewardBlip;
	public GameObject noInternetPopup;
	public GameObject yoyoButton;
	public GameObject gameOverCanvas;
	public GameOver chapterUnlockAcknowledgement;
	public RectTransform bottomBtnContainer;
	public GameObject coinParticles;


	[Header ("Sprites")]
	public Sprite[] carImages;
	public Sprite StarON;
	public Sprite StarOff;
	
	private bool isShowingCarUnlockPopup;
  	private int duration = 1;
  	public int doubleCoinVideoCount;
  	public int totalCoinsEarned;

	public string yoyoClickURL;
  	private double timeDiff;
  	private System.DateTime now;
	private int connectrionRetries = 0;

	public static bool showingApprater;

  	public int score;
	private void Awake()
	{
		if (_inst == null) {
			_inst = this;
		}
		totalCoinsEarned = RALVENIXGameConstants.bonusCoinsEarned;
		if (!RALVENIXGameConstants.ComboPurchased) {
			for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {

				_CarPopUpshown.Add (RALVENIXGameConstants.isCarUnlockPopUpShown [i]);
			}
		}
		coinBalance.text = GameManager.gameManager.oldCoinsBalance.ToString ();
		if (PlayerPrefs.GetInt ("currentDay") >= 30 || Application.internetReachability == NetworkReachability.NotReachable) {
			dailyRewardButton.SetActive (false);
		}
		score = GameManager.gameManager.oldCoinsBalance;
		if (RALVENIXGameConstants.Level_win_lose) {
			if (!RALVENIXGameConstants.isFirstLevelPlayed && GameManager.gameManager.thisLevelNumber == 1) {
				RALVENIXGameConstants.isFirstLevelPlayed = true;
			}
			if (!RALVENIXGameConstants.isSecondLevelPlayed && GameManager.gameManager.thisLevelNumber == 2) {
				RALVENIXGameConstants.isSecondLevelPlayed = true;
			}
		}
	}

	IEnumerator PlayCoinAnim()
	{
		coinParticles.SetActive (true);

		yield return new WaitForSeconds (.9f);
		coinParticles.SetActive (false);
		StartCoroutine( CountTo(ScoreManager.GetCoinBalance ()));
	}

	void Start ()
        {
		Time.timeScale = 1;
      		LoadYoYo ();

            ComboPrice.text = RALVENIXGameConstants.Combo_Pack_IAP;
            NoAdsPrice.text= RALVENIXGameConstants.No_Ads_IAP;


	    noInternetText.text = RALVENIXGameConstants.Grace_plays_message;

		if (RALVENIXGameConstants.isPlayingFreeDrive)
		{
			for(int i =0; i < objectsToHideForFreeDrive.Length; i++)
			{
				objectsToHideForFreeDrive[i].SetActive(false);
			}
			freeDriveButtonsPanel.SetActive(true);
		}

		if (RALVENIXGameConstants.GameMode != "FreeDrive") 
		{
			GAHelper.LogEvent("screen", "end_screen", "pm");
		} 
		else 
		{
			GAHelper.LogEvent("screen", "end_screen", "fd");
		}

		GAHelper.LogEvent("gameplay", "gplay_count", RALVENIXGameConstants.GamePlayCounter);

		if (!ScoreManager.isNextLevelUnlocked (GameManager.gameManager.thisLevelNumber) && GameManager.gameManager.thisLevelNumber != GameConstants.LevelCount) {
			nextButton.GetComponent<Button> ().interactable = false;
		}
		if( RALVENIXGameConstants.GameMode == "FreeDrive")
		{
			nextButton.SetActive(false);
			bottomBtnContainer.anchoredPosition = new Vector2(32 ,bottomBtnContainer.anchoredPosition.y);
		}
		else
		{
			bottomBtnContainer.anchoredPosition = new Vector2(0 ,bottomBtnContainer.anchoredPosition.y);
		}

		if (RALVENIXGameConstants.Level_win_lose) {
			StartCoroutine (PlayCoinAnim ());

		    if (RALVENIXGameConstants.currentStarCount == 3)
		    {
		        LevelStatusText.text = "WELL DONE!";
		    }
		    else if (RALVENIXGameConstants.currentStarCount == 2)
		    {
		        LevelStatusText.text = "YOU CAN DO BETTER!";
		    }
		    else
		    {
		        LevelStatusText.text = "WANT TO TRY AGAIN?";
		    }
			LevelLoseTryAgain.gameObject.SetActive (false);

		  if (RALVENIXGameConstants.isLevelRewarded)
		  { 
			LevelBonus.gameObject.SetActive (true);
			LevelReward.gameObject.SetActive (true);
		  }
		  else
		  {
			LevelBonus.gameObject.SetActive (true);
			LevelReward.gameObject.SetActive (false);
			doubleCoinButton.gameObject.SetActive (false);
		  }
		  LevelBonusText.text = RALVENIXGameConstants.bonusCoinsEarned.ToString ();
		  LevelRewardText.text = RALVENIXGameConstants.rewardedCoinsEarned.ToString();
		  TotalCoinText.text = CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), RALVENIXGameConstants.currentStarCount).ToString();

				if (ScoreManager.GetCoinBalance () >= 25000 && ScoreManager.GetCoinBalance () < 50000) {
					GameServicesHelper.UnlockAchievements (RALVENIXGameConstants.Ach_BigEarner);
				} else if (ScoreManager.GetCoinBalance () >= 50000 && ScoreManager.GetCoinBalance () < 100000) {
					GameServicesHelper.UnlockAchievements (RALVENIXGameConstants.Ach_MoneyHoarder);
				} else if (ScoreManager.GetCoinBalance () >= 100000) {
					GameServicesHelper.UnlockAchievements (RALVENIXGameConstants.Ach_LoveThatMoney);
				}


               star[0].gameObject.SetActive(true);
                star[1].gameObject.SetActive(true);
                star[2].gameObject.SetActive(true);
		}
		else
		{
			LevelStatusText.text = "Oops! You Crashed!";
		    LevelStatusText.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (9.4f,20,0);
		    LevelLoseTryAgain.gameObject.SetActive (true);
		    LevelLoseTryAgain.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (9.4f,-12,0);

            star[0].gameObject.SetActive(false);
            star[1].gameObject.SetActive(false);
            star[2].gameObject.SetActive(false);
			doubleCoinButton.SetActive (false);

			if (!RALVENIXGameConstants.firstTimeLose) {
				RALVENIXGameConstants.firstTimeLose = true;
				GameServicesHelper.UnlockAchievements (RALVENIXGameConstants.Ach_SuperStarDriver);
			}
                 
            LevelBonus.gameObject.SetActive(false);
            LevelReward.gameObject.SetActive(false);
			levelTotal.gameObject.SetActive (false);

		    if(RALVENIXGameConstants.GameMode == "License")
		    {
				if (RALVENIXAdHelper.GA_ReviveUsed) {
					RALVENIXAdHelper.GA_ReviveUsed = false;
				}
		    }
		    else if (RALVENIXGameConstants.GameMode == "Academy") 
		    {
				if (RALVENIXAdHelper.GA_ReviveUsed) {
					RALVENIXAdHelper.GA_ReviveUsed = false;
				}
		    }
		}
		print("HELLLLLLLLLLLLLLLLL"+RALVENIXGameConstants.currentStarCount);
		if (RALVENIXGameConstants.currentStarCount >= 1)
		{
			star[0].GetComponent<Image>().sprite = StarON;
			star[1].GetComponent<Image>().sprite = StarOff;
			star[2].GetComponent<Image>().sprite = StarOff;
		}
		if (RALVENIXGameConstants.currentStarCount >= 2)
		{
			star[0].GetComponent<Image>().sprite = StarON;
			star[1].GetComponent<Image>().sprite = StarON;
			star[2].GetComponent<Image>().sprite = StarOff;
		}
		if (RALVENIXGameConstants.currentStarCount >= 3)
		{
			star[0].GetComponent<Image>().sprite = StarON;
			star[1].GetComponent<Image>().sprite = StarON;
			star[2].GetComponent<Image>().sprite = StarON;
		}
			RALVENIXAdHelper.CheckForInterstitial ();
		if (RALVENIXGameConstants.ComboPurchased) {
			ComboButton.SetActive (false);
			NoAdsButton.SetActive (false);
		} else {
			ComboButton.SetActive (true);
		}
		if (RALVENIXGameConstants.NoAdsPurchased) {
			NoAdsButton.SetActive (false);
		} else {
			NoAdsButton.SetActive (true);
		}

		if (RALVENIXGameConstants.gameOverByPedestrian) {
			LevelStatusText.text = "Ouch!\n You Hit A Pedestrian!";
			LevelStatusText.rectTransform.anchoredPosition = new Vector2 (0, 47.5f);
		}

		if (RALVENIXGameConstants.GameMode == "License" && Application.internetReachability != NetworkReachability.NotReachable) {
			yoyoButton.SetActive (true);
			ComboButton.SetActive (true);
			NoAdsButton.SetActive (true);
			GAHelper.LogEvent("end_level","chapter_name","pm");
			GAHelper.LogEvent("end_level","level",GameManager.gameManager.thisLevelNumber);
			GAHelper.LogEvent("end_level","closing_coin_balance",ScoreManager.GetCoinBalance());
			GAHelper.LogEvent("end_level","end_reason",RALVENIXGameConstants.Level_win_lose?"win":"lose");
			GAHelper.LogEvent("end_level","coin_earned",CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), RALVENIXGameConstants.currentStarCount) );

		}
		else if (RALVENIXGameConstants.GameMode == "FreeDrive" && Application.internetReachability != NetworkReachability.NotReachable) 
		{
			yoyoButton.SetActive (true);
			GAHelper.LogEvent("end_level","chapter_name","fd");
			GAHelper.LogEvent("end_level","closing_coin_balance",ScoreManager.GetCoinBalance());
			GAHelper.LogEvent("end_level","coin_earned",CoinCalculator.LevelEndCoins(PlayerPrefs.GetString("CurrentCar"), RALVENIXGameConstants.currentStarCount));
		}
		else if (Application.internetReachability == NetworkReachability.NotReachable) {
			yoyoButton.SetActive (true);
		}
		GAHelper.UserProperty ("total_coins_balance",ScoreManager.GetCoinBalance ().ToString ());


		StartCoroutine (CalculateCurrentDate ());
	}

	public IEnumerator CountTo(int target)
	{
		
		var start = score;
		for (var timer = 0f; timer < duration; timer += Time.deltaTime)
		{
			var progress = timer / duration;
			score = (int)Mathf.Lerp(start, target, progress);
			coinBalance.text = score.ToString();
			yield return null;
		}
		score = target;
		coinBalance.text = score.ToString();
	}

	IEnumerator CalculateCurrentDate() {
		WWW www = new WWW ("http://worldclockapi.com/api/json/est/now");
		while (!www.isDone) {
			yield return null;
		}
		int maxRetries = 3;

		string worldClockFMT = "yyyy-MM-dd'T'HH:mmzzz";

		if(!string.IsNullOrEmpty(www.error))
		{
			if (connectrionRetries < maxRetries) {
				connectrionRetries += 1;
				Debug.LogError ("Error Loading World Clock. Retrying connection " + connectrionRetries);
				yield return StartCoroutine( CalculateCurrentDate());
			} else {
				Debug.LogError ("Error Loading World Clock:" + www.error);
			}
		}
		else
		{
			string json = www.text;
			WorldClock worldClock = JsonUtility.FromJson<WorldClock>(json);
			string dateText = worldClock.currentDateTime;
			now = System.DateTime.ParseExact(dateText, worldClockFMT, CultureInfo.InvariantCulture);
			now = now.AddSeconds(System.DateTime.Now.Second);
			Debug.Log(now);
			Debug.Log(RALVENIXGameConstants.RewardStoredDate);
			timeDiff = (now - RALVENIXGameConstants.RewardStoredDate).TotalDays;
			Debug.Log (timeDiff);
			if (timeDiff >= 1 && PlayerPrefs.GetInt ("currentDay") < 30) {
				dailyRewardBlip.SetActive (true);
			} else {
				dailyRewardBlip.SetActive (false);
			}
		}

	}
	string GetStarCount()
	{
		if (RALVENIXGameConstants.currentStarCount == 1) 
		{
			return "1 Star";
		} 
		else if (RALVENIXGameConstants.currentStarCount == 2) 
		{
			return "2 Star";

		} 
		else 
		{
			return "3 Star";
		}
	}
	bool ShouldShowRateUsPopup()
	{
		RALVENIXGameConstants.RateUsPopupCount += 1;
		if (RALVENIXGameConstants.RateUsPopupCount >= 3) {

			RALVENIXGameConstants.RateUsPopupCount = 0;
			return true;
		}
			return false;
	}
	void CheckForRateUsPopup()
	{
		if (RALVENIXGameConstants.RateUsPopupCount <= 3) {
			Debug.Log ("ReturnDays " + DateMaster.instance.returnDays ());
			switch ((int)DateMaster.instance.returnDays ()) {
			case 1:
				if (RALVENIXGameConstants.RateUs_3_StarCountDay_1 >= 3 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_1) {
					RateUsPanel.SetActive (true);
					showingApprater = true;
					//no need to show it again //so levels wont matter 
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_1 = true;
					RALVENIXGameConstants.RateUsPopupCount += 1;
				}
				break;
			case 2:
				if (RALVENIXGameConstants.RateUs_3_StarCountDay_2 >= 3 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_2) {
					RateUsPanel.SetActive (true);
					showingApprater = true;
					//no need to show it again //so levels wont matter 
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_2 = true;
					RALVENIXGameConstants.RateUsPopupCount += 1;
				}
				break;
			case 3:
				if (RALVENIXGameConstants.RateUs_3_StarCountDay_3 >= 3 && !RALVENIXGameConstants.RateUs_3_StarPopupShownDay_3) {
					RateUsPanel.SetActive (true);
					showingApprater = true;
					//no need to show it again //so levels wont matter 
					RALVENIXGameConstants.RateUs_3_StarPopupShownDay_3 = true;
					RALVENIXGameConstants.RateUsPopupCount += 1;
				}
				break;
			}
		}
	}
	void CheckForAllCarPurchase()
	{
		bool allCarPurchased = false;
		for(int i = 0; i < CarProperties._instance.Cars.Length; i++)
		{
			if (!P31Prefs.getBool ("CarIsUnlock_" + CarProperties._instance.Cars [i]._CarName)) {
				allCarPurchased = false;
				break;
			} else {
				allCarPurchased = (RALVENIXGameConstants.NoAdsPurchased) ? true : false;
			}
		}
		if (RALVENIXGameConstants.ComboPurchased || allCarPurchased)
		{
			ComboButton.gameObject.SetActive (false);
		}
		else
		{
			ComboButton.gameObject.SetActive (true);
		}
	}
    private void Update()
    {

        if (RALVENIXGameConstants.CarUnlockBlip)
        {
            CarUnlockBlip.SetActive(true);

        }
        else
        {
            CarUnlockBlip.SetActive(false);
        }

        if (RALVENIXGameConstants.ComboPurchased == true)
        {

            ComboButton.SetActive(false);
            NoAdsButton.SetActive(false);
        }

        if (RALVENIXGameConstants.NoAdsPurchased == true)
        {

            NoAdsButton.SetActive(false);
        }

		if (Application.internetReachability == NetworkReachability.NotReachable || PlayerPrefs.GetInt ("currentDay") >= 30) {
			dailyRewardButton.SetActive (false);
		}

		CheckForAllCarPurchase ();
    }
	public void OpenStore()
	{
		GAHelper.LogEvent ("open_store","source","end_screen");
		RALVENIXGameConstants.gameState = GameStates.STORE;

		UnityEngine.SceneManagement.SceneManager.LoadScene ("Store", UnityEngine.SceneManagement.LoadSceneMode.Additive);
	}

	public void OpenLevelSelect()
	{
		RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
		if(RALVENIXGameConstants.GameMode == "License")
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelSelectLicenseTest");
		}
		else if (RALVENIXGameConstants.GameMode == "Academy")
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelSelect");
		}
		else
		{
			RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
			UnityEngine.SceneManagement.SceneManager.LoadScene ("ChapterSelect");
		}

	}
	public void OpenChapterSelect()
	{
		RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("ChapterSelect");
	}
	public void Replay()
    {
		if (RALVENIXGameConstants.GameMode == "FreeDrive") {
			GAHelper.LogEvent ("start_level", "chapter_name","fd");
			GAHelper.LogEvent ("start_level", "opening_coin_balance",ScoreManager.GetCoinBalance ());
			GAHelper.LogEvent ("start_level", "source","replay_win");
			UnityEngine.SceneManagement.SceneManager.LoadScene("Loading",	UnityEngine.SceneManagement.LoadSceneMode.Additive);
			RALVENIXGameConstants.gameState = GameStates.GAME_PLAY;
			RALVENIXGameConstants.FreeDriveCurrentCityDay = 1;
			UnityEngine.SceneManagement.SceneManager.LoadScene("City");
			UnityEngine.SceneManagement.SceneManager.LoadScene("Level_0_Freedrive",	UnityEngine.SceneManagement.LoadSceneMode.Additive);
			UnityEngine.SceneManagement.SceneManager.LoadScene("StarSpawn",	UnityEngine.SceneManagement.LoadSceneMode.Additive);

		} else {
			GAHelper.LogEvent ("start_level", "chapter_name","pm");
			GAHelper.LogEvent ("start_level", "source",	RALVENIXGameConstants.Level_win_lose?"replay_win":"replay_lose");
			GAHelper.LogEvent ("start_level", "Level",GameManager.gameManager.thisLevelNumber);
			GAHelper.LogEvent ("start_level", "sequence",RALVENIXGameConstants.GameSequence);
			Debug.Log("Sequence" + RALVENIXGameConstants.GameSequence);
			GAHelper.LogEvent ("start_level", "opening_coin_balance",ScoreManager.GetCoinBalance ());
			LevelDataManager.instance.RestartLevel (GameManager.gameManager.thisLevelNumber);
		}
	}

	public void OpenNextLevel()
	{		
		RALVENIXGameConstants.startLevelNo = GameManager.gameManager.nextLevelNumber;
		RALVENIXGameConstants.levelFromWhere = true;
		if (GameManager.gameManager.nextLevelNumber == 0) {
			UnityEngine.SceneManagement.SceneManager.LoadScene("Loading",	UnityEngine.SceneManagement.LoadSceneMode.Additive);
            UnityEngine.SceneManagement.SceneManager.LoadScene("ChapterSelect");
		}
		else if (RALVENIXGameConstants.GameMode == "License"){
			UnityEngine.SceneManagement.SceneManager.LoadScene("Loading",	UnityEngine.SceneManagement.LoadSceneMode.Additive);
            LevelDataManager.instance.LoadNextLevel(GameManager.gameManager.nextLevelNumber);
		} else {
			UnityEngine.SceneManagement.SceneManager.LoadScene("Loading",	UnityEngine.SceneManagement.LoadSceneMode.Additive);
			LevelDataManager.instance.LoadNextLevel(GameManager.gameManager.nextLevelNumber);
		}
	}
	public void DriveNowUnlockedCar()
	{
		Garage ();
	}
    public void OpenSettings()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Settings", UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }

	// YOYO CODE STARTS
	public void LoadYoYo()
	{
		if (RALVENIXYoYocaching.yoyoLoaded) {
			int count = PlayerPrefs.GetInt ("currentyoyocount",0);
		
			if (count > (PlayerPrefs.GetInt ("yoyoCount",0)-1))
				count = 0;
			var bytes = System.IO.File.ReadAllBytes (Application.persistentDataPath + "/yoyoImg_"+count.ToString()+".yoyo");
			Texture2D texture = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture.LoadImage(bytes);
			yoyoRawImage.texture = texture;
			yoyoClickURL = PlayerPrefs.GetString ("yoyo_click_url"+count.ToString());

			count = count + 1;
			PlayerPrefs.SetInt ("currentyoyocount",count);
		}
	}
	// YOYO CODE ENDS

	public void RateUs()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Application.OpenURL (RALVENIXGameConstants.RateUsLink);
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void IAP_NoAds()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {


			GAHelper.LogEvent ("iap","get", string.Empty);	
#if PRIME31
			GAHelper.LogEvent ("iap","iap_name","Budget");
			GAHelper.LogEvent ("iap","session",RALVENIXGameConstants.SessionCounter);
			GAHelper.LogEvent ("iap","days_since_install",(int)DateMaster.instance.returnDays());
			if (GameManager.gameManager != null) {
				GAHelper.LogEvent ("iap", "chapter_name", GameManager.gameManager.isFreeMode ? "fd" : "pm");
				GAHelper.LogEvent ("iap", "level", GameManager.gameManager.thisLevelNumber);
			}
			GAHelper.LogEvent ("iap", "gameplays", RALVENIXGameConstants.gamesCompleted);
			IAP.purchaseConsumableProduct("com.ralnovan.ctd.noads",(didSucceed, error) => {
						Debug.Log("Purchasing: com.ralnovan.ctd.noads");
					if (!didSucceed)
					{	
						if(error != string.Empty || string.IsNullOrEmpty(error))
						{
							Debug.Log ("Purchase Error: "+error);
							return;
						}
					

					}
				GAHelper.LogRichEvent("Buy IAP 1");
				GAHelper.LogEvent("iap","buy",string.Empty);

				NoAdsButton.SetActive (false);
				RALVENIXGameConstants.NoAdsPurchased = true;

#if MOPUB
				MoPub.destroyBanner(DeviceSize.isPhone()?RALVENIXGameConstants.mopubBannerPhoneID:RALVENIXGameConstants.mopubBannerTabID);
				MoPub.destroyBanner(DeviceSize.isPhone()?RALVENIXGameConstants.mopubExitAdPhoneID:RALVENIXGameConstants.mopubExitAdTabID);
#endif

				});
#endif
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void IAP_Combo()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
#if PRIME31
			GAHelper.LogEvent ("iap","get", string.Empty);
			GAHelper.LogEvent ("iap","iap_name","Rob/Loot");
			GAHelper.LogEvent ("iap","session",RALVENIXGameConstants.SessionCounter);
			GAHelper.LogEvent ("iap","days_since_install",(int)DateMaster.instance.returnDays());
			if (GameManager.gameManager != null) {
				GAHelper.LogEvent ("iap", "chapter_name", GameManager.gameManager.isFreeMode ? "fd" : "pm");
				GAHelper.LogEvent ("iap", "level", GameManager.gameManager.thisLevelNumber);
			}
			GAHelper.LogEvent ("iap", "gameplays", RALVENIXGameConstants.gamesCompleted);
			IAP.purchaseNonconsumableProduct("com.ralnovan.ctd.combo",(didSucceed, error) => {
				Debug.Log("Purchasing: com.ralnovan.ctd.combo");
				if (!didSucceed)
				{	
					if(error != string.Empty || string.IsNullOrEmpty(error))
					{
						Debug.Log ("Purchase Error: "+error);
						return;
					}


				}
#if MOPUB
				MoPub.destroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
				MoPub.destroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
#endif
				RALVENIXGameConstants.ComboPurchased = true;
				RALVENIXGameConstants.NoAdsPurchased = true;
				for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
					CarProperties._instance.Cars [i]._IsCarUnlocked = true;
					CarProperties._instance.Cars [i]._UnlockByIAP = false;
					CarProperties._instance.Cars [i]._UnlockByCoin = false;
					P31Prefs.setBool ("CarIsUnlock_" + CarProperties._instance.Cars [i]._CarName, true);
					PlayerPrefs.Save();
				}
				GameServicesHelper.UnlockAchievements (RALVENIXGameConstants.Ach_CrazyCollector);
				GAHelper.LogEvent("iap","buy",string.Empty);
				ComboButton.SetActive (false);
				NoAdsButton.SetActive (false);
			});
#endif
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}	
	
	private Sprite GetSpriteFromResources(string name)
	{
		 Texture2D _texCur = Resources.Load(name) as Texture2D;
		
		 Sprite sprite = Sprite.Create(_texCur, new Rect(0, 0, _texCur.width, _texCur.height), new Vector2(0.5f, 0.5f),100.0f);
		
		return sprite;
	}

	public void FeedbackButton()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) 
		{
	    	FeedbackPanel.SetActive(true);
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void Garage()
	{
		RALVENIXGameConstants.GarageFromLevelEnd = true;
		SceneManager.LoadScene("Garage");
	}
	public void Yoyo()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			GAHelper.LogEvent ("promo_clicked","image_url",PlayerPrefs.GetString ("yoyo_image_url"+(PlayerPrefs.GetInt ("currentyoyocount")-1)));
			GAHelper.LogEvent ("promo_clicked","session",RALVENIXGameConstants.SessionCounter);
			GAHelper.LogEvent ("promo_clicked","days_since_install",(int)DateMaster.instance.returnDays());
			if(RALVENIXGameConstants.IsFreeDriveModeUnlocked == 1)
			{
				GAHelper.LogEvent ("promo_clicked","last_unlocked_chapter","fd");
			}
			else 
			{
				GAHelper.LogEvent ("promo_clicked","last_unlocked_chapter","pm");
			}
			GAHelper.LogEvent ("promo_clicked","last_unlocked_level",GameManager.gameManager.thisLevelNumber);
			GAHelper.LogRichEvent ("YoYo");
			Application.OpenURL (yoyoClickURL);
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	public void DriveNowFreeDrive()
	{
		RALVENIXGameConstants.GameMode = "FreeDrive";
		if (RALVENIXGameConstants.gamesCompleted >= RALVENIXGameConstants.Grace_plays && Application.internetReachability == NetworkReachability.NotReachable) 
		{
			noInternetPopup.SetActive (true);

		} 
		else 
		{
			RALVENIXGameConstants.GarageFromFreeDrive = true;
			SceneManager.LoadScene("Garage");
		}
	}

  IEnumerator StartSceneCo(string levelno)
  {
    int tempRandomLevel = Random.Range(0, 2);
    yield return new WaitForSeconds(0.1f);
    if (tempRandomLevel == 0)
    {
      SceneManager.LoadScene("roadsigns");
    }
    else
    {
      SceneManager.LoadScene("roadsigns_dusk");
    }
    SceneManager.LoadScene(levelno, UnityEngine.SceneManagement.LoadSceneMode.Additive);
    
  }
	public void LaterFreeDrive()
	{
		freeDriveUnlockedPopup.SetActive (false);
	}
  public void DriveNow_ChallengeUnlockePopup()
  {
    P31Prefs.setBool("IsChallengesUnlocked", true);
    RALVENIXGameConstants.gameState = GameStates.LEVEL_SELECT;
    P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance() - RALVENIXGameConstants.UnlockAcademy_Coins);
    PlayerPrefs.Save();
  }
	public void Later_ChallegneUnlockedPopup()
	{
		academyUnlockedPopup.SetActive (false);
	}
    public void RateUsLater()
	{
		RateUsPanel.SetActive(false);
	}
    public void RateUsNow()
	{
		RateUsPanel.SetActive(false);
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Application.OpenURL (RALVENIXGameConstants.RateUsLink);
			RALVENIXGameConstants.RateUsDone = true;
		} else {
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}
	public void DoubleYourCoins()
	{
		GAHelper.LogEvent ("double_coins","chapter_name","pm");
		GAHelper.LogEvent ("double_coins","level",GameManager.gameManager.thisLevelNumber);

		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (IronSource.Agent.isRewardedVideoAvailable ()) {
			                RALVENIXGameConstants.isDoubleCoin = true;
				RALVENIXAdHelper.ShowRewardedVideo ();
			} else {
				GAHelper.LogEvent ("double_coins","no_ads_available",1);
				EtceteraAndroid.showAlert ("No Video Available.", "Please Try Again Later.", "OK");
			}
		} else {
			GAHelper.LogEvent ("double_coins","no_internet",1);
			EtceteraAndroid.showAlert ("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}

	}
	public void RewardDoubleCoins()
	{
        doubleCoinVideoCount = PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_DOUBLECOINVIDEOCOUNT  + "Level_1_"+ GameManager.gameManager.thisLevelNumber);
        doubleCoinVideoCount = doubleCoinVideoCount + 1;
        PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_DOUBLECOINVIDEOCOUNT + "Level_1_" + GameManager.gameManager.thisLevelNumber, doubleCoinVideoCount);

		P31Prefs.setInt (RALVENIXGameConstants.KEY_COINBALANCE, ScoreManager.GetCoinBalance () + totalCoinsEarned);
		totalCoinsEarned = 2 * (totalCoinsEarned) ;
		TotalCoinText.text = totalCoinsEarned.ToString();
		StartCoroutine(CountTo(ScoreManager.GetCoinBalance()));
        doubleCoinButton.gameObject.SetActive(false);
		levelTotal.gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0,-1,0);

		if (!RALVENIXGameConstants.ComboPurchased) {
			for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {

				_CarPopUpshown.Add (RALVENIXGameConstants.isCarUnlockPopUpShown [i]);
			}
		} else {
			// With the combo bought, every car's popup counts as shown.
			for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
				_CarPopUpshown.Add (true);
			}
		}
		int popUpValue = 0;
		for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
			if (ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[i].CoinValue && _CarPopUpshown[i] == false) 
				{
					if (CarProperties._instance.Cars [i].CoinValue < popUpValue) {
						continue;
					} else {
						popUpValue = CarProperties._instance.Cars [i].CoinValue;
					}
				}                
		}
		for (int i = 0; i < CarProperties._instance.Cars.Length; i++) {
			if (CarProperties._instance.Cars [i]._IsCarUnlocked == false
				&& PlayerPrefs.GetString ("CurrentCar") != CarProperties._instance.Cars [i]._CarName
				&& CarProperties._instance.Cars [i]._UnlockByCoin == true && CarProperties._instance.Cars [i]._UnlockByIAP == false) {
				if (ScoreManager.GetCoinBalance () >= CarProperties._instance.Cars [i].CoinValue && _CarPopUpshown [i] == false && CarProperties._instance.Cars [i].CoinValue == popUpValue) {
					break;
				}
			} else if (CarProperties._instance.Cars [i]._IsCarUnlocked == false
				&& PlayerPrefs.GetString ("CurrentCar") != CarProperties._instance.Cars [i]._CarName
				&& CarProperties._instance.Cars [i]._UnlockByCoin == true && CarProperties._instance.Cars [i]._UnlockByIAP == true) {
				if (CarProperties._instance.Cars [i].CoinValue == popUpValue && ScoreManager.GetCoinBalance () >= CarProperties._instance.Cars [i].CoinValue
					&& _CarPopUpshown [i] == false) {
					break;
				}
			}
		}

		carUpseller.ShowUpsellCar ();

	}
	public void DailyRewardButton()
	{

		#if MOPUB
		MoPub.showBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, false);
		#endif

		RALVENIXGameConstants.isRewardedScreenOpen = true;
		// now stays unset until the world clock has answered; the stored date is kept till then.
		if (now != System.DateTime.MinValue) {
			RALVENIXGameConstants.RewardStoredDate = now;
		}
		dailyRewardBlip.SetActive (false);
		if (FindObjectOfType<NiobiumStudios.DailyRewardsInterface> () == null) {
			RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
			GAHelper.LogEvent ("select_daily_rewards","source","end_screen");
			SceneManager.LoadScene ("DailyReward", UnityEngine.SceneManagement.LoadSceneMode.Additive);
		} else {
			FindObjectOfType<NiobiumStudios.DailyRewardsInterface> ().canvas.gameObject.SetActive (true);
			RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
		}

	}
}
