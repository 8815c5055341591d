using UnityEngine;

/// <summary>
/// When the car enters, activates the train object, enables every train animator and fires OpenGate
/// on the first two, so allTrainAnimators needs at least two entries.
/// </summary>
public class Train_Trigger : MonoBehaviour {
	public Animator[] allTrainAnimators;
	public GameObject trainObject;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider col) {
		if(col.gameObject.tag == "Car"){
			ToggleTrain(true);
			for (int i = 0; i < allTrainAnimators.Length; i++) {
				allTrainAnimators[i].enabled=true;
			}

			allTrainAnimators[0].SetTrigger("OpenGate");
			allTrainAnimators[1].SetTrigger("OpenGate");
		}
	}

	public void ToggleTrain(bool isOn){
		trainObject.SetActive(isOn);
	}
}
