using System;
using System.Linq;
using System.Threading;
using GameServerStub;
using InterMsg;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The title window, a tab of the role window.</summary>
[Collection("Player")]
public class RideTitleWindowTests
{
	const string Window = "Root/UI/Windows/AfWindow";
	const string Titles = Window + "/Content/称号(Clone)";
	const string Cell = Titles + "/Grid/TitleItem(Clone)";
	const string Asset = "/asset/qmsf/data/";

	static bool Loaded(string path)
	{
		return CoreTests.Shown(path) && Player.Find(path).GetComponent<UITexture>().mainTexture != null;
	}

	static string[] TabSprites()
	{
		return Player.Find(Window + "/SubMenu/Items").GetComponentsInChildren<UISprite>(false).Select(t => t.spriteName).ToArray();
	}

	static int[] TitleRequests(GameServer server)
	{
		return server.Received().Where(m => m.mId == InterMsgIds.REQ_OPERATOR_TITLE).Select(m => BitConverter.ToInt32(m.mBody, 4) * 10000 + BitConverter.ToInt32(m.mBody, 0)).ToArray();
	}

	[Fact]
	public void TheTitleTabShowsTheTitlesTheDetailAndThePreviewAndACellWearsAndRemovesItsTitle()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the login script dresses the hero in a cloth, a weapon and a wing whose looks the resource
			// server holds, and gives title 1001; the server's property message gives its power, shown for a moment
			server.Send(ServerScript.ParseMessage("28775 int 1234"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/UI/Windows/PowerAnimation(Clone)") && CoreTests.Text("Root/UI/Windows/PowerAnimation(Clone)") == "战斗力 1234", 5f), "no power shown");
			BagBreakDownTests.OpenBag();
			string[] tabs = Player.Find(Window + "/SubMenu/Items").GetComponentsInChildren<UILabel>(false).Select(l => l.text).ToArray();
			Assert.Equal(new[] { "背包", "称号" }, tabs);
			Assert.Equal(new[] { "annius_a", "annius_b" }, TabSprites());
			Player.Click(Window + "/SubMenu/Items/SubMenuItem(Clone)#2");
			Player.RunFor(0.1f);
			Assert.Equal(new[] { "annius_b", "annius_a" }, TabSprites());
			Assert.False(CoreTests.Shown(Window + "/Content/背包(Clone)"));

			// the grid: the owned title first, then the next war-god level; the first is selected and detailed
			Assert.True(Player.RunUntil(() => Loaded(Cell + "/Title") && Loaded(Titles + "/Character/Cloth") && Loaded(Titles + "/Character/Weapon"), 5f), "no titles or preview: " + string.Join("\n", Player.Errors));
			Assert.Equal(2, Player.Find(Titles + "/Grid").transform.childCount);
			Assert.Equal("生命上限+100", CoreTests.Text(Titles + "/Detail/Attribute"));
			Assert.Equal("永久", CoreTests.Text(Titles + "/Detail/Time"));
			Assert.Equal("1234", CoreTests.Text(Titles + "/Power"));
			Assert.True(CoreTests.Shown(Cell + "/SelectLight"));
			// the wing's frames turn in the frame loop; once they come the preview is whole
			Assert.True(Player.RunUntil(() => !CoreTests.Shown(Titles + "/Character/Loading"), 5f), "the preview still loads");
			Assert.Contains("Wing  [tk2d ", Player.Screen());
			Assert.Contains(server.Received(), m => m.mId == InterMsgIds.ICON_TALK && System.Text.Encoding.UTF8.GetString(m.mBody).Contains("TitleWindow"));

			// its check wears it; worn, the check shows, and a second click removes it
			Player.Click(Cell + "/Check");
			Assert.True(Player.RunUntil(() => TitleRequests(server).Length == 1, 3f), "no wear request");
			server.Send(ServerScript.ParseMessage("28673 int 1001 int 1 int 0 int 1"));
			server.Send(ServerScript.ParseMessage("6404 uint 1001 short 1001 short 0 short 0"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Cell + "/Check/Gou") && Loaded(Titles + "/Used/Title0"), 5f), "not worn");
			Player.Click(Cell + "/Check");
			Assert.True(Player.RunUntil(() => TitleRequests(server).Length == 2, 3f), "no remove request");
			Assert.Equal(new[] { 11001, 1001 }, TitleRequests(server));

			// the all-attributes popup; the server's reply to the window's talk builds the grid again
			Player.Click(Titles + "/ShowAllAttribute");
			Assert.True(CoreTests.Shown(Titles + "/AllAttribute/Text"));
			Player.Click(Titles + "/AllAttribute/Close");
			Assert.False(CoreTests.Shown(Titles + "/AllAttribute"));
			// two replies taken in one frame build it once
			GameObject first = Player.Find(Cell);
			server.Send(ServerScript.ParseMessage("28770 string \"TitleWindow\" string \"\""));
			server.Send(ServerScript.ParseMessage("28770 string \"TitleWindow\" string \"\""));
			Thread.Sleep(500);
			Assert.True(Player.RunUntil(() => !first, 5f), "the grid is not built again");
			Player.RunFor(0.3f);
			Assert.Equal(2, Player.Find(Titles + "/Grid").transform.childCount);

			// the bag tab brings the bag back
			Player.Click(Window + "/SubMenu/Items/SubMenuItem(Clone)#1");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Window + "/Content/背包(Clone)") && !CoreTests.Shown(Titles), 2f), "no bag");

			// the weapon's look and the title table's version file do not come: the preview stops
			// loading with the cloth alone, and the grid comes from the cached table
			TestGame.Server.Set(Asset + "in/201.png", (byte[])null);
			TestGame.Server.Set(Asset + "json/titledef/titledefver.txt", (byte[])null);
			Player.Click(Window + "/SubMenu/Items/SubMenuItem(Clone)#2");
			Assert.True(Player.RunUntil(() => Loaded(Cell + "/Title") && Loaded(Titles + "/Character/Cloth") && !CoreTests.Shown(Titles + "/Character/Loading"), 5f), "no titles or the preview still loads");
			Assert.Equal(2, Player.Find(Titles + "/Grid").transform.childCount);
			// a newer version whose table does not come: the cached table still fills the grid
			Player.Click(Window + "/SubMenu/Items/SubMenuItem(Clone)#1");
			Assert.True(Player.RunUntil(() => !CoreTests.Shown(Titles), 2f), "no bag");
			TestGame.Server.Set(Asset + "json/titledef/titledefver.txt", "2");
			TestGame.Server.Set(Asset + "json/titledef/titledef.json", (byte[])null);
			Player.Click(Window + "/SubMenu/Items/SubMenuItem(Clone)#2");
			Assert.True(Player.RunUntil(() => Loaded(Cell + "/Title"), 5f), "no titles from the cache");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
