using UnityEngine;

/// <summary>
/// The login screen: the chosen server, its button that opens the select-server panel, and the
/// start button, which connects to it.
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
	/// Shows the chosen server; a login screen opened again (back from the character select or
	/// the game) takes input, no answer being awaited.
	/// </summary>
	void Start()
	{
		Global.uiMsgReceive._LoginController.mLoginLock = false;
		if (mServer == null)
		{
			Init(Global.uiMsgReceive._LoginController.GetServer());
		}
	}

	/// <summary>
	/// The server button: the list of servers to choose from.
	/// </summary>
	void OnServerClick()
	{
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Open_SelectServerPanel, null));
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
