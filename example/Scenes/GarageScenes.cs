// The garage scenes' objects, as the game's scene files hold them: Garage, Deals and DealsCarView.
public static class GarageScenes
{
	public static void Register()
	{
	}
}
