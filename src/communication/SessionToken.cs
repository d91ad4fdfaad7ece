using System.Collections.Generic;
using com.synelix.json;
using dalbelix.communication.scclient;

namespace dalbelix.communication {
	/// <summary>
	/// What the client knows of its session, read from the token JSON the platform or the server
	/// hands over. Keys: "sub", "server_id", "global_id", "local_id", "wrapper_id", "server_urls",
	/// "token_type" (SessionTokenType number), "lang" (locale such as "en_US"), "client_listeners",
	/// "server_listeners", "server_channels" (arrays of strings) and "exp" (Unix seconds). A merge
	/// takes the keys present and keeps the other values.
	/// </summary>
	public class SessionToken {
		public string Sub;
		public int serverId;
		public int globalID;
		public int localId;
		public int wrapperId;
		public string[] serverUrls;
		public SessionTokenType TokenType = SessionTokenType.Empty;
		public SessionLanguage Language = SessionLanguageHelper.DefaultLanguage;
		public string[] ClientListeners = new string[0];
		public string[] ServerListeners = new string[0];
		public string[] ServerChannels = new string[0];

		public static SessionToken Empty() {
			return new SessionToken();
		}

		/// <summary>
		/// False, with nothing taken, for a missing token or one whose "exp" has passed by ts.
		/// </summary>
		public bool merge(JSONObject token, ITimeStamp ts) {
			if (token == null)
				return false;
			if (token.isNumber("exp") && ts != null && token.getLong("exp") <= ts.getUnixTimestamp())
				return false;
			if (token.has("sub"))
				Sub = token.getString("sub");
			if (token.has("server_id"))
				serverId = token.getInt("server_id");
			if (token.has("global_id"))
				globalID = token.getInt("global_id");
			if (token.has("local_id"))
				localId = token.getInt("local_id");
			if (token.has("wrapper_id"))
				wrapperId = token.getInt("wrapper_id");
			if (token.has("token_type"))
				TokenType = (SessionTokenType)token.getInt("token_type");
			if (token.has("lang"))
				Language = token.getString("lang").Language();
			serverUrls = strings(token, "server_urls") ?? serverUrls;
			ClientListeners = strings(token, "client_listeners") ?? ClientListeners;
			ServerListeners = strings(token, "server_listeners") ?? ServerListeners;
			ServerChannels = strings(token, "server_channels") ?? ServerChannels;
			return true;
		}

		private static string[] strings(JSONObject token, string key) {
			JSONArray array = token.getJSONArray(key);
			if (array == null)
				return null;
			List<string> list = new List<string>();
			for (int i = 0; i < array.length(); i++)
				list.Add(array.getString(i));
			return list.ToArray();
		}
	}
}
