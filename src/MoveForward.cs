using UnityEngine;

/// <summary>
/// Walks a pedestrian straight ahead while enabled.
/// </summary>
public class MoveForward : MonoBehaviour {

	public float speed = 1.5f;

	void Update () {
		float heading = transform.eulerAngles.y * Mathf.Deg2Rad;
		transform.position = transform.position + new Vector3 (Mathf.Sin (heading), 0, Mathf.Cos (heading)) * (speed * Time.deltaTime);
	}
}
