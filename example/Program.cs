// The example: starts the game as Unity's player would and reads one command a line from standard
// input (see README.md). `--data DIR` chooses the player's data folder (default ./player-data).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = "player-data";
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data") data = args[i + 1];
		Host.Boot(data);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			Host.Run(line);
		PlayerPrefs.Save();
	}
}
