/*
 * Penalises the car once per pass when twice its speed exceeds speedLimit while it stays in this
 * zone. damageReceived latches the penalty and OnTriggerExit rearms it.
 */
using System;
using UnityEngine;

public class SpeedLimits : MonoBehaviour {
	public int speedLimit=50;
	public string msg1;
	public string msg2;
	private bool damageReceived=false;
	private bool noDamagepurchased;
	private VehicleControl car;
	private string[] texts = new string[] {"Careful! You’ll ruin the car.", "Ouch! We could’ve gotten hurt."};
	private string reason="Speed limit exceeded!";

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
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerStay (Collider col) {
		if(col.gameObject.tag == "Car"){
			// The first frame without a cached car only finds the car and returns, so checking
			// begins on the next frame.
			if(car == null){
				car = FindObjectOfType<VehicleControl>();
				return;
			}

			// With speedLimit 50, a car.speed of 26 gives 52, which is over the limit. A car.speed
			// of 25 gives exactly 50 and passes.
			if ((car.speed*2) > speedLimit && !damageReceived) {
				if (GameManager.gameManager == null) {
					return;
				}

				print ("car speed" + (car.speed * 2) + " speed limit " + speedLimit);


				CustomPlayerController player = GameManager.gameManager.myCar.GetComponent<CustomPlayerController> ();

				// In free mode the rule is not marked as ignored and no offence is counted. The
				// latch is still set below, and the damage refresh and lose check still run.
				if (!GameManager.gameManager.isFreeMode) {
					damageReceived = true;
					print("duducted from speed limit "+ col.gameObject.name+ " this name "+ gameObject.name);
					GameManager.gameManager.ignoredRule = true;
					GameConstants.signaldemage++;
					GameManager.gameManager.notificationTime = 5;
				}

				damageReceived = true;
				UIManager.ui.UpdateDamage ();
				if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn) {
					GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
					print("death from here");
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
