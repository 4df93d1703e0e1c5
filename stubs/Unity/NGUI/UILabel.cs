// Stands in for NGUI's UILabel: a text. The screen shows it.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField]
	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}

	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	public int fontSize = 20;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public int spacingX;

	/// <summary>
	/// Size of the printed text: each character of the longest line is one font size wide plus the
	/// spacing, each line one font size high; colour codes ("[rrggbb]", "[-]") print nothing.
	/// </summary>
	public Vector2 printedSize
	{
		get
		{
			string plain = System.Text.RegularExpressions.Regex.Replace(mText ?? string.Empty, @"\[([0-9a-fA-F]{6}|-)\]", string.Empty);
			string[] lines = plain.Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = System.Math.Max(longest, line.Length);
			return new Vector2(longest * (fontSize + spacingX), lines.Length * fontSize);
		}
	}

	internal override string Describe()
	{
		return "label \"" + mText + "\"";
	}
}
