// Replacement for the SimpleJSON library (written here from its use, not its code): read-only
// JSON nodes over System.Text.Json, with the indexers and conversions the game's loader uses.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;
		readonly bool exists;

		JSONNode(JsonElement element, bool exists)
		{
			this.element = element;
			this.exists = exists;
		}

		public static JSONNode Parse(string json) { return new JSONNode(JsonDocument.Parse(json).RootElement.Clone(), true); }

		/// <summary>A missing key gives a node whose values are empty, as SimpleJSON's lazy nodes read.</summary>
		public JSONNode this[string key]
		{
			get
			{
				JsonElement child = default(JsonElement);
				bool found = exists && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child);
				return new JSONNode(child, found);
			}
		}

		public JSONNode this[int index] { get { return new JSONNode(element[index], true); } }

		public int Count
		{
			get
			{
				if (!exists) return 0;
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
				return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;
			}
		}

		public IEnumerable<string> Keys
		{
			get { return exists && element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Select(p => p.Name).ToList() : new List<string>(); }
		}

		public int AsInt { get { return exists && element.ValueKind == JsonValueKind.Number ? element.GetInt32() : 0; } }
	}
}
