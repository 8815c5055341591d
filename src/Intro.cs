/*
 * Runs the title screen. On start it caps the frame rate and makes one guarded Play Games sign-in
 * attempt. It then plays the title audio and tracks a run of consecutive play days in PlayerPrefs,
 * reporting it as analytics user properties. Update treats Escape as a back key: it closes the
 * character panel, or opens or closes the exit popup together with a MoPub banner chosen by device
 * size. The public UI handlers move to the ChapterSelect scene, quit the app or open a store page.
 * RALVENIXGameConstants.isExitGamePopupActive is kept in step with the exit panel's visibility.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Prime31;
using System.Collections;

using Firebase.Analytics;
using System.Collections.Generic;


public class Intro : MonoBehaviour {

	public GameObject exitGamePanel;
	public GameObject CharacterSelectPanel;

	public bool UnlockEveryCar;

	void Awake ()
	{

	}

	IEnumerator Start () {

		Application.targetFrameRate = 40;

		// Any exception from the sign-in plugin is only logged, so the coroutine still goes on to
		// the title audio and day tracking.
		try
		{
			// HasBeenAskedToLogin is set even when the device is offline, so later starts skip the
			// attempt for as long as the flag holds.
			if( !PlayGameServices.isSignedIn() && !RALVENIXGameConstants.HasBeenAskedToLogin)
			{
				RALVENIXGameConstants.HasBeenAskedToLogin = true;

				if(Application.internetReachability != NetworkReachability.NotReachable)
					PlayGameServices.authenticate();

			}

		}

		catch( System.Exception e )
		{
			Debug.Log( "Problem signing in. ERROR: " + e );
		}

		yield return new WaitForSeconds (0.3f);
		AudioManager.aud.Title ();
		// A gap above one day restarts the run at 1, and a gap of 0 or 1 extends it. For example,
		// a stored 3 with a gap of 1 becomes 4, while a gap of 2 resets it to 1.
		if(DateMaster.instance.returnDays() > 1){
			Conseq_Days_Played =1;
		}
		else{
			Conseq_Days_Played++;
		}
		GAHelper.UserProperty ("conseq_days_played", Conseq_Days_Played.ToString());
		GAHelper.UserProperty ("days_since_lastplay", ((int)DateMaster.instance.returnDays()).ToString());
	}

	/// <summary>
	/// Persists in PlayerPrefs and reads 0 before the first write; the setter does not call Save.
	/// </summary>
	int Conseq_Days_Played
	{

		get
		{
			return PlayerPrefs.GetInt ("Conseq_Days_Played", 0);
		}
		set
		{
			PlayerPrefs.SetInt ("Conseq_Days_Played", value);
		}
	}

	// Update is called once per frame
	void Update () {
		// Each press undoes one layer. An open exit popup is closed first, then an open character
		// panel; only when neither is showing does the exit popup open with its banner.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (exitGamePanel.activeInHierarchy) {
				RALVENIXGameConstants.isExitGamePopupActive = false;
				exitGamePanel.SetActive(false);
				// Uses the same phone-or-tablet ID choice as createBanner, so the banner that was
				// created is the one destroyed.
				MoPub.destroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
			} else {

				if (CharacterSelectPanel.activeInHierarchy) {
					CharacterSelectPanel.gameObject.SetActive (false);
				}else {
					MoPub.createBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID, MoPubAdPosition.TopCenter);
					RALVENIXGameConstants.isExitGamePopupActive = true;

					exitGamePanel.SetActive (true);
				}
			}
		}

	}

	public void TapToContinue()
	{

		print ("No of days : "+DateMaster.instance.returnDays());

		GAHelper.LogEvent ("session_count","Session",RALVENIXGameConstants.SessionCounter);
		GAHelper.LogEvent("install_day","day_count",(int)DateMaster.instance.returnDays());

		// Both branches set the same state and load the same scene, so the outcome does not depend
		// on the saved character key.
		if(!PlayerPrefs.HasKey("CurrentlyChosenCharacter"))
		{
			RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
			SceneManager.LoadScene("ChapterSelect");
		}
		else
		{
			RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
			SceneManager.LoadScene("ChapterSelect");
		}
	}

	/// <summary>
	/// Does the same as the Escape close path: it clears the flag, hides the panel and destroys the
	/// device-sized banner.
	/// </summary>
	public void ExitGameNo(){
		RALVENIXGameConstants.isExitGamePopupActive = false;
		exitGamePanel.SetActive (false);

		MoPub.destroyBanner (DeviceSize.isPhone () ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
	}

	public void ExitGameYes(){

		Application.Quit ();

	}

	public void CharacterSelectContinue()
	{
		RALVENIXGameConstants.gameState = GameStates.CHAPTER_SELECT;
		SceneManager.LoadScene("ChapterSelect");
	}

	/// <summary>
	/// Opens the store page only when some network is reachable; otherwise it shows a native alert.
	/// </summary>
	public void StaticExitAd(){
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.drivingacademy&referrer=utm_source%3Dbackfill");
		}
		else
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}
}
