using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chat box: the messages of each channel (0 current, 1 guild, 2 team, 3 world, 4 common,
/// 5 system), the scrolling broadcast line, the skills and items the player just got, and the
/// chat window its button opens. A message is a string, or a dictionary with "msg" (and
/// "targetname" for a private one).
/// </summary>
public class ChatMessage : MonoBehaviour
{
	public const int CHANNEL_COUNT = 6;
	public const int SYSTEM = 5;
	// messages kept per channel
	public const int MAX_LINES = 50;

	// the change-item tip was opened by the chat for the items in ItemList
	public static bool isChangItem;

	public UILabel mContentLab;
	public UILabel mBroadcastLab;
	public GameObject mChatWindow;
	public GameObject ShowItemPanel;
	public bool isShowingActTip;
	public bool IsShowSkillTip;
	// bag position -> item type of the items that are better than the ones worn
	public Dictionary<int, int> ItemList = new Dictionary<int, int>();
	public List<object> SkillTips = new List<object>();

	// made with the object, not in Awake: the login screens clear the chat while the game controls
	// are still hidden
	List<string>[] mLines = NewLines();

	static List<string>[] NewLines()
	{
		List<string>[] lines = new List<string>[CHANNEL_COUNT];
		for (int i = 0; i < CHANNEL_COUNT; i++)
		{
			lines[i] = new List<string>();
		}
		return lines;
	}

	static string Text(object param)
	{
		IDictionary dict = param as IDictionary;
		if (dict == null)
		{
			return param == null ? string.Empty : param.ToString();
		}
		string msg = dict.Contains("msg") ? (string)dict["msg"] : string.Empty;
		if (dict.Contains("targetname"))
		{
			return "[" + dict["targetname"] + "] " + msg;
		}
		return msg;
	}

	/// <summary>
	/// A message of the channel; the box shows the channel last written to.
	/// </summary>
	public void FreshRecieveMessage(int channel, object param)
	{
		List<string> lines = mLines[channel];
		lines.Add(Text(param));
		if (lines.Count > MAX_LINES)
		{
			lines.RemoveAt(0);
		}
		mContentLab.text = string.Join("\n", lines.ToArray());
	}

	public void ShowSystemMessage(object param)
	{
		FreshRecieveMessage(SYSTEM, param);
	}

	/// <summary>
	/// The broadcast line across the top.
	/// </summary>
	public void Showaa(object param)
	{
		mBroadcastLab.text = Text(param);
	}

	public void RecieveEXPMessage(object param)
	{
		FreshRecieveMessage(SYSTEM, param);
	}

	public void GetMoneyMessage(object param)
	{
		FreshRecieveMessage(SYSTEM, param);
	}

	/// <summary>
	/// A skill came active: it is told in the system channel and kept for the skill tip.
	/// </summary>
	public void GetSkillActive(object param)
	{
		SkillTips.Add(param);
		IsShowSkillTip = true;
		FreshRecieveMessage(SYSTEM, param);
	}

	public void OpenChatButton()
	{
		mChatWindow.SetActive(true);
	}

	/// <summary>
	/// Opens the change-item tip for the better items found.
	/// </summary>
	public void ShowItemChangePanel()
	{
		if (ItemList.Count == 0)
		{
			return;
		}
		isChangItem = true;
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Open_Tips_ChangItem, ItemList));
	}

	public void ClearItemPoition()
	{
		ItemList.Clear();
	}

	/// <summary>
	/// Empties every channel and the box.
	/// </summary>
	public void Clear()
	{
		for (int i = 0; i < CHANNEL_COUNT; i++)
		{
			mLines[i].Clear();
		}
		mContentLab.text = string.Empty;
		mBroadcastLab.text = string.Empty;
		SkillTips.Clear();
	}
}
