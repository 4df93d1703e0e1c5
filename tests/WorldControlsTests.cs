/*
 * Each test enters the world through CoreTests.EnterTheWorld, feeds the client server messages
 * built by ServerScript.ParseMessage, clicks scene paths through Player and waits with
 * Player.RunUntil. A test passes when the expected UI appears or the stub server has received the
 * expected request. Most windows open as tabs of the shared AfWindow frame, so the tests read its
 * Content child for the window body and its Menu child for the title and close button. Every test
 * ends by checking that Player.Errors is empty and shuts the client and the server down in a
 * finally block.
 */
using System.Linq;
using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

// The world screen's controls and the windows they open, driven from a login into the world with
// the stand-in server.
[Collection("Player")]
public class WorldControlsTests
{
	/// <summary>
	/// Root of the shared window frame; each icon's window is instantiated under its Content child,
	/// named after its prefab with "(Clone)".
	/// </summary>
	const string Window = "Root/UI/Windows/AfWindow";

	[Fact]
	public void TheMountIconListsTheServersMountsAndAClickSelectsOne()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// Definitions for 40001 and 40002 are sent first, because the mount list below refers
			// to those type ids.
			server.Send(ServerScript.ParseMessage(MallBossTests.ItemDesp(40001, "Horse")));
			server.Send(ServerScript.ParseMessage(MallBossTests.ItemDesp(40002, "Tiger")));
			// the window asks for the mounts; the reply lists them, the first selected
			int asked = server.Received().Count(m => m.mId == InterMsg.InterMsgIds.ICON_TALK);
			Player.Click("Root/UI/Main/LittleMap/RightTop/Mount");
			// The ICON_TALK count is taken before the click, so only a request sent after the
			// click can end the wait.
			Assert.True(Player.RunUntil(() => server.Received().Count(m => m.mId == InterMsg.InterMsgIds.ICON_TALK) > asked, 5f), "no mounts asked");
			// The reply lists entries separated by commas, each written as a number, an underscore
			// and a type id; the click at 737 makes 9 the selected mount id, which shows that the
			// number before the underscore is the mount id.
			server.Send(ServerScript.ParseMessage("28770 string \"Mount\" string \"7_40001,9_40002\""));
			string grid = Window + "/Content/坐骑(Clone)/Grid";
			// A "#2" suffix picks the second sibling of that name, here the second mount cell, so
			// its appearance means both entries were built.
			Assert.True(Player.RunUntil(() => CoreTests.Shown(grid + "/Item(Clone)#2"), 5f), "no mounts");
			// Frame marks the selected cell; right after building, only the first cell has it.
			Assert.True(CoreTests.Shown(grid + "/Item(Clone)#1/Frame"));
			Assert.False(CoreTests.Shown(grid + "/Item(Clone)#2/Frame"));
			// a click on the second selects it
			Player.Click(grid + "/Item(Clone)#2");
			Assert.True(CoreTests.Shown(grid + "/Item(Clone)#2/Frame"));
			Assert.False(CoreTests.Shown(grid + "/Item(Clone)#1/Frame"));
			// The selection is read from the window's TABLE.MountAndWing component: 9 comes from
			// the "9_40002" entry.
			Assert.Equal(9, Player.Find(Window + "/Content/坐骑(Clone)").GetComponent<TABLE.MountAndWing>().mSelectedMountID);
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			// These calls run even when an assertion fails, so the next test in the "Player"
			// collection starts without the old connection or the old server.
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheVipIconShowsTheVipTimeLeftAndTheDrawStatus()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// VIP until an hour after the server's time at login, its reward drawn: the VIP window shows both
			server.Send(ServerScript.ParseMessage("28677 int 1800003600"));
			server.Send(ServerScript.ParseMessage("28676 int 1"));
			// Waiting until the client stores the draw status keeps the window from opening before
			// the status has arrived.
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive.VIPDRAWSTATUS == 1, 5f), "no draw status");
			Player.Click("Root/UI/Main/Activity/VIP");
			string vip = Window + "/Content/VIP福利(Clone)";
			// The window can appear before its Time text is filled, so the wait also requires the
			// text to be non-empty.
			Assert.True(Player.RunUntil(() => CoreTests.Shown(vip) && CoreTests.Text(vip + "/Time") != "", 5f), "no VIP window");
			// The pattern accepts 1:00:00 down to 0:59:50, which leaves up to ten seconds between
			// the message and this read.
			Assert.Matches("^(1:00:00|0:59:5[0-9])$", CoreTests.Text(vip + "/Time"));
			Assert.Equal("已领取", CoreTests.Text(vip + "/Draw"));
			// the time runs out and the reward can be drawn again
			server.Send(ServerScript.ParseMessage("28677 int 0"));
			server.Send(ServerScript.ParseMessage("28676 int 0"));
			Assert.True(Player.RunUntil(() => CoreTests.Text(vip + "/Time") == "0:00:00", 5f), "the time stays");
			Assert.True(Player.RunUntil(() => CoreTests.Text(vip + "/Draw") == "未领取", 5f), "the draw status stays");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TeamInvitesShowWithTheSettingAndTheTeamButtonListsTheTeam()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the settings window's team choice, switched on, is saved
			Player.Click("Root/UI/Main/LittleMap/RightTop/Option");
			string option = Window + "/Content/设置(Clone)/Group";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(option), 5f), "no settings window");
			Player.RunFor(0.1f);
			// Clicking the team choice saves 1 under the "group" key; the second click at 822
			// saves 0, after which the next invitation is declined instead of shown.
			Player.Click(option);
			Assert.Equal(1, PlayerPrefs.GetInt("group"));
			Player.Click(Window + "/Menu/CloseBtn");
			// an invitation shows; accepting it asks to join the leader's team
			server.Send(ServerScript.ParseMessage("28802 string \"Leader\""));
			string invite = "Root/UI/Windows/teaminvitepanel(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(invite), 5f), "no invitation");
			Assert.Equal("Leader 邀请你加入队伍", CoreTests.Text(invite + "/Info"));
			// its frame (bg) is laid out at 400 x 240, the title at the top's middle
			Player.RunFor(0.1f);
			// RB, the bottom-right corner, sits at 400 by -240, which gives the frame's size. The
			// title's x of 200 is half of that 400 width.
			Assert.Equal(new Vector3(400, -240, 0), Player.Find(invite + "/RB").transform.localPosition);
			Assert.Equal(new Vector3(375, 0, 0), Player.Find(invite + "/T").transform.localPosition);
			Assert.Equal(350f, Player.Find(invite + "/T").transform.localScale.x);
			Assert.Equal(180f, Player.Find(invite + "/R").transform.localScale.y);
			Assert.Equal(new Vector3(200, -10, 0), Player.Find(invite + "/Title").transform.localPosition);
			Player.Click(invite + "/Agree");
			// The leader's name follows two leading bytes and fills the rest of the FAST_TEAM
			// body.
			byte[] join = server.WaitFor(InterMsg.InterMsgIds.FAST_TEAM, 5000).mBody;
			Assert.Equal("Leader", System.Text.Encoding.UTF8.GetString(join, 2, join.Length - 2));
			// the team: once the board is gone, the team button opens the team window, which follows the members' status
			server.Send(ServerScript.ParseMessage("28705 string \"Leader\" int 2 string \"Leader\" int 1 int 30 string \"Hero\" int 1 int 20"));
			server.Send(ServerScript.ParseMessage("28689 int 0 string \"\" string \"\""));
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/UI/Main/LeftTask/TeamButton"), 5f), "no team button");
			Player.Click("Root/UI/Main/LeftTask/TeamButton");
			string team = Window + "/Content/组队(Clone)/Members";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(team) && CoreTests.Text(team) != "", 5f), "no team window");
			// The first member is tagged as leader, and both members read offline until a status
			// message arrives for them.
			Assert.Equal("[队长]Leader Lv.30 离线\nHero Lv.20 离线", CoreTests.Text(team));
			// The status for Leader carries 80 and 100, which replace its offline mark with 80/100
			// in the open window.
			server.Send(ServerScript.ParseMessage("28706 int 1 string \"Leader\" int 1 int 80 int 100"));
			Assert.True(Player.RunUntil(() => CoreTests.Text(team).StartsWith("[队长]Leader Lv.30 80/100"), 5f), "no member status");
			// switched off, an invitation is declined
			Player.Click("Root/UI/Main/LittleMap/RightTop/Option");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(option), 5f), "no settings window");
			Player.RunFor(0.1f);
			Player.Click(option);
			Assert.Equal(0, PlayerPrefs.GetInt("group"));
			server.Send(ServerScript.ParseMessage("28802 string \"Other\""));
			// With the choice off, no panel opens; the client shows an alert naming the inviter
			// instead.
			Assert.True(Player.RunUntil(() => Player.Screen().Contains("已拒绝加入Other 的队伍"), 5f), "not declined");
			Assert.False(CoreTests.Shown(invite));
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheTaskButtonShowsTheServersTask()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the default script sends a task on entering, before the board goes and the task button shows
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/UI/Main/LeftTask/TaskButton"), 5f), "no task button");
			Player.Click("Root/UI/Main/LeftTask/TaskButton");
			string tasks = "Root/UI/Windows/TaskPanel(Clone)/Tasks";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(tasks) && CoreTests.Text(tasks) != "", 5f), "no task");
			// The task's name and its 0/1 progress come from the task the default login script
			// sends.
			Assert.Equal("Defeat the Scarecrow 0/1", CoreTests.Text(tasks));
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void ATradeInvitationShowsTheTradeIconWhoseAnswerOpensTheTradeWindow()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// an invitation shows the trade icon, flipping through its frames; its click asks the hero, whose yes
			// goes to the server
			server.Send(ServerScript.ParseMessage("28804 string \"Trader\""));
			UISprite icon = Player.Find("Root/UI/Main/TransactionIcon").GetComponent<UISprite>();
			// The icon's sprite is read on each frame; it first shows jiaoyi0, and the next check
			// expects jiaoyi1 within a second.
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/UI/Main/TransactionIcon") && icon.spriteName == "jiaoyi0", 5f), "no trade icon");
			Assert.True(Player.RunUntil(() => icon.spriteName == "jiaoyi1", 1f), "the icon does not flip");
			Player.Click("Root/UI/Main/TransactionIcon");
			Assert.True(CoreTests.Shown("Root/UI/Windows/ConfirmWindow"), "no confirmation");
			Assert.Equal("Trader 邀请你交易，是否同意？", CoreTests.Text("Root/UI/Windows/ConfirmWindow/Info"));
			Player.Click("Root/UI/Windows/ConfirmWindow/OK");
			byte[] reply = server.WaitFor(InterMsg.InterMsgIds.TRADE_REPLY, 5000).mBody;
			// The TRADE_REPLY body is two leading bytes, the name, then a four-byte int. For
			// "Trader" (6 bytes in UTF-8) that is 2 + 6 + 4 = 12 bytes, so the name spans bytes 2
			// to 7 and the int starts at byte 8.
			Assert.Equal("Trader", System.Text.Encoding.UTF8.GetString(reply, 2, reply.Length - 6));
			// The closing int is 1 for the yes given at the confirmation.
			Assert.Equal(1, System.BitConverter.ToInt32(reply, reply.Length - 4));
			// the server's trade with them opens the trade window and its panel
			server.Send(ServerScript.ParseMessage("28805 string \"Trader\""));
			// The trade panel lives under Windows_BG, apart from the AfWindow tab that opens with
			// it.
			string panel = "Root/UI/Windows_BG/transactionpanel(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(panel), 5f), "no trade panel");
			Assert.True(CoreTests.Shown(Window + "/Content/交易(Clone)"));
			Assert.Equal("Trader", CoreTests.Text(panel + "/Target"));
			// closing the window ends the trade
			Player.Click(Window + "/Menu/CloseBtn");
			Assert.True(Player.RunUntil(() => server.Received().Any(m => m.mId == InterMsg.InterMsgIds.CLOSE_TRADE), 5f), "the trade stays");
			// Find returns null once the panel object has been destroyed after the close.
			Assert.True(Player.RunUntil(() => Player.Find(panel) == null, 5f), "the trade panel stays");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheServerOpenEventsIconShowsTheServersTabsAndEachTabsContent()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the window asks for its tabs; the first of the reply's is selected and asks for its content
			Player.Click("Root/UI/Main/LittleMap/RightTop/KaiFu");
			Assert.True(Player.RunUntil(() => MenuNoticeTeleportTests.IconTalks(server).Contains("KaiFu||GetButtons"), 5f), "no tabs asked");
			// Tabs are separated by "#". Each tab is a label, a window name, a function and a
			// count, joined by underscores. For the first tab, the content request becomes
			// "KaiFuLevel||GetLevel" and its badge shows 2.
			server.Send(ServerScript.ParseMessage("28770 string \"KaiFu\" string \"等级冲刺_KaiFuLevel_GetLevel_2#充值返利_KaiFuCharge_GetCharge_0\""));
			string events = Window + "/Content/开服活动(Clone)";
			Assert.True(Player.RunUntil(() => MenuNoticeTeleportTests.IconTalks(server).Contains("KaiFuLevel||GetLevel"), 5f), "no content asked");
			Assert.Equal("等级冲刺", CoreTests.Text(events + "/Tabs/Button(Clone)#1/Label"));
			Assert.Equal("2", CoreTests.Text(events + "/Tabs/Button(Clone)#1/Num/Label"));
			// zianniu is the selected tab's background; the click at 914 turns it to zuoan_hei.
			Assert.Equal("zianniu", Player.Find(events + "/Tabs/Button(Clone)#1/BG").GetComponent<UISprite>().spriteName);
			// The second tab's count is 0, so its Num badge stays hidden.
			Assert.False(CoreTests.Shown(events + "/Tabs/Button(Clone)#2/Num"));
			// The content reply is keyed by the tab's window name, KaiFuLevel, and fills the
			// shared Content label.
			server.Send(ServerScript.ParseMessage("28770 string \"KaiFuLevel\" string \"Lv 50: 100 gold\""));
			Assert.True(Player.RunUntil(() => CoreTests.Text(events + "/Content") == "Lv 50: 100 gold", 5f), "no content");
			// the other tab: selected, its content asked for and shown
			Player.Click(events + "/Tabs/Button(Clone)#2");
			Assert.Equal("zuoan_hei", Player.Find(events + "/Tabs/Button(Clone)#1/BG").GetComponent<UISprite>().spriteName);
			Assert.True(Player.RunUntil(() => MenuNoticeTeleportTests.IconTalks(server).Contains("KaiFuCharge||GetCharge"), 5f), "no content asked");
			server.Send(ServerScript.ParseMessage("28770 string \"KaiFuCharge\" string \"Charge 100: a mount\""));
			Assert.True(Player.RunUntil(() => CoreTests.Text(events + "/Content") == "Charge 100: a mount", 5f), "no content");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheShopOfAnNpcOnTheMapIsTitledWithItsNameAndListsItsGoods()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// The definition names type 20001 "Potion", which the shop's first row shows.
			server.Send(ServerScript.ParseMessage(MallBossTests.ItemDesp(20001, "Potion")));
			server.Send(ServerScript.ParseMessage("32769 uint 2001 int 500 string \"Smith\" int 0 int 0 int 0 int 0 int 14 int 14 int 0 int 10 int 10 int 0 int 0 int 0 int 60"));
			// The NPC's ghost is stored under its id as a string; waiting for it means the shop
			// message can find the name that becomes the window title.
			Assert.True(Player.RunUntil(() => Global.mInterClient.mMap.mGhosts.ContainsKey("2001"), 5f), "no NPC");
			// The shop for NPC 2001 lists type 20001 as its single good.
			server.Send(ServerScript.ParseMessage("28900 uint 2001 int 0 string \"\" int 1 int 0 int 7 int 20001 int 30 int 0 int 5 int 99"));
			string shop = Window + "/Content/npc商店(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(shop + "/NpcShopUI/List/Item0"), 5f), "no NPC shop");
			Assert.Equal("Smith", CoreTests.Text(Window + "/Menu/Title"));
			Assert.Equal("Potion", CoreTests.Text(shop + "/NpcShopUI/List/Item0/5_Name"));
			Assert.False(CoreTests.Shown(shop + "/MallUI"));
			// its repair finds nothing to repair
			Player.Click(shop + "/NpcShopUI/Repair");
			// After the default login, no worn item is damaged, so the repair click shows an alert
			// instead of a cost confirmation.
			Assert.True(Player.RunUntil(() => Player.Screen().Contains("您的装备不需要修理"), 5f), "no repair alert");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheFriendsIconListsTheFriendsAgainOnEachRefresh()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// In each friend entry the second int is 1 for online and 0 for offline, and the
			// fourth is the level, as the lists at 965 and 970 show.
			server.Send(ServerScript.ParseMessage("28690 string \"Ann\" int 0 int 1 int 1 int 30 int 0 int 0 int 0"));
			// The list is read again only after 28691, so the friend entries sent before it show
			// together.
			server.Send(ServerScript.ParseMessage("28691"));
			Player.Click("Root/UI/Main/LittleMap/RightTop/Friends");
			string friends = Window + "/Content/好友(Clone)/Friends";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(friends) && CoreTests.Text(friends) == "Ann Lv.30 在线", 5f), "no friends");
			// another friend, Ann gone offline: the refresh lists them
			server.Send(ServerScript.ParseMessage("28690 string \"Ann\" int 0 int 0 int 1 int 31 int 0 int 0 int 0"));
			server.Send(ServerScript.ParseMessage("28690 string \"Bob\" int 0 int 1 int 2 int 12 int 0 int 0 int 0"));
			server.Send(ServerScript.ParseMessage("28691"));
			// A repeated name replaces the earlier entry: Ann appears once, now at level 31 and
			// offline.
			Assert.True(Player.RunUntil(() => CoreTests.Text(friends) == "Ann Lv.31 离线\nBob Lv.12 在线", 5f), "no refresh");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheGuildAndRankIconsListTheServersGuildsAndChart()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			server.Send(ServerScript.ParseMessage("28815 int 1 string \"Lions\""));
			// The chart lists Ann first and the hero second, so the hero's rank reads 2.
			server.Send(ServerScript.ParseMessage("2050 int 1 int 0 int 2 int 2 string \"Ann\" int 60 int 100 int 3 int 1 string \"Lions\" int 60 string \"Hero\" int 1 int 100 int 0 int 0 string \"\" int 1"));
			Player.Click("Root/UI/Main/LittleMap/RightTop/Guild");
			string guilds = Window + "/Content/公会(Clone)/Guilds";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(guilds) && CoreTests.Text(guilds) == "Lions", 5f), "no guilds");
			// the list changes while the window is open: it lists again
			server.Send(ServerScript.ParseMessage("28815 int 2 string \"Lions\" string \"Wolves\""));
			Assert.True(Player.RunUntil(() => CoreTests.Text(guilds) == "Lions\nWolves", 5f), "no new guild list");
			Player.Click("Root/UI/Main/LittleMap/RightTop/Rank");
			string rank = Window + "/Content/排行(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(rank) && CoreTests.Text(rank + "/MyRank") != "", 5f), "no ranking");
			Assert.Equal("1. Ann Lv.60 Lions\n2. Hero Lv.1", CoreTests.Text(rank + "/Rows"));
			Assert.Equal("我的排名 2", CoreTests.Text(rank + "/MyRank"));
			// a new chart while it is open
			server.Send(ServerScript.ParseMessage("2050 int 1 int 0 int 1 int 1 string \"Hero\" int 2 int 100 int 0 int 0 string \"\" int 2"));
			Assert.True(Player.RunUntil(() => CoreTests.Text(rank + "/Rows") == "1. Hero Lv.2", 5f), "no new chart");
			Assert.Equal("我的排名 1", CoreTests.Text(rank + "/MyRank"));
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheMailIconListsTheServersMails()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// 30737 is the mail list request; counting before the click makes the wait below pass
			// only on a new request.
			int asked = server.Received().FindAll(m => m.mId == 30737).Count;
			Player.Click("Root/UI/Main/LittleMap/RightTop/Email");
			string mails = Window + "/Content/邮件(Clone)/Emails";
			// the window asks for the list and lists the server's answer
			Assert.True(Player.RunUntil(() => CoreTests.Shown(mails) && server.Received().FindAll(m => m.mId == 30737).Count > asked, 5f), "no mail request");
			// 28806 gives a count of 2 and then one read flag per mail, 0 for unread and 1 for
			// read.
			server.Send(ServerScript.ParseMessage("28806 int 2 int 0 int 1"));
			Assert.True(Player.RunUntil(() => CoreTests.Text(mails) == "1. 未读\n2. 已读", 5f), "no mails");
			// A bare 28807 adds one unread mail to the end of the open list.
			server.Send(ServerScript.ParseMessage("28807"));
			Assert.True(Player.RunUntil(() => CoreTests.Text(mails) == "1. 未读\n2. 已读\n3. 未读", 5f), "no new mail");
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
