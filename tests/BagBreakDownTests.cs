using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServerStub;
using InterMsg;
using StandIn;
using UnityEngine;
using Xunit;

// The bag with its item tips, and the one-key break down opened from it, driven from a login into
// the world with the stand-in server sending the items.
[Collection("Player")]
public class BagBreakDownTests
{
	const string Window = "Root/UI/Windows/AfWindow";
	const string Bag = Window + "/Content/背包(Clone)";
	const string BreakDown = Window + "/Content/装备分解(Clone)";
	const string Tip = "Root/UI/Windows/ItemTipPanel";

	/// <summary>The server's definition of an item type (RES_ITEM_DESP): its name and defence.</summary>
	static string ItemDesp(int typeId, string name, int ac, int acMax)
	{
		return "28737 int " + typeId + " int 0 string \"" + name + "\" string \"\" int 0" + string.Concat(Enumerable.Repeat(" int 0", 6))
			+ " int " + ac + " int " + acMax + string.Concat(Enumerable.Repeat(" int 0", 25)) + " string \"\"";
	}

	/// <summary>Items put in or changed (NOTIFY_ITEM_CHANGE): each (position, type, count), type 0 takes it away.</summary>
	internal static string Items(params int[] entries)
	{
		string msg = "28950 int " + entries.Length / 3;
		for (int i = 0; i < entries.Length; i += 3)
		{
			msg += " int " + entries[i] + " int " + entries[i + 1] + " int " + entries[i + 2] + string.Concat(Enumerable.Repeat(" int 0", 29));
		}
		return msg;
	}

	/// <summary>The role icon of the world screen opens the role window on its bag tab.</summary>
	internal static void OpenBag()
	{
		Player.Click("Root/UI/Main/LeftTop/RolePanel");
	}

	/// <summary>The item cells the bag shows.</summary>
	static int Cells()
	{
		return Player.Find(Bag + "/ItemPanel").transform.Cast<Transform>().Count(t => t.name.StartsWith("Item") && t.gameObject.activeSelf && t.name != "ItemTip");
	}

	static int[] Ints(byte[] body)
	{
		int[] ints = new int[body.Length / 4];
		for (int i = 0; i < ints.Length; i++)
		{
			ints[i] = BitConverter.ToInt32(body, i * 4);
		}
		return ints;
	}

	[Fact]
	public void TheBagAndDepotShowTheServersItemsWithTipsAndTheirButtons()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			server.Send(ServerScript.ParseMessage(ItemDesp(30012, "Armor", 3, 5)));
			server.Send(ServerScript.ParseMessage(ItemDesp(1001, "Potion", 0, 0)));
			server.Send(ServerScript.ParseMessage(Items(0, 30012, 1, 1, 1001, 5, 1000, 30012, 1)));
			server.Send(ServerScript.ParseMessage("28677 int 0"));
			Player.RunFor(0.3f);
			OpenBag();

			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/ItemPanel/Item1"), 5f), "no bag items: " + string.Join("\n", Player.Errors));
			Assert.Equal("5", CoreTests.Text(Bag + "/ItemPanel/Item1/Count"));

			// the armor's tip: its defence, and the buttons for equipment in the bag
			Player.Click(Bag + "/ItemPanel/Item0");
			Player.RunFor(0.2f);
			Assert.Contains("物理防御", CoreTests.Text(Tip + "/Tip"));
			string[] shown = Player.Find(Tip + "/Buttons").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
			Assert.Equal(new[] { "EquipButton", "ShowButton", "DiscardButton", "DestroyButton", "BreakDownButton" }, shown);

			// its equip button uses it: the server gets the bag use of position 0, type 30012, 1
			Player.Click(Tip + "/Buttons/EquipButton");
			Assert.Equal(new[] { 0, 30012, 1 }, Ints(server.WaitFor(InterMsgIds.BAG_USE_ITEM, 3000).mBody));
			Player.RunFor(0.1f);
			Assert.False(CoreTests.Shown(Tip), "the tip stays open");

			// the potion's tip offers use, not equip; an item arriving while the bag is open gets its cell
			Player.Click(Bag + "/ItemPanel/Item1");
			Assert.True(CoreTests.Shown(Tip + "/Buttons/UseButton") && !CoreTests.Shown(Tip + "/Buttons/EquipButton"), "wrong buttons for a potion");
			// its discard button asks first; confirmed, the server gets the drop of position 1, type 1001
			Player.Click(Tip + "/Buttons/DiscardButton");
			Player.Click("Root/UI/Windows/ConfirmWindow/OK");
			Assert.Equal(new[] { 1, 1001 }, Ints(server.WaitFor(InterMsgIds.DROP_ITEM, 3000).mBody));
			server.Send(ServerScript.ParseMessage(ItemDesp(20005, "Sword", 0, 0)));
			server.Send(ServerScript.ParseMessage(Items(7, 20005, 1)));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/ItemPanel/Item2"), 5f), "the new item has no cell");
			Assert.Equal(3, Cells());

			// a soul-chain bracelet, with the server's tables of what activates a chain and its maximum: its tip
			// tells its wood attribute, its value against the maximum and what it needs
			server.Send(ServerScript.ParseMessage("28743 int 1 int -10 string \"木灵项链\""));
			server.Send(ServerScript.ParseMessage("28744 int 1 int 3 int 105 int 1 int -10 int 300"));
			server.Send(ServerScript.ParseMessage("28737 int 50001 int 1002 string \"Soul Bracelet\" string \"\" int 0" + string.Concat(Enumerable.Repeat(" int 0", 33)) + " string \"\""));
			server.Send(ServerScript.ParseMessage("28950 int 1 int 8 int 50001 int 1" + string.Concat(Enumerable.Repeat(" int 0", 6)) + " int 2105 int 155 int 1" + string.Concat(Enumerable.Repeat(" int 0", 20))));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/ItemPanel/Item3"), 5f), "no bracelet");
			Player.Click(Bag + "/ItemPanel/Item3");
			Assert.Contains("物理防御增加:15.50%(30%)", CoreTests.Text(Tip + "/Tip"));
			Assert.Contains("激活需要:[00FF00]木属性[-]木灵项链", CoreTests.Text(Tip + "/Tip"));

			// the depot: without VIP time its offer shows; with it the depot's items, whose tip takes them out
			// to the first free bag cell
			Player.Click(Bag + "/Buttons/Depot");
			Assert.True(CoreTests.Shown(Bag + "/DepotTip"), "no VIP offer");
			Player.Click(Bag + "/DepotTip/Close");
			server.Send(ServerScript.ParseMessage("28677 int 1800003600"));
			Assert.True(Player.RunUntil(() => UIMsgReceive.VIPTIME > 0, 5f), "no VIP time");
			Player.Click(Bag + "/Buttons/Depot");
			Assert.Equal("整理仓库", CoreTests.Text(Bag + "/Buttons/Arrange/Label"));
			Assert.Equal(1, Cells());
			Player.Click(Bag + "/ItemPanel/Item0");
			Player.Click(Tip + "/Buttons/PutToEquipButton");
			Assert.Equal(new[] { 1000, 2 }, Ints(server.WaitFor(InterMsgIds.ITEM_POSITION_EXCHANGE, 3000).mBody));
			server.Send(ServerScript.ParseMessage("28677 int 0"));
			Assert.True(Player.RunUntil(() => UIMsgReceive.VIPTIME <= 0, 5f), "VIP time stays");

			// the window closed, the server's GUI panel 90 opens the role window's bag in depot mode
			Player.Click(Window + "/Menu/CloseBtn");
			server.Send(ServerScript.ParseMessage("28692 int 90"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/Buttons/Arrange/Label") && CoreTests.Text(Bag + "/Buttons/Arrange/Label") == "整理仓库", 5f), "no depot");

			// back to the bag with a token (19003) in it: a click uses the token at once; a potion the
			// server puts in its cell takes its cell, and a click shows the potion's tip
			server.Send(ServerScript.ParseMessage(ItemDesp(19003, "Token", 0, 0)));
			server.Send(ServerScript.ParseMessage(Items(9, 19003, 1)));
			Player.RunFor(0.2f);
			Player.Click(Bag + "/Buttons/ToEquip");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/ItemPanel/Item4"), 5f), "no token");
			Player.Click(Bag + "/ItemPanel/Item4");
			Assert.True(Player.RunUntil(() => server.Received().Count(m => m.mId == InterMsgIds.BAG_USE_ITEM) == 2, 5f), "the token is not used");
			Assert.Equal(new[] { 9, 19003, 1 }, Ints(server.Received().Last(m => m.mId == InterMsgIds.BAG_USE_ITEM).mBody));
			server.Send(ServerScript.ParseMessage(Items(9, 1001, 2)));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/ItemPanel/Item4/Count"), 5f), "no potion");
			Player.Click(Bag + "/ItemPanel/Item4");
			Assert.True(CoreTests.Shown(Tip + "/Buttons/UseButton"), "the potion's click uses it");
			Assert.Equal(2, server.Received().Count(m => m.mId == InterMsgIds.BAG_USE_ITEM));

			// a reward slot (EquipItem) of the royal-city window: a click shows its item's tip and lights the slot
			server.Send(ServerScript.ParseMessage("28704 int 53 int 1 string \"win1_E#30012_1:win2_O#1001_2\""));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Window + "/Content/皇城争霸(Clone)/Up/Claim"), 5f), "no rewards");
			Assert.False(CoreTests.Shown(Tip));
			Player.RunFor(0.1f);
			Player.Click(Window + "/Content/皇城争霸(Clone)/Up/Item1");
			Assert.True(CoreTests.Shown(Tip), "no tip");
			Assert.Contains("物理防御", CoreTests.Text(Tip + "/Tip"));
			Assert.True(CoreTests.Shown(Window + "/Content/皇城争霸(Clone)/Up/Item1/Shine"), "the slot is not lit");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void ABagItemsTipShowsItsExtraStats()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the sell script's items on entering: the blade's tip shows its +2 maximum attack under 极品属性
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scripts", "sell.txt")).Where(l => l.StartsWith("on 12352 send ")))
				server.Send(ServerScript.ParseMessage(line.Substring(14)));
			OpenBag();
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/ItemPanel/Item1"), 5f), "no blade");
			Player.Click(Bag + "/ItemPanel/Item1");
			Assert.Contains("极品属性[-]\n[", CoreTests.Text(Tip + "/Tip"));
			Assert.Contains("]+2 最大物攻[-]", CoreTests.Text(Tip + "/Tip"));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheNpcsSellLinkOpensHisShopAsTheSellWindowWhoseTipSellsAnItem()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			server.Send(ServerScript.ParseMessage(ItemDesp(1001, "Potion", 0, 0)));
			server.Send(ServerScript.ParseMessage(Items(1, 1001, 5)));
			// the smith's dialog: its sell link answers "sell" to him
			server.Send(ServerScript.ParseMessage("28808 uint 7001 string \"Smith\" string \"<a href='event:sell'>Sell</a>\""));
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Root/UI/Windows/Dialog/Links/Link0"), 5f), "no dialog");
			Player.Click("Root/UI/Windows/Dialog/Links/Link0");
			Assert.Equal("sell", System.Text.Encoding.UTF8.GetString(server.WaitFor(InterMsgIds.NPC_TALK, 3000).mBody, 6, 4));

			// his shop comes back: it opens as the sell window, whose tip sells the whole stack to him
			server.Send(ServerScript.ParseMessage("28900 uint 7001 int 0 string \"sell\" int 0"));
			const string Sell = "Root/UI/Windows_BG/EquipPanel(Clone)";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Sell + "/ItemPanel/Item0"), 5f), "no sell window: " + string.Join("\n", Player.Errors));
			Assert.False(CoreTests.Shown(Window), "the shop opened");
			Player.Click(Sell + "/ItemPanel/Item0");
			string[] shown = Player.Find(Tip + "/Buttons").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
			Assert.Equal(new[] { "SellButton" }, shown);
			Player.Click(Tip + "/Buttons/SellButton");
			Assert.Equal(new[] { 7001, 1, 1001, 5 }, Ints(server.WaitFor(InterMsgIds.NPC_SELL, 3000).mBody));
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void OneKeyBreakDownSendsTheChosenEquipmentAndReturnsToTheBag()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			server.Send(ServerScript.ParseMessage(ItemDesp(30012, "Armor", 3, 5)));
			server.Send(ServerScript.ParseMessage(ItemDesp(20005, "Sword", 0, 0)));
			server.Send(ServerScript.ParseMessage(ItemDesp(1001, "Potion", 0, 0)));
			server.Send(ServerScript.ParseMessage(Items(0, 30012, 1, 1, 1001, 5, 7, 20005, 1)));
			Player.RunFor(0.3f);
			OpenBag();
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/ItemPanel/Item2"), 5f), "no bag items");

			// the bag's break-down button opens the window with the two pieces of equipment (not the potion)
			Player.Click(Bag + "/Buttons/BreakDown");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(BreakDown + "/Items"), 5f), "no break-down window");
			Player.RunFor(0.1f);
			Func<int> held = () => Player.Find(BreakDown + "/Items").GetComponentsInChildren<OneKeyBreakDownItem>(true).Count(c => c.GetInterItem() != null);
			Assert.Equal(2, held());

			// nothing chosen: the alert; all chosen, confirmed: the server gets area 0 (the bag), cells 0 and 7
			Player.Click(BreakDown + "/BreakDown");
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Alert"), 2f), "no alert");
			Assert.Contains("你未选中装备，无法分解", Player.Screen());
			Player.Click(BreakDown + "/All");
			Player.Click(BreakDown + "/BreakDown");
			Assert.Contains("确定分解选中的物品吗？", Player.Screen());
			Player.Click("Root/UI/Windows/ConfirmWindow/OK");
			int[] request = Ints(server.WaitFor(InterMsgIds.BREAK_DOWN_ITEM, 3000).mBody);
			Assert.Equal(0, request[0]);
			Assert.Equal(new[] { 0, 7 }, request.Skip(2).OrderBy(c => c).ToArray());

			// the server's result: the cost and what the pieces gave show in the result panel
			const string Result = "Root/UI/Windows/OneKeyResult";
			server.Send(ServerScript.ParseMessage("28742 string \"-120#Stone_3;Gold_50;\""));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Result + "/Grid/ResultObj(Clone)#2"), 5f), "no result");
			Assert.Equal("120", CoreTests.Text(Result + "/Cost"));
			Assert.Equal("Stone", CoreTests.Text(Result + "/Grid/ResultObj(Clone)#1/Name"));
			Assert.Equal("x 50", CoreTests.Text(Result + "/Grid/ResultObj(Clone)#2/Num"));
			Player.Click(Result + "/Close");
			Assert.False(CoreTests.Shown(Result));

			// the server takes the armor away: the grid is rebuilt without it
			server.Send(ServerScript.ParseMessage(Items(0, 0, 0)));
			Assert.True(Player.RunUntil(() => held() == 1, 5f), "the grid keeps the broken-down item");

			// closing the window brings the bag back
			Player.Click(Window + "/Menu/CloseBtn");
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Bag + "/ItemPanel/Item1"), 5f), "not back to the bag");
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
