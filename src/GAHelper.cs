/*
 * Passes each of the game's analytics events and user properties straight to FirebaseAnalytics,
 * one call per method, with nothing filtered or held back.
 */
using Firebase.Analytics;

/// <summary>
/// The game's analytics calls, handed on to Firebase.
/// </summary>
public static class GAHelper {

	public static void LogEvent (string eventName) {
		FirebaseAnalytics.LogEvent (eventName);
	}

	public static void LogEvent (string eventName, string parameterName, string value) {
		FirebaseAnalytics.LogEvent (eventName, parameterName, value);
	}

	public static void LogEvent (string eventName, string parameterName, long value) {
		FirebaseAnalytics.LogEvent (eventName, parameterName, value);
	}

	/// <summary>
	/// Makes the same call as the one-argument LogEvent, so a rich event arrives exactly like a
	/// plain one.
	/// </summary>
	public static void LogRichEvent (string eventName) {
		FirebaseAnalytics.LogEvent (eventName);
	}

	public static void UserProperty (string name, string value) {
		FirebaseAnalytics.SetUserProperty (name, value);
	}
}
