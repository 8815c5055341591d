using UnityEngine;

/// <summary>
/// Detector set active when the car enters; an exit-area child clears its parent's flag.
/// </summary>
public class TurnRestriction : MonoBehaviour {
	public bool isDetector;
	public bool isActive=false;
	public bool isExitArea;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnTriggerEnter (Collider col) {
		if(col.gameObject.tag == "Car"){
			
			// This flag is never cleared here; only an exit-area child resets it on the parent.
			isActive = true;
		}
	}

	void OnTriggerExit (Collider col) {
		if(col.gameObject.tag == "Car" && isExitArea){

			transform.parent.GetComponent<TurnRestriction>().isActive=false;
		}
	}


}
