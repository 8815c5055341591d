using System.Collections;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Fetches the game's dynamic data at start-up from gameDataURL and vehicleDataURL: the coin tables
/// a level win pays from (the per-car star coins, the academy and license test tables). Each table
/// is kept under its own name with PlayerPrefsX, where GameManager and CoinCalculator read it.
/// </summary>
public class GameDataLoader : MonoBehaviour {

	void Start () {
		StartCoroutine (Load (RALVENIXGameConstants.gameDataURL));
		StartCoroutine (Load (RALVENIXGameConstants.vehicleDataURL));
	}

	IEnumerator Load (string url) {
		WWW www = new WWW (url);
		while (!www.isDone) {
			yield return null;
		}
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.LogWarning ("Game data not loaded from " + url + ": " + www.error);
			yield break;
		}
		JSONNode data = JSONNode.Parse (www.text);
		foreach (string table in data.Keys) {
			int[] values = new int[data [table].Count];
			for (int i = 0; i < values.Length; i++) {
				values [i] = data [table] [i].AsInt;
			}
			PlayerPrefsX.SetIntArray (table, values);
		}
		PlayerPrefs.Save ();
		RALVENIXGameConstants.isLevelDynamicDataLoaded = true;
	}
}
