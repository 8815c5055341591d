// Replacement for the game-data server (no network here): reached through the WWW stand-in at the
// host of RALVENIXGameConstants.gameDataURL, it answers the two JSON data files shipped beside it.
using System;
using System.IO;
using UnityEngine;

public static class GameDataServer
{
	public const string Host = "www.gamedata.example";

	public static void Register()
	{
		EngineHost.RegisterServer(Host, url => DataFile(Path.GetFileName(new Uri(url).AbsolutePath)));
	}

	static string DataFile(string name)
	{
		using (Stream stream = typeof(GameDataServer).Assembly.GetManifestResourceStream(name))
		{
			if (stream == null) return null;
			using (StreamReader reader = new StreamReader(stream)) return reader.ReadToEnd();
		}
	}
}
