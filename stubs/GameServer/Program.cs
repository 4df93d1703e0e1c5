using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

// Stand-in for the game server: command line.
//   dotnet run --project stubs/GameServer -- <port> [script] [--http <port> <folder>]
// Port 0 takes a free port; the port in use is printed. The script defaults to scripts/login.txt.
// The game's files are served over HTTP from the folder (default: port 9001, Game/Resources).
namespace GameServerStub
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			List<string> rest = new List<string>(args);
			int httpPort = 9001;
			string folder = "Game/Resources";
			int at = rest.IndexOf("--http");
			if (at >= 0 && at + 2 < rest.Count)
			{
				httpPort = int.Parse(rest[at + 1]);
				folder = rest[at + 2];
				rest.RemoveRange(at, 3);
			}
			if (rest.Count < 1)
			{
				Console.Error.WriteLine("usage: GameServer <port> [script] [--http <port> <folder>]");
				return 2;
			}
			string path = rest.Count > 1 ? rest[1] : Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt");
			GameServer server = new GameServer(ServerScript.Load(path), Console.Out);
			int port = server.Start(int.Parse(rest[0]));
			FileServer files = new FileServer(httpPort, folder, Console.Out);
			files.Start();
			Console.WriteLine("listening on 127.0.0.1:" + port + " with " + path);
			Console.WriteLine("serving " + Path.GetFullPath(folder) + " on http://127.0.0.1:" + httpPort + "/");
			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			quit.WaitOne();
			files.Stop();
			server.Stop();
			return 0;
		}
	}
}
