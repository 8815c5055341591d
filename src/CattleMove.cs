/*
 * Invokes the shared static cattle event whenever a collider tagged Car enters this trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class CattleMove : MonoBehaviour {

	public static UnityEvent cattleMoveEvent = new UnityEvent();
	
	void OnTriggerEnter(Collider other) {
        if(other.tag == "Car") {
            cattleMoveEvent.Invoke();
        }
    }
}
