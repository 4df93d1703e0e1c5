using System;
using System.IO;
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
	const string CharEnter = CharPanel + "/Select/Enter";

	/// <summary>Serves the game's asset files and the server list naming this resource server.</summary>
	static void Serve()
	{
		TestGame.Server.Clear();
		string assets = Path.Combine(TestGame.Resources, "asset");
		foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
			TestGame.Server.Set("/asset/" + Path.GetRelativePath(assets, file).Replace('\\', '/'), File.ReadAllText(file));
		TestGame.Server.Set("/xml/address.xml", "<info><ip port=\"" + TestGame.Server.Port + "\">127.0.0.1</ip></info>");
	}

	static bool Shown(string path)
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

	/// <summary>The game server on the settings' port, the start with the server list read; the login screen's start button is clicked.</summary>
	static void StartAndClickLogin(GameServer server)
	{
		server.Start(TestGame.GamePort);
		Serve();
		TestGame.Start();
		Assert.True(Player.RunUntil(() => Shown(LoginStart) && Initializer.GetInstance().GetAllIps()[0].Port == TestGame.Server.Port, 10f), "no login screen");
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
}
