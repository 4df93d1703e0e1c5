using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The NPC dialog: the dialog text (its markup dropped) of the NPC talked to, and its links
/// (&lt;a href="event:..."&gt;) as lines under it, copies of mLinkTemplate. A click on a line
/// answers the NPC with the link and closes the dialog.
/// </summary>
public class DialogController : MonoBehaviour
{
	public const float LINE_HEIGHT = 30f;
	static readonly Regex LINK = new Regex("<a\\s+href\\s*=\\s*[\"']([^\"']*)[\"'][^>]*>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
	static readonly Regex TAG = new Regex("<[^>]+>");

	public UILabel mNpcNameLab;
	public UILabel mContentLab;
	public GameObject mLinkTemplate;

	List<GameObject> mLinkLines = new List<GameObject>();
	List<string> mLinks = new List<string>();

	public void StartInsertData(string html)
	{
		mNpcNameLab.text = Global.uiMsgReceive._xmlDataParse.mTalkNPCName;
		ClearLinks();
		foreach (Match link in LINK.Matches(html))
		{
			GameObject line = (GameObject)Instantiate(mLinkTemplate);
			line.name = "Link" + mLinks.Count;
			line.transform.parent = mLinkTemplate.transform.parent;
			line.transform.localPosition = mLinkTemplate.transform.localPosition + new Vector3(0, -LINE_HEIGHT * mLinks.Count, 0);
			line.transform.localScale = Vector3.one;
			line.GetComponent<UILabel>().text = TAG.Replace(link.Groups[2].Value, string.Empty).Trim();
			line.SetActive(true);
			mLinkLines.Add(line);
			mLinks.Add(link.Groups[1].Value);
		}
		mContentLab.text = TAG.Replace(LINK.Replace(html, string.Empty), string.Empty).Trim();
	}

	/// <summary>
	/// A click on a link line: the answer goes to the NPC and the dialog closes.
	/// </summary>
	void ClickLink(GameObject line)
	{
		int index = mLinkLines.IndexOf(line);
		if (index >= 0)
		{
			Global.uiMsgReceive._xmlDataParse.ParseLinkText(mLinks[index], string.Empty, true);
		}
	}

	void ClearLinks()
	{
		foreach (GameObject line in mLinkLines)
		{
			Destroy(line);
		}
		mLinkLines.Clear();
		mLinks.Clear();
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
		ClearLinks();
	}
}
