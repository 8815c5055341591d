/*
 * Penalises the car for driving too slowly or too fast through a trigger zone, depending on which
 * limit flag is set. While the car stays inside, OnTriggerStay compares twice its speed with
 * speedLimit and applies one penalty per pass; damageReceived latches it and OnTriggerExit rearms
 * it. A penalty shows a negative coin notification, marks the rule as ignored, counts a signal
 * offence, refreshes the damage display, and ends the game when no damage remains and revive is
 * off.
 */
using System;
using UnityEngine;

public class MinSpeedLimit : MonoBehaviour {
	public bool isMinSpeedLimit;
	public bool isMaxSpeedLimit;
	public int speedLimit=50;
	public string msg1;
	public string msg2;
	private bool damageReceived=false;
	private bool noDamagepurchased;
	private VehicleControl car;
	private string[] texts = new string[] {"Careful! You’ll ruin the car.", "Ouch! We could’ve gotten hurt."};
	private string reason="Don't break the speed limit! max";
	private string minReason="Don't break the speed limit! min";
	// Use this for initialization
	void Start () {
		noDamagepurchased=GameConstants.ComboPurchased;

		if(GameManager.gameManager!=null){
			if(GameManager.gameManager.CompanionSelect.justin){
				msg1="When you miss the speed limit sign, you lose a life.";
				msg2="Careful! You’re down to last life.";
			}
			else{
				msg1=texts[UnityEngine.Random.Range(0, texts.Length)];
				msg2="Careful! You’re down to last life.";
			}
			car = GameManager.gameManager.myCar;
		}
	}



	/// <summary>
	/// The first stay frame with no cached car only looks the car up and returns, so the check
	/// starts on the next frame. isMinSpeedLimit is tested first, so a sign with both flags set
	/// acts only as a minimum limit.
	/// </summary>
	void OnTriggerStay (Collider col) {
		if(col.gameObject.tag == "Car"){
			if(car == null){
				car = FindObjectOfType<VehicleControl>();
				return;
			}
			if (isMinSpeedLimit) {
				// With speedLimit 50, a car.speed of 20 gives 40, which is below the limit, so the
				// penalty applies. The latch stops it from repeating every frame.
				if ((car.speed*2) < speedLimit && !damageReceived) {
					if (GameManager.gameManager == null) {
						return;
					}
					CustomPlayerController player = GameManager.gameManager.myCar.GetComponent<CustomPlayerController> ();
					if (UIManager.ui != null) {
						UIManager.ui.ShowRewardPenaltyNotification (-RALVENIXGameConstants.RoadSignsCoinsPenalty, minReason);
					}

					GameManager.gameManager.ignoredRule = true;
					GameConstants.signaldemage++;
					GameManager.gameManager.notificationTime = 5;
					damageReceived = true;
					
					if (UIManager.ui != null) {
						UIManager.ui.UpdateDamage ();
					}
					// This is read after UpdateDamage, so it sees whatever value that call leaves.
					if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn) {
						GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
					}
				}
			} else if (isMaxSpeedLimit) {
				if ((car.speed*2) > speedLimit && !damageReceived) {
					if (GameManager.gameManager == null) {
						return;
					}

					CustomPlayerController player = GameManager.gameManager.myCar.GetComponent<CustomPlayerController> ();

					if (UIManager.ui != null) {
						UIManager.ui.ShowRewardPenaltyNotification (-RALVENIXGameConstants.RoadSignsCoinsPenalty, reason);
					}


					GameManager.gameManager.ignoredRule = true;
					GameConstants.signaldemage++;
					GameManager.gameManager.notificationTime = 5;
					damageReceived = true;
					
					if (UIManager.ui != null) {
						UIManager.ui.UpdateDamage ();
					}
					if (GameManager.gameManager.currentDamage <= 0 &&!GameConstants.isReviveOn) {
						GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
					}
				}

			}


		}
	}

	void OnTriggerExit (Collider col) {
		if(col.gameObject.tag == "Car"){
			damageReceived=false;
		}
	}


}
