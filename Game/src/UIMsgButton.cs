using UnityEngine;

/// <summary>
/// A control of the world screen: a click sends its interface message (msgType, msgDirection)
/// to UIMsgReceive. The message carries param when hasParam is set; with a windowName it carries
/// the window of that name (with that param) instead.
/// </summary>
public class UIMsgButton : MonoBehaviour
{
	public int msgType;
	public int msgDirection;
	public bool hasParam;
	public int param;
	public string windowName;

	void OnClick()
	{
		Global.OpenCloseSound();
		object data = hasParam ? (object)param : null;
		if (!string.IsNullOrEmpty(windowName))
		{
			data = new FullShieldWindowMsg(windowName, null, data);
		}
		Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(msgType, msgDirection, data));
	}
}
