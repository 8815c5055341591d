// Stand-in for the car-physics asset (not its code): no physics runs here; the host sets speed,
// and steering input is kept as the asset would keep it.
using System;
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	[Serializable]
	public class CarSetting
	{
		public float stiffness = 3f;
	}

	public CarSetting carSetting = new CarSetting();
	public float speed;
	public float steer;
	public bool isLeftBlinkerOn;
	public bool isRightBlinkerOn;

	public void CarSteer(float value) { steer = Mathf.Clamp(value, -1f, 1f); }
}
