using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "confirm game" requests of the server, one after the other: the text of the first is
/// shown, and confirming answers it (its seed) through the link it carries. Requests that come
/// while the panel is not loaded wait on the type (AddParam) and are picked up when it loads.
/// </summary>
public class JYLPanel : MonoBehaviour
{
	static List<UIMsgReceive.LoadJYLPanelParam> sWaiting = new List<UIMsgReceive.LoadJYLPanelParam>();

	public UILabel mContentLab;
	List<UIMsgReceive.LoadJYLPanelParam> mMsgs = new List<UIMsgReceive.LoadJYLPanelParam>();

	public static void AddParam(UIMsgReceive.LoadJYLPanelParam param)
	{
		sWaiting.Add(param);
	}

	void Start()
	{
		foreach (UIMsgReceive.LoadJYLPanelParam param in sWaiting)
		{
			AddMsg(param);
		}
		sWaiting.Clear();
	}

	public void AddMsg(UIMsgReceive.LoadJYLPanelParam param)
	{
		mMsgs.Add(param);
		Show();
	}

	void Show()
	{
		mContentLab.text = mMsgs.Count > 0 ? mMsgs[0].content : string.Empty;
	}

	void OnConfirmClick()
	{
		if (mMsgs.Count == 0)
		{
			return;
		}
		UIMsgReceive.LoadJYLPanelParam msg = mMsgs[0];
		mMsgs.RemoveAt(0);
		Global.uiMsgReceive._xmlDataParse.ParseLinkText(msg.content, string.Empty, false, msg.seed);
		Show();
	}
}
