using UnityEngine;

/// <summary>
/// A walking pedestrian (enabled by its crossing's trigger). A car that hits it ends the level:
/// the pedestrian falls down and the game over says why.
/// </summary>
public class SmartPedestrian : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if (!enabled || col.gameObject.tag != "Car" || GameManager.gameManager == null) {
			return;
		}
		GetComponent<Animator> ().runtimeAnimatorController = GameManager.gameManager.pedestrianFallDownAnimatorController;
		GetComponent<MoveForward> ().enabled = false;
		enabled = false;
		RALVENIXGameConstants.gameOverByPedestrian = true;
		GameManager.gameManager.currentDamage = 0;
		GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAMELOSE;
	}
}
