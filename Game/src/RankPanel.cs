using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The content of the ranking window (排行): the server's last chart, one row a line (place, name,
/// level, guild), and the player's own place, listed again when the server sends a chart.
/// </summary>
public class RankPanel : MonoBehaviour
{
	public UILabel mRowsLab;
	public UILabel mMyRankLab;

	void Start()
	{
		SetData(Global.mInterClient.mChartData);
	}

	public void SetData(object param)
	{
		List<string> lines = new List<string>();
		List<Dictionary<object, object>> rows = (List<Dictionary<object, object>>)param;
		for (int i = 0; i < rows.Count; i++)
		{
			string line = (i + 1) + ". " + rows[i]["DDName"] + " Lv." + rows[i]["DDLevel"] + " " + rows[i]["DDGuildName"];
			lines.Add(line.TrimEnd());
		}
		mRowsLab.text = string.Join("\n", lines.ToArray());
		mMyRankLab.text = "我的排名 " + Global.mInterClient.mChartMyRank;
	}
}
