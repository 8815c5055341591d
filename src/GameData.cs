/// <summary>
/// Outcome of the level being played: set when it is won or lost on time.
/// </summary>
public static class GameData {
	public static bool levelWon;
	public static string reasonToLose = string.Empty;
}
