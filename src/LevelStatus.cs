/*
 * Sets up one level button from its GameObject's name. The digits that follow the leading letters
 * give the level number, which is used to read the star count and unlock state from ScoreManager.
 * Unlocked buttons are interactable and show three star images, lit according to the count. Locked
 * buttons show their lock child, hide the stars and disable the Animator.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;


public class LevelStatus : MonoBehaviour
{

	protected int stars;
	public GameObject[] star;
	public GameObject LockImg;
	public Sprite StarON;
	public Sprite StarOff;
	int CurrentLevelNumber;


	// Use this for initialization
	void Start ()
	{
		// Only the first run of letters and digits is read. For example, Level12 gives 12, and a
		// name with no digits leaves Numeric empty, which Convert.ToInt16 rejects.
		Regex regex = new Regex (@"(?<Alpha>[a-zA-Z_]*)(?<Numeric>[0-9]*)");
		Match match = regex.Match (this.gameObject.name);

		string Alpha = match.Groups ["Alpha"].Value;
		string Numeric = match.Groups ["Numeric"].Value;

		LockImg = this.transform.FindChild ("lock").gameObject;
		stars = ScoreManager.GetStarsFor (Convert.ToInt16 (Numeric));


		CurrentLevelNumber = Convert.ToInt16 (Numeric);

		if (ScoreManager.IsLevelUnlocked (Convert.ToInt16 (Numeric))) {
			Unlock ();
		} else {
			Lock ();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Unlock effect
	/// </summary>
	void Unlock ()
	{
		this.GetComponent<Button> ().interactable = true;
		if (LockImg != null) {
			LockImg.SetActive (false);
		}
		star [0].SetActive (true);
		star [1].SetActive (true);
		star [2].SetActive (true);

		// A star count outside 0 to 3 matches no case, so the images keep the sprites they already
		// had.
		switch (stars) {
		case 0:
			star [0].GetComponent<Image> ().sprite = StarOff;
			star [1].GetComponent<Image> ().sprite = StarOff;
			star [2].GetComponent<Image> ().sprite = StarOff;
			break;
		case 1:
			star [0].GetComponent<Image> ().sprite = StarON;
			star [1].GetComponent<Image> ().sprite = StarOff;
			star [2].GetComponent<Image> ().sprite = StarOff;
			break;
		case 2:
			star [0].GetComponent<Image> ().sprite = StarON;
			star [1].GetComponent<Image> ().sprite = StarON;
			star [2].GetComponent<Image> ().sprite = StarOff;
			break;
		case 3:
			star [0].GetComponent<Image> ().sprite = StarON;
			star [1].GetComponent<Image> ().sprite = StarON;
			star [2].GetComponent<Image> ().sprite = StarON;
			break;
		}
	}

	/// <summary>
	/// Lock effect
	/// </summary>
	void Lock ()
	{
		if (LockImg != null) {
			LockImg.SetActive (true);
		}
		this.GetComponent<Button> ().interactable = false;
		this.GetComponent<Animator> ().enabled = false;
		star [0].SetActive (false);
		star [1].SetActive (false);
		star [2].SetActive (false);

	}
}
