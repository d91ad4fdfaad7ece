/*
 * Wraps a Newtonsoft JObject so callers read and write JSON through typed get and put methods;
 * JSONArray uses the same parse, toNumber and toText helpers, so both classes read numbers and
 * text alike. FromString parses the text once, and the wrapper holds the parsed token itself.
 * getJSONObject and getJSONArray hand back new wrappers over the same nested tokens, so a put
 * through a child wrapper changes the parent's JSON too.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.synelix.json
{
	/// <summary>
	/// A JSON object on Newtonsoft.Json. Getters of plain values throw JSONException when the key is
	/// missing or its value does not convert; getJSONObject and getJSONArray give null for a missing
	/// key or a JSON null. The put methods return this, so calls can be chained.
	/// </summary>
	public class JSONObject
	{
		internal readonly JObject jo;

		public JSONObject()
		{
			jo = new JObject();
		}

		internal JSONObject(JObject jo)
		{
			this.jo = jo;
		}

		/// <summary>
		/// Null for null or blank text and for text that is not a JSON object.
		/// </summary>
		public static JSONObject FromString(string json)
		{
			JToken token = JSONObject.parse(json);
			return token is JObject ? new JSONObject((JObject)token) : null;
		}

		/// <summary>
		/// Malformed JSON gives null because JsonException is caught here; other exception types
		/// pass up to the caller.
		/// </summary>
		internal static JToken parse(string json)
		{
			if (string.IsNullOrWhiteSpace(json))
				return null;
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)))
				{
					// With DateParseHandling.None, ISO date text stays a string, so getString
					// returns it as sent. With FloatParseHandling.Double, decimals become doubles,
					// which toNumber then casts.
					reader.DateParseHandling = DateParseHandling.None;
					reader.FloatParseHandling = FloatParseHandling.Double;
					return JToken.ReadFrom(reader);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public bool has(string key)
		{
			return jo.ContainsKey(key);
		}

		/// <summary>
		/// True for a missing key or a JSON null.
		/// </summary>
		public bool isNull(string key)
		{
			JToken t;
			return !jo.TryGetValue(key, out t) || t.Type == JTokenType.Null;
		}

		public bool isString(string key)
		{
			JToken t;
			return jo.TryGetValue(key, out t) && t.Type == JTokenType.String;
		}

		public bool isNumber(string key)
		{
			JToken t;
			// A number held in a string, such as "12", is not a number here, though getInt accepts
			// it; SessionToken.merge checks "exp" with this before reading it.
			return jo.TryGetValue(key, out t) && (t.Type == JTokenType.Integer || t.Type == JTokenType.Float);
		}

		public bool isObject(string key)
		{
			JToken t;
			return jo.TryGetValue(key, out t) && t.Type == JTokenType.Object;
		}

		public IEnumerable<string> getKeys()
		{
			List<string> keys = new List<string>();
			foreach (JProperty p in jo.Properties())
				keys.Add(p.Name);
			return keys;
		}

		private JToken value(string key)
		{
			JToken t;
			// A JSON null counts as missing, so every plain getter throws the same not-found error
			// for both cases.
			if (!jo.TryGetValue(key, out t) || t.Type == JTokenType.Null)
				throw new JSONException(string.Format("JSONObject[\"{0}\"] not found.", key));
			return t;
		}

		public int getInt(string key)
		{
			// toNumber returns a double, and the cast truncates toward zero: 3.9 becomes 3, and
			// "-2.5" becomes -2.
			return (int)JSONObject.toNumber(value(key), key);
		}

		public long getLong(string key)
		{
			return (long)JSONObject.toNumber(value(key), key);
		}

		public float getFloat(string key)
		{
			return (float)JSONObject.toNumber(value(key), key);
		}

		public bool getBoolean(string key)
		{
			JToken t = value(key);
			// Accepts a real boolean or the strings "true" and "false" in any case, such as
			// "TRUE". A number such as 1 throws.
			if (t.Type == JTokenType.Boolean)
				return (bool)t;
			if (t.Type == JTokenType.String)
			{
				string s = (string)t;
				if (string.Equals(s, "true", StringComparison.OrdinalIgnoreCase))
					return true;
				if (string.Equals(s, "false", StringComparison.OrdinalIgnoreCase))
					return false;
			}
			throw new JSONException(string.Format("JSONObject[\"{0}\"] is not a Boolean.", key));
		}

		/// <summary>
		/// A number or boolean is given as its text; an object or array as its JSON.
		/// </summary>
		public string getString(string key)
		{
			return JSONObject.toText(value(key));
		}

		public JSONObject getJSONObject(string key)
		{
			JToken t;
			if (!jo.TryGetValue(key, out t) || t.Type == JTokenType.Null)
				return null;
			// A missing value gives null, but a present value of another type is an error.
			if (t.Type != JTokenType.Object)
				throw new JSONException(string.Format("JSONObject[\"{0}\"] is not a JSONObject.", key));
			return new JSONObject((JObject)t);
		}

		public JSONArray getJSONArray(string key)
		{
			JToken t;
			if (!jo.TryGetValue(key, out t) || t.Type == JTokenType.Null)
				return null;
			if (t.Type != JTokenType.Array)
				throw new JSONException(string.Format("JSONObject[\"{0}\"] is not a JSONArray.", key));
			return new JSONArray((JArray)t);
		}

		public JSONObject putInt(string key, int value)
		{
			// The indexer replaces the value of an existing key, so putting the same key twice
			// keeps only the last value.
			jo[key] = value;
			return this;
		}

		public JSONObject putFloat(string key, float value)
		{
			jo[key] = value;
			return this;
		}

		public JSONObject putBool(string key, bool value)
		{
			jo[key] = value;
			return this;
		}

		public JSONObject putString(string key, string value)
		{
			jo[key] = value;
			return this;
		}

		public JSONObject putObject(string key, JSONObject value)
		{
			// A null wrapper is stored as a JSON null, which getJSONObject reads back as null and
			// isNull reports as true.
			jo[key] = value != null ? (JToken)value.jo : JValue.CreateNull();
			return this;
		}

		public JSONObject putArray(string key, JSONArray value)
		{
			jo[key] = value != null ? (JToken)value.ja : JValue.CreateNull();
			return this;
		}

		public override string ToString()
		{
			return jo.ToString(Formatting.None);
		}

		internal static double toNumber(JToken t, object where)
		{
			switch (t.Type)
			{
				case JTokenType.Integer:
				case JTokenType.Float:
					return (double)t;
				case JTokenType.String:
					double d;
					// Strings parse with the invariant culture, so "1.5" reads as 1.5 on any
					// device and "2e3" gives 2000; "1,5" fails and falls through to the throw.
					if (double.TryParse((string)t, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
						return d;
					break;
			}
			throw new JSONException(string.Format("JSON[{0}] is not a number.", where));
		}

		internal static string toText(JToken t)
		{
			switch (t.Type)
			{
				case JTokenType.String:
					return (string)t;
				case JTokenType.Object:
				case JTokenType.Array:
					return t.ToString(Formatting.None);
				case JTokenType.Boolean:
					return (bool)t ? "true" : "false";
				default:
					// Integers and floats are formatted with the invariant culture, so 1.5 gives
					// "1.5" and never a comma form.
					return Convert.ToString(((JValue)t).Value, CultureInfo.InvariantCulture);
			}
		}
	}
}
