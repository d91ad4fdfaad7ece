// Replacement for BestHTTP's JSON decoder that the game calls (Json.Decode): parses a JSON text
// into Dictionary<string, object>, List<object>, string, double, bool or null, handed on to
// Newtonsoft.Json. Numbers come back as boxed doubles, as the callers expect.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace BestHTTP.JSON
{
	public class Json
	{
		/// <summary>Gives null when the text is not valid JSON.</summary>
		public static object Decode(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
				{
					reader.FloatParseHandling = FloatParseHandling.Double;
					reader.DateParseHandling = DateParseHandling.None;
					if (!reader.Read())
						return null;
					object value = ReadValue(reader);
					if (reader.Read())
						return null;
					return value;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ReadValue(JsonTextReader reader)
		{
			switch (reader.TokenType)
			{
				case JsonToken.StartObject:
					Dictionary<string, object> obj = new Dictionary<string, object>();
					while (reader.Read() && reader.TokenType != JsonToken.EndObject)
					{
						string name = (string)reader.Value;
						reader.Read();
						obj[name] = ReadValue(reader);
					}
					return obj;
				case JsonToken.StartArray:
					List<object> list = new List<object>();
					while (reader.Read() && reader.TokenType != JsonToken.EndArray)
						list.Add(ReadValue(reader));
					return list;
				case JsonToken.Integer:
				case JsonToken.Float:
					return System.Convert.ToDouble(reader.Value, System.Globalization.CultureInfo.InvariantCulture);
				case JsonToken.String:
				case JsonToken.Boolean:
				case JsonToken.Null:
					return reader.Value;
				default:
					throw new JsonReaderException("Unexpected token " + reader.TokenType);
			}
		}
	}
}
