/*
 * Keeps the game's shared settings and player progress in one MonoBehaviour whose members are
 * almost all static. It has a game-state enum, plain static fields for flags that last one
 * session, and many static properties that read and write PlayerPrefs, PlayerPrefsX or Prime31's
 * P31Prefs under fixed string keys. Each getter supplies a default when its key is missing. Many
 * setters flush with PlayerPrefs.Save, while others only write and leave flushing to Unity.
 * Several lookups prefer an array stored in prefs and fall back to a built-in array. The only
 * instance work is Start, which loads the tilt sensitivity for the current car and reads the
 * Android advertising ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Prime31;
using System.Linq;

#region printer
    /// <summary>
    /// Screen and play states shared through the static gameState field. GAME_STATE_NONE is the
    /// first member, so it is the enum's default value, 0, and also the value gameState starts
    /// with.
    /// </summary>
    public enum GameStates
    {
        GAME_STATE_NONE,
        GAME_STATE_PAUSED,
        GAME_STATE_RUNNING,
		GAME_STATE_FINISHED,
		GAME_STATE_LOST,
        GAME_STATE_INTERIM,
        GAME_STATE_FREEDRIVE,
        INTRO,
        CHAPTER_SELECT,
        LEVEL_SELECT,
        GAME_PLAY,
        GAME_PAUSE,
        GAME_WIN,
        GAME_LOSE,
        STORE,
        GARAGE,
    }

    /// <summary>
    /// Nearly every member is static, so callers use the class name and values are shared across
    /// scenes whether or not an instance exists. An instance in a scene is needed only so that
    /// Unity calls Start, which fills tiltSensitivity and advertisingID.
    /// </summary>
    public class RALVENIXGameConstants : MonoBehaviour
    {
        #region Keys Creator
        /// <summary>
        /// Key names kept as strings. The ones ending in an underscore are prefixes, unlike the two
        /// balance keys, which are complete key names.
        /// </summary>
        public static string KEY_ISLEVELUNLOCKED = "islevelunlocked_";
        public static string KEY_LEVELSCORE = "levelscore_";
        public static string KEY_LEVELSTARS = "levelstars_";
        public static string KEY_COINBALANCE = "coinbalance";
        public static string KEY_CREDITBALANCE = "CreditBalance";
        public static string KEY_DOUBLECOINVIDEOCOUNT = "doublecoinvideocount_";

        /// <summary>
        /// These static flags live only in memory. They reset when the app restarts and stay set
        /// across scene loads until some code clears them.
        /// </summary>
        public static bool SettingsOpen = false;
        public static bool DailyRewardOpen = false;
        public static bool HasBeenAskedToLogin = false;

        /// <summary>
        /// Several flags record which screen the garage or a level was entered from. Each one is
        /// independent, so more than one can be true at the same time unless callers reset the
        /// others.
        /// </summary>
        public static bool Level_win_lose;
        public static bool GarageFromLevelSelect;
        public static bool GarageFromLevelEnd;
        public static bool GarageFromInterimScreen;
        public static bool GarageFromPauseScreen;
        public static bool GarageFromFreeDrive;
        public static bool GarageGApopUp;

        public static bool isPlayingFreeDrive = false;

        public static bool levelFromWhere;
        public static string advertising_ID;
        public static string DirectLevel_FromCarUnlock;

        /// <summary>
        /// Interstitial load and request state for the session. These are not persisted and start
        /// false on each launch.
        /// </summary>
        public static bool isInterstitialLoaded;
        public static bool isInterstitialRequested;
        public static int currentStarCount;

        /// <summary>
        /// The const product identifiers are compiled into every place that uses them. Changing one
        /// changes what gets sent for that product in every caller.
        /// </summary>
        public const string IAP_NoAds = "com.ralnovan.ctd.noads";
        public const string IAP_CoinPack1 = "com.ralnovan.ctd.coinpack1";
        public const string IAP_CoinPack2 = "com.ralnovan.ctd.coinpack2";
        public const string IAP_CoinPack3 = "com.ralnovan.ctd.coinpack3";
        public const string IAP_CoinPack4 = "com.ralnovan.ctd.coinpack4";
        public const string IAP_CoinPack5 = "com.ralnovan.ctd.coinpack5";
        public const string IAP_ComboPack = "com.ralnovan.ctd.combo";

        /// <summary>
        /// Session values for the car-unlock popup flow and the starting level. Both are plain
        /// statics and default to false and 0.
        /// </summary>
        public static bool comingFromCarUnlockPopUp;
        public static int startLevelNo;

        public static bool ShowingDailyRewardsFromFreeGift;

        public static bool isRewardedScreenOpen;

        /// <summary>
        /// Per-run loss and revive state. reviveCounter starts at 0 and keeps its value until code
        /// resets it.
        /// </summary>
        public static bool gameOverByPedestrian = false;
        public static int reviveCounter;

        /// <summary>
        /// Session tallies that start at 0 on launch and are not saved by this class.
        /// </summary>
        public static int totalCreditsEarned;

        public static int winCounterforAchiv;

        [HideInInspector]
        public static float[] sensitivity = new float[] { 0.8f, 0.9f, 1.0f, 1.1f, 1.2f, 1.3f, 1.4f };

        [HideInInspector]
        public static string advertisingID = string.Empty;
        #endregion

        #region App Version
        /// <summary>
        /// The version string is a compile-time const, so uses of it are fixed when the code is
        /// built.
        /// </summary>
        public const string APPVersion = "1.0";
        #endregion

        #region GameData
        /// <summary>
        /// The reference point for GetLevelDuration. It must be assigned when a level starts, or
        /// durations are measured from DateTime's default value.
        /// </summary>
        public static DateTime levelStartTime;
        /// <summary>
        /// Default of 3. It is overwritten in Start from the per-car sensitivity pref.
        /// </summary>
        public static int tiltSensitivity = 3;

        [HideInInspector]
        public static string[] dailyRewards = { "coins:200", "coins:350", "coins:500", "coins:650", "coins:800", "coins:950", "coins:1100", "coins:1250", "coins:1400", "coins:1550", "coins:1700", "coins:1850", "coins:2000", "coins:2150", "coins:2300", "coins:2450", "coins:2600", "coins:2750", "coins:2900", "coins:3050", "coins:3200", "coins:3350", "coins:3500", "coins:3650", "coins:3800", "coins:3950", "coins:4100", "coins:4250", "coins:4400", "coins:4550" };

        [HideInInspector]
        public static string[] dailyRewards_alternate = { "coins:200", "coins:350", "coins:500", "coins:650", "coins:800", "coins:950", "coins:1100", "coins:1250", "coins:1400", "coins:1550", "coins:1700", "coins:1850", "coins:2000", "coins:2150", "coins:2300", "coins:2450", "coins:2600", "coins:2750", "coins:2900", "coins:3050", "coins:3200", "coins:3350", "coins:3500", "coins:3650", "coins:3800", "coins:3950", "coins:4100", "coins:4250", "coins:4400", "coins:4550" };

        [HideInInspector]
        public static int[] intermScreenComboUpsellOrder = new[] { 0, 1, 2, 3, 4 };

        [HideInInspector]
        public static int[] intermScreenGarageCarOrder = new[] { 3, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
        #endregion

        #region MoPub  Keys
        public static string mopubBannerPhoneID = "YOUR_MOPUB_BANNER_PHONE_ID";
        public static string mopubInterstitialPhoneID = "YOUR_MOPUB_INTERSTITIAL_PHONE_ID";
        public static string mopubExitAdPhoneID = "YOUR_MOPUB_EXIT_AD_PHONE_ID";
        public static string mopubBannerTabID = "YOUR_MOPUB_BANNER_TAB_ID";
        public static string mopubInterstitialTabID = "YOUR_MOPUB_INTERSTITIAL_TAB_ID";
        public static string mopubExitAdTabID = "YOUR_MOPUB_EXIT_AD_TAB_ID";

        /// <summary>
        /// Persisted counter defaulting to 0. The setter flushes to disk at once with Save.
        /// </summary>
        public static int firstThreeLevelStarCounter
        {
            get
            {
                return PlayerPrefs.GetInt("firstThreeLevelStarCounter", 0);
            }
            set
            {
                PlayerPrefs.SetInt("firstThreeLevelStarCounter", value);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Persisted control-scheme index, 0 by default. Its meaning is set by whichever code reads
        /// it.
        /// </summary>
        public static int CurrentControl
        {
            get
            {
                return PlayerPrefs.GetInt("CurrentControl", 0);
            }
            set
            {
                PlayerPrefs.SetInt("CurrentControl", value);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Stores a DateTime as the decimal text of DateTime.ToBinary, so the Kind is kept and
        /// round-trips through FromBinary.
        /// </summary>
        public static DateTime RewardStoredDate
        {
            get
            {
                // When no value is stored, the getter returns this fixed default date. It goes
                // through the same ToBinary/FromBinary path, so callers always get a valid
                // DateTime.
                DateTime defaultDate = new DateTime(1985, 8, 18);
                string storedDate = PlayerPrefs.GetString("RewardStoredDate", defaultDate.ToBinary().ToString());
                // Convert.ToInt64 throws FormatException if the stored text is not a whole number.
                // Only this setter should write the key.
                return DateTime.FromBinary(Convert.ToInt64(storedDate));
            }
            // No Save call here, so the value sits in PlayerPrefs until Unity or another Save
            // flushes it.
            set { PlayerPrefs.SetString("RewardStoredDate", value.ToBinary().ToString()); }
        }

        public static int GameSequence
        {
            // Defaults to 0. Writes are not flushed by this property.
            get { return PlayerPrefs.GetInt("GameSequence", 0); }
            set { PlayerPrefs.SetInt("GameSequence", value); }
        }

        public static int IsInGameBannerOn
        {
            // An int used as a flag. The default is 1 (on) until something stores a different
            // value.
            get { return PlayerPrefs.GetInt("IsInGameBannerOn", 1); }
            set { PlayerPrefs.SetInt("IsInGameBannerOn", value); PlayerPrefs.Save(); }
        }

        public static int InterstitialTimer
        {
            // Defaults to 60 when unset. The unit depends on the code that reads it.
            get { return PlayerPrefs.GetInt("InterstitialTimer", 60); }
            set { PlayerPrefs.SetInt("InterstitialTimer", value); PlayerPrefs.Save(); }
        }

        #endregion

        #region PNS Keys
        /// <summary>
        /// Session values. isPNSURLOpened starts false on every launch.
        /// </summary>
        public static string PNSID = "119";
        public static bool isPNSURLOpened = false;
        #endregion

        #region App LoadingKeys
        /// <summary>
        /// The game id is also written into the query string here. Changing game_Id does not update
        /// this URL, so the two must be edited together.
        /// </summary>
        public static string dynamicDataLink = "http://s01.data.example/games/init?game_id=crazy_town_android";

        public static string game_Id = "crazy_town_android";
        /// <summary>
        /// The market URI scheme opens the store app's page directly rather than a browser.
        /// </summary>
        public static string RateUsLink = "market://details?id=com.ralnovan.cardrivingcrazytown";
        #endregion

        #region Core Referral Keys
        public static string APPName = "Crazy Town";
        #endregion

        #region SuperSonic Video
        /// <summary>
        /// Reward-video availability starts false each launch and is set by ad callbacks elsewhere.
        /// </summary>
        public static bool isRewardAvailable = false;
        public static string SUPERSONIC_APPLICATION_KEY = "YOUR_SUPERSONIC_APPLICATION_KEY";
        #endregion

        #region Achievements
        public static string Ach_DrivingHero = "YOUR_ACHIEVEMENT_ID_DRIVING_HERO";
        public static string Ach_DrivingPro = "YOUR_ACHIEVEMENT_ID_DRIVING_PRO";
        public static string Ach_LicensedDriver = "YOUR_ACHIEVEMENT_ID_LICENSED_DRIVER";
        public static string Ach_CrazyCollector = "YOUR_ACHIEVEMENT_ID_CRAZY_COLLECTOR";
        public static string Ach_TheCharmer = "YOUR_ACHIEVEMENT_ID_THE_CHARMER";
        public static string Ach_MostWanted = "YOUR_ACHIEVEMENT_ID_MOST_WANTED";
        public static string Ach_SuperStarDriver = "YOUR_ACHIEVEMENT_ID_SUPER_STAR_DRIVER";
        public static string Ach_BigEarner = "YOUR_ACHIEVEMENT_ID_BIG_EARNER";
        public static string Ach_MoneyHoarder = "YOUR_ACHIEVEMENT_ID_MONEY_HOARDER";
        public static string Ach_LoveThatMoney = "YOUR_ACHIEVEMENT_ID_LOVE_THAT_MONEY";
        #endregion

        #region Misc Initial days
        /// <summary>
        /// Store and dynamic-data load flags. They start false each launch, so loads are redone
        /// every session.
        /// </summary>
        public static bool isStoreLoaded = false;
        public static bool isRewardFromStore;

        public static bool isLevelDynamicDataLoaded = false;

        public static int BGMusicCount = 0;

        /// <summary>
        /// Per-level reward results for the current run. None of these are persisted.
        /// </summary>
        public static bool isLevelRewarded;
        public static int rewardedCoinsEarned;
        public static int bonusCoinsEarned;
        public static bool isDoubleCoin;

        /// <summary>
        /// The current GameStates value for the session. It starts at GAME_STATE_NONE.
        /// </summary>
        public static GameStates gameState = GameStates.GAME_STATE_NONE;

        #endregion

        #region Rate us link
        /// <summary>
        /// The popup flag is in memory only, and PrivacyPolicyUrl is a fixed link string.
        /// </summary>
        public static bool isExitGamePopupActive = false;
        public static string PrivacyPolicyUrl = "http://www.privacy.example/corporate/privacy-policy-mobile.asp";
        #endregion

        #region Towtruck variables

        /// <summary>
        /// Price label for a product. The getter returns whatever text was stored last and falls
        /// back to the hard-coded label until a setter has run. The setter flushes right away.
        /// </summary>
        public static string	No_Ads_IAP{
			
			get{ return	        PlayerPrefs.GetString ("No_Ads_IAP", "$ 0.99");}
			set{ 				PlayerPrefs.SetString ("No_Ads_IAP", value);       PlayerPrefs.Save (); }
		}
		/// <summary>
		/// The coin-pack price labels follow the same pattern, each with its own fallback: 1.99,
		/// 2.99, 4.99, 7.99 and 9.99, in pack order.
		/// </summary>
		public static string	Coin_Pack_1_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Coin_Pack_1_IAP", "$ 1.99");}
			set{ 				PlayerPrefs.SetString ("Coin_Pack_1_IAP", value);  PlayerPrefs.Save ();}
		}
		public static string	Coin_Pack_2_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Coin_Pack_2_IAP", "$ 2.99");}
			set{ 				PlayerPrefs.SetString ("Coin_Pack_2_IAP", value); PlayerPrefs.Save ();  }
		}
		public static string	Coin_Pack_3_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Coin_Pack_3_IAP", "$ 4.99");}
			set{ 				PlayerPrefs.SetString ("Coin_Pack_3_IAP", value);  PlayerPrefs.Save ();}
		}
		public static string	Coin_Pack_4_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Coin_Pack_4_IAP", "$ 7.99");}
			set{ 				PlayerPrefs.SetString ("Coin_Pack_4_IAP", value); PlayerPrefs.Save ();  }
		}
		public static string	Coin_Pack_5_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Coin_Pack_5_IAP", "$ 9.99");}
			set{ 				PlayerPrefs.SetString ("Coin_Pack_5_IAP", value);  PlayerPrefs.Save ();}
		}
		public static string	Combo_Pack_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Combo_Pack_IAP", "$ 11.99");}
			set{ 				PlayerPrefs.SetString ("Combo_Pack_IAP", value); PlayerPrefs.Save ();  }
		}
		/// <summary>
		/// The per-car price labels work the same way. Each key is the car key plus "_IAP",
		/// matching the names that GetCarName accepts.
		/// </summary>
		public static string	Bmw_PoliceCar_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Bmw_PoliceCar_IAP", "$ 2.99");}
			set{ 				PlayerPrefs.SetString ("Bmw_PoliceCar_IAP", value); PlayerPrefs.Save ();  }
		}
		public static string	Aston_Martin_DB5_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Aston_Martin_DB5_IAP", "$ 2.99");}
			set{ 				PlayerPrefs.SetString ("Aston_Martin_DB5_IAP", value);    PlayerPrefs.Save ();}
		}
		public static string	Rolls_Royce_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Rolls_Royce_IAP", "$ 4.99");}
			set{ 				PlayerPrefs.SetString ("Rolls_Royce_IAP", value);  PlayerPrefs.Save ();}
		}
		public static string	AecRm1954_IAP{
			
			get{ return	PlayerPrefs.GetString ("AecRm1954_IAP", "$ 3.99");}
			set{ 				PlayerPrefs.SetString ("AecRm1954_IAP", value);  PlayerPrefs.Save ();  }
		}
		public static string	GMC_Yukov_IAP{
			
			get{ return	        PlayerPrefs.GetString ("GMC_Yukov_IAP", "$ 3.99");}
			set{ 				PlayerPrefs.SetString ("GMC_Yukov_IAP", value);    PlayerPrefs.Save (); }
		}
		public static string	Dodge_Charger_IAP{
			
			get{ return	PlayerPrefs.GetString ("Dodge_Charger_IAP", "$ 2.99");}
			set{ 				PlayerPrefs.SetString ("Dodge_Charger_IAP", value);  PlayerPrefs.Save ();  }
		}
		public static string	Lamborghini_PoliceCar_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Lamborghini_PoliceCar_IAP", "$ 4.99");}
			set{ 				PlayerPrefs.SetString ("Lamborghini_PoliceCar_IAP", value);  PlayerPrefs.Save ();    }
		}
		public static string	London_Taxi_IAP{
			
			get{ return        PlayerPrefs.GetString ("London_Taxi_IAP", "$ 1.99");}
			set{ 				PlayerPrefs.SetString ("London_Taxi_IAP", value);      PlayerPrefs.Save ();}
		}
		public static string	Jaguar_XJ_220_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Jaguar_XJ_220_IAP", "$ 2.99");}
			set{ 				PlayerPrefs.SetString ("Jaguar_XJ_220_IAP", value);     PlayerPrefs.Save ();  }
		}
		public static string	Nissan_GTR_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Nissan_GTR_IAP", "$ 2.99");}
			set{ 				PlayerPrefs.SetString ("Nissan_GTR_IAP", value);     PlayerPrefs.Save ();  }
		}
		public static string	Mclaren_MP4_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Mclaren_MP4_IAP", "$ 2.99");}
			set{ 				PlayerPrefs.SetString ("Mclaren_MP4_IAP", value);     PlayerPrefs.Save ();  }
		}
		public static string	Jeep_Compass_IAP{
			
			get{ return	        PlayerPrefs.GetString ("Jeep_Compass_IAP", "$ 2.99");}
			set{ 				PlayerPrefs.SetString ("Jeep_Compass_IAP", value);   PlayerPrefs.Save ();    }
		}
		/// <summary>
		/// Coin amounts for the five packs, with defaults 5000, 15000, 45000, 125000 and 200000.
		/// Each setter saves at once.
		/// </summary>
		public static int CoinPack_1{
			
			get{ return	        PlayerPrefs.GetInt ("CoinPack_1", 5000);}
			set{ 				PlayerPrefs.SetInt ("CoinPack_1", value);   PlayerPrefs.Save ();    }
		}
		public static int CoinPack_2{
			
			get{ return	        PlayerPrefs.GetInt ("CoinPack_2", 15000);}
			set{ 				PlayerPrefs.SetInt ("CoinPack_2", value);   PlayerPrefs.Save ();    }
		}
		public static int CoinPack_3{
			
			get{ return	        PlayerPrefs.GetInt ("CoinPack_3", 45000);}
			set{ 				PlayerPrefs.SetInt ("CoinPack_3", value);    PlayerPrefs.Save ();   }
		}
		public static int CoinPack_4{
			
			get{ return	        PlayerPrefs.GetInt ("CoinPack_4", 125000);}
			set{ 				PlayerPrefs.SetInt ("CoinPack_4", value);   PlayerPrefs.Save ();    }
		}
		public static int CoinPack_5{
			
			get{ return	        PlayerPrefs.GetInt ("CoinPack_5", 200000);}
			set{ 				PlayerPrefs.SetInt ("CoinPack_5", value);   PlayerPrefs.Save ();    }
		}
		/// <summary>
		/// Starting balances, both 0 unless stored values override them.
		/// </summary>
		public static int DefaultCoinBalance{
			get{ return	        PlayerPrefs.GetInt ("DefaultCoinBalance", 0);}
			set{ 				PlayerPrefs.SetInt ("DefaultCoinBalance", value);    PlayerPrefs.Save ();    }
		}
		public static int DefaultCreditBalance{
			get{ return	        PlayerPrefs.GetInt ("DefaultCreditBalance", 0);}
			set{ 				PlayerPrefs.SetInt ("DefaultCreditBalance", value);    PlayerPrefs.Save ();    }
		} 	

		#region Coin Reaction Parameters
		/// <summary>
		/// Reward and penalty coin sizes for in-game actions. Rewards default to 1 and penalties to
		/// 2, so by default one penalty cancels two rewards. EngineStartReward has no penalty
		/// counterpart.
		/// </summary>
		public static int EngineStartReward{
			get{ return	        PlayerPrefs.GetInt ("EngineStartReward", 1);}
			set{ 				PlayerPrefs.SetInt ("EngineStartReward", value);    PlayerPrefs.Save ();    }
		}
		public static int TrafficSignalsCoinsReward{
			get{ return	        PlayerPrefs.GetInt ("TrafficSignalsCoinsReward", 1);}
			set{ 				PlayerPrefs.SetInt ("TrafficSignalsCoinsReward", value);    PlayerPrefs.Save ();    }
		}
		public static int TrafficSignalsCoinsPenalty{
			get{ return	        PlayerPrefs.GetInt ("TrafficSignalsCoinsPenalty", 2);}
			set{ 				PlayerPrefs.SetInt ("TrafficSignalsCoinsPenalty", value);    PlayerPrefs.Save ();    }
		}
		public static int RoadSignsCoinsReward{
			get{ return	        PlayerPrefs.GetInt ("RoadSignsCoinsReward", 1);}
			set{ 				PlayerPrefs.SetInt ("RoadSignsCoinsReward", value);    PlayerPrefs.Save ();    }
		}
		public static int RoadSignsCoinsPenalty{
			get{ return	        PlayerPrefs.GetInt ("RoadSignsCoinsPenalty", 2);}
			set{ 				PlayerPrefs.SetInt ("RoadSignsCoinsPenalty", value);    PlayerPrefs.Save ();    }
		}
		public static int BlinkersCoinsReward{
			get{ return	        PlayerPrefs.GetInt ("BlinkersCoinsReward", 1);}
			set{ 				PlayerPrefs.SetInt ("BlinkersCoinsReward", value);    PlayerPrefs.Save ();    }
		}
		public static int BlinkersCoinsPenalty{
			get{ return	        PlayerPrefs.GetInt ("BlinkersCoinsPenalty", 2);}
			set{ 				PlayerPrefs.SetInt ("BlinkersCoinsPenalty", value);    PlayerPrefs.Save ();    }
		}
		public static int PutSeatBeltCoinsReward{
			get{ return	        PlayerPrefs.GetInt ("PutSeatBeltCoinsReward", 1);}
			set{ 				PlayerPrefs.SetInt ("PutSeatBeltCoinsReward", value);    PlayerPrefs.Save ();    }
		}
		public static int PutSeatBeltCoinsPenalty{
			get{ return	        PlayerPrefs.GetInt ("PutSeatBeltCoinsPenalty", 2);}
			set{ 				PlayerPrefs.SetInt ("PutSeatBeltCoinsPenalty", value);    PlayerPrefs.Save ();    }
		}
		#endregion

		#region Monitised Actions Coins
		/// <summary>
		/// Defaults to 500 coins per rewarded video until a stored value replaces it.
		/// </summary>
		public static int 	RewardVideo_Coins{
			
			get{ return	PlayerPrefs.GetInt ("RewardVideo_Coins", 500);}
			set{ 				PlayerPrefs.SetInt ("RewardVideo_Coins",value);  PlayerPrefs.Save ();}
		}
		/// <summary>
		/// Defaults to 10000 coins.
		/// </summary>
		public static int 	UnlockFreeDrive_Coins{
			
			get{ return	PlayerPrefs.GetInt ("UnlockFreeDrive_Coins", 10000);}
			set{ 				PlayerPrefs.SetInt ("UnlockFreeDrive_Coins",value); PlayerPrefs.Save ();}
		}
		/// <summary>
		/// The stored key is "UnlockChallenges_Coins", not the property name. Renaming the key
		/// would make existing saves fall back to 7500.
		/// </summary>
		public static int 	UnlockAcademy_Coins{
			
			get{ return	PlayerPrefs.GetInt ("UnlockChallenges_Coins", 7500);}
			set{ 				PlayerPrefs.SetInt ("UnlockChallenges_Coins",value); PlayerPrefs.Save ();}
        }
        #endregion

        #region Progress
       

        #region Counters
        /// <summary>
        /// Flushed counter, 0 by default. GetGameplays buckets it.
        /// </summary>
        public static int GamePlayCounter
        {
            get { return PlayerPrefs.GetInt("GamePlayCounter", 0); }
            set { PlayerPrefs.SetInt("GamePlayCounter", value); PlayerPrefs.Save(); }
        }
        /// <summary>
        /// Maps the play count to a bucket label. Each step covers ten plays with an inclusive
        /// upper bound, so 10 gives "10", 11 gives "20", 25 gives "30" and 60 gives "60". Anything
        /// above 60 gives "61+", and zero or negative counts give "10".
        /// </summary>
        public static string GetGameplays()
        {
            string plays = GamePlayCounter <= 10 ? "10"
                         : GamePlayCounter > 10 && GamePlayCounter <= 20 ?"20"
                         : GamePlayCounter > 20 && GamePlayCounter <= 30 ? "30"
                         : GamePlayCounter > 30 && GamePlayCounter <= 40 ? "40"
                         : GamePlayCounter > 40 && GamePlayCounter <= 50 ? "50"
                         : GamePlayCounter > 50 && GamePlayCounter <= 60 ? "60"
                        : "61+";

            return plays;
        }

        /// <summary>
        /// Stays empty until a level is saved here. The setter flushes.
        /// </summary>
        public static string lastPlayedLevel
        {
            get { return PlayerPrefs.GetString("lastPlayedLevel", string.Empty); }
            set { PlayerPrefs.SetString("lastPlayedLevel", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// A stored "DailyRewards" array overrides the built-in one whenever it is non-null and
        /// non-empty. day is a zero-based index, and it must fit whichever array is used, or the
        /// read throws IndexOutOfRangeException. For example, day 2 with nothing stored returns
        /// "coins:500".
        /// </summary>
        public static string GetDailyReward(int day)
        {
            if(PlayerPrefsX.GetStringArray("DailyRewards") != null && PlayerPrefsX.GetStringArray("DailyRewards").Length >0)
            {
                return PlayerPrefsX.GetStringArray("DailyRewards")[day];
            }

            else
            {
                return dailyRewards[day];

            }
            
        }
        /// <summary>
        /// Ad and reward counters that default to 0 and are written without Save. A crash before
        /// Unity's next flush can lose the latest increments.
        /// </summary>
        public static int VideosWatched
        {
            get { return PlayerPrefs.GetInt("VideosWatched", 0); }
            set { PlayerPrefs.SetInt("VideosWatched", value);}
        }

        public static int CoinsDoubled
        {
            get { return PlayerPrefs.GetInt("CoinsDoubled", 0); }
            set { PlayerPrefs.SetInt("CoinsDoubled", value); }
        }

        public static int InterstitialImpression
        {
            get { return PlayerPrefs.GetInt("InterstitialImpression", 0); }
            set { PlayerPrefs.SetInt("InterstitialImpression", value); }
        }

        public static int RewardImpression
        {
            get { return PlayerPrefs.GetInt("RewardImpression", 0); }
            set { PlayerPrefs.SetInt("RewardImpression", value); }
        }

        /// <summary>
        /// Same selection as GetDailyReward, but with the "DailyRewardsAlternate" key and the
        /// alternate built-in array. An empty stored array counts as absent.
        /// </summary>
        public static string GetDailyRewardAlternate(int day)
        {
            if (PlayerPrefsX.GetStringArray("DailyRewardsAlternate") != null && PlayerPrefsX.GetStringArray("DailyRewardsAlternate").Length > 0)
            {
                return PlayerPrefsX.GetStringArray("DailyRewardsAlternate")[day];
            }

            else
            {
                return dailyRewards_alternate[day];
            }
        }

        /// <summary>
        /// Per-day star counts and popup-shown flags, three days each. Counts default to 0 and
        /// flags to false, and every setter flushes.
        /// </summary>
        public static int RateUs_3_StarCountDay_1
        {
            get { return PlayerPrefs.GetInt("RateUs_3_StarCountDay_1", 0); }
            set { PlayerPrefs.SetInt("RateUs_3_StarCountDay_1", value); PlayerPrefs.Save(); }
        }
        public static int RateUs_3_StarCountDay_2
        {
            get { return PlayerPrefs.GetInt("RateUs_3_StarCountDay_2", 0); }
            set { PlayerPrefs.SetInt("RateUs_3_StarCountDay_2", value); PlayerPrefs.Save(); }
        }
        public static int RateUs_3_StarCountDay_3
        {
            get { return PlayerPrefs.GetInt("RateUs_3_StarCountDay_3", 0); }
            set { PlayerPrefs.SetInt("RateUs_3_StarCountDay_3", value); PlayerPrefs.Save(); }
        }
        public static bool RateUs_3_StarPopupShownDay_1
        {
            get { return PlayerPrefsX.GetBool("RateUs_3_StarPopupShownDay_1", false); }
            set { PlayerPrefsX.SetBool("RateUs_3_StarPopupShownDay_1", value); PlayerPrefs.Save(); }
        }
        public static bool RateUs_3_StarPopupShownDay_2
        {
            get { return PlayerPrefsX.GetBool("RateUs_3_StarPopupShownDay_2", false); }
            set { PlayerPrefsX.SetBool("RateUs_3_StarPopupShownDay_2", value); PlayerPrefs.Save(); }
        }
        public static bool RateUs_3_StarPopupShownDay_3
        {
            get { return PlayerPrefsX.GetBool("RateUs_3_StarPopupShownDay_3", false); }
            set { PlayerPrefsX.SetBool("RateUs_3_StarPopupShownDay_3", value); PlayerPrefs.Save(); }
        }
        /// <summary>
        /// Tallies rate-us popups. Once RateUsDone is stored as true it stays true until written
        /// again.
        /// </summary>
        public static int RateUsPopupCount
        {
            get { return PlayerPrefs.GetInt("RateUsPopupCount", 0); }
            set { PlayerPrefs.SetInt("RateUsPopupCount", value); PlayerPrefs.Save(); }
        }
        public static bool RateUsDone
        {
            get { return PlayerPrefsX.GetBool("RateUsDone", false); }
            set { PlayerPrefsX.SetBool("RateUsDone", value); PlayerPrefs.Save(); }
        }
        /// <summary>
        /// The result depends on GameMode. Outside "FreeDrive" it returns the stored level, "1" by
        /// default. In "FreeDrive" it returns the in-memory freeDriveMode string ("Day" at launch)
        /// and ignores the stored value.
        /// </summary>
        public static string LastUnlockedLevel
        {
            get
            {
                if (GameMode != "FreeDrive")
                {
                    return PlayerPrefs.GetString("LastUnlockedLevel", "1");
                }

                else
                {
                    return freeDriveMode;
                }
            }
            // The setter always writes the stored key, even in FreeDrive mode, where the getter
            // does not read it back.
            set
            {
                PlayerPrefs.SetString("LastUnlockedLevel", value);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Defaults to 2 rather than 0 or 1.
        /// </summary>
        public static int LastUnlockedLevelMission
        {
            get { return PlayerPrefs.GetInt("LastUnlockedLevelMission", 2); }
            set { PlayerPrefs.SetInt("LastUnlockedLevelMission", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// Counters for sessions and store visits, 0 by default and flushed on each write.
        /// </summary>
        public static int SessionCounter
        {
            get { return PlayerPrefs.GetInt("SessionCounter", 0); }
            set { PlayerPrefs.SetInt("SessionCounter", value); PlayerPrefs.Save(); }
        }

        public static int StoreAccessCounter
        {
            get { return PlayerPrefs.GetInt("StoreAccessCounter", 0); }
            set { PlayerPrefs.SetInt("StoreAccessCounter", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// Defaults to "Sedan". Start reads this same "CurrentCar" key directly to build the
        /// sensitivity key.
        /// </summary>
        public static string CurrentCar
        {
            get { return PlayerPrefs.GetString("CurrentCar", "Sedan"); }
            set { PlayerPrefs.SetString("CurrentCar", value); PlayerPrefs.Save(); }
        }

        


        /// <summary>
        /// Purchase flags kept through Prime31's P31Prefs, so they are read and written through
        /// that API rather than PlayerPrefsX.
        /// </summary>
        public static bool ComboPurchased
        {
            get { return P31Prefs.getBool("ComboPurchased"); }
            set { P31Prefs.setBool("ComboPurchased", value);PlayerPrefs.Save();}
        }

        public static bool NoAdsPurchased
        {
            get { return P31Prefs.getBool("NoAdsPurchased"); }
            set { P31Prefs.setBool("NoAdsPurchased", value);PlayerPrefs.Save();}
        }

        /// <summary>
        /// Deal purchase flags stored through PlayerPrefsX. They default to false and flush on
        /// write.
        /// </summary>
        public static bool Deal1Purchased
        {
            get { return PlayerPrefsX.GetBool("Deal1Purchased", false); }
            set { PlayerPrefsX.SetBool("Deal1Purchased", value); PlayerPrefs.Save(); }
        }

        public static bool SUV_DealPurchased
        {
            get { return PlayerPrefsX.GetBool("SUV_DealPurchased", false); }
            set { PlayerPrefsX.SetBool("SUV_DealPurchased", value); PlayerPrefs.Save(); }
        }

        public static bool PoliceCars_DealPurchased
        {
            get { return PlayerPrefsX.GetBool("PoliceCars_DealPurchased", false); }
            set { PlayerPrefsX.SetBool("PoliceCars_DealPurchased", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// Ad-watch counters, 0 by default and flushed on each write.
        /// </summary>
        public static int NoOFAdsWatched
        {
            get { return PlayerPrefs.GetInt("NoOFAdsWatched", 0); }
            set { PlayerPrefs.SetInt("NoOFAdsWatched", value); PlayerPrefs.Save(); }
        }

        public static int NoOFAdsWatchedForCoins
        {
            get { return PlayerPrefs.GetInt("NoOFAdsWatchedForCoins", 0); }
            set { PlayerPrefs.SetInt("NoOFAdsWatchedForCoins", value); PlayerPrefs.Save(); }
        }

        #region CarUnlockPopUp Parameters
        /// <summary>
        /// A 15-element all-false array when the key is missing. To persist a change, assign the
        /// whole array back through this setter, which is the only place the key is written.
        /// </summary>
        public static bool[] isCarUnlockPopUpShown
        {
            get { return PlayerPrefsX.GetBoolArray("isCarUnlockPopUpShown", false, 15); }
            set { PlayerPrefsX.SetBoolArray("isCarUnlockPopUpShown", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// Car-unlock popup bookkeeping: an index, a blip flag and a popup number, all flushed on
        /// write.
        /// </summary>
        public static int Last_Current_Index
        {
            get { return PlayerPrefs.GetInt("Last_Current_Index", 0); }
            set { PlayerPrefs.SetInt("Last_Current_Index", value); PlayerPrefs.Save(); }
        }

        public static bool CarUnlockBlip
        {
            get { return PlayerPrefsX.GetBool("CarUnlockBlip", false); }
            set { PlayerPrefsX.SetBool("CarUnlockBlip", value); PlayerPrefs.Save(); }
        }
        public static int CarUnlockPopUpNumber
        {
            get { return PlayerPrefs.GetInt("CarUnlockPopUpNumber", 0); }
            set { PlayerPrefs.SetInt("CarUnlockPopUpNumber", value); PlayerPrefs.Save(); }
        }
        #endregion 

        /// <summary>
        /// No default is passed, so a missing key reads as false.
        /// </summary>
        public static bool UnlockEveryCar
        {
            get { return PlayerPrefsX.GetBool("UnlockEveryCar"); }
            set
            {
                PlayerPrefsX.SetBool("UnlockEveryCar", value);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Feature and preference flags default to false and flush on write.
        /// </summary>
        public static bool IsColorPickerPurchased
        {
            get { return PlayerPrefsX.GetBool("IsColorPickerPurchased", false); }
            set
            {
                PlayerPrefsX.SetBool("IsColorPickerPurchased", value);
                PlayerPrefs.Save();
            }
        }

        public static string CurrentlyChosenCharacter
        {
            get { return PlayerPrefs.GetString("CurrentlyChosenCharacter"); }
            set { PlayerPrefs.SetString("CurrentlyChosenCharacter", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// Defaults to automatic (false) until stored otherwise.
        /// </summary>
        public static bool IsManualTransmission
        {
            get { return PlayerPrefsX.GetBool("IsManualTransmission", false); }
            set
            {
                PlayerPrefsX.SetBool("IsManualTransmission", value);
                PlayerPrefs.Save();
            }
        }
        #endregion

        #region Garage
        public static int SedanCoins
        {
            // Unlock prices per vehicle. The sedan defaults to 0 and the others rise to 40000 for
            // the limo. The declaration order does not follow price, so the dune buggy (10000)
            // sits last.
            get { return PlayerPrefs.GetInt("SedanCoins", 0); }
            set { PlayerPrefs.SetInt("SedanCoins", value);PlayerPrefs.Save();}
        }
        public static int TaxiCoins
        {
            get { return PlayerPrefs.GetInt("TaxiCoins", 1500); }
            set { PlayerPrefs.SetInt("TaxiCoins", value); PlayerPrefs.Save(); }
        }
        
        public static int CopCarCoins
        {
            get { return PlayerPrefs.GetInt("CopCarCoins", 2000); }
            set { PlayerPrefs.SetInt("CopCarCoins", value);PlayerPrefs.Save(); }
            
        }
        public static int FireTruckCoins
        {
            get { return PlayerPrefs.GetInt("FireTruckCoins", 3000); }
            set { PlayerPrefs.SetInt("FireTruckCoins", value);PlayerPrefs.Save();}
        }
       
        public static int TowTruckCoins
        {
            get { return PlayerPrefs.GetInt("TowTruckCoins", 5000); }
            set { PlayerPrefs.SetInt("TowTruckCoins", value);PlayerPrefs.Save();}
        }
        public static int DumpTruckCoins
        {
            get { return PlayerPrefs.GetInt("DumpTruckCoins", 7000); }
            set { PlayerPrefs.SetInt("DumpTruckCoins", value);PlayerPrefs.Save();}
        }
        public static int LimoCoins
        {
            get { return PlayerPrefs.GetInt("LimoCoins", 40000); }
            set { PlayerPrefs.SetInt("LimoCoins", value);PlayerPrefs.Save();}
        }
        public static int BusCoins
        {
            get { return PlayerPrefs.GetInt("BusCoins", 30000); }
            set { PlayerPrefs.SetInt("BusCoins", value);PlayerPrefs.Save();}
        }
        public static int AmbulanceCoins
        {
            get { return PlayerPrefs.GetInt("AmbulanceCoins", 13000); }
            set { PlayerPrefs.SetInt("AmbulanceCoins", value);PlayerPrefs.Save();}
        }
        public static int TankCoins
        {
            get { return PlayerPrefs.GetInt("TankCoins", 16000); }
            set { PlayerPrefs.SetInt("TankCoins", value);PlayerPrefs.Save();}
        }
        public static int SwatTruckCoins
        {
            get { return PlayerPrefs.GetInt("SwatTruckCoins", 19000); }
            set { PlayerPrefs.SetInt("SwatTruckCoins", value);PlayerPrefs.Save();}
        }
        public static int CuteCarCoins
        {
            get { return PlayerPrefs.GetInt("CuteCarCoins", 23000); }
            set { PlayerPrefs.SetInt("CuteCarCoins", value);PlayerPrefs.Save();}
        }
        public static int MonsterTruckCoins
        {
            get { return PlayerPrefs.GetInt("MonsterTruckCoins", 27000); }
            set { PlayerPrefs.SetInt("MonsterTruckCoins", value);PlayerPrefs.Save();}
        }
        public static int VintageCarCoins
        {
            get { return PlayerPrefs.GetInt("VintageCarCoins", 35000); }
            set { PlayerPrefs.SetInt("VintageCarCoins", value);PlayerPrefs.Save();}
        }
        public static int DuneBuggyCoins
        {
            get { return PlayerPrefs.GetInt("DuneBuggyCoins", 10000); }
            set { PlayerPrefs.SetInt("DuneBuggyCoins", value);PlayerPrefs.Save();}
        }

        //Average star earnings by vehicle

        public static int SedanAverageCoins
        {
            // Average-earnings values for each vehicle default to 0 and are written without Save,
            // so they reach disk only when Unity or another property flushes.
            get { return PlayerPrefs.GetInt("SedanAverageCoins", 0); }
            set { PlayerPrefs.SetInt("SedanAverageCoins", value); }
        }
        public static int TaxiAverageCoins
        {
            get { return PlayerPrefs.GetInt("TaxiAverageCoins", 0); }
            set { PlayerPrefs.SetInt("TaxiAverageCoins", value); }
        }

        public static int CopAverageCoins
        {
            get { return PlayerPrefs.GetInt("CopAverageCoins", 0); }
            set { PlayerPrefs.SetInt("CopAverageCoins", value); }

        }
        public static int FireAverageCoins
        {
            get { return PlayerPrefs.GetInt("FireAverageCoins", 0); }
            set { PlayerPrefs.SetInt("FireAverageCoins", value); }
        }

        public static int TowAverageCoins
        {
            get { return PlayerPrefs.GetInt("TowAverageCoins", 0); }
            set { PlayerPrefs.SetInt("TowAverageCoins", value); }
        }
        public static int DumpAverageCoins
        {
            get { return PlayerPrefs.GetInt("DumpAverageCoins", 0); }
            set { PlayerPrefs.SetInt("DumpAverageCoins", value); }
        }
        public static int DuneAverageCoins
        {
            get { return PlayerPrefs.GetInt("DuneAverageCoins", 0); }
            set { PlayerPrefs.SetInt("DuneAverageCoins", value); }
        }
        public static int AmbulanceAverageCoins
        {
            get { return PlayerPrefs.GetInt("AmbulanceAverageCoins", 0); }
            set { PlayerPrefs.SetInt("AmbulanceAverageCoins", value); }
        }
        public static int TankAverageCoins
        {
            get { return PlayerPrefs.GetInt("TankAverageCoins", 0); }
            set { PlayerPrefs.SetInt("TankAverageCoins", value); }
        }
        public static int SwatAverageCoins
        {
            get { return PlayerPrefs.GetInt("SwatAverageCoins", 0); }
            set { PlayerPrefs.SetInt("SwatAverageCoins", value); }
        }
        public static int CuteAverageCoins
        {
            get { return PlayerPrefs.GetInt("CuteAverageCoins", 0); }
            set { PlayerPrefs.SetInt("CuteAverageCoins", value); }
        }
        public static int MonsterAverageCoins
        {
            get { return PlayerPrefs.GetInt("MonsterAverageCoins", 0); }
            set { PlayerPrefs.SetInt("MonsterAverageCoins", value); }
        }
        public static int BusAverageCoins
        {
            // The stored key is the exact literal shown, trailing characters included. Changing
            // the text would orphan values already saved under it.
            get { return PlayerPrefs.GetInt("BusAverageCoins {", 0); }
            set { PlayerPrefs.SetInt("BusAverageCoins {", value); }
        }
        public static int VintageAverageCoins
        {
            get { return PlayerPrefs.GetInt("VintageAverageCoins", 0); }
            set { PlayerPrefs.SetInt("VintageAverageCoins", value); }
        }
        public static int LimoAverageCoins
        {
            get { return PlayerPrefs.GetInt("LimoAverageCoins", 0); }
            set { PlayerPrefs.SetInt("LimoAverageCoins", value); }
        }

        public static int[] SedanStarCoins
        {
            // Returns a one-element array holding 1 when the key is missing. Callers that index
            // past element 0 need a stored array of sufficient length first.
            get { return PlayerPrefsX.GetIntArray("SedanStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("SedanStarCoins", value); }
        }

        public static int[] TaxiStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("TaxiStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("TaxiStarCoins", value); }
        }
        
        public static int[] CopCarStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("CopCarStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("CopCarStarCoins", value); }
        }
        
        public static int[] FireTruckStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("FireTruckStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("FireTruckStarCoins", value); }
        }
        
        public static int[] TowTruckStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("TowTruckStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("TowTruckStarCoins", value); }
        }
       
        public static int[] DumpTruckStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("DumpTruckStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("DumpTruckStarCoins", value); }
        }

        public static int[] DuneBuggyStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("DuneBuggyStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("DuneBuggyStarCoins", value); }
        }

        public static int[] AmbulanceStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("AmbulanceStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("AmbulanceStarCoins", value); }
        }

        public static int[] TankStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("TankStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("TankStarCoins", value); }
        }

        public static int[] SwatTruckStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("SwatTruckStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("SwatTruckStarCoins", value); }
        }

        public static int[] CuteCarStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("CuteCarStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("CuteCarStarCoins", value); }
        }

        public static int[] MonsterTruckStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("MonsterTruckStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("MonsterTruckStarCoins", value); }
        }

        public static int[] BusStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("BusStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("BusStarCoins", value); }
        }

        public static int[] VintageStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("VintageStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("VintageStarCoins", value); }
        }

        public static int[] LimoStarCoins
        {
            get { return PlayerPrefsX.GetIntArray("LimoStarCoins", 1, 1); }
            set { PlayerPrefsX.SetIntArray("LimoStarCoins", value); }
        }
        #endregion

        #region Academy
        //Parameters that are used to upsell color slider
        public static int colorsliderunlock_coins
        {
            // Price for unlocking the color slider, 20000 coins by default.
            get { return PlayerPrefs.GetInt("colorsliderunlock_coins", 20000); }
            set { PlayerPrefs.SetInt("colorsliderunlock_coins", value); PlayerPrefs.Save(); }
        }

        #region Revive Credits
        /// <summary>
        /// Revive costs that step up by 100, from 100 to 300 across the three tiers.
        /// </summary>
        public static int Revive_Coins_1
        {
            get { return PlayerPrefs.GetInt("Revive_Coins_1", 100); }
            set { PlayerPrefs.SetInt("Revive_Coins_1", value); PlayerPrefs.Save(); }
        }
        public static int Revive_Coins_2
        {
            get { return PlayerPrefs.GetInt("Revive_Coins_2", 200); }
            set { PlayerPrefs.SetInt("Revive_Coins_2", value); PlayerPrefs.Save(); }
        }
        public static int Revive_Coins_3
        {
            get { return PlayerPrefs.GetInt("Revive_Coins_3", 300); }
            set { PlayerPrefs.SetInt("Revive_Coins_3", value); PlayerPrefs.Save(); }
        }
        #endregion

        #region DynamicData 
        /// <summary>
        /// The prefs key differs from the property name. A stored URL replaces the built-in JSON
        /// address until it is overwritten.
        /// </summary>
        public static string gameDataURL
        {
            get { return PlayerPrefs.GetString("CrazyGameDataURL", "http://www.gamedata.example/dynamic_values/crazy_town/CrazyTown_GameData.json"); }
            set { PlayerPrefs.SetString("CrazyGameDataURL", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// Same pattern for the vehicle data address, stored under its own key.
        /// </summary>
        public static string vehicleDataURL
        {
            get { return PlayerPrefs.GetString("CrazyVehicleDataURL", "http://www.gamedata.example/dynamic_values/crazy_town/CrazyTown_VehicleData.json"); }
            set { PlayerPrefs.SetString("CrazyVehicleDataURL", value); PlayerPrefs.Save(); }
        }

        public static float dynamicVersionCityDriving
        {
            // Versions default to 0, so any positive stored version compares as newer than an
            // empty install.
            get { return PlayerPrefs.GetFloat("dynamicVersionCityDriving", 0); }
            set { PlayerPrefs.SetFloat("dynamicVersionCityDriving", value); PlayerPrefs.Save(); }
        }

        public static float dynamicVersionLicenseTest
        {
            get { return PlayerPrefs.GetFloat("dynamicVersionLicenseTest", 0); }
            set { PlayerPrefs.SetFloat("dynamicVersionLicenseTest", value); PlayerPrefs.Save(); }
        }
        #endregion

        public static bool ControlsFlipped
        {
            // Defaults to false and flushes on write.
            get { return PlayerPrefsX.GetBool("ControlsFlipped", false); }
            set { PlayerPrefsX.SetBool("ControlsFlipped", value);PlayerPrefs.Save(); }
        }
        #endregion
        #endregion

        public static float sfx
        {
            // Audio levels default to 1f and are persisted as floats.
            get { return PlayerPrefs.GetFloat("sfx", 1f); }
            set { PlayerPrefs.SetFloat("sfx", value); PlayerPrefs.Save(); }
        }

        public static float music
        {
            get { return PlayerPrefs.GetFloat("music", 1f); }
            set { PlayerPrefs.SetFloat("music", value); PlayerPrefs.Save(); }
        }

        public static int LicenseTestCredits
        {
            // The license test starts with 1 credit until a stored value replaces it.
            get { return PlayerPrefs.GetInt("LicenseTestCredits", 1); }
            set { PlayerPrefs.SetInt("LicenseTestCredits", value);PlayerPrefs.Save();}
        }

        public static int Grace_plays
        {
            // Defaults to 3, and the message below has a built-in English fallback.
            get { return PlayerPrefs.GetInt("Grace_plays", 3); }
            set { PlayerPrefs.SetInt("Grace_plays", value); PlayerPrefs.Save(); }
        }

        public static string Grace_plays_message
        {
            get { return PlayerPrefs.GetString("Grace_plays_message", "Please switch on your internet to continue playing"); }
            set { PlayerPrefs.SetString("Grace_plays_message", value); PlayerPrefs.Save(); }
        }
        #endregion
        
        #region GameModeData
        public static string GameMode
        {
            // Defaults to "License". Other code in this class compares it with "FreeDrive" and
            // "Academy".
            get { return PlayerPrefs.GetString("GameMode", "License"); }
            set { PlayerPrefs.SetString("GameMode", value); PlayerPrefs.Save(); }
        }

        /// <summary>
        /// Only "License" and "Academy" are returned as themselves. Every other value, including
        /// "FreeDrive" and any misspelling, yields "Free Drive".
        /// </summary>
        public static string ChapterName()
        {
            if(GameMode == "License")
            {
                return "License";
            }
            else  if (GameMode == "Academy")
            {
                return "Academy";
            }

            else
            {
                return "Free Drive";
            }
        }
        #endregion        
        
        #region FreeDriveProgression
        public static int FreeDriveCurrentCityDay
        {
            // Free-drive progress counters for the two city variants, each starting at 1.
            get { return PlayerPrefs.GetInt("FreeDriveCurrentCityDay", 1); }
            set { PlayerPrefs.SetInt("FreeDriveCurrentCityDay", value); PlayerPrefs.Save(); }
        }       

        public static int FreeDriveCurrentCityDusk
        {
            get { return PlayerPrefs.GetInt("FreeDriveCurrentCityDusk", 1); }
            set { PlayerPrefs.SetInt("FreeDriveCurrentCityDusk", value); PlayerPrefs.Save(); }
        }

        public static int IsAcademyModeUnlocked
        {
            // Mode unlocks are int flags in P31Prefs. Academy defaults to 1 (unlocked) and free
            // drive to 0.
            get { return P31Prefs.getInt("IsAcademyModeUnlocked", 1); }
            set { P31Prefs.setInt("IsAcademyModeUnlocked", value); }
        }

        public static int IsFreeDriveModeUnlocked
        {
            get { return P31Prefs.getInt("IsFreeDriveModeUnlocked", 0); }
            set { P31Prefs.setInt("IsFreeDriveModeUnlocked", value); }
        }
        
        public static int FreeDriveUnlockStarCount
        {
            // Threshold and running total for stars, written without Save.
            get { return PlayerPrefs.GetInt("FreeDriveUnlockStarCount", 5); }
            set { PlayerPrefs.SetInt("FreeDriveUnlockStarCount", value); }
        }
        

        public static int TotalStarCount
        {
            get { return PlayerPrefs.GetInt("TotalStarCount", 0); }
            set { PlayerPrefs.SetInt("TotalStarCount", value); }
        }
        
        /// <summary>
        /// Plain static string, not persisted. LastUnlockedLevel returns it in FreeDrive mode, and
        /// it resets to "Day" on launch.
        /// </summary>
        public static string freeDriveMode = "Day";


        #region PopUps Shown Checks
        public static bool AcademyChapterUnlockPopupShown
        {
            // One-time popup flags, false until shown, flushed on write.
            get { return PlayerPrefsX.GetBool("AcademyChapterUnlockPopupShown", false); }
            set { PlayerPrefsX.SetBool("AcademyChapterUnlockPopupShown", value); PlayerPrefs.Save(); }
        }

        public static bool FreeDriveUnlockPopupShown
        {
            get { return PlayerPrefsX.GetBool("FreeDriveUnlockPopupShown", false); }
            set { PlayerPrefsX.SetBool("FreeDriveUnlockPopupShown", value); PlayerPrefs.Save(); }
        }
        
        #endregion

        #endregion

        #region Interim Screen Car upsell Popup

        public static int InterimScreenCarPriceRange
        {
            // Price-range value, 5000 by default, stored through P31Prefs.
            get { return P31Prefs.getInt("InterimScreenCarPriceRange", 5000); }
            set { P31Prefs.setInt("InterimScreenCarPriceRange", value); }

        }

        public static int[] CarWithinRangePopupShownForCar
        {
            // A 16-element zero array when missing, one more element than the 15-element bool
            // arrays.
            get { return PlayerPrefsX.GetIntArray("CarWithinRangePopupShownForCar", 0, 16); }
            set { PlayerPrefsX.SetIntArray("CarWithinRangePopupShownForCar", value); PlayerPrefs.Save(); }  
        }

        #endregion
        #region Combo Upsell

        /// <summary>
        /// A stored array under "GetintermScreenComboUpsellOrder" (the key includes "Get")
        /// overrides the five-entry default whenever it is non-empty. order must fit the array in
        /// use, and the branch that uses the stored array also prints the index and value to the
        /// log.
        /// </summary>
        public static int GetintermScreenComboUpsellOrder(int order)
        {
            if (PlayerPrefsX.GetIntArray("GetintermScreenComboUpsellOrder") != null && PlayerPrefsX.GetIntArray("GetintermScreenComboUpsellOrder").Length > 0)
            {
                print("Current day --------------- " + order);
                print(PlayerPrefsX.GetIntArray("GetintermScreenComboUpsellOrder")[order]);
                return PlayerPrefsX.GetIntArray("GetintermScreenComboUpsellOrder")[order];
            }

            else
                return intermScreenComboUpsellOrder[order];
        }

        public static int InterimScreenComboUpsellCounter
        {
            // Counter stored in P31Prefs, 0 by default.
            get { return P31Prefs.getInt("InterimScreenComboUpsellCounter", 0); }
            set { P31Prefs.setInt("InterimScreenComboUpsellCounter", value); }

        }
        #endregion

        #region InterimScreen Garage Car upsell
        /// <summary>
        /// Same selection as the combo order, using the "GetintermScreenGarageCarOrder" key. The
        /// built-in fallback accepts indices 0–11.
        /// </summary>
        public static int GetInterimScreenGarageOrder(int order)
        {
            if (PlayerPrefsX.GetIntArray("GetintermScreenGarageCarOrder") != null && PlayerPrefsX.GetIntArray("GetintermScreenGarageCarOrder").Length > 0)
            {
                print("Current day --------------- " + order);
                print(PlayerPrefsX.GetIntArray("GetintermScreenGarageCarOrder")[order]);
                return PlayerPrefsX.GetIntArray("GetintermScreenGarageCarOrder")[order];
            }

            else
                return intermScreenGarageCarOrder[order];
        }

        public static int InterimScreenGarageCarCounter
        {
            // Counter for the garage upsell position, 0 by default.
            get { return P31Prefs.getInt("InterimScreenGarageCarCounter", 0); }
            set { P31Prefs.setInt("InterimScreenGarageCarCounter", value); }

        }
        #endregion

        #region PlayerPrefs fo serialized dictonaries
        /// <summary>
        /// Passes straight to Prime31's Android alert. The title, message and button text are shown
        /// as given.
        /// </summary>
        public static void ShowAlertMessage(string title, string message, string buttonText)
        {
            EtceteraAndroid.showAlert(title, message, buttonText);
        }

        /// <summary>
        /// Set by Ad_ID from the ad-tracking preference. It is an instance field, unlike
        /// advertisingID.
        /// </summary>
        private bool limitTracking;

        void Awake()
        {
            
        }
        /// <summary>
        /// Runs once after the scene loads. It loads the sensitivity before requesting the ad ID.
        /// </summary>
        void Start()
        {
            // The key is "sensitivity" plus the stored car name, and the default is 3f. The float
            // is truncated, so a stored 2.7 becomes 2.
            tiltSensitivity = (int)PlayerPrefs.GetFloat("sensitivity" + PlayerPrefs.GetString("CurrentCar"),3f);

            // The advertising ID is read here, so static advertisingID stays empty until this
            // component's Start has run.
            Ad_ID();
            

        }
        /// <summary>
        /// Whole seconds elapsed since levelStartTime, with the fraction dropped. For example, 12.9
        /// s returns 12.
        /// </summary>
        public static long GetLevelDuration()
        {
            long diff = (long)(DateTime.Now - levelStartTime).TotalSeconds;

            return diff;
        }

        /// <summary>
        /// Maps car keys to display names. The matches are exact and case-sensitive, one key
        /// returns itself unchanged, and unknown keys return String.Empty.
        /// </summary>
        public static string GetCarName(string name)
        {
            switch (name)
            {

                case "AecRm1954":
                    return "London Bus";
                case "Aston_Martin_DB5":
                    return "Aston Martin DB5";
                case "Bmw_PoliceCar":
                    return "ARV";
                case "Dodge_Charger":
                    return "Dodge Charger";
                case "GMC_Yukov":
                    return "GMC Yukon";
                case "Jaguar_XJ_220":
                    return "Jaguar XJ";
                case "Jeep_Compass":
                    return "Jeep Compass";
                case "Lamborghini_PoliceCar":
                    return "Lambo Police Car";
                case "London_Taxi":
                    return "London Cab";
                case "Mclaren_MP4":
                    return "McLaren";
                case "Mini_Cooper":
                    return "Mini Cooper";
                case "Nissan 370z":
                    return "Nissan 370";
                case "Nissan_GTR":
                    return "Nissan GTR";
                case "Rolls_Royce":
                    return "Rolls Royce";
                case "Toyota GT86":
                    return name;
                default:
                    return String.Empty;

            }
        }
        /// <summary>
        /// Gets the current Android activity through JNI and passes it to the advertising ID
        /// client. It then stores the ID string and the limit-tracking flag. These calls need the
        /// Android player.
        /// </summary>
        void Ad_ID()
        {
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass clientClass = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
            AndroidJavaObject adInfo = clientClass.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", currentActivity);

            advertisingID = adInfo.Call<string>("getId").ToString();
            limitTracking = adInfo.Call<bool>("isLimitAdTrackingEnabled");
        }
        #endregion

        #region Store low credit popup
        public static int Revive_credits_awarded
        {
            // Defaults to 2 and is stored through P31Prefs without a Save call.
            get { return P31Prefs.getInt("Revive_credits_awarded", 2); }
            set { P31Prefs.setInt("Revive_credits_awarded", value); }
        }

        /// <summary>
        /// P31Prefs bool with no default argument passed.
        /// </summary>
        public static bool isLowCreditPopupShown
        {
            get { return P31Prefs.getBool("isLowCreditPopupShown"); }
            set { P31Prefs.setBool("isLowCreditPopupShown", value); }
        }

        /// <summary>
        /// Stored as two parallel int arrays. Keys go under "currentBlips" and values under
        /// "currentLoc", paired by index.
        /// </summary>
        public static Dictionary<int, int> LevelPositions
        {
            get
            {
                int[] levelBlips = PlayerPrefsX.GetIntArray("currentBlips");
                int[] levelLocations = PlayerPrefsX.GetIntArray("currentLoc");

                Dictionary<int, int> currentLevelLocations = new Dictionary<int, int>();

                // The loop follows levelBlips. levelLocations must be at least as long, and blip
                // values must be distinct, because Dictionary.Add throws on a duplicate key.
                for (int i = 0; i < levelBlips.Length; i++)
                {
                    currentLevelLocations.Add(levelBlips[i], levelLocations[i]);
                }

                return currentLevelLocations;
            }

            set
            {
                // Dictionary returns its Keys and Values in matching order, so index i in both
                // arrays forms one pair and the getter rebuilds the same mapping.
                int[] keyCollection = value.Keys.ToArray();
                int[] valueCollection = value.Values.ToArray();

                PlayerPrefsX.SetIntArray("currentBlips", keyCollection);
                PlayerPrefsX.SetIntArray("currentLoc", valueCollection);
            }
        }
        #endregion
        
        #region FreeDriveCoins
        public static int FreeDriveCoins
        {
            // Defaults to 50 and is written without Save.
            get { return PlayerPrefs.GetInt("FreeDriveCoins", 50); }
            set { PlayerPrefs.SetInt("FreeDriveCoins", value); }
        }

        #region Upsell
        public static bool[] CarsUpsold
        {
            // A 15-element all-false array when missing. Assign the whole array back to persist
            // any change.
            get { return PlayerPrefsX.GetBoolArray("CarsUpsold", false, 15); }
            set { PlayerPrefsX.SetBoolArray("CarsUpsold", value); }
        }

        #endregion
        #endregion

        /// <summary>
        /// A stored non-empty array replaces the fifteen built-in values, which rise from 400 to
        /// 2500. The defaults are rebuilt on each get.
        /// </summary>
        public static int[] averageVehicleEarnings
        {
            get 
            {
                int[] defaultSet = new[] { 400, 500, 600, 780, 830, 950, 1150, 1200, 1250, 1500, 1700, 1800, 2000, 2250, 2500 };

                if (PlayerPrefsX.GetIntArray("averageVehicleEarnings") != null && PlayerPrefsX.GetIntArray("averageVehicleEarnings").Length > 0)
                    return PlayerPrefsX.GetIntArray("averageVehicleEarnings");
                
                else
                    return defaultSet;
            }

            set 
            {
                PlayerPrefsX.SetIntArray("averageVehicleEarnings", value);
            }
        }

        public static int gamesCompleted
        {
           // Completed-game count, 0 by default and unflushed.
           get { return PlayerPrefs.GetInt("gamesCompleted", 0); }
           set { PlayerPrefs.SetInt("gamesCompleted", value); }
        }

        #region Level tooltip
        /// <summary>
        /// Tooltip flags with no default passed, so missing keys read as false.
        /// </summary>
        public static bool firstTimeLose 
       {
           get { return PlayerPrefsX.GetBool("firstTimeLose"); }
           set { PlayerPrefsX.SetBool("firstTimeLose",value); }
       }

       public static bool isFirstLevelPlayed 
       {
           get { return PlayerPrefsX.GetBool("isFirstLevelPlayed"); }
           set { PlayerPrefsX.SetBool("isFirstLevelPlayed", value); }
       }

       public static bool isSecondLevelPlayed 
       {
           get { return PlayerPrefsX.GetBool("isSecondLevelPlayed"); }
           set { PlayerPrefsX.SetBool("isSecondLevelPlayed", value); }
       }
        #endregion
    }
#endregion
