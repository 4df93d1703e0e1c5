using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The NPC dialog: the dialog text (its markup dropped) of the NPC talked to.
/// </summary>
public class DialogController : MonoBehaviour
{
	public UILabel mNpcNameLab;
	public UILabel mContentLab;

	public void StartInsertData(string html)
	{
		mNpcNameLab.text = Global.uiMsgReceive._xmlDataParse.mTalkNPCName;
		mContentLab.text = Regex.Replace(html, "<[^>]+>", string.Empty).Trim();
	}

	/// <summary>
	/// Shows the dialog text again, as it now reads.
	/// </summary>
	public void UpdateDialogUI()
	{
		StartInsertData(Global.uiMsgReceive._xmlDataParse.mDialogHtml);
	}

	public void CleanData()
	{
		mNpcNameLab.text = string.Empty;
		mContentLab.text = string.Empty;
	}
}
