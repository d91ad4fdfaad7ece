using System;

namespace com.synelix.json
{
	/// <summary>
	/// Thrown by the JSONObject and JSONArray getters when a value is missing or of another type.
	/// </summary>
	public class JSONException : Exception
	{
		public JSONException(string message) : base(message)
		{
		}
	}
}
