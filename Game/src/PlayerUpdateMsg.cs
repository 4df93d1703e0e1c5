/// <summary>
/// A player's name and id, sent to an open window that shows players.
/// </summary>
public class PlayerUpdateMsg
{
	public string targetName;
	public uint targetId;
}
