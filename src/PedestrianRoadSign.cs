/*
 * Drives a pedestrian's walking animation through the Animator's walking bool, starting idle. An
 * external trigger calls StartPedestrian, and touching a Stop-tagged collider stops the walk and
 * disables its MoveForward and SmartPedestrian movement.
 */
using UnityEngine;

public class PedestrianRoadSign : MonoBehaviour {
	private Animator animator;

	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator> ();
		animator.SetBool ("walking",false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void StartPedestrian(){
		animator.SetBool ("walking",true);

	}
	public void StopPedestrin(){
		animator.SetBool ("walking",false);
	}

	void OnTriggerEnter(Collider col){
		print ("pedestrian collided with "+col.gameObject.tag+" "+col.gameObject.name);
		if(col.gameObject.tag=="Stop"){
			StopPedestrin ();
			gameObject.GetComponent<MoveForward>().enabled=false;
			gameObject.GetComponent<SmartPedestrian>().enabled=false;
		}
	}
}
