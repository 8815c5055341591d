/*
 * In License mode, sets this map blip's Image to the sprite whose name contains the level's
 * character name in lower case. A blip named Character uses RALVENIXGameConstants.startLevelNo.
 * Any other blip takes its level number from its own object name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DynamicBlips : MonoBehaviour {
    public List<Sprite> allBlipIcons = new List<Sprite>();
    // Use this for initialization
    void Start () {
		if(RALVENIXGameConstants.GameMode == "License") {
            ApplyBlips();
        }
	}

    public void ApplyBlips() {
        
        if(gameObject.name != "Character") {
            if(gameObject.activeSelf) {
                // The object name must parse as a level number; a blip named 7 reads
                // CrazyCharacter[6]. Inactive blips are left unchanged.
                int levelNo = int.Parse(gameObject.name);
                for(int i = 0;i<allBlipIcons.Count;i++) {
                    if(allBlipIcons[i].name.Contains(
                        GameConstants.CrazyCharacter[levelNo-1].ToLower())) {
                            // If several sprites match, the last one in the list wins.
                            gameObject.GetComponent<Image>().sprite = allBlipIcons[i];
                    }
                }
            }
        }
        else {
           Debug.Log("Game Object Name : " + gameObject.name);
           Debug.Log("Char Name: " + GameConstants.CrazyCharacter[RALVENIXGameConstants.startLevelNo - 1].ToLower());
           for(int i = 0;i<allBlipIcons.Count;i++) {
               if(allBlipIcons[i].name.Contains(
                   GameConstants.CrazyCharacter[RALVENIXGameConstants.startLevelNo-1].ToLower())) {
                       gameObject.GetComponent<Image>().sprite = allBlipIcons[i];
                       Debug.Log("Setting Blip: " + allBlipIcons[i].name);
               }
           }
        }
    }


    // Update is called once per frame
    void Update () {
		
	}
}
