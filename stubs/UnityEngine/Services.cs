// Stand-in for the Unity engine (not Unity itself): Time, Input, Application, Debug, PlayerPrefs
// (kept in a file under persistentDataPath), Resources and WWW (answered by in-process
// replacements of the servers; nothing goes on the network).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Every frame of this stand-in lasts 1/30 s of game time.</summary>
		internal const double frameSeconds = 1.0 / 30.0;
		internal static double now, sinceLoad;
		internal static int frames;

		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Unity measures deltaTime from the real length of the frame; here it is the fixed frame
		/// length times timeScale, e.g. 1/30 × 1 ≈ 0.0333 s.
		/// </summary>
		public static float deltaTime { get { return (float)(frameSeconds * timeScale); } }
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)sinceLoad; } }
		public static int frameCount { get { return frames; } }

		internal static void Advance()
		{
			frames++;
			now += frameSeconds * timeScale;
			sinceLoad += frameSeconds * timeScale;
		}

		internal static void Reset()
		{
			now = sinceLoad = 0;
			frames = 0;
			timeScale = 1f;
		}
	}

	public enum KeyCode { None = 0, Escape = 27, LeftShift = 304 }

	public static class Input
	{
		static int touches, pendingTouches;
		static bool mouseDown, pendingMouseDown;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();

		public static int touchCount { get { return touches; } }
		public static Vector3 acceleration { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		/// <summary>A key pressed by the host goes down and up within the next frame.</summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }

		internal static void PressKey(KeyCode key) { pendingKeys.Add(key); }
		internal static void Touch() { pendingTouches = 1; pendingMouseDown = true; }

		internal static void BeginFrame()
		{
			touches = pendingTouches; mouseDown = pendingMouseDown;
			keys.Clear(); keys.UnionWith(pendingKeys);
			pendingTouches = 0; pendingMouseDown = false; pendingKeys.Clear();
		}

		internal static void EndFrame()
		{
			touches = 0; mouseDown = false; keys.Clear();
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

	public enum RuntimePlatform { OSXEditor = 0, Android = 11 }

	public static class Application
	{
		public static NetworkReachability internetReachability
		{
			get { return EngineHost.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		/// <summary>The game runs as the Android build here.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath { get; internal set; } = ".";
		/// <summary>
		/// The value is kept, but frames here do not follow it, unlike Unity, which paces its
		/// frames by it.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Only logs the url, unlike Unity, which opens it in the browser or in an app that handles
		/// it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		/// <summary>
		/// Unity closes the player; this only saves PlayerPrefs, as Unity does on quit, and raises
		/// a flag for the host.
		/// </summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			EngineHost.QuitRequested = true;
		}

		public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }

		/// <summary>This stand-in has no build settings, so a scene asked for by build index is not found.</summary>
		public static void LoadLevelAdditive(int index)
		{
			Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }

		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive); }

		public static AsyncOperation LoadLevelAdditiveAsync(int index)
		{
			LoadLevelAdditive(index);
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { EngineHost.Write("Warning: " + message); }
		public static void LogError(object message) { EngineHost.Write("Error: " + message); }
	}

	/// <summary>Keeps int, float and string values; Save writes them to a file in persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? string.Empty; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }

		internal static IEnumerable<KeyValuePair<string, object>> All() { return values.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToList(); }

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in All())
			{
				char type = kv.Value is int ? 'i' : kv.Value is float ? 'f' : 's';
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
			}
			File.WriteAllText(FilePath, text.ToString());
		}

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Uri.UnescapeDataString(parts[1]), value = Uri.UnescapeDataString(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "f") values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else values[key] = value;
			}
		}
	}

	/// <summary>Answers the assets that the host registered under a path; the first Load makes the asset.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Func<Object>> factories = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset)) return asset;
			if (!factories.TryGetValue(path, out Func<Object> make)) return null;
			bool wasAssetMode = Runtime.assetMode;
			Runtime.assetMode = true;
			try { asset = make(); }
			finally { Runtime.assetMode = wasAssetMode; }
			loaded[path] = asset;
			return asset;
		}
	}

	/// <summary>
	/// No network here: a url is answered by the in-process replacement registered for its host,
	/// and fails as a dropped connection does when the host is offline or unknown.
	/// </summary>
	public class WWW
	{
		internal static readonly Dictionary<string, Func<string, string>> servers = new Dictionary<string, Func<string, string>>();

		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			// Unity's WWW downloads in the background and turns isDone true later; here the
			// request is answered inside the constructor, so isDone, text and error are final at
			// once.
			isDone = true;
			Uri uri;
			Func<string, string> server;
			if (!EngineHost.Online || !Uri.TryCreate(url, UriKind.Absolute, out uri) || !servers.TryGetValue(uri.Host, out server))
			{
				error = "Cannot resolve destination host";
				return;
			}
			string body = server(url);
			if (body == null) error = "404 Not Found";
			else text = body;
		}
	}
}
