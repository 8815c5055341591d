// Stand-in for the Unity engine (not Unity itself): MonoBehaviour with coroutines and Invoke, and
// the yield instructions that the game's coroutines use.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs the routine up to its first yield at once, then on later frames, as Unity does.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Runtime.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var method = Runtime.FindMethod(GetType(), methodName, value == null ? -1 : 1);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = Runtime.Call(this, method, method.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			return routine == null ? null : StartCoroutine(routine);
		}

		public void Invoke(string methodName, float time) { Runtime.Invoke(this, methodName, time); }

		public void CancelInvoke() { Runtime.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal double resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps straight from 0 to 1 here. Unity's AsyncOperation reports values in
		/// between while the operation runs.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}
