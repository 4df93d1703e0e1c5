using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The window dialog ("&lt;window&gt;" dialogs): its text, the markup dropped.
/// </summary>
public class DialogControllerSpecial : MonoBehaviour
{
	public UILabel mContentLab;

	public void StartLoad(string html)
	{
		mContentLab.text = Regex.Replace(html, "<[^>]+>", string.Empty).Trim();
	}
}
