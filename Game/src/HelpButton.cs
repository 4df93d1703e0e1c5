using UnityEngine;

/// <summary>
/// The help control of a window: a click fills the window's help tip with its help text, which
/// shows the tip (the tip is made active first: an inactive object gets no messages).
/// </summary>
public class HelpButton : MonoBehaviour
{
	public HelpTip mHelpTip;
	public string mHelpText;

	void OnClick()
	{
		mHelpTip.gameObject.SetActive(true);
		mHelpTip.SendMessage("SetHelpTips", mHelpText);
	}
}
