/// <summary>
/// Names of the game's files from their ids: an item's icon id gives the file name of its
/// picture, "data/i/&lt;name&gt;.png".
/// </summary>
public static class ToolsID2String
{
	public static string tran(int iconId)
	{
		return iconId.ToString();
	}
}
