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

	public bool Logged(string text) { return Log.Any(line => line.Contains(text)); }

	public static T Find<T>() where T : Component { return Object.FindObjectOfType<T>(); }
}
