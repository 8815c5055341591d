// Stand-in for the Unity engine (not Unity itself): what Unity's player does for a game and what
// the host program (the example, and the tests) uses to drive this stand-in — start with a data
// folder, run frames, give input, register assets and server replacements.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Receives every Debug line; the console unless the host sets another.</summary>
		public static Action<string> LogSink = Console.WriteLine;

		public static bool Online { get; set; } = true;
		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<GameObject> PersistentObjects { get { return Runtime.dontDestroyScene.roots.ToList(); } }

		/// <summary>Clears every scene, handler, asset and server, then reads the PlayerPrefs kept in the folder.</summary>
		public static void Start(string persistentDataPath)
		{
			Runtime.Reset();
			SceneManager.ClearHandlers();
			Resources.factories.Clear();
			Resources.loaded.Clear();
			WWW.servers.Clear();
			Time.Reset();
			Online = true;
			QuitRequested = false;
			Input.acceleration = Vector3.zero;
			Directory.CreateDirectory(persistentDataPath);
			Application.persistentDataPath = Path.GetFullPath(persistentDataPath);
			PlayerPrefs.Load();
		}

		public static void RunFrame() { Runtime.Frame(); }

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !QuitRequested; i++) Runtime.Frame();
		}

		public static void PressKey(KeyCode key) { Input.PressKey(key); }
		public static void Touch() { Input.Touch(); }
		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }

		public static void RegisterResource(string path, Func<Object> makeAsset) { Resources.factories[path] = makeAsset; }

		/// <summary>answer(url) gives the body, or null for a page the server does not have.</summary>
		public static void RegisterServer(string host, Func<string, string> answer) { WWW.servers[host] = answer; }

		/// <summary>Calls a script's method as a UI button does; an exception is logged as a script error.</summary>
		public static object Invoke(object target, MethodInfo method, object[] args) { return Runtime.Call(target, method, args); }

		/// <summary>Sends a physics trigger message (OnTriggerEnter, Stay or Exit) to every script of the object.</summary>
		public static void SendTrigger(GameObject target, string message, Collider other)
		{
			foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Runtime.FindMethod(mb.GetType(), message, 1);
				if (m != null && m.GetParameters().Length == 1) Runtime.Call(mb, m, new object[] { other });
			}
		}

		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.All(); } }

		internal static void Write(string line) { LogSink?.Invoke(line); }
	}
}
