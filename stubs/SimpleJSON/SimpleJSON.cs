// Working replacement of the SimpleJSON plug-in: the node classes the game calls, parsing with the
// framework's System.Text.Json. A missing key or index reads as an empty node (null string, 0, false,
// empty array or object).
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	/// <summary>
	/// JSON text is parsed through System.Text.Json into JSONClass, JSONArray and JSONData nodes;
	/// JSON null and any missing key or index give an empty node whose null Value reads as 0 or
	/// false.
	/// </summary>
	public abstract class JSONNode
	{
		public virtual JSONNode this[string key] { get { return new JSONEmpty(); } set { } }
		public virtual JSONNode this[int index] { get { return new JSONEmpty(); } set { } }
		public virtual int Count { get { return 0; } }
		public virtual string Value { get { return null; } }
		public virtual void Add(string key, JSONNode item) { }
		public void Add(JSONNode item) { Add(null, item); }

		public int AsInt { get { return int.TryParse(Value, out int v) ? v : 0; } }
		public float AsFloat { get { return float.TryParse(Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : 0; } }
		public bool AsBool { get { return bool.TryParse(Value, out bool v) && v; } }
		public JSONArray AsArray { get { return this as JSONArray ?? new JSONArray(); } }
		public JSONClass AsObject { get { return this as JSONClass ?? new JSONClass(); } }

		public static implicit operator string(JSONNode node) { return node == null ? null : node.Value; }
		/// <summary>
		/// Gives the bare value, or empty text for arrays and objects, whereas SimpleJSON's own
		/// ToString writes the node as JSON.
		/// </summary>
		public override string ToString() { return Value ?? ""; }
	}

	sealed class JSONEmpty : JSONNode { }

	public class JSONData : JSONNode
	{
		readonly string value;
		public JSONData(string value) { this.value = value; }
		public JSONData(int value) { this.value = value.ToString(); }
		public JSONData(bool value) { this.value = value ? "true" : "false"; }
		public override string Value { get { return value; } }
	}

	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> items = new List<JSONNode>();
		public override JSONNode this[int index]
		{
			get { return index >= 0 && index < items.Count ? items[index] : new JSONEmpty(); }
			set { if (index >= 0 && index < items.Count) items[index] = value; else items.Add(value); }
		}
		public override int Count { get { return items.Count; } }
		public override void Add(string key, JSONNode item) { items.Add(item); }
	}

	public class JSONClass : JSONNode
	{
		readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();
		/// <summary>Keys are case-sensitive.</summary>
		public override JSONNode this[string key]
		{
			get { return items.TryGetValue(key, out JSONNode v) ? v : new JSONEmpty(); }
			set { items[key] = value; }
		}
		public override int Count { get { return items.Count; } }
		public override void Add(string key, JSONNode item) { items[key ?? System.Guid.NewGuid().ToString()] = item; }
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				return Convert(doc.RootElement);
		}

		static JSONNode Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject()) obj.Add(p.Name, Convert(p.Value));
					return obj;
				case JsonValueKind.Array:
					var array = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) array.Add(Convert(item));
					return array;
				case JsonValueKind.String: return new JSONData(e.GetString());
				case JsonValueKind.Null: return new JSONEmpty();
				default: return new JSONData(e.GetRawText());
			}
		}
	}
}
