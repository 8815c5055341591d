// Stand-in for the Unity engine (not Unity itself): the player loop. It keeps the loaded scenes,
// runs the MonoBehaviour messages in Unity's order (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy), coroutines, Invoke, deferred Destroy and the scene loads requested by the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal sealed class SceneData
		{
			public readonly string name;
			public readonly List<GameObject> roots = new List<GameObject>();
			public SceneData(string name) { this.name = name; }
		}

		sealed class SceneRequest
		{
			public string name;
			public LoadSceneMode mode;
			public AsyncOperation operation;
			public bool unload;
		}

		sealed class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public double at;
		}

		internal static readonly List<SceneData> scenes = new List<SceneData>();
		internal static SceneData dontDestroyScene = new SceneData("DontDestroyOnLoad");
		internal static SceneData activeScene;
		internal static SceneData loadingScene;
		internal static bool assetMode;
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<SceneRequest> sceneRequests = new List<SceneRequest>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;

		internal static void Reset()
		{
			foreach (SceneData s in scenes.ToList()) Unload(s);
			foreach (GameObject go in dontDestroyScene.roots.ToList()) DestroyNow(go);
			scenes.Clear();
			dontDestroyScene = new SceneData("DontDestroyOnLoad");
			activeScene = null;
			loadingScene = null;
			pendingDestroy.Clear();
			sceneRequests.Clear();
			startQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			building = false;
		}

		#region scenes and roots
		internal static SceneData ActiveOrNewScene()
		{
			if (activeScene == null)
			{
				activeScene = new SceneData("Untitled");
				scenes.Add(activeScene);
			}
			return activeScene;
		}

		internal static void AddNewRoot(GameObject go)
		{
			if (assetMode) go.isAsset = true;
			else AddRoot(go, loadingScene ?? ActiveOrNewScene());
		}

		internal static void AddRoot(GameObject go, SceneData scene)
		{
			scene.roots.Add(go);
			go.scene = scene;
		}

		internal static void RemoveRoot(GameObject go)
		{
			if (go.scene != null) go.scene.roots.Remove(go);
			go.scene = null;
		}

		internal static void MoveRoot(GameObject go, SceneData scene)
		{
			if (go.transform.parent != null || go.isAsset) return;
			RemoveRoot(go);
			AddRoot(go, scene);
		}

		internal static SceneData SceneOf(GameObject go)
		{
			return go.transform.root.gameObject.scene;
		}

		/// <summary>Every object of the loaded scenes and of DontDestroyOnLoad, parents before children.</summary>
		internal static IEnumerable<GameObject> AllObjects()
		{
			foreach (SceneData s in scenes.Concat(new[] { dontDestroyScene }).ToList())
				foreach (GameObject root in s.roots.ToList())
					foreach (GameObject go in Tree(root)) yield return go;
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject go in Tree(child.gameObject)) yield return go;
		}

		internal static void RequestScene(string name, LoadSceneMode mode, AsyncOperation operation, bool unload)
		{
			sceneRequests.Add(new SceneRequest { name = name, mode = mode, operation = operation, unload = unload });
		}

		static void ProcessSceneRequests()
		{
			List<SceneRequest> batch = sceneRequests.ToList();
			sceneRequests.Clear();
			foreach (SceneRequest r in batch)
			{
				if (r.unload)
				{
					SceneData loaded = scenes.FirstOrDefault(s => s.name == r.name);
					if (loaded != null) Unload(loaded);
				}
				else
				{
					if (r.mode == LoadSceneMode.Single)
					{
						foreach (SceneData s in scenes.ToList()) Unload(s);
						Time.sinceLoad = 0;
					}
					SceneData scene = new SceneData(r.name);
					scenes.Add(scene);
					if (r.mode == LoadSceneMode.Single || activeScene == null) activeScene = scene;
					Build(scene, r.mode);
				}
				if (r.operation != null) r.operation.isDone = true;
			}
		}

		/// <summary>The host builds the scene's objects in sceneLoaded; Awake and OnEnable run once all of them exist.</summary>
		static void Build(SceneData scene, LoadSceneMode mode)
		{
			loadingScene = scene;
			building = true;
			try { SceneManager.RaiseSceneLoaded(new Scene(scene), mode); }
			catch (Exception ex) { LogException(ex); }
			finally
			{
				building = false;
				loadingScene = null;
			}
			foreach (GameObject root in scene.roots.ToList())
				if (root.activeInHierarchy) ActivateTree(root);
		}

		internal static void Unload(SceneData scene)
		{
			foreach (GameObject root in scene.roots.ToList()) DestroyNow(root);
			scenes.Remove(scene);
			if (activeScene == scene) activeScene = scenes.FirstOrDefault();
		}
		#endregion

		#region lifecycle
		internal static void ComponentAdded(Component c)
		{
			if (building || !(c is MonoBehaviour mb)) return;
			Awake(mb);
			if (mb.enabled && c.gameObject.activeInHierarchy) Enable(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void ActivateTree(GameObject go)
		{
			if (building) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (!go.activeInHierarchy) return;
				if (mb.destroyed) continue;
				Awake(mb);
				if (mb.enabled && go.activeInHierarchy) Enable(mb);
			}
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeInHierarchy) ActivateTree(child.gameObject);
		}

		internal static void DeactivateTree(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Disable(mb);
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
		}

		internal static void Enable(MonoBehaviour mb)
		{
			if (building || mb.onEnableCalled || mb.destroyed) return;
			Awake(mb);
			mb.onEnableCalled = true;
			Call(mb, "OnEnable");
			if (!mb.started && !startQueue.Contains(mb)) startQueue.Add(mb);
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Call(mb, "OnDisable");
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) DeactivateTree(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				else RemoveRoot(go);
				DestroyTree(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					Disable(mb);
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
		}
		#endregion

		#region the frame
		internal static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			ProcessSceneRequests();
			RunStarts();
			// Only Update is sent each frame; this stub never calls FixedUpdate or LateUpdate,
			// which Unity calls in every frame.
			foreach (MonoBehaviour mb in AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
			{
				if (mb.destroyed || !mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				Call(mb, "Update");
			}
			RunCoroutines(false);
			RunInvokes();
			RunCoroutines(true);
			foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			Input.EndFrame();
		}

		static void RunStarts()
		{
			bool progress = true;
			while (progress)
			{
				progress = false;
				foreach (MonoBehaviour mb in startQueue.ToList())
				{
					if (mb.destroyed) { startQueue.Remove(mb); continue; }
					if (!mb.enabled || !mb.gameObject.activeInHierarchy) continue;
					startQueue.Remove(mb);
					mb.started = true;
					progress = true;
					if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
				}
			}
		}
		#endregion

		#region coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception ex)
			{
				LogException(ex);
				co.done = true;
				return;
			}
			object y = co.routine.Current;
			co.waitingFor = y;
			co.resumeAt = -1;
			if (y is WaitForSeconds wait) co.resumeAt = Time.now + wait.seconds;
			else if (y is IEnumerator nested) co.waitingFor = StartCoroutine(co.owner, nested);
			else if (!(y is WaitForEndOfFrame || y is Coroutine || y is AsyncOperation)) co.waitingFor = null;
			co.steppedFrame = Time.frameCount;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || !Object.IsAlive(co.owner) || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				bool ready;
				if (endOfFrame) ready = co.waitingFor is WaitForEndOfFrame;
				else if (co.waitingFor is WaitForEndOfFrame) ready = false;
				else if (co.steppedFrame == Time.frameCount) ready = false;
				else if (co.waitingFor is WaitForSeconds) ready = Time.now >= co.resumeAt - 1e-6;
				else if (co.waitingFor is Coroutine child) ready = child.done;
				else if (co.waitingFor is AsyncOperation op) ready = op.isDone;
				else ready = true;
				if (!ready) continue;
				Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new PendingInvoke { target = target, method = method, at = Time.now + delay });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(p => ReferenceEquals(p.target, target) && (method == null || p.method == method));
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke p in invokes.ToList())
			{
				if (Time.now < p.at - 1e-6 || !invokes.Contains(p)) continue;
				invokes.Remove(p);
				if (!Object.IsAlive(p.target)) continue;
				MethodInfo m = FindMethod(p.target.GetType(), p.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + p.target.GetType().Name + "." + p.method + " couldn't be called.");
				else Call(p.target, m, null);
			}
		}
		#endregion

		#region calling scripts
		/// <summary>Finds an instance method by name; args -1 takes one with no parameter or with one.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo cached)) return cached;
			MethodInfo found = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int count = m.GetParameters().Length;
					if (count == args || (args == -1 && count <= 1) || (args == 1 && count == 0 && found == null))
					{
						found = m;
						if (count == args || args == -1) break;
					}
				}
			}
			methods[(type, name, args)] = found;
			return found;
		}

		internal static object Call(MonoBehaviour target, string method)
		{
			MethodInfo m = FindMethod(target.GetType(), method, 0);
			return m == null ? null : Call(target, m, null);
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		internal static object Call(object target, MethodInfo method, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
			catch (Exception ex) { LogException(ex); }
			return null;
		}

		internal static void LogException(Exception ex)
		{
			string at = string.Empty;
			StackFrame frame = new StackTrace(ex, false).GetFrames()?.FirstOrDefault(f => f.GetMethod()?.DeclaringType != null);
			if (frame != null) at = " (at " + frame.GetMethod().DeclaringType.Name + "." + frame.GetMethod().Name + ")";
			// Only the exception type, its message and the first stack frame with a declaring type
			// are logged, unlike Unity, which logs the full stack trace.
			Debug.LogError(ex.GetType().Name + ": " + ex.Message + at);
		}
		#endregion

		#region Instantiate
		/// <summary>Copies a GameObject with its components and children; references inside the copied tree point at the copies.</summary>
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (Object o in map.Values.ToList())
					if (o is Component c && !(c is Transform)) Remap(c, map);
			}
			finally { building = wasBuilding; }
			if (copy.activeInHierarchy) ActivateTree(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			// Of the transform, only anchoredPosition and the local position, rotation and scale
			// are copied, whereas Unity's Instantiate copies every RectTransform setting such as
			// anchors, pivot and size.
			if (source.transform is RectTransform rect)
				((RectTransform)go.AddComponent(typeof(RectTransform))).anchoredPosition = rect.anchoredPosition;
			if (parent != null) go.transform.SetParent(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			go.transform.localScale = source.transform.localScale;
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = c.Copy();
				copy.gameObject = go;
				if (copy is MonoBehaviour mb) mb.awoken = mb.started = mb.onEnableCalled = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToList())
				if (!child.gameObject.destroyed) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (value is Array array)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
						f.SetValue(c, copy);
					}
					else if (value is IList list && value.GetType().IsGenericType)
					{
						IList copy = (IList)Activator.CreateInstance(value.GetType());
						foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
						f.SetValue(c, copy);
					}
				}
			}
		}
		#endregion
	}
}
