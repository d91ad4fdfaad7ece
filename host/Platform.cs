// The start (host): the platform side of the game (the web page or the phone app that hosts it), as the
// game reaches it through synelix.ExternalInterface. "Login" answers with a session token of the player's
// account that names the server to connect to and the language; the other services (push, account
// binding) are not here and answer with an error.
using System;
using dalbelix.communication;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Host {
	public static class Platform {
		public const int ErrorNotAvailable = 1;

		/// <summary>
		/// Registers the handler. serverUrl is the WebSocket address of the game server, language a
		/// locale such as "en_US", user the account's name (the user running the program by default).
		/// </summary>
		public static void Register(string serverUrl, string language, string user = null) {
			string token = LoginToken(serverUrl, language, user);
			synelix.ExternalInterface.SetHandler(delegate(string method, object args, Action<int, string> callback, bool async) {
				int code = method == "Login" ? 0 : ErrorNotAvailable;
				string answer = code == 0 ? token : null;
				if (callback == null)
					return;
				// The platform answers later, on the game's main thread.
				if (async)
					PlayerLoop.Post(() => callback(code, answer));
				else
					callback(code, answer);
			});
		}

		/// <summary>
		/// A Login token of the account of the user running the program; the server answers it with the
		/// token of the game session.
		/// </summary>
		public static string LoginToken(string serverUrl, string language, string user = null) {
			JObject token = new JObject {
				{ "sub", user ?? Environment.UserName },
				{ "token_type", (int)SessionTokenType.Login },
				{ "server_urls", new JArray(serverUrl) },
				{ "lang", language }
			};
			return token.ToString(Formatting.None);
		}
	}
}
