using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using InterMsg;

/// <summary>
/// Drives the way into the game: connects to the chosen server, signs in with the platform
/// account, enters the game with a character, and holds the login screen's background and
/// bulletin. GameCon and LittleMap are the in-game controls, hidden while the login screens show.
/// </summary>
public class LoginController : MonoBehaviour
{
	// the camera's size changes after entering the game (DisplayMap.ChangeCameraSize)
	public static bool startChange;

	public GameObject mBg;
	public GameObject GameCon;
	public GameObject LittleMap;

	// a connection is being made or checked
	public bool mCheckNet;
	// the login screens wait for the server's answer and take no input
	public bool mLoginLock;
	public List<string> mBullentinDataList = new List<string>();

	// the server chosen on the login screen
	public ServerData mServer;
	public string mAccount = string.Empty;
	public string mUid = string.Empty;
	public string mSessionId = string.Empty;
	public string mPid = "0";
	// the character to enter the game with (the last one chosen)
	public string mCharName = string.Empty;

	const string LAST_CHARACTER = "LastCharacter";

	public void SetSDKData(string account, string uid, string sessionId, string pid)
	{
		mAccount = account;
		mUid = uid;
		mSessionId = sessionId;
		mPid = pid;
	}

	/// <summary>
	/// The game servers of the settings ("name host:port", separated by commas), in their order.
	/// </summary>
	public List<ServerData> GetServerList()
	{
		List<ServerData> list = new List<ServerData>();
		foreach (string entry in GameSettings.Get("LoginController.servers").Split(','))
		{
			string server = entry.Trim();
			int space = server.LastIndexOf(' ');
			string[] address = server.Substring(space + 1).Split(':');
			ServerData data = new ServerData();
			data.mName = server.Substring(0, space).Trim();
			data.mIp = address[0];
			data.mPort = int.Parse(address[1]);
			list.Add(data);
		}
		return list;
	}

	/// <summary>
	/// The chosen server; none chosen: the first of the list.
	/// </summary>
	public ServerData GetServer()
	{
		if (mServer == null)
		{
			mServer = GetServerList()[0];
		}
		return mServer;
	}

	/// <summary>
	/// Opens the connection to the chosen server, by its address or, given by a host name, to each
	/// address the name resolves to in turn; its result comes back as InterRecEvent.CONNECTED.
	/// </summary>
	public void ConnectServer()
	{
		ServerData server = GetServer();
		mCheckNet = true;
		mLoginLock = true;
		IPAddress address;
		if (IPAddress.TryParse(server.mIp, out address))
		{
			Global.mInterClient.TheInit(server.mIp, server.mPort);
		}
		else
		{
			Global.mInterClient.TheInit(server.mIp, server.mPort, null);
		}
	}

	/// <summary>
	/// Connected: signs in with the platform session.
	/// </summary>
	public void Connect()
	{
		int pid;
		int.TryParse(mPid, out pid);
		Global.mInterClient.Authenticate(0, mSessionId, 0, pid);
	}

	/// <summary>
	/// Back to the character select from the game: the session is made anew, and its sign-in
	/// shows the account's characters.
	/// </summary>
	public void EnterGame()
	{
		ConnectServer();
	}

	/// <summary>
	/// Enters the game with the chosen character, or the one chosen last time (also straight
	/// back in after a reconnect).
	/// </summary>
	public void StartGame()
	{
		if (mCharName == string.Empty)
		{
			mCharName = PlayerPrefs.GetString(LAST_CHARACTER, string.Empty);
		}
		if (mCharName == string.Empty && Global.mInterClient.mCharList.Count > 0)
		{
			mCharName = Global.mInterClient.mCharList[0].mName;
		}
		PlayerPrefs.SetString(LAST_CHARACTER, mCharName);
		mLoginLock = true;
		Global.mInterClient.EnterGame(mCharName);
	}

	/// <summary>
	/// The main character is in the world.
	/// </summary>
	public void InGame()
	{
		mCheckNet = false;
		mLoginLock = false;
		if (mBg != null)
		{
			mBg.SetActive(false);
		}
	}

	public void ShowStaticBG()
	{
		mBg.SetActive(true);
	}

	/// <summary>
	/// Fetches the bulletin from the resource server; with show set, it is shown once read.
	/// </summary>
	public void GetBullentin(bool show)
	{
		StartCoroutine(LoadBullentin(show));
	}

	IEnumerator LoadBullentin(bool show)
	{
		WWW www = new WWW(config.serverRes + "bulletin.txt");
		yield return www;
		if (www.error != null)
		{
			yield break;
		}
		mBullentinDataList.Clear();
		foreach (string line in www.text.Split('\n'))
		{
			if (line.Trim().Length > 0)
			{
				mBullentinDataList.Add(line.Trim());
			}
		}
		if (show && mBullentinDataList.Count > 0)
		{
			Global.Alert(string.Join("\n", mBullentinDataList.ToArray()));
		}
	}
}
