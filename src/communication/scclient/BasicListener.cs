/*
 * Receives connect, disconnect, error, authentication and token callbacks for an ScSocket, and
 * exposes its current ScState and online flag.
 */
using System;
using com.synelix.json;

namespace dalbelix.communication.scclient {

	public interface BasicListener {
		void onConnected(ScSocket socket);
		void onDisconnected(ScSocket socket);
		void onConnectError(ScSocket socket, Exception e);
		void onAuthentication(ScSocket socket, Boolean status);
		void onSetAuthToken(JSONObject token, ScSocket socket, ITimeStamp ts);

		ScState CurrentState { get; }
		bool IsOnline { get; }
	}
}
