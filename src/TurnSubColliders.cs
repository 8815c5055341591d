using Prime31;
using UnityEngine;

/// <summary>
/// Checks blinker use at a crossing built from sub-colliders under a parent BlinkerReward. While
/// the parent is inactive, entering a sub-collider marks it as the entry side. Once the parent is
/// active, entering another sub-collider grants the coin reward if the blinker matches the marked
/// neighbour.
/// </summary>
public class TurnSubColliders : MonoBehaviour {
	private BlinkerReward rewardCol;
	public TurnSubColliders leftSide;
	public TurnSubColliders rightSide;
	public TurnSubColliders straightSide;
	public bool enterFromThisSide;
	private string reason="Use correct blinkers at cross roads!";
	private string rewardReason="Blinkers used correctly!";
	// Use this for initialization
	void Start () {
		rewardCol = transform.parent.GetComponent<BlinkerReward>();
	}
	
	void OnTriggerEnter (Collider col) {
		if(col.gameObject.tag == "Car"){
			if(!rewardCol.isActive && rewardCol!=null){
				enterFromThisSide=true;
				return;
			}
			// For example, a car that entered through the collider linked as rightSide and arrives
			// here with the left blinker on gets the reward added to its stored coin balance, and
			// the reward is shown.
			if(rewardCol.myCar.isLeftBlinkerOn && rightSide.enterFromThisSide){
				print("Correct left");
				Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE,ScoreManager.GetCoinBalance()+ RALVENIXGameConstants.BlinkersCoinsReward);
				UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.BlinkersCoinsReward, rewardReason);
			}else
			if(rewardCol.myCar.isRightBlinkerOn && leftSide.enterFromThisSide){
				print("Correct right");
				Prime31.P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE,ScoreManager.GetCoinBalance()+ RALVENIXGameConstants.BlinkersCoinsReward);
				UIManager.ui.ShowRewardPenaltyNotification(RALVENIXGameConstants.BlinkersCoinsReward, rewardReason);
			}
		}
	}

}
