using UnityEngine;

/// <summary>
/// Level-end panel of the HUD; loseScreen holds the title, subtitle, icon and reason texts, in
/// that child order.
/// </summary>
public class LevelEnd : MonoBehaviour {
	public GameObject loseScreen;
}
