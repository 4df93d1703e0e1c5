using UnityEngine;

/// <summary>
/// The help control of a window: a click fills the window's help tip with its help text, then
/// shows the tip (filling it leaves it hidden).
/// </summary>
public class HelpButton : MonoBehaviour
{
	public HelpTip mHelpTip;
	public string mHelpText;

	void OnClick()
	{
		mHelpTip.gameObject.SetActive(true);
		mHelpTip.SendMessage("SetHelpTips", mHelpText);
		mHelpTip.gameObject.SetActive(true);
	}
}
