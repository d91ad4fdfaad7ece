// The start (host): the program that does Unity's part for the game. `host --server URL [--lang LOCALE]
// [--user NAME]` builds the scene, answers the game's platform calls (the login token names URL, the
// WebSocket address of the game server, the language, en_US unless given, and the account's user, the one
// running the program unless given), wakes the scene and runs its frames, and carries
// out the player's lines from standard input (Player.Usage) until "quit" or the end of the input. The
// screen goes to standard output, the player log (the engine's Debug) to standard error.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Host {
	public static class Program {
		public static int Main(string[] args) {
			string server = null, language = "en_US", user = null;
			for (int i = 0; i + 1 < args.Length; i += 2) {
				if (args[i] == "--server")
					server = args[i + 1];
				else if (args[i] == "--lang")
					language = args[i + 1];
				else if (args[i] == "--user")
					user = args[i + 1];
			}
			if (string.IsNullOrEmpty(server)) {
				Console.Error.WriteLine("usage: host --server ws://HOST:PORT/ [--lang LOCALE] [--user NAME]");
				return 2;
			}
			TextWriter screen = Console.Out;
			Console.SetOut(Console.Error);

			BlockingCollection<string> lines = new BlockingCollection<string>();
			Thread reader = new Thread(() => {
				string line;
				while ((line = Console.In.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();

			Platform.Register(server, language, user);
			Scene scene = new Scene();
			Player player = new Player(scene, screen);
			scene.Load();
			screen.WriteLine(Player.Usage);
			while (!Application.quitRequested) {
				string line;
				if (lines.TryTake(out line) && !player.Execute(line))
					return 0;
				if (lines.IsCompleted) {
					player.Execute("quit");
					return 0;
				}
				// A frame after each line, so that the next one sees what this one did.
				Player.Run(0f);
			}
			Player.Quit(scene);
			return 0;
		}
	}
}
