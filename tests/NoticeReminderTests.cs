using InterMsg;
using System;
using System.IO;
using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

// The activity reminder started by entering the game.
[Collection("Player")]
public class NoticeReminderTests
{
	const string HDTSButton = "Root/UI/HDTS/Button";

	/// <summary>
	/// A level-40 hero enters the world at 12:10 on the server clock: the 12:00-12:30 activity is
	/// live, so the reminder button shows its 20-minute countdown and the tip pops up by itself;
	/// once closed, the button shows it again, and its Go walks the hero toward the activity's map.
	/// </summary>
	[Fact]
	public void EnteringTheGameDuringAnActivityShowsTheReminderAndItsTip()
	{
		// the server's clock at login is 12:10, in seconds from the local epoch the reminder counts from
		DateTime epoch = TimeZoneInfo.ConvertTimeFromUtc(new DateTime(1970, 1, 1), TimeZoneInfo.Local);
		int time = (int)(new DateTime(1970, 1, 1, 12, 10, 0) - epoch).TotalSeconds;
		string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt"));
		script = script.Replace("string \"Hero\" int 100 int 200 int 1 int 0", "string \"Hero\" int 100 int 200 int 40 int 0")
			.Replace("28771 int 1800000000", "28771 int " + time);
		GameServer server = new GameServer(ServerScript.Parse(script), TextWriter.Null);
		try
		{
			CoreTests.StartAndClickLogin(server);
			Assert.True(Player.RunUntil(() => CoreTests.Shown(CoreTests.CharEnter), 10f), "no character select");
			Player.Click(CoreTests.CharEnter);

			Assert.True(Player.RunUntil(() => CoreTests.Shown(HDTSButton), 10f), "no reminder button");
			Assert.True(Player.RunUntil(() => CoreTests.Text(HDTSButton + "/Time").StartsWith("19:5"), 5f), "no countdown");
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive.hdtsPanel != null, 5f), "no reminder tip");
			// the tip shows the live activity's picture and description
			Assert.Equal("1", Global.uiMsgReceive.hdtsPanel.transform.Find("Picture").GetComponent<UISprite>().spriteName);
			Assert.Equal("午间与晚间的怪物攻城", Global.uiMsgReceive.hdtsPanel.transform.Find("Content").GetComponent<UILabel>().text);
			// closed, the reminder button opens it again
			Player.Click("Root/UI/" + Global.uiMsgReceive.hdtsPanel.name + "/Close");
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive.hdtsPanel == null, 5f), "the tip stays");
			Player.Click(HDTSButton);
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive.hdtsPanel != null, 5f), "the button opens no tip");
			// the way to the activity's map xhc is the portal at 13,12: Go walks the hero east toward it
			server.Send(ServerScript.ParseMessage("32771 string \"xhc\" int 13 int 12"));
			Player.RunFor(0.2f);
			Player.Click("Root/UI/" + Global.uiMsgReceive.hdtsPanel.name + "/Go");
			Assert.Equal(11, BitConverter.ToInt32(server.WaitFor(InterMsgIds.WALK, 5000).mBody, 4));
			Assert.True(Player.RunUntil(() => Global.uiMsgReceive.hdtsPanel == null, 5f), "the tip stays");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	const string Notices = "Root/UI/NewFunctionNotice";

	[Fact]
	public void AnAchievementReachedAndAFeatureUnlockedShowTheirNoticesWhoseButtonsClaimOrClose()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the server describes an achievement, then reports it reached: its notice slides in
			server.Send(ServerScript.ParseMessage("28773 int 7 string \"First Blood\" string \"Kill a monster?/\" string \"2001x5\""));
			server.Send(ServerScript.ParseMessage("6405 int 7 int 1 int 0 int 0"));
			string ach = Notices + "/AchieveTip_7/Achieve";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(ach), 5f), "no achievement notice");
			Assert.Equal("First Blood", CoreTests.Text(ach + "/Name"));
			Assert.Equal("Kill a monster", CoreTests.Text(ach + "/Text"));
			Assert.Equal("5", CoreTests.Text(ach + "/Items/DeadGiftItem(Clone)/Num"));
			// once in place, its button claims the gift and closes it
			Player.RunFor(0.5f);
			Player.Click(ach + "/Claim");
			Assert.Equal(new byte[] { 7, 0, 0, 0 }, server.WaitFor(InterMsgIds.REQ_ACH_GIFT, 3000).mBody);
			Assert.True(Player.RunUntil(() => Player.Find(Notices + "/AchieveTip_7") == null, 5f), "the achievement notice stays");

			// the mount unlocked: its notice with the server's text and the feature's icon; close closes it
			server.Send(ServerScript.ParseMessage("28774 int 1 string \"坐骑系统\" string \"<NewFunction><Function><lable text='Ride from now on'/><name>坐骑</name></Function></NewFunction>\""));
			string notice = Notices + "/NewFunNotice_坐骑/Notice";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(notice), 5f), "no feature notice");
			Assert.Equal("Ride from now on", CoreTests.Text(notice + "/Label"));
			Assert.Equal("Mount", Player.Find(notice + "/Icon").GetComponent<UISprite>().spriteName);
			Player.RunFor(0.5f);
			Player.Click(notice + "/Close");
			Assert.True(Player.RunUntil(() => !CoreTests.Shown(Notices), 5f), "the notices stay");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheBossWindowsHelpControlShowsItsHelpTipWhichClosesAgain()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			Player.Click("Root/UI/Main/LittleMap/RightTop/Boss");
			string boss = "Root/UI/Windows/AfWindow/Content/BOSS挑战(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(boss), 5f), "no boss window");
			Assert.False(CoreTests.Shown(boss + "/HelpTip"));
			Player.Click(boss + "/Help");
			Assert.True(CoreTests.Shown(boss + "/HelpTip"), "no help tip");
			Assert.Equal("BOSS按时刷新,击败后按伤害分配掉落", CoreTests.Text(boss + "/HelpTip/Label"));
			Player.Click(boss + "/HelpTip/Close");
			Assert.False(CoreTests.Shown(boss + "/HelpTip"));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheFeaturesUnlockLevelsFromTheServerMarkTheTabsOfFeaturesAboveTheHerosLevel()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the reply to the icon talk asked on entering: the titles open at level 30
			server.Send(ServerScript.ParseMessage("28770 string \"FunctionLevel\" string \"称号_30,背包_1\""));
			Player.RunFor(0.2f);
			Player.Click("Root/UI/Main/LeftTop/RolePanel");
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/UI/Windows/AfWindow/SubMenu/Items"), 5f), "no role window");
			Assert.Contains("[label \"Lv.30\"]", Player.Screen());
			Assert.DoesNotContain("[label \"Lv.1\"]", Player.Screen());
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
