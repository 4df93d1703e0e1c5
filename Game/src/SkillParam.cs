using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The table of skills (Resources/SkillParam.txt): a row a skill, column 0 its type, 1 the level
/// it is learned at, 2 its cooldown in seconds.
/// </summary>
public static class SkillParam
{
	public static int[,] data = Load();

	static int[,] Load()
	{
		List<int[]> rows = new List<int[]>();
		TextAsset asset = Resources.Load("SkillParam") as TextAsset;
		if (asset != null)
		{
			foreach (string line in asset.text.Split('\n'))
			{
				string[] cells = line.Trim().Split(',');
				if (cells.Length < 3 || line.TrimStart().StartsWith("#"))
				{
					continue;
				}
				rows.Add(new int[] { int.Parse(cells[0]), int.Parse(cells[1]), int.Parse(cells[2]) });
			}
		}
		int[,] table = new int[rows.Count, 3];
		for (int i = 0; i < rows.Count; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				table[i, j] = rows[i][j];
			}
		}
		return table;
	}
}
