/// <summary>
/// Keys of the title messages on AFEngine.MsgDispatch, and the prefix of the interface messages
/// ("ui" + a message number).
/// </summary>
public class MSG_KIND
{
	/// <summary>
	/// A title was gained or changed; the param is the title's dictionary
	/// {id, state, exptime, flag, showflag, newtitle}.
	/// </summary>
	public const int GET_TITLE = InterMsg.InterMsgIds.NOTIFY_TITLE_CHANGE;

	/// <summary>
	/// The worn titles of a character changed; the param is the character id (uint).
	/// </summary>
	public const int UPDATE_USED_TITLE = InterMsg.InterMsgIds.NOTIFY_TITLE_USED;

	public const string UI = UIMsgType.UIPreStr;
}
