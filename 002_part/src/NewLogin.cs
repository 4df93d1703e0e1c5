using UnityEngine;

/// <summary>
/// The login screen: the chosen server and the start button, which connects to it (or, with
/// none chosen, to the best server of the list).
/// </summary>
public class NewLogin : MonoBehaviour
{
	public UILabel mServerName;
	public ServerData mServer;

	/// <summary>
	/// Shows the server; null keeps the one shown.
	/// </summary>
	public void Init(ServerData data)
	{
		if (data == null)
		{
			return;
		}
		mServer = data;
		mServerName.text = data.mName;
	}

	/// <summary>
	/// The start button.
	/// </summary>
	void OnStartClick()
	{
		LoginController login = Global.uiMsgReceive._LoginController;
		if (login.mLoginLock)
		{
			return;
		}
		if (mServer != null)
		{
			login.mServer = mServer;
		}
		login.ConnectServer();
	}
}
