using System;
using UnityEngine;

/// <summary>
/// Pairs an outer zone with a child stopper zone to penalise a car that does not stop. The outer
/// zone caches the car and, once its speed drops to the stop or yield threshold, deactivates its
/// first child so that trigger cannot fire. Leaving the outer zone reactivates the child and clears
/// its carStopped. A stopper that the car reaches while it is still active applies the penalty.
/// </summary>
public class StopSign1 : MonoBehaviour {
	public bool carStopped=false;
	public VehicleControl playerCar;
	public bool isStopper;
	public bool disableAfterStop;
	public string msg1;
	public string msg2;
	public bool instantGameOver;
	public bool isYieldStopSign;
	public Transform myChild;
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
		// A non-stopper needs at least one child, because GetChild(0) throws otherwise.
		if(!isStopper)
			myChild = transform.GetChild(0);
	}

	

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter (Collider col) {
		if(GameConstants.ComboPurchased){
			return;
		}
		
		if(col.gameObject.tag == "Car" && !isStopper){
			playerCar = col.transform.parent.parent.GetComponent<VehicleControl>();		
		}
		if(isStopper && col.gameObject.tag == "Car"){
			// carStopped is set once the penalty is applied, so a stopper charges only once until
			// the outer zone's exit clears it.
			if(carStopped){
				return;
			}
			if (GameManager.gameManager == null) {
				return;
			}
			CustomPlayerController player = GameManager.gameManager.myCar.GetComponent<CustomPlayerController> ();
			
			GameManager.gameManager.ignoredRule = true;
			GameConstants.signaldemage++;
			GameManager.gameManager.notificationTime =5;

			// instantGameOver sets the lose state at once, ahead of the revive check below.
			if(instantGameOver)
			{
				GameManager.gameManager.currentDamage=0;
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
				print ("here");
			}
			UIManager.ui.UpdateDamage ();
			if (GameManager.gameManager.currentDamage <= 0  &&!GameConstants.isReviveOn) {
				GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
				print("death from here");
			}
			carStopped = true;
			// disableAfterStop hides the stopper itself, and the outer zone's exit turns it back
			// on.
			if(disableAfterStop)
				gameObject.SetActive(false);
		}

	}

	void OnTriggerStay (Collider col) {
		if(col.gameObject.tag == "Car" && !isStopper && playerCar != null){
			if(isYieldStopSign){
				if(playerCar.speed <= 20f){
					carStopped = true;
					if (myChild != null) {
						myChild.gameObject.SetActive(false);
					}
				}
			}else{
				if(playerCar.speed <= 1f){
					carStopped = true;
					if (myChild != null) {
						myChild.gameObject.SetActive(false);
					}
				}
			}


		}
	}

	void OnTriggerExit (Collider col) {
		if(col.gameObject.tag == "Car" && !isStopper ){
			playerCar = null;
			carStopped = false;
			if (myChild != null) {
				myChild.gameObject.SetActive(true);
				myChild.gameObject.GetComponent<StopSign1>().carStopped = false;
			}
		}
	}
}
