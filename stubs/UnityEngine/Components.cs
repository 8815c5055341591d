// Stand-in for the Unity engine (not Unity itself): the built-in components and assets the game
// touches. Nothing is drawn, played or simulated: they keep the values the game sets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first active, enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Runtime.AllObjects()
					.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>())
					.FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float spatialBlend;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class RuntimeAnimatorController : Object { }

	/// <summary>Remembers the parameters the game sets; a trigger reads as a set bool.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float drag;
		public float angularDrag;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	/// <summary>Draws nothing here; it keeps the material shown on the object.</summary>
	public class MeshRenderer : Component
	{
		public Material material;
	}

	/// <summary>The screen of the phone this stand-in plays on.</summary>
	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static float dpi { get { return 420f; } }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGBA32 = 4 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		/// <summary>This stand-in takes any bytes as the image; nothing is decoded.</summary>
		public bool LoadImage(byte[] data) { return data != null; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, name = texture == null ? string.Empty : texture.name };
		}
	}
}
