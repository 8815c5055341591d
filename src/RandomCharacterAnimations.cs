/*
 * On each enable, sets the Animator's AnimIndex to a random whole number from 0 to
 * numberOfAnimationsAvailable minus one.
 */
using UnityEngine;

public class RandomCharacterAnimations : MonoBehaviour {
    private Animator characterAnimator;

    public int numberOfAnimationsAvailable;
// Use this for initialization
    void OnEnable () {
       
        characterAnimator = GetComponent<Animator>();

        PlayAnimation(Random.Range(0, numberOfAnimationsAvailable));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void PlayAnimation(int animIndex) {
        // A failure to set the parameter is logged as a warning rather than thrown.
        try {
        characterAnimator.SetInteger("AnimIndex", animIndex);
        }catch(System.Exception ex) {
            Debug.LogWarning("Exception animating character. ERROR: " + ex);
        }
    }
}
