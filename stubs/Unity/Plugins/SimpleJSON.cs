// Stand-in for the SimpleJSON plug-in: JSON text parsed (by System.Text.Json) into a tree of nodes read by key or index.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return JSONNode.From(doc.RootElement);
		}
	}

	/// <summary>A value; a key or index that isn't there reads as a blank node (Value "", AsInt 0).</summary>
	public class JSONNode : IEnumerable
	{
		public virtual JSONNode this[string key] { get { return new JSONNode(); } }
		public virtual JSONNode this[int index] { get { return new JSONNode(); } }
		public virtual string Value { get { return ""; } }

		public int AsInt
		{
			get
			{
				double d;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
			}
		}
		/// <summary>
		/// A node that is not an array gives an empty array here. SimpleJSON's AsArray gives null
		/// for it.
		/// </summary>
		public JSONArray AsArray { get { return this as JSONArray ?? new JSONArray(); } }

		public virtual IEnumerator GetEnumerator() { yield break; }

		internal static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass o = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject()) o.items[p.Name] = From(p.Value);
					return o;
				case JsonValueKind.Array:
					JSONArray a = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) a.items.Add(From(item));
					return a;
				case JsonValueKind.String: return new JSONData(e.GetString());
				case JsonValueKind.Null: return new JSONData("null");
				default: return new JSONData(e.GetRawText());
			}
		}
	}

	public class JSONData : JSONNode
	{
		readonly string value;
		public JSONData(string value) { this.value = value; }
		public override string Value { get { return value; } }
	}

	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> items = new List<JSONNode>();
		public override JSONNode this[int index] { get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); } }
		public override IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public class JSONClass : JSONNode
	{
		internal readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();
		public override JSONNode this[string key] { get { JSONNode n; return items.TryGetValue(key, out n) ? n : new JSONNode(); } }
	}
}
