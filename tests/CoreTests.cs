using System;
using System.IO;
using System.Threading;
using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

// The core on the start's root view: UIMsgReceive, GameMsgReceive and what they hold, run by the
// frames; the stand-in game server's messages reach them through the bridge.
[Collection("Player")]
public class CoreTests
{
	const string LoginStart = "Root/UI/Login/login(Clone)/Start";
	const string CharPanel = "Root/UI/Login/characterpanel(Clone)";
	internal const string CharEnter = CharPanel + "/Select/Enter";

	/// <summary>Serves the game's asset files and the server list naming this resource server.</summary>
	internal static void Serve()
	{
		TestGame.Server.Clear();
		string assets = Path.Combine(TestGame.Resources, "asset");
		foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
			TestGame.Server.Set("/asset/" + Path.GetRelativePath(assets, file).Replace('\\', '/'), File.ReadAllBytes(file));
		TestGame.Server.Set("/xml/address.xml", "<info><ip port=\"" + TestGame.Server.Port + "\">127.0.0.1</ip></info>");
	}

	internal static bool Shown(string path)
	{
		GameObject go = Player.Find(path);
		return go != null && go.activeInHierarchy;
	}

	/// <summary>The map object GameMsgReceive made for a server object id, or null.</summary>
	static DisplayObjectPlayer Creature(uint id)
	{
		foreach (Transform t in Player.Find("Root/Game/Players").transform)
		{
			DisplayObjectPlayer p = t.GetComponent<DisplayObjectPlayer>();
			if (p != null && p.mParam == id)
				return p;
		}
		return null;
	}

	[Fact]
	public void TheStartRunsTheCoreToTheLoginScreenWithNoError()
	{
		Serve();
		TestGame.Start();

		Assert.True(Player.RunUntil(() => Shown(LoginStart), 10f), "no login screen");
		Player.RunFor(0.5f);

		Assert.Empty(Player.Errors);
	}

	/// <summary>The game server on the settings' port, the start with the server list read, at the login screen.</summary>
	internal static void StartToLogin(GameServer server)
	{
		server.Start(TestGame.GamePort);
		Serve();
		TestGame.Start();
		Assert.True(Player.RunUntil(() => Shown(LoginStart) && Initializer.GetInstance().GetAllIps()[0].Port == TestGame.Server.Port, 10f), "no login screen");
	}

	/// <summary>As StartToLogin, then the login screen's start button is clicked.</summary>
	internal static void StartAndClickLogin(GameServer server)
	{
		StartToLogin(server);
		Player.Click(LoginStart);
	}

	[Fact]
	public void ALoginFromTheStartReachesTheWorld()
	{
		string script = Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt");
		GameServer server = new GameServer(ServerScript.Load(script), TextWriter.Null);
		try
		{
			StartAndClickLogin(server);

			// the board notice sent on connect: UIMsgReceive's case opens the board panel with its text
			Assert.True(Player.RunUntil(() => Shown("Root/UI/Windows/zyzpanel(Clone)/Content"), 10f), "no board panel");
			Assert.Equal("Welcome to the test server", Player.Find("Root/UI/Windows/zyzpanel(Clone)/Content").GetComponent<UILabel>().text);

			// signed in: the character select shows the server's character, and its enter button enters the game
			Assert.True(Player.RunUntil(() => Shown(CharEnter), 10f), "no character select");
			Assert.Equal("Hero", Player.Find(CharPanel + "/Name").GetComponent<UILabel>().text);
			Player.Click(CharEnter);
			byte[] enter = server.WaitFor(12352, 5000).mBody;
			Assert.Equal("Hero", System.Text.Encoding.UTF8.GetString(enter, 2, enter.Length - 2));

			// the enter-game reply closes the login screens; the map enter puts the hero on the map, and
			// the map meets reach GameMsgReceive's case 32769, which puts the creature there with its name
			Assert.True(Player.RunUntil(() => DisplayMap.mTarget != null && Creature(5001) != null, 10f), "not in the world");
			Assert.Same(DisplayMap.mTarget, DisplayMap.mLayerMid.find_object(1001));
			Assert.Equal("Hero", DisplayMap.mTarget.mName);
			Assert.Null(Player.Find(CharPanel));
			// the reply's SUCCESS also asks for the function levels
			Assert.NotNull(server.WaitFor(InterMsg.InterMsgIds.ICON_TALK, 5000));
			Assert.Equal("Scarecrow", Creature(5001).mTextName.text);
			Assert.True(Player.RunUntil(() => Player.Find("Root/UI/Login/Loading") == null, 5f), "the loading cover stays");
			// once the map has loaded, GameMsgReceive's case 4 sets up the in-game UI: the left-top and the little map
			Assert.True(Player.RunUntil(() => Player.Find("Root/UI/Main/LeftTop/Name").GetComponent<UILabel>().text == "Hero", 5f), "no in-game UI");
			Assert.Equal("Town", Player.Find("Root/UI/Main/LittleMap/MapName").GetComponent<UILabel>().text);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void ARefusedSignInShowsTheReasonAndGoesBackToLogin()
	{
		GameServer server = new GameServer(ServerScript.Parse("on 12288 send 28708 string \"Account refused\""), TextWriter.Null);
		try
		{
			StartAndClickLogin(server);

			Assert.True(Player.RunUntil(() => Shown("Alert"), 10f), "no alert");
			Assert.Contains("Account refused", Player.Screen());
			Player.RunFor(1.5f);
			Assert.True(Shown(LoginStart), "not back at the login screen");
			Assert.Null(Player.Find(CharPanel));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	/// <summary>The default script's login from the start, into the world with the in-game UI set up.</summary>
	internal static GameServer EnterTheWorld()
	{
		GameServer server = new GameServer(ServerScript.Load(Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt")), TextWriter.Null);
		StartAndClickLogin(server);
		Assert.True(Player.RunUntil(() => Shown(CharEnter), 10f), "no character select");
		Player.Click(CharEnter);
		Assert.True(Player.RunUntil(() => Player.Find("Root/UI/Main/LeftTop/Name").GetComponent<UILabel>().text == "Hero", 10f), "not in the world");
		return server;
	}

	internal static string Text(string path)
	{
		return Player.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void TheServersVipTimeAndAVipCardSetTheVipTimeLeft()
	{
		GameServer server = EnterTheWorld();
		try
		{
			// VIP until an hour after the server time at login
			server.Send(ServerScript.ParseMessage("28677 int 1800003600"));
			Assert.True(Player.RunUntil(() => UIMsgReceive.VIPTIME > 3500 && UIMsgReceive.VIPTIME <= 3600, 5f), "no VIP time");
			// a VIP card bought: the reply's time limit
			server.Send(ServerScript.ParseMessage("28801 int 1800007200"));
			Assert.True(Player.RunUntil(() => UIMsgReceive.VIPTIME > 3600, 5f), "no VIP card time");
			Assert.InRange(UIMsgReceive.VIPTIME, 7100, 7200);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheAntiAddictionTipShowsTheServersTextAndAnEmptyOneHidesIt()
	{
		GameServer server = EnterTheWorld();
		try
		{
			server.Send(ServerScript.ParseMessage("28800 string \"You have played for 3 hours\""));
			Assert.True(Player.RunUntil(() => Shown("Root/UI/FCM"), 5f), "no anti-addiction tip");
			Assert.Equal("You have played for 3 hours", Text("Root/UI/FCM/Text"));
			server.Send(ServerScript.ParseMessage("28800 string \"\""));
			Assert.True(Player.RunUntil(() => !Shown("Root/UI/FCM"), 5f), "the tip stays");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void MailAndNpcTalkFromTheServerShow()
	{
		GameServer server = EnterTheWorld();
		try
		{
			// the mail list: the badge counts the unread letters (state 0); a new letter adds one
			server.Send(ServerScript.ParseMessage("28806 int 3 int 0 int 1 int 0"));
			Assert.True(Player.RunUntil(() => Text("Root/UI/Main/LeftTop/EmailNum") == "2", 5f), "no mail count");
			server.Send(ServerScript.ParseMessage("28807"));
			Assert.True(Player.RunUntil(() => Text("Root/UI/Main/LeftTop/EmailNum") == "3", 5f), "no new mail");

			// an NPC talks: the dialog shows its name and text
			server.Send(ServerScript.ParseMessage("28808 uint 2001 string \"Smith\" string \"<p>Need repairs?</p>\""));
			Assert.True(Player.RunUntil(() => Shown("Root/UI/Windows/Dialog"), 5f), "no NPC dialog");
			Assert.Equal("Smith", Text("Root/UI/Windows/Dialog/Npc"));
			Assert.Equal("Need repairs?", Text("Root/UI/Windows/Dialog/Content"));
			// a dialog the server names by its text replaces it
			server.Send(ServerScript.ParseMessage("28809 string \"<p>Come back later</p>\""));
			Assert.True(Player.RunUntil(() => Text("Root/UI/Windows/Dialog/Content") == "Come back later", 5f), "no server dialog");
			// a far NPC's window talk comes as a list talk with its seed: the window dialog shows it
			server.Send(ServerScript.ParseMessage("28683 string \"[far_npc:Sage_2002]<window>From afar\" int 3"));
			Assert.True(Player.RunUntil(() => Shown("Root/UI/Windows/DialogSpecial"), 5f), "no far NPC talk");
			Assert.Contains("From afar", Text("Root/UI/Windows/DialogSpecial/Content"));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	/// <summary>Into the world with the Scarecrow (5001) shown next to the hero (1001).</summary>
	static GameServer EnterTheWorldWithTheScarecrow()
	{
		GameServer server = EnterTheWorld();
		Assert.True(Player.RunUntil(() => Creature(5001) != null, 5f), "no Scarecrow");
		return server;
	}

	[Fact]
	public void WalkByeAndForcedPositionFromTheServerMoveTheMapObjects()
	{
		GameServer server = EnterTheWorldWithTheScarecrow();
		try
		{
			// the Scarecrow walks from (14,12) to (13,12): the object goes to the cell, its ghost keeps it
			server.Send(ServerScript.ParseMessage("33024 uint 5001 int 6 int 13 int 12"));
			Assert.True(Player.RunUntil(() => Creature(5001).mPixelPositionX == 13 * DisplayPixesObject.CELL_WIDTH, 5f), "the Scarecrow does not walk");
			Assert.Equal(13, Global.mInterClient.mMap.mGhosts["5001"].mX);
			// its name changes just as it leaves the view, both read before the next frame: the change finds its ghost
			// gone and is skipped, and the leave after it is handled: gone from the map and from the client's ghosts
			server.Send(ServerScript.ParseMessage("33050 uint 5001 string \"Old Scarecrow\" int 0"));
			server.Send(ServerScript.ParseMessage("32772 uint 5001"));
			Assert.True(SpinWait.SpinUntil(() => { lock (Global.mInterClient.mMap.mGhosts) return !Global.mInterClient.mMap.mGhosts.ContainsKey("5001"); }, 5000), "no leave read");
			Assert.True(Player.RunUntil(() => DisplayMap.mLayerMid.find_object(5001) == null && Creature(5001) == null, 5f), "the Scarecrow stays");
			Assert.False(Global.mInterClient.mMap.mGhosts.ContainsKey("5001"));
			// the server puts the hero on another cell at once
			server.Send(ServerScript.ParseMessage("33282 uint 1001 int 20 int 25"));
			Assert.True(Player.RunUntil(() => DisplayMap.mTarget.mLogicPositionX == 20 && DisplayMap.mTarget.mLogicPositionY == 25, 5f), "the hero is not moved");
			Assert.Equal(20 * DisplayPixesObject.CELL_WIDTH, DisplayMap.mTarget.mPixelPositionX);
			Assert.Equal(25, Global.mInterClient.mMainCharacter.mY);
			Player.RunFor(0.3f);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void InjuryBuffDeathAndReliveFromTheServerShow()
	{
		GameServer server = EnterTheWorldWithTheScarecrow();
		try
		{
			// the hero hits the Scarecrow for 7: the number floats over it
			server.Send(ServerScript.ParseMessage("33041 uint 5001 int 1001 int 18 int 7 int 0"));
			Assert.True(Player.RunUntil(() => FloatText(Creature(5001)) == "-7", 5f), "no injury number");
			Assert.Equal(18, Creature(5001).mHp);
			// a stone status on the hero for 30 s: its icon on the buff bar; ended, the icon goes
			server.Send(ServerScript.ParseMessage("33042 uint 1001 int 5 int 30"));
			Assert.True(Player.RunUntil(() => Shown("Root/UI/Main/Buff/5"), 5f), "no buff icon");
			Assert.True(DisplayMap.mTarget.mGreenColor);
			server.Send(ServerScript.ParseMessage("33042 uint 1001 int 5 int 0"));
			Assert.True(Player.RunUntil(() => Player.Find("Root/UI/Main/Buff/5") == null, 5f), "the buff icon stays");
			Assert.False(DisplayMap.mTarget.mGreenColor);
			// the Scarecrow kills the hero: it falls and the revival panel opens; relived, the panel closes
			server.Send(ServerScript.ParseMessage("33030 uint 1001 int 5001 int 30"));
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive.RevivalPanel != null && Global.uiMsgReceive.RevivalPanel.activeInHierarchy, 5f), "no revival panel");
			Assert.Equal(DisplayObjectPlayer.State.DIE, DisplayMap.mTarget.mState);
			server.Send(ServerScript.ParseMessage("33043 uint 1001 int 100"));
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive.RevivalPanel == null, 5f), "the revival panel stays");
			Assert.Equal(PlayerState.idle, DisplayMap.mTarget.mState);
			Assert.Equal(0, Global.mInterClient.mMainCharacter.mDead);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	/// <summary>The damage number floating over a map object, or null.</summary>
	static string FloatText(DisplayObjectPlayer p)
	{
		Transform t = p.transform.Find("FloatText");
		return t == null ? null : t.GetComponent<UILabel>().text;
	}
}
