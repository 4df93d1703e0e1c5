/// <summary>
/// Asks the full-screen window manager to open a window: the window by name, the tab to show (null
/// for its first), the data handed to the window, and the menu group it belongs to. When the window
/// closes, messageRollBack (if set) is sent back to UIMsgReceive.uiToui, so that the screen the
/// player came from opens again.
/// </summary>
public class FullShieldWindowMsg
{
	public string windowName;
	public string tabName;
	public object param;
	public string menuGroup;
	public InterSource.Msgparam messageRollBack;

	public FullShieldWindowMsg(string windowName, string tabName = null, object param = null, string menuGroup = null)
	{
		this.windowName = windowName;
		this.tabName = tabName;
		this.param = param;
		this.menuGroup = menuGroup;
	}
}
