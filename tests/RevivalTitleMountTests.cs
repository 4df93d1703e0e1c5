using System;
using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The revival panel and dead gift, the titles, and the mount toggle, driven from the world.</summary>
[Collection("Player")]
public class RevivalTitleMountTests
{
	const string Revival = "Root/UI/Windows/revivalpanel(Clone)";
	const string Gift = "Root/UI/Windows/DeadGiftPanel(Clone)";

	[Fact]
	public void DeathOpensTheRevivalPanelWhoseButtonRelivesAndTheDeadGiftFollows()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			Assert.True(Player.RunUntil(() => DisplayMap.mLayerMid != null && DisplayMap.mLayerMid.find_object(5001) != null, 5f), "no Scarecrow");
			// the Scarecrow kills the hero: the death's message names the killer, a monster, with the
			// hero's drops, and the gift for the death; the revival panel shows them, the time and the
			// count-down
			server.Send(ServerScript.ParseMessage("28772 string \"Scarecrow2?Potionx2,Swordx1_-1\" string \"Sorry for your loss:2001x1,2001x2\""));
			server.Send(ServerScript.ParseMessage("33030 uint 1001 int 5001 int 30"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Revival + "/Bottom/Countdown") && CoreTests.Text(Revival + "/Bottom/Countdown") == "9", 5f), "no revival panel counting down");
			Assert.Equal("Scarecrow (怪物)", CoreTests.Text(Revival + "/Top/Name"));
			Assert.StartsWith("战败时间 : ", CoreTests.Text(Revival + "/Top/Time"));
			Assert.Equal("[ffffff]Potion[-] [ebb703]x2[-]  [ffffff]Sword[-] [ebb703]x1[-]  \n", CoreTests.Text(Revival + "/Top/Items"));
			Assert.False(CoreTests.Shown(Revival + "/Bottom/InPosition/Tips"));
			// relive in place: the request goes out and the panel closes; the dead gift opens with the summed items
			Player.Click(Revival + "/Bottom/InPosition");
			ServerMessage relive = server.WaitFor(30739, 3000);
			Assert.NotNull(relive);
			Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 }, relive.mBody);
			Assert.True(Player.RunUntil(() => Player.Find(Revival) == null && CoreTests.Shown(Gift), 5f), "no dead gift after relive");
			Assert.Null(Global.uiMsgReceive.RevivalPanel);
			Assert.Equal("Sorry for your loss", CoreTests.Text(Gift + "/Content"));
			Assert.Equal("3", CoreTests.Text(Gift + "/Items/2001/Num"));
			Assert.Equal(string.Empty, Global.uiMsgReceive.DeadGiveEquip);
			// the server relives the hero; claiming the gift sends the compensation script and closes it
			server.Send(ServerScript.ParseMessage("33043 uint 1001 int 100"));
			Assert.True(Player.RunUntil(() => Global.mInterClient.mMainCharacter.mDead == 0, 5f), "not relived");
			Player.Click(Gift + "/Claim");
			Assert.Equal("compensation", System.Text.Encoding.UTF8.GetString(server.WaitFor(30744, 3000).mBody, 2, 12));
			Assert.True(Player.RunUntil(() => Player.Find(Gift) == null, 5f), "the dead gift stays");
			// a second death by a player, its details taken after the panel is built: the panel names its own killer and drops
			server.Send(ServerScript.ParseMessage("33030 uint 1001 int 5001 int 30"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Revival + "/Top/Name"), 5f), "no revival panel");
			server.Send(ServerScript.ParseMessage("28772 string \"Rogue?Swordx1_7\" string \"\""));
			Assert.True(Player.RunUntil(() => CoreTests.Text(Revival + "/Top/Name") == "Rogue", 5f), "no killer on the second death");
			Assert.Equal("[ffffff]Sword[-] [ebb703]x1[-]", CoreTests.Text(Revival + "/Top/Items"));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	const string Tip = "Root/UI/Main/TitleGetTip/Content";

	/// <summary>Whether the screen shows this over a head (object name and sprite, as listed).</summary>
	static bool OverHead(string line)
	{
		return Player.Screen().Contains(line);
	}

	[Fact]
	public void ANewTitlePopsUpAndIsWornThenShowsOverTheHeadWithTheWarGodTitle()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the title worn at the login shows over the hero's head
			Assert.True(Player.RunUntil(() => OverHead("Title0  [tk2d title_1]"), 5f), "no worn title");
			// once the title table has come from the resource server, a new war-god title: the pop-up
			// counts down; its click asks to wear it
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive._DisplayGround.titleDefLoader.GetTitleDef(2001) != null, 5f), "no title table");
			// a title the table does not hold is skipped: the next one still shows
			server.Send(ServerScript.ParseMessage("28673 int 9999 int 0 int 0 int 0"));
			server.Send(ServerScript.ParseMessage("28673 int 2001 int 0 int 0 int 0"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Tip) && CoreTests.Text(Tip + "/Time") == "[00ff00]5[-]秒", 5f), "no new-title pop-up");
			Player.Click(Tip);
			ServerMessage wear = server.WaitFor(30742, 3000);
			Assert.NotNull(wear);
			Assert.Equal(new byte[] { 0xD1, 7, 0, 0, 1, 0, 0, 0 }, wear.mBody);
			Assert.False(CoreTests.Shown(Tip));
			// the server reports it worn, and names the hero war god: both show over the head
			server.Send(ServerScript.ParseMessage("6404 uint 1001 short 1 short 2001 short 0"));
			server.Send(ServerScript.ParseMessage("33040 string \"Hero\""));
			Assert.True(Player.RunUntil(() => OverHead("Title1  [tk2d title_2001]") && DisplayMap.mTarget.transform.Find("ZhanShenTitle(Clone)") != null, 5f), "the worn titles do not show");
			Assert.Equal(new short[] { 1, 2001, 0 }, Global.mInterClient.mMainCharacter.mUsedTitles);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
