using Prime31;

/// <summary>
/// Google Play Games sign-in and achievements, handed on to PlayGameServices.
/// </summary>
public static class GameServicesHelper {

	public static void UnlockAchievements (string achievementId) {
		PlayGameServices.unlockAchievement (achievementId, true);
	}

	public static void showAchievements () {
		PlayGameServices.showAchievements ();
	}

	public static bool isAuthenticated () {
		return PlayGameServices.isSignedIn ();
	}

	public static void authenticate () {
		PlayGameServices.authenticate ();
	}
}
