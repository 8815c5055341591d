using UnityEngine;

/// <summary>
/// Cache of the promo ("yoyo") images shown on the game-over screen; yoyoLoaded is set once they
/// are stored under persistentDataPath.
/// </summary>
public class RALVENIXYoYocaching : MonoBehaviour {
	public static bool yoyoLoaded;
}
