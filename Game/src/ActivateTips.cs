using UnityEngine;

/// <summary>
/// The tip of a skill that came active, also told in the chat.
/// </summary>
public class ActivateTips : MonoBehaviour
{
	public ChatMessage _ChatMessage;
	public UILabel mContentLab;

	public void GetSkillActive(object param)
	{
		mContentLab.text = param.ToString();
		_ChatMessage.GetSkillActive(param);
	}

	public void CloseActivate(bool gc)
	{
		Global.uiMsgReceive.ClosePanel(UIMsgReceive.AVATIPS, gc);
	}
}
