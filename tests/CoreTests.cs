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

	/// <summary>Serves the game's asset files and the server list naming the game server's port.</summary>
	static void Serve(int gamePort)
	{
		TestGame.Server.Clear();
		string assets = Path.Combine(TestGame.Resources, "asset");
		foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
			TestGame.Server.Set("/asset/" + Path.GetRelativePath(assets, file).Replace('\\', '/'), File.ReadAllText(file));
		TestGame.Server.Set("/xml/address.xml", "<info><ip port=\"" + gamePort + "\">127.0.0.1</ip></info>");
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
		Serve(9002);
		TestGame.Start();

		Assert.True(Player.RunUntil(() => Shown(LoginStart), 10f), "no login screen");
		Player.RunFor(0.5f);

		Assert.Empty(Player.Errors);
	}

	[Fact]
	public void ServerMessagesReachUIMsgReceiveAndGameMsgReceive()
	{
		string script = Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt");
		GameServer server = new GameServer(ServerScript.Load(script), TextWriter.Null);
		int port = server.Start(0);
		try
		{
			Serve(port);
			TestGame.Start();
			Assert.True(Player.RunUntil(() => Shown(LoginStart) && Initializer.GetInstance().GetAllIps()[0].Port == port, 10f), "no login screen");

			Player.Click(LoginStart);

			// the board notice sent on connect: UIMsgReceive's case opens the board panel with its text
			Assert.True(Player.RunUntil(() => Shown("Root/UI/Windows/zyzpanel(Clone)/Content"), 10f), "no board panel");
			Assert.Equal("Welcome to the test server", Player.Find("Root/UI/Windows/zyzpanel(Clone)/Content").GetComponent<UILabel>().text);

			// entering the game as the character select does: the map meets sent back reach GameMsgReceive's
			// case 32769, which puts the creature on the map with its name
			Assert.NotNull(server.WaitFor(12288, 5000));
			Global.uiMsgReceive._LoginController.EnterGame();
			Assert.True(Player.RunUntil(() => Creature(5001) != null, 10f), "no creature 5001");
			Assert.Equal("Scarecrow", Creature(5001).mTextName.text);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
