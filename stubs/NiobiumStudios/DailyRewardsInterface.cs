// Stand-in for the NiobiumStudios daily-rewards plugin's screen (not its code): the canvas the
// game shows again, and the event raised when a reward is claimed.
using UnityEngine;
using UnityEngine.Events;

namespace NiobiumStudios
{
	public class DailyRewardsInterface : MonoBehaviour
	{
		public static UnityEvent interimScreenCameraEvent = new UnityEvent();

		public GameObject canvas;
	}
}
