using System;
using System.IO;
using System.Threading;

// Stand-in for the game server: command line. dotnet run --project stubs/GameServer -- <port> [script]
// Port 0 takes a free port; the port in use is printed. The script defaults to scripts/login.txt.
namespace GameServerStub
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: GameServer <port> [script]");
				return 2;
			}
			string path = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt");
			GameServer server = new GameServer(ServerScript.Load(path), Console.Out);
			int port = server.Start(int.Parse(args[0]));
			Console.WriteLine("listening on 127.0.0.1:" + port + " with " + path);
			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			quit.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
