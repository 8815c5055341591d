using UnityEngine;

/// <summary>
/// The coin store opened additively over a screen; storePanelActiveNum says which panel it opens on.
/// </summary>
public class Store : MonoBehaviour {
	public static int storePanelActiveNum;
}
