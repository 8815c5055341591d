using System;
using Prime31;
using UnityEngine;

/// <summary>
/// Rewards a car that slows to a stop, or to yield speed, inside this zone. OnTriggerEnter caches
/// the car's VehicleControl. OnTriggerStay watches its speed and, once it is low enough, hides
/// myChild and gives the reward. OnTriggerExit clears the cached car and reactivates myChild.
/// Objects flagged isStopper ignore all of this.
/// </summary>
public class StopSign : MonoBehaviour {
	public bool carStopped=false;
	public VehicleControl playerCar;
	public bool isStopper;
	public bool disableAfterStop;
	public string msg1;
	public string msg2;
	public bool instantGameOver;
	public bool isYieldStopSign;
	public Transform myChild;
	public bool collidedWithWrongSide;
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
		if (myChild != null) {
			// myChild becomes a sibling under the same parent, so it no longer moves with this
			// object. It is still switched off when the reward step deactivates that parent.
			myChild.parent=transform.parent;
		}
	}



	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter (Collider col) {
		// With the combo purchased, no car is cached here, so the stay handler has nothing to
		// check unless a car was already set.
		if (GameConstants.ComboPurchased) {
			return;
		}

		if(col.gameObject.tag == "Car" && !isStopper){
			playerCar = col.transform.parent.parent.GetComponent<VehicleControl>();		
		}

	}

	void OnTriggerStay (Collider col) {
		if(col.gameObject.tag == "Car" && !isStopper && playerCar != null){
			if(isYieldStopSign){
				// Yield signs count as obeyed at speed 20 or below, while stop signs need 1 or
				// below.
				if(playerCar.speed <= 20f){
					carStopped = true;
					if (myChild != null) {
						myChild.gameObject.SetActive(false);
					}
					if(!rewarded && !collidedWithWrongSide){
						rewarded=true;
						collidedWithWrongSide = true;
						transform.parent.gameObject.SetActive(false);
						UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.RoadSignsCoinsReward, "Yield sign followed!");
					}
				}
			}else{
				if(playerCar.speed <= 1f){
					carStopped = true;
					if (myChild != null) {
						myChild.gameObject.SetActive(false);
					}
					if(!rewarded && !collidedWithWrongSide){
						transform.parent.gameObject.SetActive(false);
						collidedWithWrongSide = true;
						rewarded=true;
						if(UIManager.ui != null){
							UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.RoadSignsCoinsReward, "Stop sign followed!");
						}
					}
				}
			}


		}
	}

	void OnTriggerExit (Collider col) {
		if(col.gameObject.tag == "Car" && !isStopper ){
			collidedWithWrongSide = false;
			print ("Car Stopped "+col.gameObject.name);
			playerCar = null;
			carStopped = false;
			if (myChild != null) {
				myChild.gameObject.SetActive(true);
				myChild.gameObject.GetComponent<StopSign>().carStopped = false;
			}
		}
	}
}
