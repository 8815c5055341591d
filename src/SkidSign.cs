/*
 * Makes the road slippery while the car is in this zone: below speed 20 stiffness stays at 3, at
 * 20 or more it drops to 0.5, and leaving the zone restores 3.
 */
using UnityEngine;

public class SkidSign : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerStay (Collider col) {
		if(col.gameObject.tag == "Car"){
			if(GameManager.gameManager.myCar.speed < 20f){
				GameManager.gameManager.myCar.carSetting.stiffness = 3f;
			}else{
				GameManager.gameManager.myCar.carSetting.stiffness = 0.5f;
			}

		}
	}

	void OnTriggerExit (Collider col) {
		if(col.gameObject.tag == "Car"){
			GameManager.gameManager.myCar.carSetting.stiffness = 3f;
		}
	}
}
