/// <summary>
/// The members of Global that are typed by the message receivers, so they build with them.
/// </summary>
public static partial class Global
{
	/// <summary>
	/// The UIMsgReceive component, set by its Awake.
	/// </summary>
	public static UIMsgReceive uiMsgReceive;
}
