using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.synelix.json
{
	/// <summary>
	/// A JSON array on Newtonsoft.Json, read by index. Reads past the end or of a wrong type throw
	/// JSONException.
	/// </summary>
	public class JSONArray
	{
		internal readonly JArray ja;

		public JSONArray()
		{
			ja = new JArray();
		}

		internal JSONArray(JArray ja)
		{
			this.ja = ja;
		}

		/// <summary>
		/// Null for null or blank text and for text that is not a JSON array.
		/// </summary>
		public static JSONArray FromString(string json)
		{
			JToken token = JSONObject.parse(json);
			return token is JArray ? new JSONArray((JArray)token) : null;
		}

		public int length()
		{
			return ja.Count;
		}

		private JToken value(int index)
		{
			if (index < 0 || index >= ja.Count || ja[index].Type == JTokenType.Null)
				throw new JSONException(string.Format("JSONArray[{0}] not found.", index));
			return ja[index];
		}

		public int getInt(int index)
		{
			return (int)JSONObject.toNumber(value(index), index);
		}

		public string getString(int index)
		{
			return JSONObject.toText(value(index));
		}

		public JSONObject getObject(int index)
		{
			JToken t = value(index);
			if (t.Type != JTokenType.Object)
				throw new JSONException(string.Format("JSONArray[{0}] is not a JSONObject.", index));
			return new JSONObject((JObject)t);
		}

		public JSONArray pushObject(JSONObject value)
		{
			ja.Add(value != null ? (JToken)value.jo : JValue.CreateNull());
			return this;
		}

		public override string ToString()
		{
			return ja.ToString(Formatting.None);
		}
	}
}
