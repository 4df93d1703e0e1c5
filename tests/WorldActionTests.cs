using System;
using System.IO;
using System.Linq;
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

	const string Dialog = "Root/UI/Windows/Dialog";
	const string Confirm = "Root/UI/Windows/ConfirmWindow";

	/// <summary>The answer of a talk request (after the NPC's id).</summary>
	static string TalkText(ServerMessage talk)
	{
		return System.Text.Encoding.UTF8.GetString(talk.mBody, 6, talk.mBody.Length - 6);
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
			// the server's cast and effect: the effect plays on the hero, its art is fetched and the skill cools down
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/Game/Players/MainPlayer/Effect(Clone)"), 5f), "no effect");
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
	public void AClickedNpcIsWalkedToAndTalkedToAndADialogLinkAnswersIt()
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
			Assert.Equal("100", TalkText(talk));

			// its answer: the dialog with its links as lines; a link answers the NPC and closes the dialog
			server.Send(ServerScript.ParseMessage("28808 uint 2001 string \"Smith\" string \"<p>Need repairs?</p><a href='event:talk_repair'><u>Repair</u></a><a href='event:talk_bye'>Bye</a>\""));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Dialog + "/Links/Link1"), 5f), "no dialog links");
			Assert.Equal("Need repairs?", CoreTests.Text(Dialog + "/Content"));
			Assert.Equal("Repair", CoreTests.Text(Dialog + "/Links/Link0"));
			Assert.Equal("Bye", CoreTests.Text(Dialog + "/Links/Link1"));
			Player.Click(Dialog + "/Links/Link0");
			Assert.False(CoreTests.Shown(Dialog));
			Assert.True(Player.RunUntil(() => server.Received().FindAll(m => m.mId == InterMsgIds.NPC_TALK).Count == 2, 5f), "no answer");
			Assert.Equal("talk_repair", TalkText(server.Received().FindLast(m => m.mId == InterMsgIds.NPC_TALK)));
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

	[Fact]
	public void APathFromTheServerWalksTheHeroAndOneSentBeforeTheHeroIsOnTheMapHoldsNothingUp()
	{
		// the default script's login with a path to the Town's cell 12,12 sent before the map enter
		const string Path12 = "2048 string \"Town\" int 12 int 12 string \"\" int 1";
		string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt"))
			.Replace("on 12352 send 32768", "on 12352 send " + Path12 + "\non 12352 send 32768");
		GameServer server = new GameServer(ServerScript.Parse(script), TextWriter.Null);
		try
		{
			CoreTests.StartAndClickLogin(server);
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 10f), "no character select");
			Player.Click(CoreTests.CharEnter);
			Assert.True(Player.RunUntil(() => CoreTests.Text(Main + "LeftTop/Name") == "Hero", 10f), "not in the world");
			// on the map, the same path walks the hero to the cell
			server.Send(ServerScript.ParseMessage(Path12));
			Assert.True(Player.RunUntil(() => HeroStandsAt(12, 12), 5f), "the hero does not take the path");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheRideToggleHidesAndShowsTheHerosMountAndAMapWithoutMountsRefusesIt()
	{
		// the default script's login with a hero of its own name (its own saved toggle) on mount 7
		string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt"))
			.Replace("\"Hero\"", "\"Rider\"").Replace("int 20001 int 1 int 0 int 0 int 100", "int 20001 int 1 int 0 int 7 int 100");
		GameServer server = new GameServer(ServerScript.Parse(script), TextWriter.Null);
		const string Mount = "Root/Game/Players/MainPlayer/Mount";
		const string Ride = Main + "Ride";
		Func<string, float> alpha = name => Player.Find(Ride + "/" + name).GetComponent<UISprite>().alpha;
		try
		{
			CoreTests.StartAndClickLogin(server);
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 10f), "no character select");
			Player.Click(CoreTests.CharEnter);
			Assert.True(Player.RunUntil(() => CoreTests.Text(Main + "LeftTop/Name") == "Rider" && CoreTests.Shown(Ride), 10f), "not in the world");
			Player.RunFor(0.2f);
			Assert.True(CoreTests.Shown(Mount));

			// the first click brings the saved flag and the open mount in step; the second puts the mount away
			Player.Click(Ride);
			Player.RunFor(0.1f);
			Assert.True(CoreTests.Shown(Mount));
			Player.Click(Ride);
			Player.RunFor(0.1f);
			Assert.False(CoreTests.Shown(Mount));
			// the third brings it out, the button fading over to its second sprite; a click while it cools down is refused
			Player.Click(Ride);
			Assert.True(Player.RunUntil(() => alpha("BG") == 0f && alpha("BG2") == 1f, 2f), "no fade");
			Assert.True(CoreTests.Shown(Mount));
			Player.Click(Ride);
			Assert.True(Player.RunUntil(() => Player.Screen().Contains("坐骑技能冷却中,请稍后..."), 2f), "no cooldown alert");

			// on a map that allows no mount the toggle is refused
			server.Send(ServerScript.ParseMessage("32768 string \"2\" string \"Arena\" string \"map2\" int 0 int 1 int 0 int 5 int 5 int 4 int 0"));
			Assert.True(Player.RunUntil(() => CoreTests.Text(Main + "LittleMap/MapName") == "Arena", 5f), "no map change");
			Player.Click(Ride);
			Assert.True(Player.RunUntil(() => Player.Screen().Contains("该地图无法骑乘坐骑！"), 2f), "no alert");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void ADamagedWornItemIsRepairedAtTheNpcShopForItsCost()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// 1000 gold; the worn blade (-4) at 40 of 100, its type priced 300: the cost is a third of the price
			// for what is left (40), scaled by the missing over the left durability (60)
			server.Send(ServerScript.ParseMessage("28737 int 20001 int 0 string \"Blade\" string \"\" int 0" + string.Concat(Enumerable.Repeat(" int 0", 29)) + " int 300 int 0 int 0 int 0 string \"\""));
			server.Send(ServerScript.ParseMessage("28821 string \"\" int 0 int 1000"));
			server.Send(ServerScript.ParseMessage("28950 int 1 int -4 int 20001 int 1 int 0 int 0 int 0 int 40 int 100 int 0 int 0 int 0 int 0" + string.Concat(Enumerable.Repeat(" int 0", 20))));
			server.Send(ServerScript.ParseMessage("28900 uint 2001 int 0 string \"\" int 1 int 0 int 7 int 20001 int 30 int 0 int 5 int 99"));
			string shop = "Root/UI/Windows/AfWindow/Content/npc商店(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(shop + "/NpcShopUI/Repair"), 5f), "no NPC shop");
			Player.Click(shop + "/NpcShopUI/Repair");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Confirm), 5f), "no repair confirmation");
			Assert.Equal("修理全身装备需要    60    绑定金币", CoreTests.Text(Confirm + "/Info"));
			Player.Click(Confirm + "/OK");
			ServerMessage repair = server.WaitFor(InterMsgIds.NPC_REPAIR, 5000);
			Assert.Equal(new[] { 2001, 0, 0, 4 }, Ints(repair, 4));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
