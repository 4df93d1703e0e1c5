using System;
using System.IO;
using System.Text;
using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

// The login screens from the start's root view: the server chosen, characters created, deleted and
// chosen, the ways back to login and to character select, and a connection the server drops.
[Collection("Player")]
public class LoginScreenTests
{
	const string Login = "Root/UI/Login/login(Clone)";
	const string CharPanel = "Root/UI/Login/characterpanel(Clone)";

	static GameServer Server(string script)
	{
		return new GameServer(ServerScript.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt")) + "\n" + script), TextWriter.Null);
	}

	static string Body(GameServer server, int id)
	{
		byte[] body = server.WaitFor(id, 5000).mBody;
		return Encoding.UTF8.GetString(body, 2, body.Length - 2);
	}

	[Fact]
	public void TheServerChosenOnTheLoginScreenIsConnectedToByItsHostName()
	{
		GameServer server = Server(string.Empty);
		try
		{
			CoreTests.StartToLogin(server);
			Assert.True(Player.RunUntil(() => CoreTests.Text(Login + "/ServerName") == "一区", 5f), "no server shown");

			// the server control opens the list; the second server is given by a host name
			Player.Click(Login + "/ServerName");
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/UI/Login/selectserver(Clone)/Grid/Server1"), 5f), "no server list");
			Assert.Equal("一区", CoreTests.Text("Root/UI/Login/selectserver(Clone)/Grid/Server0"));
			Assert.Equal("二区", CoreTests.Text("Root/UI/Login/selectserver(Clone)/Grid/Server1"));
			Player.Click("Root/UI/Login/selectserver(Clone)/Grid/Server1");
			Assert.True(Player.RunUntil(() => Player.Find("Root/UI/Login/selectserver(Clone)") == null, 5f), "the server list stays");
			Assert.Equal("二区", CoreTests.Text(Login + "/ServerName"));

			Player.Click(Login + "/Start");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 10f), "no character select");
			Assert.Equal("localhost", Global.uiMsgReceive._LoginController.mServer.mIp);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
