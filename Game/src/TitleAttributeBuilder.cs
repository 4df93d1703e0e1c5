using System.Collections.Generic;

/// <summary>
/// Builds the text of the total title attributes (InterCharacter.mTitleAttributeDic) for the
/// title window: one coloured line per attribute that is not zero, ranges written "min-max" and
/// the _pres attributes as percentages (stored in tenths of a percent). A null or empty
/// dictionary gives an empty text.
/// </summary>
public class TitleAttributeBuilder
{
	const string NAME_COLOR = "[ebb703]";
	const string VALUE_COLOR = "[00ff00]";

	/// <summary>
	/// Label, smaller key and larger key (null for a single value).
	/// </summary>
	static readonly string[,] mRanges = new string[,]
	{
		{ "物攻", "dc", "maxdc" },
		{ "魔攻", "mc", "maxmc" },
		{ "道攻", "sc", "maxsc" },
		{ "物理防御", "ac", "maxac" },
		{ "魔法防御", "mac", "maxmac" },
		{ "生命上限", "maxhp", null },
		{ "魔法上限", "maxmp", null },
		{ "准确", "accuracy", null },
		{ "敏捷", "dodge", null },
		{ "暴击", "crit", null },
		{ "幸运", "luck", null },
		{ "抗麻痹", "antipalsy", null },
	};

	static readonly string[,] mPercents = new string[,]
	{
		{ "吸血几率", "xixueprob" },
		{ "吸血比例", "xixuepres" },
		{ "生命上限", "hp_pres" },
		{ "魔法上限", "mp_pres" },
		{ "最小物理防御", "ac_pres" },
		{ "最大物理防御", "acmax_pres" },
		{ "最小魔法防御", "mac_pres" },
		{ "最大魔法防御", "macmax_pres" },
		{ "最小物攻", "dc_pres" },
		{ "最大物攻", "dcmax_pres" },
		{ "最小魔攻", "mc_pres" },
		{ "最大魔攻", "mcmax_pres" },
		{ "最小道攻", "sc_pres" },
		{ "最大道攻", "scmax_pres" },
	};

	Dictionary<object, object> mAttributes;

	public TitleAttributeBuilder(Dictionary<object, object> attributes)
	{
		mAttributes = attributes;
	}

	public string Build()
	{
		List<string> lines = new List<string>();
		if (mAttributes == null)
		{
			return string.Empty;
		}
		for (int i = 0; i < mRanges.GetLength(0); i++)
		{
			int min = GetValue(mRanges[i, 1]);
			int max = mRanges[i, 2] == null ? min : GetValue(mRanges[i, 2]);
			if (min == 0 && max == 0)
			{
				continue;
			}
			string value = min == max ? min.ToString() : min + "-" + max;
			lines.Add(NAME_COLOR + mRanges[i, 0] + ":[-] " + VALUE_COLOR + "+" + value + "[-]");
		}
		for (int i = 0; i < mPercents.GetLength(0); i++)
		{
			int value = GetValue(mPercents[i, 1]);
			if (value == 0)
			{
				continue;
			}
			string percent = (value % 10 == 0) ? (value / 10).ToString() : (value / 10f).ToString("0.0");
			lines.Add(NAME_COLOR + mPercents[i, 0] + ":[-] " + VALUE_COLOR + "+" + percent + "%[-]");
		}
		return string.Join("\n", lines.ToArray());
	}

	int GetValue(string key)
	{
		object value;
		if (mAttributes.TryGetValue(key, out value) && value is int)
		{
			return (int)value;
		}
		return 0;
	}
}
