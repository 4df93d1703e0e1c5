// Stands in for UnityEngine.PlayerPrefs: small settings kept in the file PlayerPrefs.txt in
// StandIn.Player.DataPath, one "key<TAB>value" a line, written on each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StandIn;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> sValues;
		static string sFile;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Player.DataPath, "PlayerPrefs.txt");
				if (sValues == null || sFile != file)
				{
					sFile = file;
					sValues = new Dictionary<string, string>();
					if (File.Exists(file))
					{
						foreach (string line in File.ReadAllLines(file))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								sValues[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
						}
					}
				}
				return sValues;
			}
		}

		/// <summary>
		/// This rewrites the whole file on every set, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in sValues)
				lines.Add(kv.Key + "\t" + kv.Value.Replace("\n", "\\n"));
			Directory.CreateDirectory(Player.DataPath);
			File.WriteAllLines(sFile, lines);
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			int result;
			if (Values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
				return result;
			return defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}
	}
}
