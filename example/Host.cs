// The host's part, which Unity's player and the game's scene files do in the real build: it starts
// the engine stand-in with the servers' replacements and the prefabs, builds each scene's objects
// when the game loads that scene, and runs the typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	static readonly Dictionary<string, Action<string>> builders = new Dictionary<string, Action<string>>();

	/// <summary>Registers the builder of a scene; a name ending in '*' takes every scene whose name starts with the rest.</summary>
	public static void Scene(string name, Action<string> build) { builders[name] = build; }

	/// <summary>Starts the game on the boot scene "Main" with the player's data in the folder.</summary>
	public static void Boot(string dataFolder)
	{
		EngineHost.Start(dataFolder);
		WorldClockServer.Register();
		GameDataServer.Register();
		Prefabs.Register();
		builders.Clear();
		MenuScenes.Register();
		LevelScenes.Register();
		AfterLevelScenes.Register();
		GarageScenes.Register();
		for (int i = 1; i <= 4; i++)
		{
			string promo = Path.Combine(Application.persistentDataPath, "alsoPlayImg_" + i + ".alsoplay");
			if (!File.Exists(promo)) File.WriteAllBytes(promo, new byte[0]);
		}
		SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
		SceneManager.LoadScene("Main");
		EngineHost.RunFrame();
	}

	/// <summary>A scene whose scripts are not in this code (Store, Settings, Pause, ...) loads blank.</summary>
	static void Build(string scene)
	{
		Action<string> build;
		if (builders.TryGetValue(scene, out build)) build(scene);
		else
		{
			string pattern = builders.Keys.FirstOrDefault(k => k.EndsWith("*", StringComparison.Ordinal) && scene.StartsWith(k.TrimEnd('*'), StringComparison.Ordinal));
			if (pattern != null) builders[pattern](scene);
		}
	}

	/// <summary>Runs one typed command, then at least one frame.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1] : null;
		int frames = 1;
		switch (words[0])
		{
			case "frames": frames = Math.Max(1, int.Parse(arg ?? "1")); break;
			case "tap": Tap(arg ?? string.Empty, words.Length > 2 ? words[2] : null); break;
			case "key": EngineHost.PressKey(arg == "escape" ? KeyCode.Escape : KeyCode.None); break;
			case "touch": EngineHost.Touch(); break;
			case "drive": Drive(Number(arg)); break;
			case "steer": Steer(Number(arg)); break;
			case "blinker": Blinker(arg); break;
			case "enter":
			case "stay":
			case "exit": Trigger("OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1), arg); break;
			case "online": EngineHost.Online = arg != "off"; break;
			case "show": Show(); break;
			case "prefs": foreach (KeyValuePair<string, object> kv in EngineHost.Prefs) Say(kv.Key + " = " + kv.Value); break;
			case "quit": Application.Quit(); return;
			default:
				Say("commands: frames N | tap Type.Method [arg] | key escape | touch | drive SPEED | steer X | blinker left|right|off | enter|stay|exit NAME | online on|off | show | prefs | quit");
				return;
		}
		EngineHost.RunFrames(frames);
	}

	static float Number(string text) { return float.Parse(text ?? "0", CultureInfo.InvariantCulture); }

	static void Say(string line) { EngineHost.LogSink?.Invoke(line); }

	/// <summary>Calls a public handler on the active script of that type, as a button does; a static one needs no script.</summary>
	static void Tap(string target, string arg)
	{
		int dot = target.LastIndexOf('.');
		Type type = dot > 0 ? typeof(MainController).Assembly.GetType(target.Substring(0, dot)) : null;
		string name = target.Substring(dot + 1);
		MethodInfo method = type == null ? null : type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.FirstOrDefault(m => m.Name == name && Fits(m, arg));
		if (method == null)
		{
			Say("tap: no public " + target + (arg == null ? "()" : "(" + arg + ")"));
			return;
		}
		object script = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		if (!method.IsStatic && script == null)
		{
			Say("tap: no active " + type.Name);
			return;
		}
		object[] args = method.GetParameters().Select((p, i) => i == 0 && arg != null ? Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
		EngineHost.Invoke(script, method, args);
	}

	static bool Fits(MethodInfo method, string arg)
	{
		ParameterInfo[] parameters = method.GetParameters();
		int required = parameters.Count(p => !p.IsOptional);
		return arg == null ? required == 0 : parameters.Length >= 1 && required <= 1;
	}

	static VehicleControl PlayerCar()
	{
		if (GameManager.gameManager != null && GameManager.gameManager.myCar != null) return GameManager.gameManager.myCar;
		return UnityEngine.Object.FindObjectOfType<VehicleControl>();
	}

	static void Drive(float speed)
	{
		VehicleControl car = PlayerCar();
		if (car == null) { Say("drive: no car"); return; }
		car.speed = speed;
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed / 3.6f);
	}

	static void Steer(float value)
	{
		if (GameManager.gameManager != null && GameManager.gameManager.currentDriveLocal == GameManager.allDrivesLocal.ACCELEROMETER)
			EngineHost.Tilt(new Vector3(value, 0, 0));
		else if (UIManager.ui != null) UIManager.ui.steering.wheelAngle = value;
		else Say("steer: no steering wheel");
	}

	static void Blinker(string side)
	{
		VehicleControl car = PlayerCar();
		if (car == null) { Say("blinker: no car"); return; }
		car.isLeftBlinkerOn = side == "left";
		car.isRightBlinkerOn = side == "right";
	}

	/// <summary>Sends the trigger message to the named active object, with the player car's collider tagged "Car".</summary>
	static void Trigger(string message, string name)
	{
		GameObject target = name == null ? null : GameObject.Find(name);
		VehicleControl car = PlayerCar();
		if (target == null || car == null) { Say(message + ": no active " + (target == null ? "object " + name : "car")); return; }
		EngineHost.SendTrigger(target, message, car.GetComponentInChildren<Collider>());
	}

	static void Show()
	{
		for (int i = 0; i < SceneManager.sceneCount; i++)
		{
			UnityEngine.SceneManagement.Scene scene = SceneManager.GetSceneAt(i);
			Say("scene " + scene.name + (scene.name == SceneManager.GetActiveScene().name ? " (active)" : string.Empty));
			foreach (GameObject root in scene.GetRootGameObjects()) ShowObject(root, 1);
		}
		Say("scene DontDestroyOnLoad");
		foreach (GameObject root in EngineHost.PersistentObjects) ShowObject(root, 1);
	}

	static void ShowObject(GameObject go, int depth)
	{
		if (!go.activeInHierarchy) return;
		IEnumerable<string> parts = go.GetComponents<Component>().Where(c => !(c is Transform))
			.Select(c => c is Text text && text.text.Length > 0 ? "Text \"" + text.text.Replace("\n", " ") + "\"" : c.GetType().Name);
		Say(new string(' ', depth * 2) + go.name + ": " + string.Join(", ", parts));
		for (int i = 0; i < go.transform.childCount; i++) ShowObject(go.transform.GetChild(i).gameObject, depth + 1);
	}
}
