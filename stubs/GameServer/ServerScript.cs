using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using InterMsg;

// Stand-in for the game server (stubs/GameServer): the script that says what it sends.
// One rule a line, '#' starts a comment:
//   connect send <id> <fields>       sent to each client when it connects
//   on <N> send <id> <fields>        sent back when a message with command id N arrives
//   on <N> close                     the connection is closed when a message with command id N arrives
//   on <N> with "<text>" ...         the same, only when the message's body holds the text (UTF-8)
// Fields are typed values: int 5, short 3, uint 1001, string "two words". Several lines of one
// trigger are sent in their order.
namespace GameServerStub
{
	public class ServerScript
	{
		public const int CONNECT = -1;

		/// <summary>The rule "close": the server closes the connection there.</summary>
		public static readonly ServerMessage CLOSE = new ServerMessage(-1, new byte[0]);

		// per trigger, in order: the text the body must hold (null for any) and the message
		private Dictionary<int, List<KeyValuePair<string, ServerMessage>>> mRules = new Dictionary<int, List<KeyValuePair<string, ServerMessage>>>();

		public static ServerScript Load(string path)
		{
			return Parse(File.ReadAllText(path));
		}

		public static ServerScript Parse(string text)
		{
			ServerScript script = new ServerScript();
			int lineNo = 0;
			foreach (string line in text.Split('\n'))
			{
				lineNo++;
				List<string> t = Tokens(line);
				if (t.Count == 0) continue;
				int trigger, at;
				if (t[0] == "connect") { trigger = CONNECT; at = 1; }
				else if (t[0] == "on" && t.Count > 1) { trigger = int.Parse(t[1]); at = 2; }
				else throw new FormatException("line " + lineNo + ": expected 'connect' or 'on <id>'");
				string with = null;
				if (trigger != CONNECT && t.Count > at + 1 && t[at] == "with") { with = t[at + 1]; at += 2; }
				bool close = t.Count == at + 1 && t[at] == "close";
				if (!close && (t.Count <= at || t[at] != "send")) throw new FormatException("line " + lineNo + ": expected 'send' or 'close'");
				if (!script.mRules.ContainsKey(trigger)) script.mRules[trigger] = new List<KeyValuePair<string, ServerMessage>>();
				script.mRules[trigger].Add(new KeyValuePair<string, ServerMessage>(with, close ? CLOSE : Message(t, at + 1)));
			}
			return script;
		}

		/// <summary>The messages of the trigger's rules whose text, if any, the body holds.</summary>
		public List<ServerMessage> For(int trigger, byte[] body)
		{
			List<ServerMessage> list = new List<ServerMessage>();
			List<KeyValuePair<string, ServerMessage>> rules;
			if (mRules.TryGetValue(trigger, out rules))
			{
				string text = Encoding.UTF8.GetString(body);
				foreach (KeyValuePair<string, ServerMessage> rule in rules)
					if (rule.Key == null || text.Contains(rule.Key)) list.Add(rule.Value);
			}
			return list;
		}

		/// <summary>A message written as in a script: id, then typed fields.</summary>
		public static ServerMessage ParseMessage(string text)
		{
			return Message(Tokens(text), 0);
		}

		private static ServerMessage Message(List<string> t, int at)
		{
			int id = int.Parse(t[at]);
			ByteArray ba = new ByteArray();
			ba.endian = Endian.LITTLE_ENDIAN;
			for (int i = at + 1; i < t.Count; i += 2)
			{
				if (i + 1 >= t.Count) throw new FormatException("field '" + t[i] + "' has no value");
				string v = t[i + 1];
				switch (t[i])
				{
					case "int": ba.writeInt(int.Parse(v)); break;
					case "short": ba.writeShort(short.Parse(v)); break;
					case "uint": ba.writeUnsignedInt(uint.Parse(v)); break;
					case "string":
						byte[] b = Encoding.UTF8.GetBytes(v);
						ba.writeShort(b.Length);
						ba.writeBytes(b, 0, b.Length);
						break;
					default: throw new FormatException("unknown field type '" + t[i] + "'");
				}
			}
			return new ServerMessage(id, ba.ToArray());
		}

		private static List<string> Tokens(string line)
		{
			List<string> t = new List<string>();
			int i = 0;
			while (i < line.Length)
			{
				char c = line[i];
				if (c == '#') break;
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '"')
				{
					int end = line.IndexOf('"', i + 1);
					if (end < 0) throw new FormatException("unclosed string in: " + line);
					t.Add(line.Substring(i + 1, end - i - 1));
					i = end + 1;
					continue;
				}
				int s = i;
				while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
				t.Add(line.Substring(s, i - s));
			}
			return t;
		}
	}
}
