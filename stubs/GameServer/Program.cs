// Stand-in for the game server the client talks to (the real server is not rebuilt here). A console
// program: `GameServer --port N [--data FILE]` listens on ws://127.0.0.1:N/ and speaks the client's wire
// protocol with no game rules, from the data file beside it (server-data.json) and its own clock.
using System;
using System.IO;
using System.Threading;

namespace GameServer {
	public static class Program {
		public static int Main(string[] args) {
			int port = 0;
			string data = Path.Combine(AppContext.BaseDirectory, Store.FileName);
			for (int i = 0; i + 1 < args.Length; i++) {
				if (args[i] == "--port")
					int.TryParse(args[i + 1], out port);
				else if (args[i] == "--data")
					data = args[i + 1];
			}
			if (port < 1 || port > 65535) {
				Console.Error.WriteLine("usage: GameServer --port N [--data FILE]");
				return 2;
			}
			Server server = new Server(port, data, Console.Out);
			server.Start();
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e) {
				e.Cancel = true;
				stop.Set();
			};
			stop.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
