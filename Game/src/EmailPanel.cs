using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The content of the mail window (邮件): the server's mails, one a line with its place and state
/// (未读 for unread, 已读 otherwise). Opening it asks the server for its mail list; it is listed again
/// when a list comes and when a new mail arrives (one more unread, as the badge counts it).
/// </summary>
public class EmailPanel : MonoBehaviour
{
	public UILabel mEmailsLab;
	List<Dictionary<string, int>> mEmails = new List<Dictionary<string, int>>();

	void Start()
	{
		Global.mInterClient.OpenMail();
	}

	public void LoadEmail(object param)
	{
		mEmails = (List<Dictionary<string, int>>)param;
		ShowEmails();
	}

	public void AddEmail(object param)
	{
		Dictionary<string, int> mail = new Dictionary<string, int>();
		mail.Add("istate", (int)EmailState.Unread);
		mEmails.Add(mail);
		ShowEmails();
	}

	void ShowEmails()
	{
		List<string> lines = new List<string>();
		for (int i = 0; i < mEmails.Count; i++)
		{
			lines.Add((i + 1) + ". " + (mEmails[i]["istate"] == (int)EmailState.Unread ? "未读" : "已读"));
		}
		mEmailsLab.text = string.Join("\n", lines.ToArray());
	}
}
