// Stand-in game server (the real one is not rebuilt here): listens on 127.0.0.1 at a port, takes WebSocket
// connections and gives each a Session. No game rules: it answers from its store and its own clock.
using System;
using System.IO;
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
		int lastSocketId;
		int lastEventId;

		public Server(int port, string dataPath, TextWriter output) {
			this.port = port;
			this.output = TextWriter.Synchronized(output);
			store = new Store(dataPath, Now());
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
				_ = new Session(this, socket, id).Run(stop.Token);
			}
		}
	}
}
