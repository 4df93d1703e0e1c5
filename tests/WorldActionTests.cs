using System;
using GameServerStub;
using InterMsg;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The player acting in the world by clicks: walk, target and attack, skills, attack mode, NPC talk.</summary>
[Collection("Player")]
public class WorldActionTests
{
	const string Main = "Root/UI/Main/";
	const string MapObject = "Root/Game/Players/OtherPlayer(Clone)";

	/// <summary>The first ints of a request's body.</summary>
	static int[] Ints(ServerMessage msg, int count)
	{
		int[] values = new int[count];
		for (int i = 0; i < count; i++)
			values[i] = BitConverter.ToInt32(msg.mBody, i * 4);
		return values;
	}

	static bool HeroStandsAt(int x, int y)
	{
		DisplayGameObjectMain hero = DisplayMap.mTarget;
		return hero.mLogicPositionX == x && hero.mLogicPositionY == y && hero.mPixelPositionX == x * DisplayPixesObject.CELL_WIDTH && hero.mState == PlayerState.idle;
	}

	/// <summary>Into the world with the Scarecrow (5001, at 14,12) shown; the hero stands at 10,12.</summary>
	static GameServer EnterWithTheScarecrow()
	{
		GameServer server = CoreTests.EnterTheWorld();
		Assert.True(Player.RunUntil(() => DisplayMap.mLayerMid.find_object(5001) != null, 5f), "no Scarecrow");
		return server;
	}

	[Fact]
	public void TheJoysticksDirectionsWalkAndRunTheHeroAndTellTheServer()
	{
		GameServer server = EnterWithTheScarecrow();
		try
		{
			Player.Click(Main + "Joystick/2");
			Assert.Equal(new[] { 2, 11, 12 }, Ints(server.WaitFor(InterMsgIds.WALK, 5000), 3));
			Assert.True(Player.RunUntil(() => HeroStandsAt(11, 12), 5f), "the hero does not walk");
			Player.Click(Main + "Joystick/Run/4");
			Assert.Equal(new[] { 4, 11, 14 }, Ints(server.WaitFor(InterMsgIds.RUN, 5000), 3));
			Assert.True(Player.RunUntil(() => HeroStandsAt(11, 14), 5f), "the hero does not run");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void AClickedMonsterIsTargetedAndTheAttackControlGoesToItAndAttacks()
	{
		GameServer server = EnterWithTheScarecrow();
		try
		{
			Player.Click(MapObject);
			Assert.True(CoreTests.Shown(Main + "OtherPlayerStatus/Status"), "no target status");
			Assert.Equal("Scarecrow", CoreTests.Text(Main + "OtherPlayerStatus/Status/Name"));
			// out of reach: the hero goes next to it; there the control attacks with the plain attack
			Player.Click(Main + "RotaryAnchor/Attack");
			Assert.True(Player.RunUntil(() => HeroStandsAt(13, 12), 5f), "the hero does not go to the target");
			Assert.Null(server.WaitFor(InterMsgIds.USE_SKILL, 0));
			Player.Click(Main + "RotaryAnchor/Attack");
			ServerMessage attack = server.WaitFor(InterMsgIds.USE_SKILL, 5000);
			Assert.Equal(new[] { 0, 14, 12, 5001 }, Ints(attack, 4));
			Assert.Equal(2, DisplayMap.mTarget.mPlayer.Direction);
			// the server's hit on it shows
			Assert.True(Player.RunUntil(() => Global.mInterClient.mMap.mGhosts["5001"].mHp == 20, 5f), "no hit");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void ASkillSlotCastsItsSkillOnTheTargetAndItsEffectPlays()
	{
		GameServer server = EnterWithTheScarecrow();
		try
		{
			// the skill learned at entering the game is on the first slot
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive.Rotary.ButtonTrans[0].ButtonID == 106, 5f), "no skill on the slot");
			Player.Click(MapObject);
			Player.Click(Main + "RotaryAnchor/Slot0");
			Assert.True(Player.RunUntil(() => HeroStandsAt(13, 12), 5f), "the hero does not go to the target");
			Player.Click(Main + "RotaryAnchor/Slot0");
			Assert.Equal(new[] { 106, 14, 12, 5001 }, Ints(server.WaitFor(InterMsgIds.USE_SKILL, 5000), 4));
			// the server's cast and effect: the effect's art is fetched and the skill cools down
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Main + "RotaryAnchor/Slot0/CD"), 5f), "no cool-down");
			Assert.True(Player.RunUntil(() => TestGame.Server.Requests("/asset/qmsf/data/e/106/1.png") == 1, 5f), "no effect art fetched");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheAttackModeSpriteAsksForTheNextModeAndShowsTheReply()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			Player.Click(Main + "LeftTop/PeaceMode");
			Assert.Equal(new[] { 100 }, Ints(server.WaitFor(InterMsgIds.CHANGE_ATTACK_MODE, 5000), 1));
			Assert.True(Player.RunUntil(() => Player.Find(Main + "LeftTop/PeaceMode").GetComponent<UISprite>().spriteName == "quanti", 5f), "the mode does not show");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void AClickedNpcIsWalkedToAndTalkedTo()
	{
		GameServer server = EnterWithTheScarecrow();
		try
		{
			server.Send(ServerScript.ParseMessage("32772 uint 5001"));
			Assert.True(Player.RunUntil(() => Player.Find(MapObject) == null, 5f), "the Scarecrow stays");
			server.Send(ServerScript.ParseMessage("32769 uint 2001 int 500 string \"Smith\" int 0 int 0 int 0 int 0 int 14 int 14 int 0 int 10 int 10 int 0 int 0 int 0 int 60"));
			Assert.True(Player.RunUntil(() => Player.Find(MapObject) != null, 5f), "no NPC");
			Player.Click(MapObject);
			Assert.True(Player.RunUntil(() => server.WaitFor(InterMsgIds.NPC_TALK, 0) != null, 5f), "no talk");
			ServerMessage talk = server.WaitFor(InterMsgIds.NPC_TALK, 0);
			Assert.True(HeroStandsAt(13, 13));
			Assert.Equal(2001, Ints(talk, 1)[0]);
			Assert.Equal("100", System.Text.Encoding.UTF8.GetString(talk.mBody, 6, talk.mBody.Length - 6));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheMinimapShowsTheNameOfTheMapChangedTo()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			server.Send(ServerScript.ParseMessage("32768 string \"1\" string \"Cave\" string \"map1\" int 0 int 0 int 0 int 5 int 5 int 4 int 0"));
			Assert.True(Player.RunUntil(() => CoreTests.Text(Main + "LittleMap/MapName") == "Cave", 5f), "the minimap keeps the old name");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
