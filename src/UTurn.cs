using UnityEngine;

/// <summary>
/// Penalises a car entering the main zone of a no-U-turn sign, while objects flagged as correct
/// side or wrong side return at once and apply nothing. A penalty marks the rule as ignored, counts
/// an offence, shows a warning based on the damage left and optionally zeroes it. It then refreshes
/// the display and ends the game when no damage remains and revive is off.
/// </summary>
public class UTurn : MonoBehaviour {
	public bool isCorrectSide;
	public bool isWrongSide;
	public bool isTrigger;
	public string msg1;
	public string msg2;
	public bool instantDeath;
	private string[] texts = new string[] {"Careful! You’ll ruin the car.", "Ouch! We could’ve gotten hurt."};
	// Use this for initialization
	void Start () {
		if(GameManager.gameManager!=null){
			if(GameManager.gameManager.CompanionSelect.justin){
				msg1="Watch it! You’ll lose a life if you don’t follow the road sign.";
				msg2="Careful! You’re down to last life.";
			}else{
				msg1=texts[UnityEngine.Random.Range(0, texts.Length)];
				msg2="Watch it! You’ll lose a life when you miss the road sign.";
			}
		}
	}
	

	void OnTriggerEnter (Collider col) {
		// With the combo purchased, no U-turn penalty applies at all.
		if (GameConstants.ComboPurchased) {
			return;
		}

		if(isCorrectSide){
			return;
		}
		if(isWrongSide){
			return;
		}

		if(col.gameObject.tag == "Car"){

			if (GameManager.gameManager == null) {
				return;
			}
			CustomPlayerController player = GameManager.gameManager.myCar.GetComponent<CustomPlayerController> ();

			GameManager.gameManager.ignoredRule = true;
			GameConstants.signaldemage++;
			GameManager.gameManager.notificationTime =5;

			// msg1 is shown with 4, 3 or 2 lives left, and msg2 on the last life.
			if(GameManager.gameManager.currentDamage==3 || GameManager.gameManager.currentDamage==4){
				UIManager.ui.ShowNotificationPanel (msg1, false);
			}
			if(GameManager.gameManager.currentDamage==2){
				UIManager.ui.ShowNotificationPanel (msg1, false);
			}else if(GameManager.gameManager.currentDamage==1){
				UIManager.ui.ShowNotificationPanel (msg2, false);
			}
			// The message is chosen before instantDeath zeroes damage, so it reflects the lives
			// left on entry.
			if(instantDeath){
				GameManager.gameManager.currentDamage=0;
			}
			UIManager.ui.UpdateDamage ();
			if (GameManager.gameManager.currentDamage <= 0 &&!GameConstants.isReviveOn) {
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
				print ("death from here");
			}
		}
	}
}
