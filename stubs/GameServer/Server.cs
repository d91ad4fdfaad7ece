// Stand-in game server (the real one is not rebuilt here): listens on 127.0.0.1 at a port, takes WebSocket
// connections and gives each a Session. No game rules: it answers from its store and its own clock.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer {
	public class Server {
		public readonly int port;
		public readonly Store store;
		/// <summary>
		/// Where the server prints what it does and the wrapper requests it gets.
		/// </summary>
		public readonly TextWriter output;
		readonly HttpListener listener = new HttpListener();
		readonly CancellationTokenSource stop = new CancellationTokenSource();
		readonly ConcurrentDictionary<Session, bool> sessions = new ConcurrentDictionary<Session, bool>();
		int lastSocketId;
		int lastEventId;
		int lastChatId;

		public Server(int port, string dataPath, TextWriter output) {
			this.port = port;
			this.output = TextWriter.Synchronized(output);
			store = new Store(dataPath, Now());
			lastChatId = store.Rows(dalbelix.data.DALBELIXDataSources.ChatMessageRedis).Select(r => (int?)r["Id"] ?? 0).DefaultIfEmpty().Max();
			listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
		}

		/// <summary>
		/// The server's clock, Unix seconds.
		/// </summary>
		public static double Now() {
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
		}

		public int NextEventId() {
			return Interlocked.Increment(ref lastEventId);
		}

		/// <summary>
		/// A new chat line's id, after those of the store's lines.
		/// </summary>
		public int NextChatId() {
			return Interlocked.Increment(ref lastChatId);
		}

		/// <summary>
		/// The connected sessions.
		/// </summary>
		public IEnumerable<Session> Sessions() {
			return sessions.Keys;
		}

		public void Forget(Session session) {
			sessions.TryRemove(session, out _);
		}

		public void Log(string format, params object[] args) {
			output.WriteLine("[server] " + format, args);
		}

		public void Start() {
			listener.Start();
			Log("listening on ws://127.0.0.1:{0}/", port);
			Task.Run(accept);
		}

		public void Stop() {
			stop.Cancel();
			listener.Close();
		}

		async Task accept() {
			while (!stop.IsCancellationRequested) {
				HttpListenerContext context;
				try {
					context = await listener.GetContextAsync();
				}
				catch (Exception) {
					return;
				}
				if (!context.Request.IsWebSocketRequest) {
					context.Response.StatusCode = 400;
					context.Response.Close();
					continue;
				}
				WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
				string id = "s" + Interlocked.Increment(ref lastSocketId);
				Log("{0} connected", id);
				Session session = new Session(this, socket, id);
				sessions[session] = true;
				_ = session.Run(stop.Token);
			}
		}
	}
}
