// Stand-in for the MoPub ads plugin (not MoPub's code): banners and interstitials are logged and
// never shown.
using UnityEngine;

public enum MoPubAdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class MoPub
{
	public static void createBanner(string adUnitId, MoPubAdPosition position)
	{
		Debug.Log("MoPub createBanner " + adUnitId + " at " + position + " (not shown)");
	}

	public static void showBanner(string adUnitId, bool shouldShow)
	{
		Debug.Log("MoPub showBanner " + adUnitId + " " + shouldShow + " (not shown)");
	}

	public static void destroyBanner(string adUnitId) { Debug.Log("MoPub destroyBanner " + adUnitId); }

	/// <summary>
	/// The keywords argument is ignored here and no ad is loaded, whereas MoPub's plugin sends
	/// keywords with the request for ad targeting.
	/// </summary>
	public static void requestInterstitialAd(string adUnitId, string keywords)
	{
		Debug.Log("MoPub requestInterstitialAd " + adUnitId);
	}

	public static void showInterstitialAd(string adUnitId)
	{
		Debug.Log("MoPub showInterstitialAd " + adUnitId + " (not shown)");
	}
}
