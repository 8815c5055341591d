// Stand-in for the MouseOrbitImproved camera script (not its code): the garage camera's orbit
// around the base that holds the shown car; ResetPos returns to the starting angles.
using UnityEngine;

public class MouseOrbitImproved : MonoBehaviour
{
	public Transform garageBaseObject;
	public float x;
	public float y;

	public void ResetPos()
	{
		x = 0;
		y = 0;
		transform.localEulerAngles = Vector3.zero;
	}
}
