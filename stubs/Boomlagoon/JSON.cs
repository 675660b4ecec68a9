// Replacement of the Boomlagoon JSON library (not served by any registry): the members the game
// calls, parsing and writing real JSON through System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Boomlagoon.JSON {
	public enum JSONValueType {
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null
	}

	public class JSONValue {
		private readonly JSONValueType _type;
		private readonly string _str;
		private readonly double _number;
		private readonly JSONObject _obj;
		private readonly JSONArray _array;
		private readonly bool _boolean;

		private JSONValue() {
			_type = JSONValueType.Null;
		}

		/// <summary>
		/// A null string, object or array makes a JSON null.
		/// </summary>
		public JSONValue(string str) {
			_type = str == null ? JSONValueType.Null : JSONValueType.String;
			_str = str;
		}

		public JSONValue(double number) {
			_type = JSONValueType.Number;
			_number = number;
		}

		public JSONValue(bool boolean) {
			_type = JSONValueType.Boolean;
			_boolean = boolean;
		}

		public JSONValue(JSONObject obj) {
			_type = obj == null ? JSONValueType.Null : JSONValueType.Object;
			_obj = obj;
		}

		public JSONValue(JSONArray array) {
			_type = array == null ? JSONValueType.Null : JSONValueType.Array;
			_array = array;
		}

		public JSONValueType Type { get { return _type; } }
		public string Str { get { return _str; } }
		public double Number { get { return _number; } }
		public JSONObject Obj { get { return _obj; } }
		public JSONArray Array { get { return _array; } }
		public bool Boolean { get { return _boolean; } }

		public override string ToString() {
			return JSONText.Write(this);
		}

		internal void WriteTo(Utf8JsonWriter writer) {
			switch (_type) {
				case JSONValueType.String:
					writer.WriteStringValue(_str);
					break;
				case JSONValueType.Number:
					// JSON has no NaN or infinity: they are written as null (read back, GetNumber
					// gives NaN). A finite double is written in its shortest round-trip form.
					if (double.IsFinite(_number))
						writer.WriteNumberValue(_number);
					else
						writer.WriteNullValue();
					break;
				case JSONValueType.Object:
					_obj.WriteTo(writer);
					break;
				case JSONValueType.Array:
					_array.WriteTo(writer);
					break;
				case JSONValueType.Boolean:
					writer.WriteBooleanValue(_boolean);
					break;
				default:
					writer.WriteNullValue();
					break;
			}
		}

		internal static JSONValue FromElement(JsonElement element) {
			switch (element.ValueKind) {
				case JsonValueKind.String:
					return new JSONValue(element.GetString());
				case JsonValueKind.Number:
					return new JSONValue(element.GetDouble());
				case JsonValueKind.True:
					return new JSONValue(true);
				case JsonValueKind.False:
					return new JSONValue(false);
				case JsonValueKind.Object:
					return new JSONValue(JSONObject.FromElement(element));
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in element.EnumerateArray())
						array.Add(FromElement(item));
					return new JSONValue(array);
				default:
					return new JSONValue();
			}
		}
	}

	public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>> {
		private readonly Dictionary<string, JSONValue> _values = new Dictionary<string, JSONValue>();

		/// <summary>
		/// A key added again takes the new value.
		/// </summary>
		public void Add(string key, JSONValue value) {
			_values[key] = value;
		}

		public string GetString(string key) {
			JSONValue value = Get(key, JSONValueType.String);
			return value == null ? null : value.Str;
		}

		public double GetNumber(string key) {
			JSONValue value = Get(key, JSONValueType.Number);
			return value == null ? double.NaN : value.Number;
		}

		public bool GetBoolean(string key) {
			JSONValue value = Get(key, JSONValueType.Boolean);
			return value != null && value.Boolean;
		}

		public JSONObject GetObject(string key) {
			JSONValue value = Get(key, JSONValueType.Object);
			return value == null ? null : value.Obj;
		}

		public JSONArray GetArray(string key) {
			JSONValue value = Get(key, JSONValueType.Array);
			return value == null ? null : value.Array;
		}

		/// <summary>
		/// Null for text that is not a JSON object.
		/// </summary>
		public static JSONObject Parse(string text) {
			if (string.IsNullOrEmpty(text))
				return null;
			try {
				using (JsonDocument document = JsonDocument.Parse(text)) {
					if (document.RootElement.ValueKind != JsonValueKind.Object)
						return null;
					return FromElement(document.RootElement);
				}
			}
			catch (JsonException) {
				return null;
			}
		}

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator() {
			return _values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public override string ToString() {
			return JSONText.Write(new JSONValue(this));
		}

		// A value of another type than asked counts as missing.
		private JSONValue Get(string key, JSONValueType type) {
			JSONValue value;
			if (key == null || !_values.TryGetValue(key, out value) || value == null || value.Type != type)
				return null;
			return value;
		}

		internal void WriteTo(Utf8JsonWriter writer) {
			writer.WriteStartObject();
			foreach (KeyValuePair<string, JSONValue> pair in _values) {
				writer.WritePropertyName(pair.Key);
				if (pair.Value == null)
					writer.WriteNullValue();
				else
					pair.Value.WriteTo(writer);
			}
			writer.WriteEndObject();
		}

		internal static JSONObject FromElement(JsonElement element) {
			JSONObject obj = new JSONObject();
			foreach (JsonProperty property in element.EnumerateObject())
				obj.Add(property.Name, JSONValue.FromElement(property.Value));
			return obj;
		}
	}

	public class JSONArray : IEnumerable<JSONValue> {
		private readonly List<JSONValue> _values = new List<JSONValue>();

		public void Add(JSONValue value) {
			_values.Add(value);
		}

		public int Length { get { return _values.Count; } }

		public IEnumerator<JSONValue> GetEnumerator() {
			return _values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public override string ToString() {
			return JSONText.Write(new JSONValue(this));
		}

		internal void WriteTo(Utf8JsonWriter writer) {
			writer.WriteStartArray();
			foreach (JSONValue value in _values) {
				if (value == null)
					writer.WriteNullValue();
				else
					value.WriteTo(writer);
			}
			writer.WriteEndArray();
		}
	}

	internal static class JSONText {
		// Compact, and non-ASCII letters (Turkish, Russian) kept as they are rather than escaped.
		private static JsonWriterOptions _options = new JsonWriterOptions() {
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
		};

		public static string Write(JSONValue value) {
			using (MemoryStream stream = new MemoryStream()) {
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, _options)) {
					value.WriteTo(writer);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}
	}
}
