using System;
using System.Collections.Generic;
using System.Text;
using com.synelix.json;
using UnityEngine;

namespace dalbelix.communication.scclient {
	/// <summary>
	/// The client socket: one named WebSocket connection from the factory, the codec that frames its
	/// binary messages, and the call ids of emits that wait for an ack. Once the connection is open
	/// it sends the handshake with the auth token; the server's answer, and any later #setAuthToken
	/// or #removeAuthToken, reach the listener as onAuthentication. Server emits are handed to the
	/// listener registered for their payload type and acked when they carry a call id. Everything
	/// runs on the thread that the connection calls back on.
	/// </summary>
	public class ScSocket {
		private const int UnexistentValue = int.MinValue;

		/// <summary>
		/// Where sockets take their connections from. The default opens real WebSockets; a test may
		/// put its own factory here before a socket is built.
		/// </summary>
		public static WsFactory wsFactory = new WsClientFactory();

		private class PendingAck {
			public string name;
			public ScClientEvent scEvent;
			public SendCallback callback;
		}

		private readonly string _name;
		private readonly ScCodec<byte[]> _codec;
		private readonly WsConnectionInterface _ws;
		private readonly Dictionary<int, PendingAck> _acks = new Dictionary<int, PendingAck>();
		private BasicListener _listener;
		private GetUrl _getUrl;
		private ITimeStamp _ts;
		private bool _enabled;
		private WsState _state = WsState.Disconnected;
		private int _lastCid;
		private int _handshakeCid = UnexistentValue;
		private string _id;
		private string _authToken;
		private JSONObject _jAuthToken;

		public ScSocket(string name, ScCodec<byte[]> codec) {
			MessagePackSetup.Register();
			_name = name;
			_codec = codec;
			_ws = wsFactory != null ? wsFactory.getNamedConnection(name) : null;
			if (_ws != null) {
				_ws.OnStartStop(_onStartStop);
				_ws.OnError(_onError);
				_ws.OnBinary(_onBinary);
				_ws.OnText(_onText);
			}
		}

		public BasicListener listener {
			get { return _listener; }
			set { _listener = value; }
		}

		public WsConnectionInterface ws {
			get { return _ws; }
		}

		public GetUrl getUrl {
			get { return _getUrl; }
			set { _getUrl = value; }
		}

		public ScEmitter scEmitter {
			get { return _codec.getScEmitter(); }
		}

		/// <summary>
		/// The clock handed on with a token the server sets.
		/// </summary>
		public ITimeStamp ts {
			get { return _ts; }
			set { _ts = value; }
		}

		/// <summary>
		/// True from Connect until Disconnect, while the socket is meant to be connected.
		/// </summary>
		public bool Enabled {
			get { return _enabled; }
		}

		public WsState State {
			get { return _state; }
		}

		/// <summary>
		/// The id the server gave this socket in its handshake answer.
		/// </summary>
		public string Id {
			get { return _id; }
		}

		/// <summary>
		/// The token text as received, null when there is none.
		/// </summary>
		public string AuthToken {
			get { return _authToken; }
		}

		public JSONObject jAuthToken {
			get { return _jAuthToken; }
		}

		public void Connect() {
			_enabled = true;
			if (_ws == null) {
				_state = WsState.Errored;
				if (_listener != null)
					_listener.onConnectError(this, new Exception(string.Format("no connection named '{0}'", _name)));
				return;
			}
			_state = WsState.Connecting;
			_ws.StartConnection(_getUrl);
		}

		public void Reconnect() {
			if (_ws != null)
				_ws.StopConnection();
			Connect();
		}

		public void Disconnect() {
			_enabled = false;
			if (_ws != null) {
				_state = WsState.Disconnecting;
				_ws.StopConnection();
			}
		}

		/// <summary>
		/// Reads a token: either JSON, or a web token of three dot-separated parts whose middle part
		/// is JSON in URL-safe Base64. A token whose "exp" (Unix seconds) has passed by ts is refused.
		/// </summary>
		public bool ParseAuthToken(string sToken, ITimeStamp ts) {
			if (string.IsNullOrEmpty(sToken))
				return false;
			string json = sToken;
			if (sToken[0] != '{') {
				string[] parts = sToken.Split('.');
				if (parts.Length != 3)
					return false;
				try {
					json = Encoding.UTF8.GetString(fromBase64Url(parts[1]));
				}
				catch (FormatException) {
					return false;
				}
			}
			JSONObject jToken = JSONObject.FromString(json);
			if (jToken == null)
				return false;
			if (jToken.isNumber("exp") && ts != null && jToken.getLong("exp") <= ts.getUnixTimestamp())
				return false;
			_authToken = sToken;
			_jAuthToken = jToken;
			return true;
		}

		private static byte[] fromBase64Url(string s) {
			s = s.Replace('-', '+').Replace('_', '/');
			return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
		}

		/// <summary>
		/// Switches an event name on; true when it was off.
		/// </summary>
		protected virtual bool On(string Event) {
			return scEmitter.setActive(ScType.Event, Event, true);
		}

		protected virtual bool Off(string Event) {
			return scEmitter.setActive(ScType.Event, Event, false);
		}

		public bool Emit<T>(string Event, T data) {
			return Emit<T>(Event, data, null);
		}

		/// <summary>
		/// Sends the event with its payload. With a callback the emit gets a call id, and the callback
		/// runs when the server acks it, with the error the ack carried. False when the connection is
		/// not open, the name is unknown or T has no encoder.
		/// </summary>
		public bool Emit<T>(string Event, T data, SendCallback callback) {
			int iEvent = scEmitter.iName(Event);
			if (iEvent == UnexistentValue || _ws == null || !_ws.isOpen())
				return false;
			ScClientEmit emit = new ScClientEmit(callback != null ? ++_lastCid : UnexistentValue, iEvent);
			byte[] bytes = _codec.Encode<T>(emit, data);
			if (bytes == null)
				return false;
			if (callback != null)
				_acks[emit.cid] = new PendingAck { name = Event, scEvent = emit, callback = callback };
			if (_ws.SendBytes(bytes, null))
				return true;
			if (callback != null)
				_acks.Remove(emit.cid);
			return false;
		}

		private void _send<T>(ScClientEvent scEvent, T data) {
			byte[] bytes = _codec.Encode<T>(scEvent, data);
			if (bytes != null && _ws != null)
				_ws.SendBytes(bytes, null);
		}

		private void _onStartStop(bool started) {
			_acks.Clear();
			_handshakeCid = UnexistentValue;
			if (started) {
				_state = WsState.Connected;
				if (_listener != null)
					_listener.onConnected(this);
				_handshakeCid = ++_lastCid;
				_send<string>(new ScClientHandshake(_handshakeCid), _authToken);
			}
			else {
				_state = WsState.Disconnected;
				if (_listener != null)
					_listener.onDisconnected(this);
			}
		}

		private void _onError(object error) {
			_state = WsState.Errored;
			if (_listener != null)
				_listener.onConnectError(this, error as Exception ?? new Exception(Convert.ToString(error)));
		}

		private void _onText(string text) {
			Debug.LogWarning(string.Format("ScSocket '{0}': text frame ignored: {1}", _name, text));
		}

		private void _onBinary(byte[] data) {
			_codec.Use(data);
			ScServerEvent scEvent = _codec.Decode(0);
			if (scEvent == null)
				return;

			ScError ackError = null;
			if (scEvent is ScServerPing) {
				_send<string>(new ScClientPong(), null);
			}
			else if (scEvent is ScServerKickOut) {
				Debug.LogWarning(string.Format("ScSocket '{0}': kicked out by the server", _name));
				Disconnect();
			}
			else if (scEvent is ScServerAck) {
				_onAck(((ScServerAck)scEvent).rid);
			}
			else if (scEvent is ScServerDisconnect) {
				Debug.LogWarning(string.Format("ScSocket '{0}': server disconnects: {1}", _name, describe(_codec.read<object>())));
				Disconnect();
			}
			else if (scEvent is ScPublish) {
				ackError = _codec.handle(ScType.Channel, this);
			}
			else if (scEvent is ScServerEmit) {
				ackError = _codec.handle(ScType.Event, this);
			}
			else if (scEvent is ScServerHandshake) {
				_onHandshake(_codec.read<object>());
			}
			else if (scEvent is ScSetAuthToken) {
				string token = _codec.read<object>() as string;
				if (ParseAuthToken(token, _ts)) {
					if (_listener != null) {
						_listener.onSetAuthToken(_jAuthToken, this, _ts);
						_listener.onAuthentication(this, true);
					}
				}
				else {
					ackError = ScErrorHelper.fromException(new Exception("bad token"));
				}
			}
			else if (scEvent is ScRemoveAuthToken) {
				_authToken = null;
				_jAuthToken = null;
				if (_listener != null)
					_listener.onAuthentication(this, false);
			}
			else if (scEvent is AckUnsupportedClient) {
				ackError = ScErrorHelper.fromException(((AckUnsupportedClient)scEvent).error);
			}

			if (scEvent.cid != UnexistentValue && _ws != null && _ws.isOpen())
				_send<ScError>(new ScClientAck(scEvent.cid), ackError);
		}

		private void _onAck(int rid) {
			object data = _codec.read<object>();
			if (rid == _handshakeCid) {
				_handshakeCid = UnexistentValue;
				_onHandshake(data);
				return;
			}
			PendingAck pending;
			if (!_acks.TryGetValue(rid, out pending))
				return;
			_acks.Remove(rid);
			pending.callback(this, ScType.Ack, pending.name, pending.scEvent, data as ScError);
		}

		private void _onHandshake(object data) {
			ScHandshakeResponse response = data as ScHandshakeResponse;
			if (response != null)
				_id = response.id;
			else
				Debug.LogWarning(string.Format("ScSocket '{0}': handshake refused: {1}", _name, describe(data)));
			bool authenticated = response != null && response.isAuthenticated;
			// A token the server does not accept is dropped, as #removeAuthToken does.
			if (!authenticated) {
				_authToken = null;
				_jAuthToken = null;
			}
			if (_listener != null)
				_listener.onAuthentication(this, authenticated);
		}

		private static string describe(object data) {
			ScError error = data as ScError;
			return error != null ? error.toException().Message : Convert.ToString(data);
		}
	}
}
