using UnityEngine;

/// <summary>
/// The request of a player (param: the name) to join the team: accepting takes them in, both
/// buttons close it.
/// </summary>
public class TeamReq : MonoBehaviour
{
	public UILabel mInfoLab;
	string mName;

	public void setData(object param)
	{
		mName = (string)param;
		mInfoLab.text = mName + " 申请加入队伍";
	}

	void OnAgreeClick()
	{
		Global.mInterClient.FastTeam(mName);
		Close();
	}

	void OnRefuseClick()
	{
		Close();
	}

	void Close()
	{
		UIMsgReceive receiver = Global.uiMsgReceive;
		receiver.uiToui(new InterSource.Msgparam(UIMsgEumn.Close_TeamReq, null));
	}
}
