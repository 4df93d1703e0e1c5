/// <summary>
/// The message types of the full-screen window (AfWindow): LOAD, with a FullShieldWindowMsg,
/// opens a window (direction 0) or closes the open one (direction 1).
/// </summary>
public static class UIFullShieldWindow
{
	public enum UIFullShieldWindowMSG_Types
	{
		LOAD = 1,
	}
}
