using System.Collections.Generic;

/// <summary>
/// An achievement reached, as shown by an achievement notice: its id, name, the text of what was
/// achieved, and its rewards as "typeIdxcount" entries.
/// </summary>
public class AchieveParam
{
	public int mID;
	public string mName;
	public string mAchieve;
	public List<string> mItem = new List<string>();
}
