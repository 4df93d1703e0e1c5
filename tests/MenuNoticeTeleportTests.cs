using System.Collections.Generic;
using System.Text;
using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

// The full-screen windows and their side menu, teleport, the royal-city rewards and the growth fund,
// driven from a login into the world with the stand-in server.
[Collection("Player")]
public class MenuNoticeTeleportTests
{
	const string Window = "Root/UI/Windows/AfWindow";

	static string Answer(ServerMessage msg)
	{
		return Encoding.UTF8.GetString(msg.mBody, 6, msg.mBody.Length - 6);
	}

	/// <summary>The window talks (IconTalk) the server has received, as "window|param|msg".</summary>
	internal static List<string> IconTalks(GameServer server)
	{
		List<string> talks = new List<string>();
		foreach (ServerMessage m in server.Received())
		{
			if (m.mId != InterMsg.InterMsgIds.ICON_TALK)
				continue;
			List<string> parts = new List<string>();
			for (int at = 0; at < m.mBody.Length; )
			{
				int len = m.mBody[at] | (m.mBody[at + 1] << 8);
				parts.Add(Encoding.UTF8.GetString(m.mBody, at + 2, len));
				at += 2 + len;
			}
			talks.Add(string.Join("|", parts));
		}
		return talks;
	}

	/// <summary>The side-menu button of the open window for that entry.</summary>
	static GameObject MenuButton(string name)
	{
		foreach (Transform t in Player.Find(Window + "/Menu/Items").transform)
			if (t.GetComponent<MenuInfo>().Item.Name == name)
				return t.gameObject;
		return null;
	}

	[Fact]
	public void TheSideMenuListsItsWindowsAndAnEntryReplacesTheContentUntilClosed()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			Player.Click("Root/UI/Main/Activity/GrowFund");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Window + "/Content/成长基金(Clone)"), 5f), "no window");
			Player.RunFor(0.2f);
			// the menu of its group: every entry with its name, the window's own one selected
			Assert.Equal("成长基金", CoreTests.Text(Window + "/Menu/Title"));
			Assert.Equal(8, Player.Find(Window + "/Menu/Items").transform.childCount);
			Assert.Equal("七日充值", MenuButton("七日充值").transform.Find("Label").GetComponent<UILabel>().text);
			Assert.Equal("anniu_xuanzhong", MenuButton("成长基金").GetComponent<UISprite>().spriteName);
			// another entry, the eighth of the buttons that share one name: its content replaces the fund,
			// it is selected and titles the window
			GameObject entry = MenuButton("皇城争霸");
			Player.Click(Window + "/Menu/Items/MenuItem(Clone)#8");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Window + "/Content/皇城争霸(Clone)"), 5f), "no content");
			Assert.True(Player.RunUntil(() => Player.Find(Window + "/Content/成长基金(Clone)") == null, 1f), "the fund stays");
			Assert.Equal("皇城争霸", CoreTests.Text(Window + "/Menu/Title"));
			Assert.Equal("anniu_xuanzhong", entry.GetComponent<UISprite>().spriteName);
			Assert.Equal("anniu", MenuButton("成长基金").GetComponent<UISprite>().spriteName);
			// the close button closes the window
			Player.Click(Window + "/Menu/CloseBtn");
			Assert.True(Player.RunUntil(() => !CoreTests.Shown(Window), 5f), "the window stays");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheRoyalCityRewardsShowTheServersRowsAndAClaimAsksTheServer()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// an item the rewards name; the server's event of window 53 opens the royal-city window with its rows:
			// the upper row: two items, claimable; the lower: one item, claimed already
			const string Rewards = Window + "/Content/皇城争霸(Clone)";
			server.Send(ServerScript.ParseMessage("28737 int 3001 int 0 string \"Gold\" string \"\" int 7" + new StringBuilder().Insert(0, " int 0", 33) + " string \"\""));
			server.Send(ServerScript.ParseMessage("28704 int 53 int 1 string \"win1_E#3001_5#3001_1:win2_O#3001_2\""));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Rewards + "/Up/Claim"), 5f), "no rewards");
			Assert.True(CoreTests.Shown(Rewards + "/Up/Item2"));
			Assert.False(CoreTests.Shown(Rewards + "/Up/Item3"));
			Assert.Equal("5", CoreTests.Text(Rewards + "/Up/Num1"));
			Assert.Equal("", CoreTests.Text(Rewards + "/Up/Num2"));
			Assert.Equal("lvanniu", Player.Find(Rewards + "/Up/Claim").GetComponent<UISprite>().spriteName);
			Assert.True(CoreTests.Shown(Rewards + "/Down/Claimed"));
			Assert.False(CoreTests.Shown(Rewards + "/Down/Claim"));
			Assert.True(Player.RunUntil(() => Player.Find(Rewards + "/Up/Item1").GetComponent<EquipItem>().icon.activeSelf, 5f), "no item icon");
			// claiming tells the server the row's event
			Player.Click(Rewards + "/Up/Claim");
			Assert.True(Player.RunUntil(() => IconTalks(server).Contains("WarKing||win1"), 5f), "no claim");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheGrowthFundShowsTheServersOffersAndABoughtOneIsMarked()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			Player.Click("Root/UI/Main/Activity/GrowFund");
			const string Fund = Window + "/Content/成长基金(Clone)";
			Assert.True(Player.RunUntil(() => IconTalks(server).Contains("foundation||100"), 5f), "no offers asked");
			Assert.True(CoreTests.Shown(Fund));
			// the offers: price, return and the rate; the second one is bought already
			server.Send(ServerScript.ParseMessage("28704 int 54 int 1 string \"E_500_1000_11#D_1000_3000_12#E_2000_8000_13?x\""));
			Assert.True(Player.RunUntil(() => CoreTests.Text(Fund + "/Offer3/Rate") == "4倍", 5f), "no offers");
			Assert.Equal("500", CoreTests.Text(Fund + "/Offer1/Price"));
			Assert.Equal("1000", CoreTests.Text(Fund + "/Offer1/Return"));
			Assert.Equal("2倍", CoreTests.Text(Fund + "/Offer1/Rate"));
			Assert.True(CoreTests.Shown(Fund + "/Offer2/D"));
			Assert.False(CoreTests.Shown(Fund + "/Offer2/E"));
			// buying the first asks the server by the offer's id; its answer marks it bought
			Player.Click(Fund + "/Offer1/E");
			Assert.True(Player.RunUntil(() => IconTalks(server).Contains("foundation||11"), 5f), "no buy");
			server.Send(ServerScript.ParseMessage("28704 int 54 int 2 string \"11\""));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Fund + "/Offer1/D"), 5f), "not marked bought");
			Assert.False(CoreTests.Shown(Fund + "/Offer1/E"));
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheTeleporterTalkOpensTheDestinationsAndADestinationAsksTheNpcAndCloses()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the teleporter NPC talks: its window of destinations opens instead of the dialog
			server.Send(ServerScript.ParseMessage("28808 uint 2002 string \"传送员\" string \"<p>Where to?</p>\""));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Window + "/Content/传送(Clone)/Btn_tc"), 5f), "no teleport window");
			Player.RunFor(0.2f);
			Player.Click(Window + "/Content/传送(Clone)/Btn_ysgm");
			ServerMessage talk = server.WaitFor(InterMsg.InterMsgIds.NPC_TALK, 5000);
			Assert.True(talk != null, string.Join("\n", Player.Errors));
			Assert.Equal(2002, System.BitConverter.ToInt32(talk.mBody, 0));
			Assert.Equal("talk_ysgm1", Answer(talk));
			Assert.Equal((int)Motion.STATE.WINKING, DisplayMap.mTarget.mState);
			Assert.True(Player.RunUntil(() => !CoreTests.Shown(Window), 5f), "the window stays");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
