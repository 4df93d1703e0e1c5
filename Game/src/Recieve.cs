using System.Collections.Generic;
using UnityEngine;
using BY.PlatformSDK;
using InterMsg;

/// <summary>
/// The game's end of the platform SDK: signs in and out through it and hands the results to
/// UIMsgReceive (a sign-in as SDKLogin, a live session as the reconnect tip, a dead one as the
/// way back to login), and reports the role to the platform.
/// </summary>
public class Recieve : MonoBehaviour
{
	/// <summary>
	/// The game starts signed in.
	/// </summary>
	void Start()
	{
		PlatformSDK.Login(OnLogin);
	}

	public void SwitchAccount()
	{
		PlatformSDK.Logout();
		PlatformSDK.Login(OnLogin);
	}

	void OnLogin(string uid, string sessionId, string pid)
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data["uid"] = uid;
		data["sessionId"] = sessionId;
		data["pid"] = pid;
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.SDKLogin, data));
	}

	public void isSessionValid()
	{
		if (PlatformSDK.IsSessionValid())
		{
			Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Open_ConnectAgainTips, null));
		}
		else
		{
			Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Back_To_Login, true));
		}
	}

	public void OnRoleLevelUp()
	{
		InterGhost main = (InterGhost)Global.mInterClient.mMainCharacter;
		PlatformSDK.SubmitRoleData(main.mName, main.mLevel);
	}
}
