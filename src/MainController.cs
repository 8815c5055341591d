/*
 * Runs at startup and ends by loading the Intro scene. It resets the time scale, ensures the coin
 * and free-drive keys hold values, and can wipe PlayerPrefs or unlock levels 1 to 50 depending on
 * two inspector toggles. It stores the car-unlock popup flags, grants first-run or returning-user
 * defaults once, increments the session counter and logs first-session events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Prime31;
using Firebase.Analytics;

public class MainController : MonoBehaviour
{
	public bool lockedBuild;
	public bool deleteData;

	void Awake ()
	{
		Time.timeScale = 1;

		// Reads each value with a default and writes it back, so the key holds a value afterwards;
		// coins become 0 on a fresh install.
		P31Prefs.setInt (RALVENIXGameConstants.KEY_COINBALANCE, P31Prefs.getInt (RALVENIXGameConstants.KEY_COINBALANCE, 0));
		P31Prefs.setBool ("IsFreeDriveUnlocked", P31Prefs.getBool ("IsFreeDriveUnlocked"));

		// The wipe runs before the unlock loop, so with lockedBuild off a wiped install still ends
		// with every level unlocked.
		if(deleteData)
		{
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.Save ();
		}
			
		
		if (!lockedBuild) {
			// Covers 1 to 50 inclusive and writes both a Level_1_ key and a License_1_ key for
			// each number, for example Level_1_7.
			for (int i = 1; i < 51; i++) {
				PlayerPrefs.SetInt (RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_" + i, 1);
				PlayerPrefs.SetInt (RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "License_1_" + i, 1);
			}
			
			PlayerPrefs.Save ();
		}

		RALVENIXGameConstants.Aston_Martin_DB5_IAP = RALVENIXGameConstants.Aston_Martin_DB5_IAP;	
		RALVENIXGameConstants.Bmw_PoliceCar_IAP = RALVENIXGameConstants.Bmw_PoliceCar_IAP;
		RALVENIXGameConstants.Rolls_Royce_IAP = RALVENIXGameConstants.Rolls_Royce_IAP;
		RALVENIXGameConstants.AecRm1954_IAP = RALVENIXGameConstants.AecRm1954_IAP;
		RALVENIXGameConstants.GMC_Yukov_IAP = RALVENIXGameConstants.GMC_Yukov_IAP;
		RALVENIXGameConstants.Dodge_Charger_IAP = RALVENIXGameConstants.Dodge_Charger_IAP;
		RALVENIXGameConstants.Lamborghini_PoliceCar_IAP = RALVENIXGameConstants.Lamborghini_PoliceCar_IAP;
		RALVENIXGameConstants.London_Taxi_IAP = RALVENIXGameConstants.London_Taxi_IAP;
		RALVENIXGameConstants.Jaguar_XJ_220_IAP =RALVENIXGameConstants.Jaguar_XJ_220_IAP;
		RALVENIXGameConstants.Nissan_GTR_IAP = RALVENIXGameConstants.Nissan_GTR_IAP;
		RALVENIXGameConstants.Mclaren_MP4_IAP = RALVENIXGameConstants.Mclaren_MP4_IAP;
		RALVENIXGameConstants.Jeep_Compass_IAP = RALVENIXGameConstants.Jeep_Compass_IAP;
		RALVENIXGameConstants.Lamborghini_PoliceCar_IAP = RALVENIXGameConstants.Lamborghini_PoliceCar_IAP;
		RALVENIXGameConstants.Dodge_Charger_IAP = RALVENIXGameConstants.Dodge_Charger_IAP;

		UpdatePopUpArray();

		// A missing YouAreOld flag marks a new user. Setting UnlockOlderCar here keeps the
		// returning-user car grant from ever running for them; offline new users also get
		// DefaultCoinBalance.
		if(!P31Prefs.getBool("YouAreOld"))
		{
			P31Prefs.setBool("YouAreOld", true);
			P31Prefs.setBool ("UnlockOlderCar", true);
			print("NEW USER");
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				Prime31.P31Prefs.setInt (RALVENIXGameConstants.KEY_COINBALANCE, RALVENIXGameConstants.DefaultCoinBalance);
			}
		}
		else
		{
			// A returning user who lacks UnlockOlderCar gets Zotye_E200 unlocked once, and the
			// flag stops the grant from repeating.
			if(!P31Prefs.getBool ("UnlockOlderCar"))
			{
				P31Prefs.setBool ("CarIsUnlock_Zotye_E200", true);
				P31Prefs.setBool ("UnlockOlderCar", true);
				print("OLD USER ONCE");
			}
		}

		RALVENIXGameConstants.SessionCounter++;

		// A counter of 1 after the increment marks the first session, which logs the splash and
		// intro events.
		if (RALVENIXGameConstants.SessionCounter == 1) {
			GAHelper.LogEvent ("ftue", "splash_screen", string.Empty);
			GAHelper.LogEvent ("ftue", "intro_screen", string.Empty);
		}

		RALVENIXGameConstants.gameState = GameStates.INTRO;
		SceneManager.LoadScene ("Intro");
	}

	void UpdatePopUpArray()
	{
		// Copies the flags into a fixed array of 25; slots past the source length stay false.
		var shownFlags = new bool[25];
		for(int i = 0; i < RALVENIXGameConstants.isCarUnlockPopUpShown.Length; i++)
		{
			shownFlags[i] = RALVENIXGameConstants.isCarUnlockPopUpShown[i];
		}
		PlayerPrefsX.SetBoolArray("isCarUnlockPopUpShown", shownFlags);
	}

	public static bool oldUserDefaultCar;
}
