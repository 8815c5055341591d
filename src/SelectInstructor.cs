/*
 * Manages the character-choice screen, where each tick object in Chosen_CharacterTick marks one of
 * four characters by index. The continue button stays disabled and dimmed until a choice exists.
 * Start restores the stored choice when a saved key is present, and SelectCharacter records a new
 * choice by index and enables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class SelectInstructor : MonoBehaviour {

    public GameObject[]          Chosen_CharacterTick;
    public Button                ContinueCharacterSelection;
    public Text                  ContinueBtnText;

	// Use this for initialization
	void Start () {
        if(PlayerPrefs.HasKey("CurrentlyChosenCharacter"))
            UpdateCharacterInfo();
        else
        {
            ContinueCharacterSelection.interactable = false;
            ContinueBtnText.color = new Color(0, 0, 0, 0.25f);
        }
	}

    private void UpdateCharacterInfo()
    {
        // A stored name outside the four known ones leaves -1, so every tick is switched off.
        int CharacterType = -1;

        switch(RALVENIXGameConstants.CurrentlyChosenCharacter){
        case "Amelia":
                CharacterType = 0;
            break;
        case "Daniel":
                CharacterType = 1;
            break;
        case "Emma":
                CharacterType = 2;
            break;
        case "Jason":
                CharacterType = 3;
            break;
        }

        for (int i = 0; i < Chosen_CharacterTick.Length; i++)
        {
            if(i == CharacterType)
                Chosen_CharacterTick[i].SetActive(true);
            else
                Chosen_CharacterTick[i].SetActive(false);
        }
    }

    /// <summary>
    /// TickNo values 0 to 3 map onto the four names in the same order that UpdateCharacterInfo
    /// reads them. Any other value keeps the previous name, yet still clears every tick and enables
    /// continue.
    /// </summary>
    public void SelectCharacter(int TickNo)
    {
        switch(TickNo){
        case 0:
			RALVENIXGameConstants.CurrentlyChosenCharacter = "Amelia";
            break;
        case 1:
			RALVENIXGameConstants.CurrentlyChosenCharacter = "Daniel";
            break;
        case 2:
			RALVENIXGameConstants.CurrentlyChosenCharacter = "Emma";
            break;
        case 3:
			RALVENIXGameConstants.CurrentlyChosenCharacter = "Jason";
            break;
        }

        for (int i = 0; i < Chosen_CharacterTick.Length; i++)
        {
            if(i == TickNo)
                Chosen_CharacterTick[i].SetActive(true);
            else
                Chosen_CharacterTick[i].SetActive(false);
        }

        ContinueCharacterSelection.interactable = true;
        ContinueBtnText.color = new Color(0, 0, 0, 1);
    }
}
