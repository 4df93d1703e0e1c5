using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A team leader's invitation (param: "leader_name"): accepting joins their team, both buttons
/// close it.
/// </summary>
public class TeamInvite : MonoBehaviour
{
	public UILabel mInfoLab;
	string mLeader;

	public void setData(object param)
	{
		mLeader = (string)((Dictionary<object, object>)param)["leader_name"];
		mInfoLab.text = mLeader + " 邀请你加入队伍";
	}

	void OnAgreeClick()
	{
		Global.mInterClient.FastTeam(mLeader);
		Close();
	}

	void OnRefuseClick()
	{
		Close();
	}

	void Close()
	{
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Close_TeamInvite, null));
	}
}
