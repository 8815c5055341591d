// Stand-in for the Unity engine (not Unity itself): the object model — Object, GameObject,
// Component, Behaviour, Transform and RectTransform — with only the members this game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int instanceId = ++lastId;
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal static int NewId() { return ++lastId; }

		internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !IsAlive(a), bNull = !IsAlive(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return IsAlive(o); }
		/// <summary>
		/// This uses reference equality only. So unlike Unity's Equals, a destroyed object does not
		/// equal null here, even though == says it does.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return instanceId; }

		/// <summary>Destroys the object at the end of the current frame, as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			if (IsAlive(obj)) Runtime.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			Runtime.MoveRoot(go, Runtime.dontDestroyScene);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
			go.transform.position = position;
			go.transform.rotation = rotation;
			return clone;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Unity also clones other assets, such as materials or scriptable objects. This stub
			// throws for anything that is not a GameObject or a component.
			if (source == null) throw new ArgumentException("Only GameObjects and components can be instantiated here.");
			GameObject copy = Runtime.Clone(source);
			if (original is GameObject) return copy as T;
			int index = source.components.IndexOf((Component)(Object)original);
			return copy.components[index] as T;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Runtime.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Runtime.SceneData scene;
		internal bool isAsset;
		bool active = true;

		/// <summary>
		/// Any string is taken as a tag here. Unity throws when the tag is not defined in its tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Runtime.AddNewRoot(this);
			foreach (Type t in componentTypes) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && !isAsset && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			bool wasActive = activeInHierarchy;
			active = value;
			if (!wasActive && activeInHierarchy) Runtime.ActivateTree(this);
			else if (wasActive && !activeInHierarchy) Runtime.DeactivateTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (transform is RectTransform) return transform;
				RectTransform rect = new RectTransform();
				rect.gameObject = this;
				rect.TakeOver(transform);
				components[components.IndexOf(transform)] = rect;
				transform = rect;
				return rect;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Runtime.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component
		{
			if (!activeInHierarchy && !isAsset && !includeInactive) return null;
			T own = GetComponent<T>();
			if (own != null) return own;
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject child = transform.GetChild(i).gameObject;
				if (!child.activeSelf && !includeInactive) continue;
				T found = child.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			// A name containing '/' is matched as a whole name here. Unity's Find reads it as a
			// path through the hierarchy.
			return Runtime.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the method on every script of this object, as Unity does, and logs an error when none has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo m = Runtime.FindMethod(mb.GetType(), methodName, value == null ? -1 : 1);
				if (m == null) continue;
				received = true;
				Runtime.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal Component Copy()
		{
			Component copy = (Component)MemberwiseClone();
			copy.instanceId = NewId();
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
				{
					if (value) Runtime.Enable(mb); else Runtime.Disable(mb);
				}
			}
		}
	}

	public class Transform : Component
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 localEuler;
		Vector3 scale = Vector3.one;

		internal Transform() { }

		internal void TakeOver(Transform old)
		{
			parentValue = old.parentValue;
			if (parentValue != null) parentValue.children[parentValue.children.IndexOf(old)] = this;
			children.AddRange(old.children);
			foreach (Transform c in children) c.parentValue = this;
			localPos = old.localPos; localEuler = old.localEuler; scale = old.scale;
		}

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		/// <summary>Keeps the world position, as assigning Transform.parent does in Unity.</summary>
		public void SetParent(Transform newParent)
		{
			if (ReferenceEquals(newParent, parentValue)) return;
			Vector3 worldPos = position;
			Vector3 worldEuler = eulerAngles;
			bool wasActive = gameObject.activeInHierarchy;
			Runtime.SceneData formerScene = Runtime.SceneOf(gameObject);
			if (parentValue != null) parentValue.children.Remove(this);
			else Runtime.RemoveRoot(gameObject);
			parentValue = newParent;
			if (newParent != null) newParent.children.Add(this);
			else if (!gameObject.isAsset) Runtime.AddRoot(gameObject, formerScene ?? Runtime.ActiveOrNewScene());
			position = worldPos;
			eulerAngles = worldEuler;
			bool isActive = gameObject.activeInHierarchy;
			if (!wasActive && isActive) Runtime.ActivateTree(gameObject);
			else if (wasActive && !isActive) Runtime.DeactivateTree(gameObject);
		}

		public Transform root { get { return parentValue == null ? this : parentValue.root; } }

		public int childCount { get { return children.Count(c => !c.gameObject.destroyed); } }

		public Transform GetChild(int index)
		{
			// An index out of range throws ArgumentOutOfRangeException from ElementAt here, not
			// the UnityException that Unity throws for a child out of bounds.
			return children.Where(c => !c.gameObject.destroyed).ElementAt(index);
		}

		/// <summary>Finds a direct child by name (the old name of Transform.Find).</summary>
		public Transform FindChild(string childName)
		{
			// A path such as "a/b" is not followed here; only a direct child's name matches.
			// Unity's Find walks such a path.
			return children.FirstOrDefault(c => !c.gameObject.destroyed && c.name == childName);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		/// <summary>World position; this stand-in composes parents by translation only.</summary>
		public Vector3 position
		{
			get { return parentValue == null ? localPos : parentValue.position + localPos; }
			set { localPos = parentValue == null ? value : value - parentValue.position; }
		}

		public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }

		public Vector3 eulerAngles
		{
			// World angles are the parent's angles plus the local ones, with no wrap. Unity
			// composes the rotations and reports angles in the range 0 to 360.
			get { return parentValue == null ? localEuler : parentValue.eulerAngles + localEuler; }
			set { localEuler = parentValue == null ? value : value - parentValue.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 localScale { get { return scale; } set { scale = value; } }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// This is a plain field with no link to position or anchors. In Unity, anchoredPosition is
		/// a property tied to localPosition through the anchors.
		/// </summary>
		public Vector2 anchoredPosition;

		internal RectTransform() { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class SpaceAttribute : Attribute
	{
		public readonly float height;
		public SpaceAttribute(float height) { this.height = height; }
	}
}
