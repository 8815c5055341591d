using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Level data (each level's car, passenger and three dialogue lines, entry n-1 for level n) and
/// the counters of the level being played. The constants instance lives on the boot scene's
/// persistent object and keeps the player's state across a seamless city reload.
/// </summary>
public class GameConstants : MonoBehaviour {

	public enum Modes { City_test, Snow, Rain, Road_Signs }
	public enum Scenes { LEVEL_SELECT }

	public const int LevelCount = 90;

	static readonly string[] levelCars = { "Sedan", "Taxi", "CopCar", "FireTruck", "TowTruck", "DumpTruck", "DuneBuggy", "Ambulance", "Tank", "SwatTruck", "CuteCar", "MonsterTruck", "Bus", "VintageCar", "Limo" };
	static readonly string[] passengers = { "Grandma", "Chef", "Doctor", "Rockstar", "Tourist", "Farmer" };

	public static string[] CrazyCarName = ForEachLevel (n => levelCars [(n - 1) % levelCars.Length]);
	public static string[] CrazyCharacter = ForEachLevel (n => passengers [(n - 1) % passengers.Length]);
	public static string[] CrazyCharacterDialogue1 = ForEachLevel (n => "Level " + n + ": " + CrazyCharacter [n - 1] + " needs a ride. Follow the signs!");
	public static string[] CrazyCharacterDialogue2 = ForEachLevel (n => "Park where " + CrazyCharacter [n - 1] + " shows you.");
	public static string[] CrazyCharacterDialogue3 = ForEachLevel (n => CrazyCharacter [n - 1] + ": Thanks for the safe ride!");

	public static int camCounter;
	public static int signaldemage;
	public static int citydamage;
	public static int gameplayCount;
	public static bool isReviveOn;

	/// <summary>The bundle purchase, as RALVENIXGameConstants stores it.</summary>
	public static bool ComboPurchased { get { return RALVENIXGameConstants.ComboPurchased; } }

	public static GameConstants constants;

	public Modes currentMode;
	public Scenes currentScene;
	public bool keepPlayerStats;
	public Vector3 playerPos;
	public Vector3 playerRot;
	public Vector3 cameraPos;
	public Vector3 cameraRot;
	public Vector3 playerVelocity;

	void Awake () {
		constants = this;
		DontDestroyOnLoad (gameObject);
	}

	static string[] ForEachLevel (Func<int, string> line) {
		return Enumerable.Range (1, LevelCount).Select (line).ToArray ();
	}
}
