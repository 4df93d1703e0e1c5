using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The task window: the text of the tasks the task data holds now (its markup dropped).
/// </summary>
public class TaskController : MonoBehaviour
{
	public UILabel mTaskLab;

	void Start()
	{
		UpdateTaskUI();
	}

	public void UpdateTaskUI()
	{
		mTaskLab.text = Regex.Replace(Global.uiMsgReceive._xmlDataParse.mTaskHtml, "<[^>]+>", string.Empty).Trim();
	}
}
