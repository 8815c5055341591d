/*
 * Loads and unloads scenes as the car drives through trigger zones, with each zone's flags
 * choosing what happens. A fade zone saves the car's pose and velocity and the camera's pose in
 * GameConstants, then replaces the scene. Other zones add the city or road-sign scenes if their
 * root objects are missing, or unload those scenes two seconds later.
 */
using System.Collections;
using UnityEngine;

public class SeamlessLevelManager : MonoBehaviour {

	public bool createCity;
	public bool createRoadSigns;
	public bool destroyCity;
	public bool destroyRoadSigns;
	public bool isFade;
	// Use this for initialization
	void Start () {
		if(GameObject.Find("HS_Tunnel_Part") == null){
			UnityEngine.Application.LoadLevelAdditiveAsync("HS_TunnelPart");
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Car"){
			if(isFade){
				
				print (FindObjectOfType<VehicleControl>().transform.position);
				GameConstants.constants.keepPlayerStats=true;
				// The collider sits two levels below the object that carries the car's transform
				// and Rigidbody, hence parent.parent.
				GameConstants.constants.playerPos = col.transform.parent.parent.position;
				GameConstants.constants.playerRot = col.transform.parent.parent.eulerAngles;
				GameConstants.constants.cameraPos = Camera.main.transform.position;
				GameConstants.constants.cameraRot = Camera.main.transform.eulerAngles;
				GameConstants.constants.playerVelocity = col.transform.parent.parent.GetComponent<Rigidbody>().velocity;

				UnityEngine.Application.LoadLevelAsync("cityday");
				// Build index 140 is queued after the city's load, so it is added on top of the
				// loaded city instead of being replaced by it.
				UnityEngine.Application.LoadLevelAdditiveAsync(140);
				// Returning here means a fade zone ignores its create and destroy flags.
				return;
			}
			if(createCity){
				StartCoroutine("LoadCity");
			}
			if(createRoadSigns){
				StartCoroutine("LoadRoadSigns");
			}
			if(destroyCity){
				Invoke("DestroyCity",2f);
			}
			if(destroyRoadSigns){
				Invoke("DestroyRoadSigns",2f);
			}
		}
	}

	void DestroyCity(){
		UnityEngine.SceneManagement.SceneManager.UnloadScene("cityday");
		// This clears any other pending call queued by a second entry within the two-second delay,
		// so the scene is unloaded once.
		CancelInvoke("DestroyCity");
	}

	void DestroyRoadSigns(){
		UnityEngine.SceneManagement.SceneManager.UnloadScene("roadsigns");
		CancelInvoke("DestroyRoadSigns");
	}

	IEnumerator LoadCity(){
		if(GameObject.Find("City") == null){
			UnityEngine.Application.LoadLevelAdditiveAsync("cityday");
		}
		yield return new WaitForSeconds(0.01f);
	}

	IEnumerator LoadRoadSigns(){
		if(GameObject.Find("RoadSigns") == null){
			UnityEngine.Application.LoadLevelAdditiveAsync("roadsigns");
		}
		yield return new WaitForSeconds(0.01f);
	}
}
