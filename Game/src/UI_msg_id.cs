/// <summary>
/// Interface messages sent on AFEngine.MsgDispatch as MSG_KIND.UI + the number.
/// </summary>
public enum UI_msg_id
{
	/// <summary>
	/// The game leaves its interface whatever is open (back to the login screen), so pop-ups
	/// reset themselves.
	/// </summary>
	UNCONDITIONAL_SWITCH_INTERFACE = UIMsgType.BACKLOGIN,
}
