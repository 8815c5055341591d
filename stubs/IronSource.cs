// Stand-in for the IronSource rewarded-video plugin (not IronSource's code): no video is ever
// available here.
using UnityEngine;

public class IronSource
{
	public static IronSource Agent { get; } = new IronSource();

	public bool isRewardedVideoAvailable() { return false; }

	public void showRewardedVideo() { Debug.Log("IronSource showRewardedVideo: no video is available"); }
}
