using UnityEngine;

public class Cattle : MonoBehaviour {

	public Animator myAnimator;
	
	/// <summary>
	/// Every Cattle listens to one static event while enabled, so any car trigger moves all of them.
	/// </summary>
	private void OnEnable() {
        CattleMove.cattleMoveEvent.AddListener(MoveCattle);
    }

    private void OnDisable() {
        CattleMove.cattleMoveEvent.RemoveListener(MoveCattle);
    }

    void MoveCattle() {
        myAnimator.SetTrigger("Move");
    }

}
