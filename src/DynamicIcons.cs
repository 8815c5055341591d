/*
 * Fills in the current level's car icon, unlock text, coin price, character portrait and character
 * name. The level comes from RALVENIXGameConstants.startLevelNo. The car comes from
 * GameConstants.CrazyCarName in License mode, or from the saved CurrentCar in FreeDrive. The three
 * parts sit in separate try blocks, so an exception in one is logged as a warning and the later
 * parts still run.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DynamicIcons : MonoBehaviour {
    public Image currentCarIcon;
    public Image carPurchasedIcon;
    public Text characterName;
    public Text carPurchasedText;
    public Text carUnlockCoins;

    public static DynamicIcons instance;
    public List<Sprite> allCarIcons = new List<Sprite>();
    public List<GameObject> allCharacterIcons = new List<GameObject>();

    void Awake() {
        // Whichever instance awoke most recently is the one reached through instance.
        instance = this;
    }

    public void ApplyCurrentIcons() {
        int index = RALVENIXGameConstants.startLevelNo-1;
        try {
        if(currentCarIcon != null && allCarIcons.Count>0) {
            for(int i = 0;i<allCarIcons.Count;i++) {
                // Matching is by substring of the sprite name, so a later match overwrites an
                // earlier one.
                if(allCarIcons[i].name.Contains(
                    GameConstants.CrazyCarName[index]) && RALVENIXGameConstants.GameMode == "License") {
                        currentCarIcon.sprite = allCarIcons[i];
                        carPurchasedIcon.sprite = allCarIcons[i];
                        carPurchasedText.text = "You Have Unlocked a \n" + 
                            GameConstants.CrazyCarName[index];
                }
                else if(allCarIcons[i].name.Contains(
                    PlayerPrefs.GetString("CurrentCar")) && RALVENIXGameConstants.GameMode == "FreeDrive") {
                        currentCarIcon.sprite = allCarIcons[i];
                        carPurchasedIcon.sprite = allCarIcons[i];
                        carPurchasedText.text = "You Have Unlocked a \n" + 
                            PlayerPrefs.GetString("CurrentCar");
                }
            }
        }
        // The price shown belongs to the car whose name appears in currentCarIcon's sprite name.
        // That sprite is read even when no match above changed it.
        for(int i = 0;i<CarProperties._instance.Cars.Length;i++) {
            if(currentCarIcon.sprite.name.Contains(CarProperties._instance.Cars[i]._CarName) && 
                carUnlockCoins != null) {
                carUnlockCoins.text = CarProperties._instance.Cars[i].CoinValue.ToString();
            }
        }
        }
        catch(System.Exception ex) {
            Debug.LogWarning("Dynamic Car Icons Exception: " + ex);
        }
        try {
        if(allCharacterIcons.Count>0) {
            // All portraits are hidden first, so only those whose name contains the level's
            // character end up visible.
            foreach(GameObject go in allCharacterIcons) {
                go.SetActive(false);
            }
            for(int i = 0;i<allCharacterIcons.Count;i++) {
                if(allCharacterIcons[i].name.Contains(
                    GameConstants.CrazyCharacter[index])) {
                        allCharacterIcons[i].SetActive(true);
                }
            }
        }
        }
        catch(System.Exception ex) {
            Debug.LogWarning("Dynamic Character Icons Exception: " + ex);
        }

        try {
        if(characterName != null) {
        // Uses the same 0-based index as above; for example, startLevelNo 3 reads
        // CrazyCharacter[2].
        characterName.text = GameConstants.CrazyCharacter[index];
        }
        }
        catch(System.Exception ex) {
            Debug.LogWarning("Dynamic Character Names Exception: " + ex);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
