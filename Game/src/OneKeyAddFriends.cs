using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Friends in one go: the names given (param), shown as friend requests to answer or as players
/// to add; the button adds them all as friends.
/// </summary>
public class OneKeyAddFriends : MonoBehaviour
{
	public UILabel mTitleLab;
	public UILabel mNamesLab;
	List<string> mNames = new List<string>();

	public void InitParam(object param)
	{
		mNames = new List<string>((IEnumerable<string>)param);
		mNamesLab.text = string.Join("\n", mNames.ToArray());
	}

	public void ShowRequest()
	{
		mTitleLab.text = "好友申请";
	}

	public void ShowAddFriends()
	{
		mTitleLab.text = "一键加好友";
	}

	void OnAddAllClick()
	{
		foreach (string name in mNames)
		{
			Global.mInterClient.FriendChange(name, 0);
		}
		Global.uiMsgReceive.PanelOut(true, false);
	}
}
