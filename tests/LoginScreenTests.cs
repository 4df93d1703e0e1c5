/*
 * Drives the whole client through its login screens with Player, clicking controls by scene path,
 * against a scripted GameServer. Server appends extra rules to the sample login script, while
 * SignIn runs only the given script and goes up to a part of the character panel. Each test checks
 * both what the screen shows and what the server received. Counting received messages shows how
 * many times the client signed in and entered again. Every test ends with Stop in a finally block,
 * so the next test's start finds no live connection or leftover auto login.
 */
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
	const string Tips = "Root/UI/Login/nonetworktips(Clone)";

	static GameServer Server(string script)
	{
		// Extra rules are added after the sample script, on a line of their own.
		return new GameServer(ServerScript.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt")) + "\n" + script), TextWriter.Null);
	}

	/// <summary>The start with the script as the server's side, signed in, at the character panel's part.</summary>
	static GameServer SignIn(string script, string part)
	{
		GameServer server = new GameServer(ServerScript.Parse(script), TextWriter.Null);
		CoreTests.StartAndClickLogin(server);
		// Waiting for the named part shows that the character list from the script has been
		// handled.
		Assert.True(Player.RunUntil(() => CoreTests.Shown(CharPanel + "/" + part), 10f), "no " + part);
		return server;
	}

	static void Stop(GameServer server)
	{
		// The client is torn down before the server stops.
		Global.mInterClient.DestroyTheEnd();
		server.Stop();
		// a reconnect's auto login is kept by the process, which the next test's start shares
		DisplayMap.mIsAutoLogin = false;
	}

	static int Count(GameServer server, int id)
	{
		// Counts every message with that id the server has received so far; the ids are used as
		// they appear in the scripts.
		return server.Received().FindAll(m => m.mId == id).Count;
	}

	static string Body(GameServer server, int id)
	{
		byte[] body = server.WaitFor(id, 5000).mBody;
		// The body is one string: the first two bytes hold its length and are skipped, and the
		// rest is decoded as UTF-8.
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
			// The chosen server's name replaces the first one on the login screen.
			Assert.Equal("二区", CoreTests.Text(Login + "/ServerName"));

			Player.Click(Login + "/Start");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 10f), "no character select");
			// The connection keeps the host name as given, not an address resolved from it.
			Assert.Equal("localhost", Global.uiMsgReceive._LoginController.mServer.mIp);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void ACharacterCreatedIsReadyToEnterTheGameWith()
	{
		GameServer server = SignIn(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", "newaccount.txt")), "Create");
		try
		{
			Player.Type(CharPanel + "/Create/Name", "Newbie");
			Player.Click(CharPanel + "/Create/Create");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 5f), "no character to enter");
			// The name typed into the create part is what the create request carries.
			Assert.Equal("Newbie", Body(server, InterMsg.InterMsgIds.CREATE_CHARACTER));
			Assert.Equal("Newbie", CoreTests.Text(CharPanel + "/Name"));
			Assert.Equal("Newbie", CoreTests.Text(CharPanel + "/Select/Char0"));
			Assert.False(CoreTests.Shown(CharPanel + "/Create"));

			Player.Click(CoreTests.CharEnter);
			Assert.True(Player.RunUntil(() => DisplayMap.mTarget != null && DisplayMap.mTarget.mName == "Newbie", 10f), "not in the world");
			// Entering sends the new character's name, which shows that the created character
			// became the selected one.
			Assert.Equal("Newbie", Body(server, 12352));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}

	[Fact]
	public void ACreateTheServerRefusesShowsTheRefusalOnTheCreatePart()
	{
		// The sign-in is answered with an empty character list, so the create part shows; the
		// create is answered with refusal code 3.
		GameServer server = SignIn("on 12288 send 28707 int 0\non 30760 send 28711 int 3 string \"\"", "Create");
		try
		{
			Player.Type(CharPanel + "/Create/Name", "Taken");
			Player.Click(CharPanel + "/Create/Create");
			Assert.True(Player.RunUntil(() => CoreTests.Text(CharPanel + "/Tip") == "创建角色失败 (3)", 5f), "no refusal");
			Assert.True(CoreTests.Shown(CharPanel + "/Create/Create"));
			Assert.False(CoreTests.Shown(CoreTests.CharEnter));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}

	[Fact]
	public void TheSecondCharacterChosenIsTheOneEntered()
	{
		GameServer server = SignIn("on 12288 send 28707 int 2 string \"Hero\" string \"Second\"", "Select/Char1");
		try
		{
			Assert.Equal("Hero", CoreTests.Text(CharPanel + "/Name"));
			Player.Click(CharPanel + "/Select/Char1");
			// Choosing a character updates the name shown on the panel before entering.
			Assert.Equal("Second", CoreTests.Text(CharPanel + "/Name"));
			Player.Click(CoreTests.CharEnter);
			Assert.Equal("Second", Body(server, 12352));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}

	[Fact]
	public void ACharacterDeletedLeavesTheList()
	{
		GameServer server = SignIn("on 12288 send 28707 int 2 string \"Hero\" string \"Second\"\non 30761 send 28712 int 0 string \"Second\"", "Select/Char1");
		try
		{
			Player.Click(CharPanel + "/Select/Char1");
			Player.Click(CharPanel + "/Select/Delete");
			Assert.True(Player.RunUntil(() => CoreTests.Text(CharPanel + "/Tip") == "角色已删除", 5f), "no deletion");
			Assert.Equal("Second", Body(server, InterMsg.InterMsgIds.DELETE_CHARACTER));
			Assert.False(CoreTests.Shown(CharPanel + "/Select/Char1"));
			Assert.Equal("Hero", CoreTests.Text(CharPanel + "/Select/Char0"));
			// After the deletion, no character is selected, so the name is cleared.
			Assert.Equal(string.Empty, CoreTests.Text(CharPanel + "/Name"));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}

	[Fact]
	public void AnEnterTheServerRefusesGoesBackToTheLoginScreen()
	{
		GameServer server = SignIn("on 12288 send 28707 int 1 string \"Hero\"\non 12352 send 28709 int 2", "Select/Enter");
		try
		{
			Player.Click(CoreTests.CharEnter);
			// The refusal closes the character panel and puts the first server back on the login
			// screen.
			Assert.True(Player.RunUntil(() => Player.Find(CharPanel) == null && CoreTests.Shown(Login + "/Start") && CoreTests.Text(Login + "/ServerName") == "一区", 5f), "not back at the login screen");
			// signed in again, the start button connects anew
			Player.Click(Login + "/Start");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 5f), "no character select");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}

	[Fact]
	public void AConnectionDroppedInTheGameReconnectsAndEntersAgain()
	{
		GameServer server = Server("on 30748 close");
		try
		{
			CoreTests.StartAndClickLogin(server);
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 10f), "no character select");
			Player.Click(CoreTests.CharEnter);
			Assert.True(Player.RunUntil(() => CoreTests.Text("Root/UI/Main/LeftTop/Name") == "Hero", 10f), "not in the world");

			// the mall's request: the server closes the connection, the client signs in and enters again
			Player.Click("Root/UI/Main/LittleMap/RightTop/Mall");
			// Two of each message show that the reconnect both signed in and entered again with no
			// click.
			Assert.True(Player.RunUntil(() => Count(server, 12352) == 2, 10f), "no reconnect");
			Assert.Equal(2, Count(server, 12288));
			Assert.True(Player.RunUntil(() => DisplayMap.mTarget != null && DisplayMap.mTarget.mName == "Hero", 10f), "not in the world again");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}

	[Fact]
	public void AConnectionDroppedOutsideTheGameShowsTheNoNetworkTipWhichConnectsAgainOrGoesBack()
	{
		// Entering makes the server close the connection, which happens outside the game.
		GameServer server = SignIn("on 12288 send 28707 int 1 string \"Hero\"\non 12352 close", "Select/Enter");
		try
		{
			Player.Click(CoreTests.CharEnter);
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Tips + "/Retry"), 10f), "no no-network tip");
			Assert.Equal("网络连接已断开", CoreTests.Text(Tips + "/Info"));

			// again: the reconnect tip signs in and enters by itself; the server closes once more
			Player.Click(Tips + "/Retry");
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/UI/Login/ConnectAgain"), 5f), "no reconnect tip");
			Assert.Equal("正在重新连接...", CoreTests.Text("Root/UI/Login/ConnectAgain/Tip"));
			// The automatic retry also meets the close, so the no-network tip comes back with its
			// Back control.
			Assert.True(Player.RunUntil(() => Count(server, 12352) == 2 && CoreTests.Shown(Tips + "/Back"), 10f), "no reconnect");
			Assert.Equal(2, Count(server, 12288));

			Player.Click(Tips + "/Back");
			Assert.True(Player.RunUntil(() => Player.Find(Tips) == null && CoreTests.Shown(Login + "/Start"), 5f), "not back at the login screen");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}

	[Fact]
	public void TheExitControlGoesBackToCharacterSelectAndToLogin()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// back to character select: signed in anew, the characters show, and the game is entered again
			Player.Click("Root/UI/Main/Out/SelectChar");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 10f), "no character select");
			// Going back to character select signs in again, which is the second sign-in.
			Assert.Equal(2, Count(server, 12288));
			Assert.False(CoreTests.Shown("Root/UI/Main/LeftTop"));
			Player.Click(CoreTests.CharEnter);
			Assert.True(Player.RunUntil(() => Count(server, 12352) == 2 && DisplayMap.mTarget != null && CoreTests.Shown("Root/UI/Main/Out/Login"), 10f), "not in the world again");

			// back to login
			Player.Click("Root/UI/Main/Out/Login");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Login + "/Start") && DisplayMap.mTarget == null, 10f), "not back at the login screen");
			// Running on for a second lets work still queued after the return report errors before
			// Player.Errors is checked.
			Player.RunFor(1f);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}

	[Fact]
	public void ASessionClosedRightAfterEnteringGoesBackToLoginLeavingNothingThatThrows()
	{
		// The server answers the enter with a close message that carries a reason.
		GameServer server = Server("on 30747 send 28708 string \"Closed by the server\"");
		try
		{
			CoreTests.StartAndClickLogin(server);
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 10f), "no character select");
			Player.Click(CoreTests.CharEnter);
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Alert"), 10f), "no reason shown");
			Assert.Contains("Closed by the server", Player.Screen());
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Login + "/Start"), 10f), "not back at the login screen");
			Player.RunFor(1f);
			// No target remains after the return, and neither does the main UI.
			Assert.Null(DisplayMap.mTarget);
			Assert.False(CoreTests.Shown("Root/UI/Main/LeftTop"));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Stop(server);
		}
	}
}
