using System;
using System.IO;
using System.Net;
using System.Threading;

// Stand-in for the game's resource server: answers GET http://127.0.0.1:<port>/<path> with the file
// at <path> under a folder (404 when there is none), printing each request.
namespace GameServerStub
{
	public class FileServer
	{
		private HttpListener mListener = new HttpListener();
		private string mFolder;
		private TextWriter mLog;

		public FileServer(int port, string folder, TextWriter log)
		{
			mFolder = Path.GetFullPath(folder);
			mLog = log;
			mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			mListener.Start();
			Thread t = new Thread(Serve);
			t.IsBackground = true;
			t.Start();
		}

		public void Stop()
		{
			mListener.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = mListener.GetContext(); }
				catch (Exception) { return; }
				string file = Path.GetFullPath(Path.Combine(mFolder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/')));
				bool found = file.StartsWith(mFolder + Path.DirectorySeparatorChar) && File.Exists(file);
				mLog.WriteLine("http " + context.Request.Url.AbsolutePath + (found ? "" : " 404"));
				context.Response.StatusCode = found ? 200 : 404;
				byte[] body = found ? File.ReadAllBytes(file) : new byte[0];
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}
	}
}
