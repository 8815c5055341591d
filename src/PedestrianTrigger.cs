using UnityEngine;

public class PedestrianTrigger : MonoBehaviour {

	public PedestrianRoadSign myPedestrian;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The car entering this zone starts the linked pedestrian walking and enables its movement.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="Car"){
			myPedestrian.StartPedestrian ();
			myPedestrian.GetComponent<MoveForward>().enabled=true;
			myPedestrian.GetComponent<SmartPedestrian>().enabled=true;
		}
	}
}
