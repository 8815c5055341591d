using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-level HUD: lives, speed, timer, notifications, the revive offer and the level-end
/// stars. Road signs and GameManager reach it through the static ui.
/// </summary>
public class UIManager : MonoBehaviour {

	public static UIManager ui;

	public GameObject map;
	public Text timer;
	public GameObject steeringWheel;
	public Steering steering;
	public Button nextButton;
	[HideInInspector]
	public bool bGameWon;

	public Text livesText;
	public GameObject livesLostPanel;
	public Text livesLostText;
	public Text speedText;
	public GameObject notificationPanel;
	public Text notificationText;
	public GameObject rewardPenaltyPanel;
	public Text rewardPenaltyText;
	public GameObject goodText;
	public GameObject revivePanel;
	public Text revivePopupText;
	public Text reviveCoinsText;
	public GameObject reviveVideoButton;
	public GameObject onScreenUI;
	public GameObject[] stars;
	[HideInInspector]
	public int accelerator;
	[HideInInspector]
	public int brake;

	void Awake () {
		ui = this;
	}

	void Start () {
		if (GameManager.gameManager != null) {
			livesText.text = GameManager.gameManager.currentDamage.ToString ();
		}
	}

	/// <summary>
	/// Takes one life off the level's damage allowance (never below zero) and shows the lives left,
	/// also in a notification kept up for the caller's notificationTime; the caller decides whether
	/// the level is lost.
	/// </summary>
	public void UpdateDamage () {
		if (GameManager.gameManager.currentDamage > 0) {
			GameManager.gameManager.currentDamage--;
		}
		livesText.text = GameManager.gameManager.currentDamage.ToString ();
		livesLostText.text = "You lost a life! Lives left: " + GameManager.gameManager.currentDamage;
		ShowForNotificationTime (livesLostPanel, "HideLivesLostPanel");
	}

	void HideLivesLostPanel () {
		livesLostPanel.SetActive (false);
	}

	/// <summary>
	/// Shows the coins a rule gave or took, e.g. "+1 Stop sign followed!"; the balance itself is
	/// changed by the caller where it pays.
	/// </summary>
	public void ShowRewardPenaltyNotification (int coins, string reason) {
		rewardPenaltyText.text = (coins > 0 ? "+" : string.Empty) + coins + " " + reason;
		ShowForNotificationTime (rewardPenaltyPanel, "HideRewardPenaltyNotification");
	}

	void HideRewardPenaltyNotification () {
		rewardPenaltyPanel.SetActive (false);
	}

	public void ShowNotificationPanel (string message, bool isGood) {
		notificationText.text = message;
		notificationText.color = isGood ? Color.white : Color.red;
		ShowForNotificationTime (notificationPanel, "HideNotificationPanel");
	}

	public void HideNotificationPanel () {
		notificationPanel.SetActive (false);
	}

	/// <summary>Shows the panel until the notificationTime that the road sign set has passed.</summary>
	void ShowForNotificationTime (GameObject panel, string hideMethod) {
		panel.SetActive (true);
		CancelInvoke (hideMethod);
		Invoke (hideMethod, GameManager.gameManager != null ? GameManager.gameManager.notificationTime : 5);
	}

	public void ShowGoodText () {
		goodText.SetActive (true);
	}

	public void HideGoodText () {
		goodText.SetActive (false);
	}

	public void ShowRevivePanel (bool show) {
		revivePanel.SetActive (show);
	}

	public void UpdateRevivePopup (string message) {
		revivePopupText.text = message;
	}

	/// <summary>Offers the video when one is available, and shows the coin price of a revive.</summary>
	public void UpdateRevivePanel (bool videoAvailable) {
		reviveVideoButton.SetActive (videoAvailable);
		reviveCoinsText.text = RALVENIXGameConstants.Revive_Coins_1.ToString ();
	}

	public void HideOnScreenUI () {
		onScreenUI.SetActive (false);
	}

	public void Accelerator (int pressed) {
		accelerator = pressed;
	}

	public void Brake (int pressed) {
		brake = pressed;
	}

	public void UpdateStars (int count) {
		for (int i = 0; i < stars.Length; i++) {
			stars [i].SetActive (i < count);
		}
	}

	public void UpdateSpeed (int speed) {
		speedText.text = speed.ToString ();
	}
}
