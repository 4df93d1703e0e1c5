using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using StandIn;
using UnityEngine;

// The game as the tests start it: a copy of the game's Resources whose settings point every
// address of the resource server (127.0.0.1:9001) at one loopback HTTP server on a free port, and
// the game servers (127.0.0.1:9002, localhost:9002) at another free port, GamePort. The game reads its settings once a
// process, so every test that starts the game shares these (and runs in the "Player"
// collection, the scene being one for the process).
public static class TestGame
{
	public static readonly ResourceServer Server = new ResourceServer();
	public static readonly string Resources;
	public static readonly string Data;
	public static readonly int GamePort = ResourceServer.FreePort();

	static TestGame()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
		Resources = Path.Combine(dir, "Resources");
		Data = Path.Combine(dir, "data");
		string from = Path.Combine(AppContext.BaseDirectory, "Resources");
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(Resources, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to);
		}
		string settings = Path.Combine(Resources, "settings.txt");
		File.WriteAllText(settings, File.ReadAllText(settings).Replace("127.0.0.1:9001", "127.0.0.1:" + Server.Port)
			.Replace("127.0.0.1:9002", "127.0.0.1:" + GamePort).Replace("localhost:9002", "localhost:" + GamePort));
		AppDomain.CurrentDomain.ProcessExit += (s, e) =>
		{
			Server.Stop();
			Directory.Delete(dir, true);
		};
	}

	/// <summary>The start: a fresh scene with the root view, the log kept quiet.</summary>
	public static GameObject Start()
	{
		Player.Log = null;
		return Program.Start(Resources, Data);
	}
}

/// <summary>Answers GET requests with the bodies set for their paths (404 for the rest) and counts them.</summary>
public class ResourceServer
{
	readonly HttpListener mListener = new HttpListener();
	readonly Dictionary<string, byte[]> mFiles = new Dictionary<string, byte[]>();
	readonly Dictionary<string, int> mRequests = new Dictionary<string, int>();
	public readonly int Port;

	public ResourceServer()
	{
		Port = FreePort();
		mListener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
		mListener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	/// <summary>A loopback port free at the time of asking.</summary>
	public static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = mListener.GetContext(); }
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
			string path = context.Request.Url.AbsolutePath;
			byte[] body;
			lock (mFiles)
			{
				mRequests[path] = mRequests.GetValueOrDefault(path) + 1;
				mFiles.TryGetValue(path, out body);
			}
			context.Response.StatusCode = body == null ? 404 : 200;
			byte[] bytes = body ?? Encoding.UTF8.GetBytes("not found");
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	/// <summary>Serves the body at the path from now on; null takes it away.</summary>
	public void Set(string path, string body)
	{
		Set(path, body == null ? null : Encoding.UTF8.GetBytes(body));
	}

	public void Set(string path, byte[] body)
	{
		lock (mFiles)
		{
			if (body == null)
				mFiles.Remove(path);
			else
				mFiles[path] = body;
		}
	}

	public int Requests(string path)
	{
		lock (mFiles)
			return mRequests.GetValueOrDefault(path);
	}

	/// <summary>Forgets every file and every count.</summary>
	public void Clear()
	{
		lock (mFiles)
		{
			mFiles.Clear();
			mRequests.Clear();
		}
	}

	public void Stop()
	{
		mListener.Close();
	}
}
