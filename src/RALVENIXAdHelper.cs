using UnityEngine;

/// <summary>
/// Ads: interstitials and banners through MoPub, rewarded videos through IronSource. Nothing is
/// shown once the no-ads purchase is made.
/// </summary>
public static class RALVENIXAdHelper {

	/// <summary>Set when a revive was bought, so the level end reports it once.</summary>
	public static bool GA_ReviveUsed;

	static string BannerID {
		get { return DeviceSize.isPhone () ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID; }
	}

	static string InterstitialID {
		get { return DeviceSize.isPhone () ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID; }
	}

	public static void CheckForInterstitial () {
		if (RALVENIXGameConstants.NoAdsPurchased) {
			return;
		}
		MoPub.showInterstitialAd (InterstitialID);
		RALVENIXGameConstants.InterstitialImpression++;
	}

	public static void ToggleBanner (bool show) {
		if (show && RALVENIXGameConstants.NoAdsPurchased) {
			return;
		}
		MoPub.showBanner (BannerID, show);
	}

	public static void ShowRewardedVideo () {
		IronSource.Agent.showRewardedVideo ();
	}
}
