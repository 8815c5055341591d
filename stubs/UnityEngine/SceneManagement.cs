// Stand-in for the Unity engine (not Unity itself): scene loading. A load takes effect at the start
// of the next frame, in call order; the host builds a scene's objects in sceneLoaded.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal readonly Runtime.SceneData data;

		internal Scene(Runtime.SceneData data) { this.data = data; }

		public string name { get { return data == null ? null : data.name; } }
		public GameObject[] GetRootGameObjects() { return data == null ? new GameObject[0] : data.roots.ToArray(); }
	}

	public static class SceneManager
	{
		/// <summary>Raised while a scene loads, before its objects get Awake; the host builds them here.</summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			if (sceneLoaded != null) sceneLoaded(scene, mode);
		}

		internal static void ClearHandlers() { sceneLoaded = null; }

		public static int sceneCount { get { return Runtime.scenes.Count; } }
		public static Scene GetSceneAt(int index) { return new Scene(Runtime.scenes[index]); }
		public static Scene GetActiveScene() { return new Scene(Runtime.activeScene); }

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			LoadSceneAsync(sceneName, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (string.IsNullOrEmpty(sceneName))
			{
				Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index -1");
				return null;
			}
			AsyncOperation operation = new AsyncOperation();
			Runtime.RequestScene(sceneName, mode, operation, false);
			return operation;
		}

		/// <summary>The old synchronous unload: the scene's objects are destroyed at once.</summary>
		public static bool UnloadScene(string sceneName)
		{
			Runtime.SceneData scene = Runtime.scenes.FirstOrDefault(s => s.name == sceneName);
			if (scene == null) return false;
			Runtime.Unload(scene);
			return true;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			if (!Runtime.scenes.Any(s => s.name == sceneName)) return null;
			AsyncOperation operation = new AsyncOperation();
			Runtime.RequestScene(sceneName, LoadSceneMode.Additive, operation, true);
			return operation;
		}

		public static Scene CreateScene(string sceneName)
		{
			Runtime.SceneData scene = new Runtime.SceneData(sceneName);
			Runtime.scenes.Add(scene);
			return new Scene(scene);
		}

		public static void MoveGameObjectToScene(GameObject go, Scene scene)
		{
			Runtime.MoveRoot(go, scene.data);
		}
	}
}
