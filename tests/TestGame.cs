// Starts the game as the example does, in a fresh data folder, and keeps every logged line.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class TestGame
{
	public readonly List<string> Log = new List<string>();
	public readonly string Data;

	public TestGame(string data = null)
	{
		Data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
		EngineHost.LogSink = Log.Add;
		Random.InitState(1);
		Host.Boot(Data);
	}

	public TestGame Run(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
		return this;
	}

	/// <summary>Starts the game again on the same data folder, as a second launch.</summary>
	public TestGame Restart()
	{
		PlayerPrefs.Save();
		return new TestGame(Data);
	}

	/// <summary>Boots, chooses the car and the chapter as the menus save them, and starts level n as the replay button does.</summary>
	public static TestGame AtLevel(int number, string mode = "License", int coins = 0)
	{
		TestGame game = new TestGame().Run("frames 5");
		PlayerPrefs.SetString("CurrentCar", "Sedan");
		PlayerPrefs.SetString("GameMode", mode);
		PlayerPrefs.SetInt("coinbalance", coins);
		return game.Run("tap LevelDataManager.RestartLevel " + number, "frames 3");
	}

	/// <summary>Starts the level and parks in both spots, which wins it.</summary>
	public TestGame Win()
	{
		return Run("touch", "drive 0", "stay ParkingSpot0", "stay ParkingSpot1", "frames 1");
	}

	public bool Logged(string text) { return Log.Any(line => line.Contains(text)); }

	public static T Find<T>() where T : Component { return Object.FindObjectOfType<T>(); }
}
