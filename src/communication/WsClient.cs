/*
 * Gives one WebSocket per name and works each one on background threads, handing every event back
 * to the main thread. Each StartConnection makes a new cancellation source that every attempt,
 * delivery and reconnect checks, so work from a stopped run is dropped. A socket becomes current
 * only on the main thread after it connects. The receive loop gathers frames into whole messages,
 * and when it ends, dropped reports the close and schedules the next attempt through the reconnect
 * strategy. Sends on one connection are chained so only one is in flight at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace dalbelix.communication {
	/// <summary>
	/// Gives one WebSocket connection per name, made on first request.
	/// </summary>
	public class WsClientFactory : WsFactory {
		/// <summary>
		/// Entries are never removed here, so asking for a name again returns the same connection
		/// object.
		/// </summary>
		private readonly Dictionary<string, WsClientConnection> _connections = new Dictionary<string, WsClientConnection>();

		public bool debug { get; set; }

		public WsConnectionInterface getNamedConnection(string name) {
			WsClientConnection connection;
			if (!_connections.TryGetValue(name, out connection)) {
				connection = new WsClientConnection(name);
				// The flag is copied when the connection is made; changing debug later does not
				// reach existing connections.
				connection.SetDebug(debug);
				_connections.Add(name, connection);
			}
			return connection;
		}
	}

	/// <summary>
	/// A WebSocket connection on .NET's ClientWebSocket. The socket is worked on background threads;
	/// everything it reports (opened, closed, a failed attempt, a whole message) reaches the callbacks
	/// on the main thread through the player loop's queue, in order. The address is asked for on each attempt.
	/// When an open connection drops without StopConnection, it is reported closed and, while the
	/// reconnect strategy allows, tried again after the strategy's interval.
	/// </summary>
	public class WsClientConnection : WsConnectionInterface {
		private readonly string _name;
		private readonly object _sendLock = new object();
		private Action<bool> _onStartStop;
		private Action<object> _onError;
		private Action<byte[]> _onBinary;
		private Action<string> _onText;
		private ReconnectStrategy _strategy;
		private bool _debug;
		private GetUrl _getUrl;
		/// <summary>
		/// Cancelled by StopConnection; callbacks hold the run they belong to and do nothing once
		/// it is cancelled.
		/// </summary>
		private CancellationTokenSource _run;
		private ClientWebSocket _socket;
		private bool _open;
		/// <summary>
		/// The tail of the send chain; each new send continues from it.
		/// </summary>
		private Task _sending = Task.CompletedTask;

		public WsClientConnection(string name) {
			_name = name;
		}

		public void OnStartStop(Action<bool> cb) { _onStartStop = cb; }
		public void OnError(Action<object> cb) { _onError = cb; }
		public void OnBinary(Action<byte[]> cb) { _onBinary = cb; }
		public void OnText(Action<string> cb) { _onText = cb; }
		public void SetDebug(bool value) { _debug = value; }
		public void SetStrategy(ReconnectStrategy strategy) { _strategy = strategy; }

		public bool isOpen() {
			return _open;
		}

		public void StartConnection(GetUrl getUrl) {
			// Cancels any earlier run and reports an open connection closed before the new run
			// starts.
			StopConnection();
			_getUrl = getUrl;
			_run = new CancellationTokenSource();
			// The strategy is reset so retries count from this start.
			if (_strategy != null)
				_strategy.Reset();
			attempt(_run);
		}

		/// <summary>
		/// Ends the connection and any attempt; an open one is reported closed.
		/// </summary>
		public void StopConnection() {
			if (_run != null) {
				_run.Cancel();
				_run = null;
			}
			// With no current socket, send returns false and dropped ignores the old socket.
			_socket = null;
			if (_open) {
				_open = false;
				if (_onStartStop != null)
					PlayerLoop.Post(delegate { _onStartStop(false); });
			}
		}

		public bool SendBytes(byte[] data, Action<bool> cb) {
			return send(new ArraySegment<byte>(data), WebSocketMessageType.Binary, cb);
		}

		public bool SendText(string data, Action<bool> cb) {
			return send(new ArraySegment<byte>(System.Text.Encoding.UTF8.GetBytes(data)), WebSocketMessageType.Text, cb);
		}

		private bool send(ArraySegment<byte> data, WebSocketMessageType type, Action<bool> cb) {
			// The send keeps this socket even if a later stop clears the field.
			ClientWebSocket socket = _socket;
			if (!_open || socket == null)
				return false;
			if (_debug)
				Debug.Log(string.Format("ws '{0}' >> {1} bytes", _name, data.Count));
			lock (_sendLock) {
				// ClientWebSocket takes one send at a time, so each waits for the one before.
				_sending = _sending.ContinueWith(async delegate {
					bool ok = true;
					try {
						await socket.SendAsync(data, type, true, CancellationToken.None);
					}
					catch (Exception e) {
						ok = false;
						Debug.LogWarning(string.Format("ws '{0}' send failed: {1}", _name, e.Message));
					}
					if (cb != null)
						PlayerLoop.Post(delegate { cb(ok); });
				}).Unwrap();
			}
			// True only means queued; the outcome reaches cb later.
			return true;
		}

		private void attempt(CancellationTokenSource run) {
			if (_getUrl == null) {
				reportError(run, new Exception("no url provider"));
				return;
			}
			_getUrl(delegate (string url) {
				Uri uri;
				// A URL that arrives after the run was stopped is dropped.
				if (run.IsCancellationRequested)
					return;
				if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) {
					reportError(run, new Exception(string.Format("bad server url '{0}'", url)));
					return;
				}
				Task.Run(() => connect(uri, run));
			});
		}

		private void reportError(CancellationTokenSource run, Exception e) {
			PlayerLoop.Post(delegate {
				if (!run.IsCancellationRequested && _onError != null)
					_onError(e);
			});
		}

		private async Task connect(Uri uri, CancellationTokenSource run) {
			ClientWebSocket socket = new ClientWebSocket();
			// Errors before the connect succeeded are reported as a failed attempt; after it, the
			// end is reported through dropped instead.
			bool opened = false;
			try {
				await socket.ConnectAsync(uri, run.Token);
				opened = true;
				// If the run was cancelled meanwhile, the socket never becomes current, so the
				// later dropped call ignores it.
				PlayerLoop.Post(delegate {
					if (run.IsCancellationRequested)
						return;
					_socket = socket;
					_open = true;
					if (_strategy != null)
						_strategy.Reset();
					if (_onStartStop != null)
						_onStartStop(true);
				});
				await receive(socket, run);
			}
			catch (Exception e) {
				if (!opened)
					reportError(run, e);
			}
			finally {
				// The socket is disposed however receive ended: closed by the server, cancelled or
				// failed.
				socket.Dispose();
			}
			if (opened)
				PlayerLoop.Post(delegate { dropped(socket, run); });
		}

		private async Task receive(ClientWebSocket socket, CancellationTokenSource run) {
			// Messages larger than the buffer are gathered over several reads; a 40000-byte
			// message takes at least three reads of 16384 bytes.
			byte[] buffer = new byte[16384];
			MemoryStream message = new MemoryStream();
			while (socket.State == WebSocketState.Open) {
				WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), run.Token);
				if (result.MessageType == WebSocketMessageType.Close) {
					await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
					return;
				}
				message.Write(buffer, 0, result.Count);
				if (!result.EndOfMessage)
					continue;
				byte[] data = message.ToArray();
				// ToArray copied the bytes, so the stream can be emptied and reused for the next
				// message.
				message.SetLength(0);
				WebSocketMessageType type = result.MessageType;
				// Posts run in order, so messages reach the callbacks in the order received.
				PlayerLoop.Post(delegate { deliver(run, type, data); });
			}
		}

		private void deliver(CancellationTokenSource run, WebSocketMessageType type, byte[] data) {
			if (run.IsCancellationRequested)
				return;
			if (_debug)
				Debug.Log(string.Format("ws '{0}' << {1} bytes", _name, data.Length));
			if (type == WebSocketMessageType.Binary) {
				if (_onBinary != null)
					_onBinary(data);
			}
			else if (_onText != null) {
				_onText(System.Text.Encoding.UTF8.GetString(data));
			}
		}

		/// <summary>
		/// The connection of this run closed by itself: reported, then tried again if allowed.
		/// </summary>
		private void dropped(ClientWebSocket socket, CancellationTokenSource run) {
			// A drop from a stopped run, or from a socket that was never made current or was
			// replaced, is ignored.
			if (run.IsCancellationRequested || _socket != socket)
				return;
			_socket = null;
			_open = false;
			if (_onStartStop != null)
				_onStartStop(false);
			if (run.IsCancellationRequested || _strategy == null || !_strategy.canTryConnect())
				return;
			int wait = _strategy.getReconnectInterval();
			// The delay uses the run's token, so a stop during the wait cancels the retry.
			Task.Delay(wait, run.Token).ContinueWith(delegate (Task t) {
				if (!t.IsCanceled)
					PlayerLoop.Post(delegate { if (!run.IsCancellationRequested) attempt(run); });
			});
		}
	}
}
