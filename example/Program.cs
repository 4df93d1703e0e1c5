// The start of the game: does the engine's part and no more. It loads the root view from the
// game's Resources into the scene, runs the frames, and reads commands from standard input:
//   screen              print the screen (the active objects and what their widgets show)
//   click <path>        click the object at the path, e.g. click Root/Panel/OK
//   type <path> <text>  type the text into the input at the path
//   wait <seconds>      let the frames run for that long before the next command
//   quit                stop (the end of the input stops as well)
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using StandIn;
using UnityEngine;

public static class Program
{
	/// <summary>Starts the scene: the root view of the Resources folder, with the game's scripts.</summary>
	public static GameObject Start(string resourcesRoot, string dataPath)
	{
		Player.Boot(resourcesRoot, dataPath, typeof(Global).Assembly);
		return Player.LoadRoot("Root");
	}

	public static int Main(string[] args)
	{
		Start(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(AppContext.BaseDirectory, "data"));
		BlockingCollection<string> commands = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				commands.Add(line);
			commands.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		while (!commands.IsCompleted)
		{
			string command;
			if (commands.TryTake(out command, 15))
			{
				if (!Run(command))
					break;
				last = clock.Elapsed.TotalSeconds;
			}
			double now = clock.Elapsed.TotalSeconds;
			Player.Frame((float)(now - last));
			last = now;
		}
		// Quitting ends the process as the engine's player does, whatever threads the game still runs.
		Environment.Exit(0);
		return 0;
	}

	/// <summary>Carries out one command; false on quit.</summary>
	public static bool Run(string command)
	{
		string[] parts = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return true;
		try
		{
			switch (parts[0])
			{
				case "screen":
					Console.Write(Player.Screen());
					break;
				case "click":
					Player.Click(parts[1]);
					break;
				case "type":
					Player.Type(parts[1], parts.Length > 2 ? parts[2] : string.Empty);
					break;
				case "wait":
					Player.RunFor(float.Parse(parts[1], CultureInfo.InvariantCulture));
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("commands: screen, click <path>, type <path> <text>, wait <seconds>, quit");
					break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine(e.Message);
		}
		return true;
	}
}
