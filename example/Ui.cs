// Blank placeholders for the UI and art that the scenes reference (no art exists here): one element
// has a RectTransform, an Image, a Text and a Button, and Fill gives each empty UI field one.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Ui
{
	public static GameObject Element(string name, Transform parent)
	{
		GameObject element = new GameObject(name, typeof(RectTransform), typeof(Image), typeof(Text), typeof(Button));
		if (parent != null) element.transform.SetParent(parent);
		return element;
	}

	/// <summary>
	/// Gives every empty UI or art field of the script (and every empty entry of such an array) a
	/// placeholder named after the field, made under the script's object; the arrays named in sizes
	/// are made first with that many entries.
	/// </summary>
	public static T Fill<T>(T script, params (string field, int size)[] sizes) where T : Component
	{
		foreach ((string field, int size) in sizes)
		{
			FieldInfo f = script.GetType().GetField(field);
			f.SetValue(script, Array.CreateInstance(f.FieldType.GetElementType(), size));
		}
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = f.GetValue(script);
			if (value is Array array && f.FieldType.IsArray)
			{
				for (int i = 0; i < array.Length; i++)
					if (array.GetValue(i) == null) array.SetValue(Make(f.FieldType.GetElementType(), f.Name + i, script.transform), i);
			}
			else if (value == null)
			{
				object made = Make(f.FieldType, f.Name, script.transform);
				if (made != null) f.SetValue(script, made);
			}
		}
		return script;
	}

	/// <summary>Puts the placeholders under a panel, so hiding the panel hides what it holds.</summary>
	public static void Nest(GameObject parent, params Component[] children)
	{
		foreach (Component child in children) child.transform.SetParent(parent.transform);
	}

	public static void Hide(params GameObject[] objects)
	{
		foreach (GameObject go in objects) go.SetActive(false);
	}

	public static Sprite Sprite(string name) { return new Sprite { name = name }; }

	static object Make(Type type, string name, Transform parent)
	{
		if (type == typeof(Sprite)) return Sprite(name);
		if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = name };
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (type == typeof(Material)) return new Material { name = name };
		if (type == typeof(GameObject)) return Element(name, parent);
		if (type == typeof(Transform) || type == typeof(RectTransform)) return Element(name, parent).transform;
		if (type == typeof(Text) || type == typeof(Image) || type == typeof(Button)) return Element(name, parent).GetComponent(type);
		if (type == typeof(RawImage) || type == typeof(Slider) || type == typeof(InputField)) return Element(name, parent).AddComponent(type);
		return null;
	}
}
