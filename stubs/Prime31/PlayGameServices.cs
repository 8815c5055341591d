// Stand-in for Prime31's PlayGameServices (not Prime31's code): sign-in never succeeds here;
// achievement calls are logged.
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		public static bool isSignedIn() { return false; }

		public static void authenticate() { Debug.Log("PlayGameServices authenticate: sign-in is not available"); }

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			Debug.Log("PlayGameServices unlockAchievement: " + achievementId);
		}

		public static void showAchievements() { Debug.Log("PlayGameServices showAchievements"); }
	}
}
