/// <summary>
/// Asks the full-screen window manager to call a method, by name, on an open window (and tab), with
/// param as its argument.
/// </summary>
public class FullShieldUpdateMsg
{
	public string windowName;
	public string tabName;
	public string methodName;
	public object param;

	public FullShieldUpdateMsg(string windowName, string tabName, string methodName, object param = null)
	{
		this.windowName = windowName;
		this.tabName = tabName;
		this.methodName = methodName;
		this.param = param;
	}
}
