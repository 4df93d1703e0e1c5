using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The settings file of the game, Resources/settings.txt: one "name = value" a line, "#" starts
/// a comment line. It holds every address the game reaches.
/// </summary>
public static class GameSettings
{
	static Dictionary<string, string> mValues;

	/// <summary>
	/// The value of a setting, or null when the file does not name it.
	/// </summary>
	public static string Get(string name)
	{
		if (mValues == null)
		{
			mValues = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("settings") as TextAsset;
			foreach (string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.TrimStart().StartsWith("#"))
				{
					mValues[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
		}
		string value;
		mValues.TryGetValue(name, out value);
		return value;
	}
}
