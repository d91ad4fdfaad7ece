/*
 * Callback-driven WebSocket contract: handlers are registered through the On methods,
 * StartConnection obtains its URL via a GetUrl callback, and sends report completion to an
 * Action<bool>.
 */
using System;

namespace dalbelix.communication {
	public enum WsState {
		Disconnected,
		Connecting,
		Connected,
		Disconnecting,
		Errored }

	public interface WsConnectionInterface {
		void OnStartStop(Action<bool> cb);
		void OnError(Action<object> cb);
		void OnBinary(Action<byte[]> cb);
		void OnText(Action<string> cb);
		void StartConnection(GetUrl getUrl);
		void StopConnection();
		bool SendBytes(byte[] data, Action<bool> cb);
		bool SendText(string data, Action<bool> cb);
		void SetDebug(bool value);
		void SetStrategy(ReconnectStrategy strategy);
		bool isOpen();
	}

	/// <summary>
	/// Hands out connections by name and exposes a shared debug flag.
	/// </summary>
	public interface WsFactory {
		WsConnectionInterface getNamedConnection(string name);
		bool debug {get; set;}
	}	
}
