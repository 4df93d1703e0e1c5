using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The notices of activities that start: each text is added to the list shown.
/// </summary>
public class ActivityTips : MonoBehaviour
{
	public UILabel mContentLab;
	List<string> mTips = new List<string>();

	public void AddAcitivityTips(string text, bool show)
	{
		mTips.Add(text);
		mContentLab.text = string.Join("\n", mTips.ToArray());
		gameObject.SetActive(show);
		Global.uiMsgReceive._ChatMessage.isShowingActTip = show;
	}

	public void CloseActivity(bool gc)
	{
		mTips.Clear();
		Global.uiMsgReceive.ClosePanel(UIMsgReceive.ACTIPS, gc);
	}
}
