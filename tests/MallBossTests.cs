using System;
using System.Linq;
using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

// The mall, the NPC and guild shops and the boss list, driven from a login into the world with the
// stand-in server.
[Collection("Player")]
public class MallBossTests
{
	const string Window = "Root/UI/Windows/AfWindow";

	/// <summary>The server's definition of an item type (RES_ITEM_DESP) with its name.</summary>
	internal static string ItemDesp(int typeId, string name)
	{
		return "28737 int " + typeId + " int 0 string \"" + name + "\" string \"\" int 0" + string.Concat(Enumerable.Repeat(" int 0", 33)) + " string \"\"";
	}

	static int[] Ints(ServerMessage msg)
	{
		int[] v = new int[msg.mBody.Length / 4];
		for (int i = 0; i < v.Length; i++)
			v[i] = BitConverter.ToInt32(msg.mBody, i * 4);
		return v;
	}

	/// <summary>The body's ints of the n-th request with this id the server got.</summary>
	static int[] Request(GameServer server, int id, int n)
	{
		Assert.True(Player.RunUntil(() => server.Received().Count(m => m.mId == id) >= n, 5f), "no request " + id);
		return Ints(server.Received().Where(m => m.mId == id).ElementAt(n - 1));
	}

	/// <summary>The icon talks the server got, as "name|msg" (the body: three strings).</summary>
	static string[] IconTalks(GameServer server)
	{
		return server.Received().Where(m => m.mId == InterMsg.InterMsgIds.ICON_TALK).Select(m =>
		{
			string[] parts = new string[3];
			for (int i = 0, at = 0; i < 3; i++)
			{
				int length = BitConverter.ToUInt16(m.mBody, at);
				parts[i] = System.Text.Encoding.UTF8.GetString(m.mBody, at + 2, length);
				at += 2 + length;
			}
			return parts[0] + "|" + parts[2];
		}).ToArray();
	}

	static void CloseWindow()
	{
		Player.Click(Window + "/Menu/CloseBtn");
		Assert.True(Player.RunUntil(() => !CoreTests.Shown(Window), 5f), "the window stays");
		// the content goes at the end of the frame
		Player.RunFor(0.1f);
	}

	[Fact]
	public void TheMallNpcShopAndGuildShopListTheServersGoodsAndBuyThem()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			server.Send(ServerScript.ParseMessage(ItemDesp(20001, "Potion")));
			server.Send(ServerScript.ParseMessage("28821 string \"\" int 100 int 500"));
			const string Good = " int 1 int 0 int 7 int 20001 int 30 int 0 int 5 int 99";

			// the mall button opens the mall, which asks for its list; the reply fills it
			Player.Click("Root/UI/Main/LittleMap/RightTop/Mall");
			Assert.Equal(new[] { 0, 0 }, Request(server, InterMsg.InterMsgIds.VCOIN_SHOP_LIST, 1));
			server.Send(ServerScript.ParseMessage("28900 uint 0 int 0 string \"\"" + Good));
			string mall = Window + "/Content/商城(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(mall + "/MallUI/List/Item0"), 5f), "no mall goods");
			Assert.Equal("Potion", CoreTests.Text(mall + "/MallUI/List/Item0/5_Name"));
			Assert.Equal("shangcheng_bt", Player.Find(mall + "/Title").GetComponent<UISprite>().spriteName);
			// the mall asks for its VIP picture by icon talk; the reply names the file on the resource
			// server, which the picture then shows at its size
			Assert.True(Player.RunUntil(() => IconTalks(server).Contains("shopbg|100"), 5f), "no VIP picture asked");
			TestGame.Server.Set("/vipbg.png", new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32 });
			server.Send(ServerScript.ParseMessage("28770 string \"shopbg\" string \"vipbg.png#event:local_sqsj_panel\""));
			UITexture picture = Player.Find(mall + "/VipBackground").GetComponent<UITexture>();
			Assert.True(Player.RunUntil(() => picture.mainTexture != null, 5f), "no VIP picture");
			Assert.Equal(64, picture.mainTexture.width);
			// buy two: the buy panel, plus one, OK sends the purchase (shop, page, pos, good, type, count)
			Player.Click(mall + "/MallUI/List/Item0/Buy");
			Assert.True(CoreTests.Shown(mall + "/BuyPanel"), "no buy panel");
			Assert.Equal("Potion", CoreTests.Text(mall + "/BuyPanel/Name"));
			Player.Click(mall + "/BuyPanel/Plus");
			Player.RunFor(0.1f);
			Assert.Equal("60", CoreTests.Text(mall + "/BuyPanel/Total"));
			Player.Click(mall + "/BuyPanel/OK");
			Assert.Equal(new[] { 0, 0, 0, 7, 20001, 2 }, Request(server, InterMsg.InterMsgIds.NPC_BUY, 1));
			Assert.False(CoreTests.Shown(mall + "/BuyPanel"));
			// another tab asks for its list
			Player.Click(mall + "/Tabs/1");
			Assert.Equal(new[] { 3, 0 }, Request(server, InterMsg.InterMsgIds.VCOIN_SHOP_LIST, 2));
			CloseWindow();

			// the guild shop: its goods with the guild's limit; a purchase sends the position and count
			server.Send(ServerScript.ParseMessage("28812" + Good));
			string guild = Window + "/Content/公会商店(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(guild + "/GuildShopUI/List/Item0"), 5f), "no guild shop");
			Assert.Equal("gonghuishangdian", Player.Find(guild + "/Title").GetComponent<UISprite>().spriteName);
			Assert.True(Player.RunUntil(() => CoreTests.Text(guild + "/GuildShopUI/List/Item0/Limit") == "99/5", 2f), "no guild limit");
			// the server's update of a good (its position, its remaining count) shows on it
			server.Send(ServerScript.ParseMessage("28813 int 0 int 3"));
			Assert.True(Player.RunUntil(() => CoreTests.Text(guild + "/GuildShopUI/List/Item0/Limit") == "3/5", 2f), "no guild update");
			Player.Click(guild + "/GuildShopUI/List/Item0/Buy");
			Player.RunFor(0.1f);
			Player.Click(guild + "/BuyPanel/OK");
			Assert.Equal(new[] { 0, 0, 1 }, Request(server, InterMsg.InterMsgIds.GUILD_BUY, 1));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheBossListShowsTheResourceServersBossesByTabAndGoesToThem()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// without the resource server's version file the bundled boss.xml shows: fifteen elite bosses, three pages
			string paged = "<xml>" + string.Concat(Enumerable.Range(1, 15).Select(i => "<boss><id>" + i + "</id><type>精英</type><name>Boss " + i
				+ "</name><map>Forest</map><gopos>forest_10_12_0_Boss</gopos></boss>")) + "</xml>";
			TestGame.Server.Set("/asset/qmsf/data/xml/BossXml/version.inf", (string)null);
			TestGame.Server.Set("/asset/bundles/BossXml/boss.xml", paged);
			Player.Click("Root/UI/Main/LittleMap/RightTop/Boss");
			string boss = Window + "/Content/BOSS挑战(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(boss + "/BossList/Grid/15"), 5f), "no bundled boss list");
			Assert.False(CoreTests.Shown("Root/UI/JiaZai"));
			// the forward arrow (Left) goes to the middle page, where the back arrow (Right) shows too, and to the
			// last; back from the last to the middle page, the forward arrow shows again
			Assert.False(CoreTests.Shown(boss + "/Right"));
			Player.Click(boss + "/Left");
			Assert.True(CoreTests.Shown(boss + "/Left") && CoreTests.Shown(boss + "/Right"), "an arrow hidden on the middle page");
			Player.Click(boss + "/Left");
			Assert.False(CoreTests.Shown(boss + "/Left"));
			Player.Click(boss + "/Right");
			Assert.True(CoreTests.Shown(boss + "/Left") && CoreTests.Shown(boss + "/Right"), "an arrow hidden back on the middle page");
			CloseWindow();
			int talks = IconTalks(server).Count(t => t.StartsWith("BossReliveTime|"));

			// boss.xml, newer than the client's, on the resource server
			string xml = "<xml>"
				+ "<boss><id>1</id><type>精英</type><name>Wolf King</name><map>Forest</map><fresh>every hour</fresh><gopos>forest_10_12_0_Wolf King</gopos></boss>"
				+ "<boss><id>2</id><type>精英</type><name>Bone Lord</name><map>Crypt</map><event>go_crypt</event></boss>"
				+ "<boss><id>3</id><type>世界</type><name>Dragon</name><map>Peak</map></boss>"
				+ "</xml>";
			TestGame.Server.Set("/asset/qmsf/data/xml/BossXml/boss.xml", xml);
			TestGame.Server.Set("/asset/qmsf/data/xml/BossXml/version.inf", "9");

			// the boss icon of the minimap's bar opens the boss window on its elite tab: the list, the first boss's details
			Player.Click("Root/UI/Main/LittleMap/RightTop/Boss");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(boss + "/BossList/Grid/2"), 5f), "no boss list");
			Assert.Equal("zuoan_hong", Player.Find(boss + "/Tabs/JY").GetComponent<UISprite>().spriteName);
			Assert.Equal("Wolf King", CoreTests.Text(boss + "/Name"));
			Assert.Equal("every hour", CoreTests.Text(boss + "/Time"));
			Assert.True(Player.RunUntil(() => IconTalks(server).Count(t => t.StartsWith("BossReliveTime|")) == talks + 1, 5f), "no refresh time asked");
			Assert.Null(Player.Find(boss + "/BossList/Grid/3"));
			// another boss: its details; go runs its event script on the server
			Player.Click(boss + "/BossList/Grid/2");
			Assert.Equal("Bone Lord", CoreTests.Text(boss + "/Name"));
			Assert.Equal("Crypt", CoreTests.Text(boss + "/Map"));
			// its next refresh comes as the reply to the icon talk naming it: the count-down shows
			Assert.True(Player.RunUntil(() => IconTalks(server).Count(t => t.StartsWith("BossReliveTime|")) == talks + 2, 5f), "no refresh time asked");
			string id = IconTalks(server).Last().Split('|')[1];
			server.Send(ServerScript.ParseMessage("28770 string \"BossReliveTime\" string \"" + id + "_1_125\""));
			Assert.True(Player.RunUntil(() => CoreTests.Text(boss + "/Time").StartsWith("00:02:0"), 5f), "no boss refresh time");
			Player.Click(boss + "/Go");
			byte[] script = server.WaitFor(InterMsg.InterMsgIds.SERVER_SCRIPT, 5000).mBody;
			Assert.Equal("go_crypt", System.Text.Encoding.UTF8.GetString(script, 2, script.Length - 2));
			// the world tab: only its boss
			Player.Click(boss + "/Tabs/SJ");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(boss + "/BossList/Grid/3"), 5f), "no world boss");
			Assert.False(CoreTests.Shown(boss + "/BossList/Grid/1"));
			Assert.Equal("Dragon", CoreTests.Text(boss + "/Name"));
			// it names neither a place nor an event: go has nowhere to go
			Player.Click(boss + "/Go");
			Player.RunFor(0.3f);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
