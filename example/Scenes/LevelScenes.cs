// The level scenes' objects, as the game's scene files hold them: the City with its road signs,
// the levels, the HUD and the railway crossing.
public static class LevelScenes
{
	public static void Register()
	{
	}
}
