// Replacement for the LitJson library (not its code): JsonMapper.ToObject and JsonData with the members
// the game calls, handing the parsing on to System.Text.Json. A missing key throws, as LitJson does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace LitJson
{
	/// <summary>
	/// Parse errors reach callers as this JsonException carrying "Invalid JSON: " plus
	/// System.Text.Json's own message, so its wording is not LitJson's.
	/// </summary>
	public class JsonException : Exception
	{
		public JsonException(string message) : base(message) { }
	}

	public class JsonData : IDictionary
	{
		readonly Dictionary<string, JsonData> obj;
		readonly List<string> order;
		readonly List<JsonData> arr;
		readonly JsonElement value;

		JsonData(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					obj = new Dictionary<string, JsonData>();
					order = new List<string>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						if (!obj.ContainsKey(p.Name)) order.Add(p.Name);
						obj[p.Name] = new JsonData(p.Value);
					}
					break;
				case JsonValueKind.Array:
					arr = e.EnumerateArray().Select(x => new JsonData(x)).ToList();
					break;
				default:
					value = e.Clone();
					break;
			}
		}

		internal static JsonData Parse(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
					return new JsonData(doc.RootElement);
			}
			catch (System.Text.Json.JsonException ex) { throw new JsonException("Invalid JSON: " + ex.Message); }
		}

		public bool IsObject { get { return obj != null; } }
		public bool IsArray { get { return arr != null; } }
		public bool IsBoolean { get { return obj == null && arr == null && (value.ValueKind == JsonValueKind.True || value.ValueKind == JsonValueKind.False); } }

		/// <summary>
		/// A plain value gives 0 here, where LitJson throws InvalidOperationException because the
		/// instance is not a collection.
		/// </summary>
		public int Count { get { return obj != null ? obj.Count : arr != null ? arr.Count : 0; } }

		public ICollection<string> Keys
		{
			get
			{
				if (obj == null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
				return order.ToList();
			}
		}

		public JsonData this[string prop_name]
		{
			get
			{
				if (obj == null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
				return obj[prop_name];
			}
		}

		public JsonData this[int index]
		{
			get
			{
				if (arr != null) return arr[index];
				if (obj != null) return obj[order[index]];
				throw new InvalidOperationException("Instance of JsonData is not a list");
			}
		}

		// a value's own text; an object or array gives its JSON
		public override string ToString()
		{
			if (obj != null) return "JsonData object";
			if (arr != null) return "JsonData array";
			switch (value.ValueKind)
			{
				case JsonValueKind.String: return value.GetString();
				case JsonValueKind.True: return "True";
				case JsonValueKind.False: return "False";
				// A JSON null here is a JsonData whose text is empty, while LitJson's ToObject
				// stores a null reference in its place.
				case JsonValueKind.Null: return "";
				default: return value.GetRawText();
			}
		}

		public static explicit operator bool(JsonData data)
		{
			if (data.IsBoolean) return data.value.ValueKind == JsonValueKind.True;
			throw new InvalidCastException("Instance of JsonData doesn't hold a boolean");
		}

		// IDictionary
		object IDictionary.this[object key] { get { return obj[(string)key]; } set { throw new NotSupportedException(); } }
		ICollection IDictionary.Keys { get { return order.ToList(); } }
		ICollection IDictionary.Values { get { return order.Select(k => obj[k]).ToList(); } }
		bool IDictionary.IsFixedSize { get { return true; } }
		bool IDictionary.IsReadOnly { get { return true; } }
		bool IDictionary.Contains(object key) { return obj != null && key is string k && obj.ContainsKey(k); }
		void IDictionary.Add(object key, object v) { throw new NotSupportedException(); }
		void IDictionary.Clear() { throw new NotSupportedException(); }
		void IDictionary.Remove(object key) { throw new NotSupportedException(); }
		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			return order.ToDictionary(k => k, k => obj[k]).GetEnumerator();
		}

		// ICollection
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		void ICollection.CopyTo(Array array, int index)
		{
			foreach (object o in (IEnumerable)this) array.SetValue(o, index++);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			if (arr != null) return arr.GetEnumerator();
			if (obj != null) return order.Select(k => new KeyValuePair<string, JsonData>(k, obj[k])).GetEnumerator();
			return Enumerable.Empty<object>().GetEnumerator();
		}
	}

	public static class JsonMapper
	{
		public static JsonData ToObject(string json) { return JsonData.Parse(json); }
	}
}
