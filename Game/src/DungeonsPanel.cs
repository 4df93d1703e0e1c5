using UnityEngine;

/// <summary>
/// The dungeon list; going to a dungeon asks the server through its window talk.
/// </summary>
public class DungeonsPanel : MonoBehaviour
{
	public UILabel mContentLab;
	object mParam;

	public void Init(object param)
	{
		mParam = param;
		mContentLab.text = param == null ? string.Empty : param.ToString();
	}

	void OnEnterClick()
	{
		Global.mInterClient.IconTalk("Dungeons", string.Empty, mParam == null ? string.Empty : mParam.ToString());
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Close_Panel_Dungeons, null));
	}
}
