using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using GameServerStub;
using InterMsg;
using Xunit;

// Item tooltip text through InterClient.GetItemTip, the way the item tip panel asks for it, with the main
// character and its items delivered by the stand-in game server (scripts/tooltip.txt) on connect and the
// definitions in answer to GetItemDesp.
[Collection("InterClientEvent")]
public class TooltipTests : IDisposable
{
	private const int WAIT = 5000;

	private GameServer mServer;
	private InterClient mClient = new InterClient();
	private ManualResetEventSlim mBoard = new ManualResetEventSlim(false);
	private Action<object> mOnBoard;

	public TooltipTests()
	{
		string script = Path.Combine(AppContext.BaseDirectory, "scripts", "tooltip.txt");
		mServer = new GameServer(ServerScript.Load(script), TextWriter.Null);
		int port = mServer.Start(0);
		mOnBoard = v => mBoard.Set();
		InterClientEvent.BLACK_BOARD_NOTIFY += mOnBoard;

		// the main character, a level 40 warrior wearing the Dragon Sword and the Dragon Armour, comes on connect
		mClient.TheInit("127.0.0.1", port);
		Assert.True(mBoard.Wait(WAIT), "not connected");
		mClient.GetItemDesp(20001, string.Empty);
		Until(() => Known(50001), "definitions did not arrive");
	}

	private static void Until(Func<bool> done, string what)
	{
		DateTime end = DateTime.UtcNow.AddMilliseconds(WAIT);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < end, what);
			Thread.Sleep(10);
		}
	}

	public void Dispose()
	{
		InterClientEvent.BLACK_BOARD_NOTIFY -= mOnBoard;
		mClient.DestroyTheEnd();
		mServer.Stop();
	}

	private bool Known(int typeId)
	{
		lock (mClient.mItemDesp2) return mClient.mItemDesp2.ContainsKey(typeId);
	}

	private InterItem Item(int position)
	{
		lock (mClient.mMainCharacter.mItems) return (InterItem)mClient.mMainCharacter.mItems[position];
	}

	// The text as the tip panel shows it, without the colour spans.
	private static string Plain(string tip)
	{
		return Regex.Replace(tip, "<font color='#[0-9a-f]{6}'>|</font>", "");
	}

	private static string Span(string color, string text)
	{
		return "<font color='#" + color + "'>" + text + "</font>";
	}

	[Fact]
	public void WornEquipmentOfTheMainCharacter()
	{
		Assert.NotNull(mServer.WaitFor(InterMsgIds.GET_ITEM_DESP, WAIT));
		string tip = mClient.GetItemTip(Item(-4), 0, false, -1);

		Assert.Equal(string.Join("<br>",
			"物攻: 2-8(+3)(+9)",
			"幸运: +1",
			"准确: +3",
			"战斗力:120",
			"极品属性",
			"+2 最大物攻",
			// bonus entries sorted by need type: upgrade (met at level 3), extras (5 needed, 2 held),
			// character level (30 needed, 40 reached)
			"(升级+2) +5 最大物攻",
			"(极品+5) 物理防御2-4",
			"(等级 30) 物攻1-3",
			// strengthen +4 has not reached the +6 bonus
			"[强化+6] 最小物攻：25+4",
			"[强化+6] 生命上限：25&",
			"Dragon Set",
			"(2件) 物攻 +5",
			"(2件) 生命上限 +100",
			"Forged in dragon fire"), Plain(tip));
		Assert.Contains(Span("3bd5f6", "(升级+2) "), tip);
		Assert.Contains(Span("7f7f7f", "(极品+5) "), tip);
		Assert.Contains(Span("ffffff", "(2件) 物攻 +5"), tip);
	}

	[Fact]
	public void BagEquipmentComparedWithTheWornOne()
	{
		// the server puts the Iron Sword in the weapon slot; the Dragon Sword of the bag is compared with it
		mServer.Send(ServerScript.ParseMessage(BagBreakDownTests.Items(-4, 20002, 1)));
		Until(() => Item(-4).mTypeID == 20002, "the item change did not arrive");

		string tip = mClient.GetItemTip(Item(5), 0, true, -1);

		// maximum attack 8 against 6 is better, accuracy 3 against 5 worse, luck 1 against 1 even
		Assert.Contains(Span("ffffff", "-") + Span("00ff00", "8"), tip);
		Assert.Contains(Span("e8d8a8", "准确: ") + Span("ff0000", "+3"), tip);
		Assert.Contains(Span("e8d8a8", "幸运: ") + Span("e8d8a8", "+1"), tip);
		// one piece of the set is worn now
		Assert.Contains(Span("7f7f7f", "(2件) 物攻 +5"), tip);

		// A reward shown by type id alone is compared the same way and has no item values.
		string reward = mClient.GetItemTip(null, 20001, true, -1);
		Assert.StartsWith("物攻: 2-8(+3)<br>", Plain(reward));
		Assert.Contains(Span("00ff00", "8"), reward);
		Assert.DoesNotContain("战斗力", reward);
	}

	[Fact]
	public void EquipmentOfAnotherPlayer()
	{
		InterGhost other = new InterGhost();
		other.mID = 2002;
		other.mGhostJob = 101;
		InterItem sword = new InterItem { mTypeID = 20001, mPosition = -4, washprayflags = 1, washprayadd = 2, mUpgradeCount = 7 };
		other.mInfoItems[-4] = sword;
		mClient.mMap.mMiniGhosts[2002] = other;

		string tip = Plain(mClient.GetItemTip(sword, 0, false, 2002));

		// the other player's wash bonus, the mage strengthen table and the pieces that player wears
		Assert.StartsWith("物攻: 2-8(+2)(+3)<br>", tip);
		Assert.Contains("<br>[强化+5] 最大物攻：0+12<br>", tip);
		Assert.Contains("<br>Dragon Set<br>(2件) 物攻 +5<br>", tip);
		Assert.Contains(Span("7f7f7f", "(2件) 物攻 +5"), mClient.GetItemTip(sword, 0, false, 2002));
	}

	[Fact]
	public void SoulChainItemNotOwned()
	{
		Assert.Equal("[fdf7dd][灵魂锁链][-]\n?????", mClient.GetItemTip(null, 50001, false, -1));
	}
}
