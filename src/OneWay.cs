/*
 * Penalises a car that enters this zone without having first passed through a child trigger. Child
 * objects with isTrigger set raise isTriggered on their parent's component while the car is inside
 * them, and clear it when the car leaves. The parent applies the penalty only when the car enters
 * while that flag is clear. Turn-restriction signs deduct damage only while their linked detector
 * is active.
 */
using System;
using UnityEngine;

public class OneWay : MonoBehaviour {
	public bool isTriggered=false;
	public bool isTrigger;
	public bool instantGameOver;
	public bool isTurnRestriction;
	public bool isDoNotPass;
	public bool isNoUTurn;

	public TurnRestriction myTurnDetector;
	public bool isStopSign;
	public string msg1;
	public string msg2;
	private bool rewarded=false;
	private string[] texts = new string[] {"Careful! You’ll ruin the car.", "Ouch! We could’ve gotten hurt."};

	// Use this for initialization
	void Start () {
		if(GameManager.gameManager!=null){
			if(GameManager.gameManager.CompanionSelect.justin){
				msg1="Watch it! You’ll lose a life if you don’t follow the road sign.";
				msg2="Careful! You’re down to last life.";
			}
			else{
				msg1=texts[UnityEngine.Random.Range(0, texts.Length)];
				msg2="Careful! You’re down to last life.";
			}

		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider col) {
		if(col.gameObject.tag == "Car" && isTrigger){
			transform.parent.GetComponent<OneWay>().isTriggered=true;
		}

		// rewarded is set only for non-turn-restriction signs and is never cleared. A plain sign
		// therefore charges once for the component's lifetime, while a turn restriction can charge
		// on every entry.
		if(col.gameObject.tag == "Car" && !isTriggered && !isTrigger && !rewarded){
			CustomPlayerController player = GameManager.gameManager.myCar.GetComponent<CustomPlayerController> ();

			if(!isTurnRestriction){
				rewarded=true;
			}

			GameManager.gameManager.ignoredRule = true;

			if (GameManager.gameManager == null) {
				return;
			}

			if(!isTurnRestriction){
				Damage ();
			}else{
				if (myTurnDetector.isActive) {
					Damage ();
				}
			}	

			GameConstants.signaldemage++;
			print("taking signal damage");
			player.noDamage = true;
		}
	}

	/// <summary>
	/// instantGameOver zeroes currentDamage before the display refresh, so the lose check that
	/// follows fires unless revive is on.
	/// </summary>
	void Damage(){
		GameManager.gameManager.notificationTime =5;

		if (instantGameOver) {
			GameManager.gameManager.currentDamage = 0;
		}

		UIManager.ui.UpdateDamage();
		if (GameManager.gameManager.currentDamage <= 0 && !GameConstants.isReviveOn) {
			GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
			print ("death from here");
		}
	}

	void OnTriggerExit (Collider col) {
		if(col.gameObject.tag == "Car" && isTrigger){
			transform.parent.GetComponent<OneWay>().isTriggered=false;
		}
		if(col.gameObject.tag == "Car" && !isTrigger){
			isTriggered=false;
		}
	}


}
