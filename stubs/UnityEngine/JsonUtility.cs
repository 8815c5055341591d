// Stand-in for the Unity engine (not Unity itself): JsonUtility fills public fields from JSON, as
// Unity's does; System.Text.Json does the parsing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			object target = Activator.CreateInstance(typeof(T), true);
			using (JsonDocument doc = JsonDocument.Parse(json))
				Fill(target, doc.RootElement);
			return (T)target;
		}

		static void Fill(object target, JsonElement json)
		{
			if (json.ValueKind != JsonValueKind.Object) return;
			for (Type t = target.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				// Only public fields are filled. Unity's JsonUtility also fills private fields
				// marked [SerializeField] and skips fields marked [NonSerialized], but this stub
				// looks at neither attribute.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (json.TryGetProperty(f.Name, out JsonElement value)) f.SetValue(target, Read(f.FieldType, value, f.GetValue(target)));
				}
			}
		}

		static object Read(Type type, JsonElement json, object existing)
		{
			if (type == typeof(string)) return json.ValueKind == JsonValueKind.String ? json.GetString() : existing;
			if (type == typeof(bool)) return json.ValueKind == JsonValueKind.True;
			if (type == typeof(int)) return json.GetInt32();
			if (type == typeof(long)) return json.GetInt64();
			if (type == typeof(float)) return (float)json.GetDouble();
			if (type == typeof(double)) return json.GetDouble();
			if (type.IsEnum) return Enum.ToObject(type, json.GetInt32());
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, json.GetArrayLength());
				int i = 0;
				foreach (JsonElement e in json.EnumerateArray()) array.SetValue(Read(element, e, null), i++);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement e in json.EnumerateArray()) list.Add(Read(element, e, null));
				return list;
			}
			if (typeof(Object).IsAssignableFrom(type)) return existing;
			object value = existing ?? Activator.CreateInstance(type, true);
			Fill(value, json);
			return value;
		}
	}
}
