// The scenes after a level, as the game's scene files hold them: InterimScreen, GameOver and
// DailyReward.
public static class AfterLevelScenes
{
	public static void Register()
	{
	}
}
