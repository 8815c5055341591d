// The menu scenes' objects, as the game's scene files hold them: the boot scene Main and the menus
// up to the start of a level.
using UnityEngine;

public static class MenuScenes
{
	public static void Register()
	{
		Host.Scene("Main", Main);
	}

	/// <summary>
	/// Boot: MainController, one persistent object with the constants, the car catalogue and the
	/// game-data loader, and the persistent managers.
	/// </summary>
	static void Main(string scene)
	{
		new GameObject("MainController", typeof(MainController));
		GameObject constants = new GameObject("GameConstants", typeof(GameConstants), typeof(RALVENIXGameConstants), typeof(GameDataLoader));
		constants.AddComponent<CarProperties>().Cars = Prefabs.ReadCatalogue();
		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		audio.music = audio.gameObject.AddComponent<AudioSource>();
		audio.sound = audio.gameObject.AddComponent<AudioSource>();
		Ui.Fill(audio, ("BGAudio", 2));
		new GameObject("DateMaster", typeof(DateMaster));
		new GameObject("PNSManager", typeof(PNSManager));
		new GameObject("LevelDataManager", typeof(LevelDataManager));
	}
}
