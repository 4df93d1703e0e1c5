using System.Collections.Generic;
using System.Text;
using InterMsg;
using UnityEngine;

/// <summary>
/// The content of the friends window (好友): the player's friends, one a line with their level and
/// whether they are online, listed again on each refresh from the server.
/// </summary>
public class FriendPanel : MonoBehaviour
{
	public UILabel mFriendsLab;

	void Start()
	{
		Refresh();
	}

	public void Refresh()
	{
		InterCharacter hero = Global.mInterClient.mMainCharacter;
		StringBuilder text = new StringBuilder();
		lock (hero.mFriends)
		{
			foreach (Dictionary<object, object> friend in hero.mFriends.Values)
			{
				text.Append((string)friend["name"]).Append(" Lv.").Append((int)friend["level"]);
				text.Append((int)friend["online_state"] == 1 ? " 在线" : " 离线").Append("\n");
			}
		}
		mFriendsLab.text = text.ToString().TrimEnd('\n');
	}
}
