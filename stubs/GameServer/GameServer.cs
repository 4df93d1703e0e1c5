using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using InterMsg;

// Stand-in for the game server that InterClient connects to. It listens on 127.0.0.1, speaks the
// client's framing ([int length][short command id][body], little-endian, every byte passed through
// the +50 table on the way out and its inverse on the way in), prints each message it receives and
// answers from a ServerScript.
namespace GameServerStub
{
	public class GameServer
	{
		private ServerScript mScript;
		private TextWriter mLog;
		private TcpListener mListener;
		private Thread mAcceptThread;
		private List<Socket> mClients = new List<Socket>();
		private List<ServerMessage> mReceived = new List<ServerMessage>();
		private byte[] mDict = new byte[256];
		private byte[] mDict2 = new byte[256];

		public int Port { get; private set; }

		public GameServer(ServerScript script, TextWriter log)
		{
			mScript = script;
			mLog = log;
			for (int i = 0; i < 256; i++)
			{
				mDict[i] = (byte)((i + 50) % 256);
				mDict2[mDict[i]] = (byte)i;
			}
		}

		/// <summary>Starts listening; port 0 takes a free port. Returns the port in use.</summary>
		public int Start(int port)
		{
			mListener = new TcpListener(IPAddress.Loopback, port);
			mListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			mListener.Start();
			Port = ((IPEndPoint)mListener.LocalEndpoint).Port;
			mAcceptThread = new Thread(AcceptLoop);
			mAcceptThread.IsBackground = true;
			mAcceptThread.Start();
			return Port;
		}

		public void Stop()
		{
			mListener.Stop();
			lock (mClients)
			{
				foreach (Socket s in mClients) s.Close();
				mClients.Clear();
			}
			mAcceptThread.Join(2000);
		}

		/// <summary>The messages received so far, in order.</summary>
		public List<ServerMessage> Received()
		{
			lock (mReceived) return new List<ServerMessage>(mReceived);
		}

		/// <summary>Waits until a message with this command id has arrived; null after the timeout.</summary>
		public ServerMessage WaitFor(int id, int timeoutMs)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			lock (mReceived)
			{
				while (true)
				{
					ServerMessage m = mReceived.Find(x => x.mId == id);
					if (m != null) return m;
					int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
					if (left <= 0) return null;
					Monitor.Wait(mReceived, left);
				}
			}
		}

		/// <summary>Sends a message to every connected client.</summary>
		public void Send(ServerMessage msg)
		{
			List<Socket> clients;
			lock (mClients) clients = new List<Socket>(mClients);
			foreach (Socket s in clients) Send(s, msg);
		}

		/// <summary>The bytes of a message on the wire: header, command id, body, through the table.</summary>
		public byte[] Encode(ServerMessage msg)
		{
			ByteArray ba = new ByteArray();
			ba.endian = Endian.LITTLE_ENDIAN;
			ba.writeInt(2 + msg.mBody.Length);
			ba.writeShort(msg.mId);
			ba.writeBytes(msg.mBody, 0, msg.mBody.Length);
			byte[] raw = ba.ToArray();
			for (int i = 0; i < raw.Length; i++) raw[i] = mDict[raw[i]];
			return raw;
		}

		private void Send(Socket s, ServerMessage msg)
		{
			byte[] raw = Encode(msg);
			mLog.WriteLine("send " + msg);
			lock (s) s.Send(raw);
		}

		private void AcceptLoop()
		{
			while (true)
			{
				Socket s;
				try { s = mListener.AcceptSocket(); }
				catch (Exception) { return; }
				lock (mClients) mClients.Add(s);
				Thread t = new Thread(() => ClientLoop(s));
				t.IsBackground = true;
				t.Start();
			}
		}

		private void ClientLoop(Socket s)
		{
			mLog.WriteLine("connect " + s.RemoteEndPoint);
			try
			{
				bool open = Answer(s, ServerScript.CONNECT, new byte[0]);
				while (open)
				{
					ByteArray head = ReadExact(s, 4);
					if (head == null) break;
					ByteArray frame = ReadExact(s, head.readInt());
					if (frame == null) break;
					int id = frame.readUnsignedShort();
					ServerMessage msg = new ServerMessage(id, frame.readBytes(frame.bytesAvailable));
					mLog.WriteLine("recv " + msg);
					lock (mReceived)
					{
						mReceived.Add(msg);
						Monitor.PulseAll(mReceived);
					}
					open = Answer(s, id, msg.mBody);
				}
			}
			catch (Exception e)
			{
				if (!(e is SocketException) && !(e is ObjectDisposedException)) mLog.WriteLine("error " + e.Message);
			}
			mLog.WriteLine("closed");
			lock (mClients) mClients.Remove(s);
			s.Close();
		}

		/// <summary>Sends the script's messages for the trigger (and body) in order; false at a "close" rule.</summary>
		private bool Answer(Socket s, int trigger, byte[] body)
		{
			foreach (ServerMessage m in mScript.For(trigger, body))
			{
				if (m == ServerScript.CLOSE) return false;
				Send(s, m);
			}
			return true;
		}

		/// <summary>Reads count bytes and undoes the wire table; null when the client has gone.</summary>
		private ByteArray ReadExact(Socket s, int count)
		{
			byte[] b = new byte[count];
			int got = 0;
			while (got < count)
			{
				int n = s.Receive(b, got, count - got, SocketFlags.None);
				if (n <= 0) return null;
				got += n;
			}
			for (int i = 0; i < count; i++) b[i] = mDict2[b[i]];
			ByteArray ba = new ByteArray(b);
			ba.endian = Endian.LITTLE_ENDIAN;
			return ba;
		}
	}
}
