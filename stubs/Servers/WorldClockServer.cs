// Replacement for the world clock server that GameOver asks for the date (no network here): it
// answers this machine's current time in the server's JSON form, reached through the WWW stand-in.
using System;
using System.Globalization;
using UnityEngine;

public static class WorldClockServer
{
	public const string Host = "worldclockapi.com";

	public static void Register()
	{
		EngineHost.RegisterServer(Host, url => new Uri(url).AbsolutePath.StartsWith("/api/json/", StringComparison.Ordinal) ? Answer(DateTimeOffset.Now) : null);
	}

	static string Answer(DateTimeOffset now)
	{
		return "{\"currentDateTime\":\"" + now.ToString("yyyy-MM-dd'T'HH:mmzzz", CultureInfo.InvariantCulture) + "\"}";
	}
}
