/*
 * Drives a real InterClient against the scripted GameServer over loopback and checks both
 * directions of the link. The constructor records every static InterClientEvent into a queue per
 * event name. Tests then send scripted server messages and take events in order with Next. For
 * messages the client sends, they decode what the server received with Body and ReadString. Some
 * tests read client state such as mMainCharacter or mMap only after the event for that message or
 * a later one has come, so that the message has been handled. Each test builds a fresh server and
 * client, and Dispose removes the handlers, so nothing recorded carries over to the next test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using GameServerStub;
using InterMsg;
using Xunit;

// InterClient as the game drives it (TheInit, Authenticate, EnterGame, UpdateTicket, DestroyTheEnd),
// against the stand-in game server on loopback, running the sample script scripts/login.txt.
[Collection("InterClientEvent")]
public class InterClientTests : IDisposable
{
	/// <summary>
	/// Milliseconds, used both for taking an event and for waiting on a message at the server.
	/// </summary>
	private const int WAIT = 5000;

	private GameServer mServer;
	private int mPort;
	private InterClient mClient = new InterClient();
	/// <summary>
	/// One queue per event name, made lazily by Queue. Handlers add to it and Next takes from it.
	/// </summary>
	private Dictionary<string, BlockingCollection<object>> mEvents = new Dictionary<string, BlockingCollection<object>>();
	/// <summary>
	/// Every handler added in the constructor, kept so Dispose can remove the same delegate
	/// instances. Because the events are static, a handler left attached would keep recording into
	/// the queues of a finished test.
	/// </summary>
	private List<KeyValuePair<EventInfo, Delegate>> mSubscribed = new List<KeyValuePair<EventInfo, Delegate>>();

	public InterClientTests()
	{
		string script = Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt");
		mServer = new GameServer(ServerScript.Load(script), TextWriter.Null);
		// Start(0) lets the system choose a free port, and the port it returns is what every
		// Connect uses.
		mPort = mServer.Start(0);
		// Every event of InterClientEvent is recorded under its name, as a game handler would receive it.
		foreach (EventInfo ei in typeof(InterClientEvent).GetEvents())
		{
			string name = ei.Name;
			Delegate d;
			// AddEventHandler needs a delegate of the event's exact type, so each known handler
			// type gets its own lambda. Any other event gets an Action<object> handler. Values
			// arrive boxed, so a uint event must be compared with a uint, as in
			// Assert.Equal((uint)1001, ...).
			if (ei.EventHandlerType == typeof(Action<int>)) d = (Action<int>)(v => Record(name, v));
			else if (ei.EventHandlerType == typeof(Action<uint>)) d = (Action<uint>)(v => Record(name, v));
			else if (ei.EventHandlerType == typeof(Action<string>)) d = (Action<string>)(v => Record(name, v));
			else d = (Action<object>)(v => Record(name, v));
			// A null target subscribes to the static event.
			ei.AddEventHandler(null, d);
			mSubscribed.Add(new KeyValuePair<EventInfo, Delegate>(ei, d));
		}
	}

	public void Dispose()
	{
		// The client is torn down before the server stops.
		mClient.DestroyTheEnd();
		mServer.Stop();
		foreach (KeyValuePair<EventInfo, Delegate> s in mSubscribed) s.Key.RemoveEventHandler(null, s.Value);
	}

	private BlockingCollection<object> Queue(string name)
	{
		// Handlers and the test's Next both reach here, and the lock ensures that they share one
		// queue per name instead of each creating one.
		lock (mEvents)
		{
			if (!mEvents.ContainsKey(name)) mEvents[name] = new BlockingCollection<object>();
			return mEvents[name];
		}
	}

	private void Record(string name, object value)
	{
		Queue(name).Add(value);
	}

	private object Next(string name)
	{
		object v;
		// TryTake blocks for up to WAIT ms. Events of one name come out in the order they were
		// raised; events of different names are not ordered against each other.
		Assert.True(Queue(name).TryTake(out v, WAIT), "no " + name + " event");
		return v;
	}

	private T Next<T>(string name, string key)
	{
		// Only for events whose payload is a Dictionary<object, object>; key picks one field,
		// which is cast to T.
		return (T)((Dictionary<object, object>)Next(name))[key];
	}

	private void Send(string msg)
	{
		mServer.Send(ServerScript.ParseMessage(msg));
	}

	// Connects by address and waits for the board notice the script sends on connect, so the server
	// has the client before a test sends to it.
	private void Connect()
	{
		mClient.TheInit("127.0.0.1", mPort);
		Assert.Equal(0, Next("NOTIFY_CONNECT"));
		Next("BLACK_BOARD_NOTIFY");
	}

	private static string Zeros(int count)
	{
		// Inserts count copies of " int 0". For example, Zeros(3) gives " int 0 int 0 int 0",
		// padding a script message with zero-valued fields.
		return new StringBuilder().Insert(0, " int 0", count).ToString();
	}

	private static ByteArray Body(ServerMessage m)
	{
		// FindLast yields null when no message matches, so the test fails here rather than inside
		// the ByteArray constructor.
		Assert.NotNull(m);
		ByteArray ba = new ByteArray(m.mBody);
		// Message bodies are laid out little-endian, and every read below depends on this.
		ba.endian = Endian.LITTLE_ENDIAN;
		return ba;
	}

	private static string ReadString(ByteArray ba)
	{
		// A string is an unsigned 16-bit byte length followed by that many UTF-8 bytes.
		return ba.readUTFBytes(ba.readUnsignedShort());
	}

	private InterGhost Ghost(uint id)
	{
		// Ghosts are keyed by the id's decimal string, so 1001 is looked up as "1001". Lookups
		// hold the dictionary's lock.
		lock (mClient.mMap.mGhosts) return mClient.mMap.mGhosts[id.ToString()];
	}

	[Fact]
	public void ConnectByAddressRunsTheSession()
	{
		Connect();
		Assert.Equal("Notice", mClient.mBlackBoardTitle);
		Assert.Equal("Welcome to the test server", mClient.mBlackBoardMsg);
		Assert.Equal(1, mClient.mBlackBoardFlags);
	}

	[Fact]
	public void ConnectByHostNameTriesTheNextAddress()
	{
		// Nothing listens on 127.0.0.2 at this port: the first address is refused, the second answers.
		mClient.TheInit("gameserver.test", mPort, new IPAddress[] { IPAddress.Parse("127.0.0.2"), IPAddress.Loopback });
		Assert.Equal(0, Next("NOTIFY_CONNECT"));
		Next("BLACK_BOARD_NOTIFY");
		// The refused first address raised no NOTIFY_CONNECT of its own: only the final success
		// was reported, and the refusal shows up only as a DEBUG line.
		Assert.Empty(Queue("NOTIFY_CONNECT"));
		Assert.Contains(Queue("DEBUG"), line => ((string)line).Contains("127.0.0.2"));
	}

	[Fact]
	public void RefusedConnectReportsOne()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		// Binding to port 0 and stopping the listener yields a port that nothing listens on, so
		// the connect is refused.
		int closedPort = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		mClient.TheInit("127.0.0.1", closedPort);
		Assert.Equal(1, Next("NOTIFY_CONNECT"));
		mClient.TheInit("gameserver.test", closedPort, new IPAddress[] { IPAddress.Loopback });
		// The host-name path with a single refused address reports failure with 1, just like the
		// direct address.
		Assert.Equal(1, Next("NOTIFY_CONNECT"));
	}

	[Fact]
	public void LoginMessagesArriveAsWrittenAndEnterTheWorld()
	{
		Connect();
		mClient.Authenticate(2, "session-1", 77, 5);
		ByteArray auth = Body(mServer.WaitFor(InterMsgIds.AUTHENTICATE, WAIT));
		Assert.Equal(2, auth.readInt());
		Assert.Equal("session-1", ReadString(auth));
		Assert.Equal(77, auth.readInt());
		Assert.Equal(5, auth.readInt());
		// Four fields: int 2, the session string, int 77 and int 5, with no bytes after them.
		Assert.Equal(0, auth.bytesAvailable);
		Assert.Equal("session-1", mClient.SessionID());
		Assert.Equal("VIP 0", Next<string>("NOTIFY_VIP_INFO", "desp"));
		// The session "qwer" sends platform id 12 whatever the caller gives.
		mClient.Authenticate(2, "qwer", 77, 5);
		Next("NOTIFY_VIP_INFO");
		ByteArray qwer = Body(mServer.Received().FindLast(m => m.mId == InterMsgIds.AUTHENTICATE));
		// The platform id is the body's last int, so the read starts four bytes before the end.
		qwer.position = qwer.length - 4;
		Assert.Equal(12, qwer.readInt());

		mClient.EnterGame("Hero");
		ByteArray enter = Body(mServer.WaitFor(InterMsgIds.ENTER_GAME, WAIT));
		Assert.Equal("Hero", ReadString(enter));
		Assert.Equal(0, enter.bytesAvailable);
		// The sample script answers with the hero and a monster meeting the map, its HP and the hero's titles.
		Assert.Equal((uint)1001, Next("NOTIFY_TITLE_USED"));
		Assert.Equal("Hero", Ghost(1001).mName);
		Assert.Equal(new short[] { 1, 0, 0 }, Ghost(1001).mUsedTitles);
		Assert.Equal(25, Ghost(5001).mHp);

		mClient.UpdateTicket();
		// UpdateTicket sends a message with an empty body.
		Assert.Empty(Body(mServer.WaitFor(InterMsgIds.UPDATE_TICKET, WAIT)).ToArray());
	}

	[Fact]
	public void FramesSplitAcrossReadsAndUnknownCommandsAreSkipped()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		mClient.TheInit("127.0.0.1", ((IPEndPoint)l.LocalEndpoint).Port);
		using (Socket s = l.AcceptSocket())
		{
			Assert.Equal(0, Next("NOTIFY_CONNECT"));
			// The first frame carries command 999, which the client does not handle. The second
			// frame is only read correctly if the client skips the first frame whole and keeps the
			// rest of the stream in line.
			List<byte> raw = new List<byte>(mServer.Encode(ServerScript.ParseMessage("999 int 1")));
			raw.AddRange(mServer.Encode(ServerScript.ParseMessage("28693 string \"in three parts\"")));
			byte[] b = raw.ToArray();
			// Cut inside the second header and inside its body.
			s.Send(b, 0, 12, SocketFlags.None);
			// The pauses make it likely that each part arrives in a separate read, so the client
			// must buffer partial headers and bodies between reads.
			System.Threading.Thread.Sleep(50);
			s.Send(b, 12, 6, SocketFlags.None);
			System.Threading.Thread.Sleep(50);
			s.Send(b, 18, b.Length - 18, SocketFlags.None);
			Assert.Equal("in three parts", Next("RES_MAP_CHAT"));
		}
		l.Stop();
	}

	[Fact]
	public void TeardownThenSecondConnectOnTheSameClient()
	{
		Connect();
		Send("32769 uint 7 int 1 string Old int 0 int 0 int 0 int 0 int 1 int 1 int 0 int 5 int 5 int 0 int 0 int 0 int 0");
		Next("MAP_MEET");
		mClient.DestroyTheEnd();
		Assert.Null(mClient.mMap);
		// DestroyTheEnd drops the map and raises no NOTIFY_DISCONNECT.
		Assert.Empty(Queue("NOTIFY_DISCONNECT"));

		Connect();
		Send("32769 uint 8 int 1 string New int 0 int 0 int 0 int 0 int 1 int 1 int 0 int 5 int 5 int 0 int 0 int 0 int 0");
		Next("MAP_MEET");
		Assert.Equal("New", Ghost(8).mName);
		// The second session starts with a new map, so ghost 7 from the first session is gone.
		Assert.False(mClient.mMap.mGhosts.ContainsKey("7"));
	}

	[Fact]
	public void ServerDropReportsDisconnect()
	{
		Connect();
		mServer.Stop();
		Next("NOTIFY_DISCONNECT");
	}

	[Fact]
	public void AchievementsAndTitles()
	{
		Connect();
		// state 1 (bit 1 set, bit 2 clear) and flag 0: shown; state 3: not shown; state -1: removed.
		Send("6405 int 7 int 1 int 50 int 0");
		Dictionary<object, object> ach = (Dictionary<object, object>)Next("NOTIFY_ACHIEVE_CHANGE");
		Assert.Equal(1, ach["showflag"]);
		Send("6405 int 8 int 3 int 60 int 0");
		Assert.Equal(0, Next<int>("NOTIFY_ACHIEVE_CHANGE", "showflag"));
		// The stored achievement is the same dictionary object that the event carried.
		Assert.Same(ach, mClient.mMainCharacter.mAchList[7]);
		Send("6405 int 7 int -1 int 0 int 0");
		// A new title is shown and new; the same title again is neither; a removal still reports newtitle 1.
		Send("28673 int 3 int 1 int 0 int 0");
		Dictionary<object, object> title = (Dictionary<object, object>)Next("NOTIFY_TITLE_CHANGE");
		// The removal of achievement 7 raised no event. The check is made only after the later
		// title event has come, so the removal has already been handled.
		Assert.Empty(Queue("NOTIFY_ACHIEVE_CHANGE"));
		Assert.False(mClient.mMainCharacter.mAchList.ContainsKey(7));
		Assert.Equal(1, title["showflag"]);
		Assert.Equal(1, title["newtitle"]);
		Assert.Same(title, mClient.mMainCharacter.mTitleDic[3]);
		Send("28673 int 3 int 2 int 0 int 0");
		title = (Dictionary<object, object>)Next("NOTIFY_TITLE_CHANGE");
		Assert.Equal(0, title["showflag"]);
		Assert.Equal(0, title["newtitle"]);
		Send("28673 int 3 int -1 int 0 int 0");
		Assert.Equal(1, Next<int>("NOTIFY_TITLE_CHANGE", "newtitle"));
		Assert.False(mClient.mMainCharacter.mTitleDic.ContainsKey(3));

		// Achievement and title attributes: 31 ints each, here 1..31.
		StringBuilder attrs = new StringBuilder();
		for (int i = 1; i <= 31; i++) attrs.Append(" int ").Append(i);
		Send(InterMsgIds.NOTIFY_ACH_SYS_ATTRIB + attrs.ToString());
		Send(InterMsgIds.NOTIFY_TITLE_SYS_ATTRIBUTE_CHANGE + attrs.ToString());
		// Worn titles of a character on the map; the event comes for an unknown id too.
		Send("32769 uint 9 int 0 string Ally int 0 int 0 int 0 int 0 int 1 int 1 int 0 int 5 int 5 int 0 int 0 int 0 int 0");
		Send("6404 uint 9 short 4 short 5 short 6");
		Send("6404 uint 404 short 1 short 1 short 1");
		// A title event comes for id 404 even though no ghost has that id; only ghost 9's titles
		// can be checked.
		Assert.Equal((uint)9, Next("NOTIFY_TITLE_USED"));
		Assert.Equal((uint)404, Next("NOTIFY_TITLE_USED"));
		Assert.Equal(new short[] { 4, 5, 6 }, Ghost(9).mUsedTitles);
		// The 31 ints go to the attributes in order, so maxhp takes the first (1), scmax_pres the
		// last (31), and luck in the title attributes the sixteenth (16).
		Assert.Equal(1, mClient.mMainCharacter.mAchAttrib["maxhp"]);
		Assert.Equal(31, mClient.mMainCharacter.mAchAttrib["scmax_pres"]);
		Assert.Equal(16, mClient.mMainCharacter.mTitleAttributeDic["luck"]);
	}

	[Fact]
	public void MapMeetAndHp()
	{
		Connect();
		Send("32769 uint 42 int 1 string Wolf int 100 int 200 int 3 int 4 int 10 int 11 int 6 int 90 int 120 int 1 int 2 int 3 int 50");
		InterGhost wolf = (InterGhost)Next("MAP_MEET");
		Assert.Same(wolf, Ghost(42));
		// The message's ints map in order: 100 cloth, 200 weapon, 3 and 4 unchecked, 10 and 11
		// position, 6 direction, 90 HP, 120 max HP, 1, 2 and 3 unchecked, and 50 name height.
		Assert.Equal(new int[] { 100, 200, 10, 11, 6, 90, 120, 50 },
			new int[] { wolf.mCloth, wolf.mWeapon, wolf.mX, wolf.mY, wolf.mDir, wolf.mHp, wolf.mMaxHp, wolf.mNameHeight });
		// Meeting it again updates the same ghost.
		Send("32769 uint 42 int 1 string Wolf2 int 100 int 200 int 3 int 4 int 20 int 21 int 6 int 90 int 120 int 1 int 2 int 3 int 50");
		Assert.Same(wolf, Next("MAP_MEET"));
		Assert.Equal("Wolf2", wolf.mName);
		Assert.Equal(20, wolf.mX);
		// HP below zero is reported as 0; a ghost takes the second value as its max HP.
		Send("33031 uint 42 int -5 int 130");
		Dictionary<object, object> hp = (Dictionary<object, object>)Next("HPMP_CHANGE");
		Assert.Equal((uint)42, hp["id"]);
		Assert.Equal(0, hp["hp"]);
		Assert.Equal(0, wolf.mHp);
		Assert.Equal(130, wolf.mMaxHp);
		// The main character (from the server's message of it) takes it as its max HP too; its max MP stays.
		Send("28710 uint 1001 string Hero int 100 int 200 int 1" + Zeros(6) + " int 100 int 100 int 50" + Zeros(3));
		Send("33031 uint 1001 int 70 int 80");
		Next("HPMP_CHANGE");
		Assert.Equal(70, mClient.mMainCharacter.mHp);
		Assert.Equal(80, mClient.mMainCharacter.mMaxHp);
		Assert.Equal(50, mClient.mMainCharacter.mMaxMp);
		// A packed appearance (cloth > 100000000): job 101, gender 200, layout 1, resource 234, wing 56, mount 78.
		Send("28737 int 30235 int 0 string \"\" string \"\" int 7001" + Zeros(33) + " string \"\"");
		// These two messages come before the boss so that its packed appearance can resolve to the
		// 7001 and 7002 the test expects for cloth and weapon.
		Send("28737 int 20235 int 0 string \"\" string \"\" int 7002" + Zeros(33) + " string \"\"");
		Send("32769 uint 43 int 1 string Boss int 312345678 int 0 int 0 int 0 int 1 int 1 int 0 int 5 int 5 int 0 int 0 int 0 int 0");
		InterGhost boss = (InterGhost)Next("MAP_MEET");
		Assert.True(boss.mSpecialMonster);
		Assert.Equal(new int[] { 101, 200, 7001, 7002, 56, 78 },
			new int[] { boss.mGhostJob, boss.mGhostGender, boss.mCloth, boss.mWeapon, boss.mWing, boss.mMount });
	}

	[Fact]
	public void Vip()
	{
		Connect();
		Send("28675 int 3 int 500 int 300 string \"VIP three\"");
		Dictionary<object, object> info = (Dictionary<object, object>)Next("NOTIFY_VIP_INFO");
		Assert.Equal(new object[] { 3, 500, 300, "VIP three" }, new object[] { info["level"], info["nextreq"], info["levelreq"], info["desp"] });
		Send("28676 int 1");
		// Each of these events carries a dictionary with a single checked field.
		Assert.Equal(1, Next<int>("NOTIFY_VIPDRAW_STATUS", "draw"));
		Send("28677 int 2");
		Assert.Equal(2, Next<int>("NOTIFY_IF_VIP", "level"));
		Send("28678 int 0");
		Assert.Equal(0, Next<int>("NOTIFY_HAVE_VIP_PROPS", "havevipprop"));
	}

	[Fact]
	public void NpcTalkAndGuiPrompts()
	{
		Connect();
		Send("28681 string \"talk list\"");
		Assert.Equal("talk list", Next("NOTIFY_LIST_TALK_LIST"));
		Send("28682 string \"talk content\"");
		Assert.Equal("talk content", Next("NOTIFY_LIST_TALK_CONTENT"));
		Send("28683 string Elder int 9");
		Dictionary<object, object> title = (Dictionary<object, object>)Next("NOTIFY_LIST_TALK_TITLE");
		Assert.Equal("Elder", title["msg"]);
		Assert.Equal(9, title["seed"]);
		// After the leading 5 and 6, the ints come in six pairs of id then upgrade value (1 and
		// 11, 2 and 12, and so on), and they are split into the need_id and need_upd lists.
		Send("28684 int 5 int 6 int 1 int 11 int 2 int 12 int 3 int 13 int 4 int 14 int 5 int 15 int 6 int 16 string merge");
		Dictionary<object, object> merge = (Dictionary<object, object>)Next("GUI_SHOW_MERGE_EQUIP");
		Assert.Equal(new List<object> { 1, 2, 3, 4, 5, 6 }, merge["need_id"]);
		Assert.Equal(new List<object> { 11, 12, 13, 14, 15, 16 }, merge["need_upd"]);
		Assert.Equal("merge", merge["info"]);
		Send("28685 int 4 string \"look here\" int 30 int 40 string Sword");
		Dictionary<object, object> focus = (Dictionary<object, object>)Next("NOTIFY_HIGH_FOCUS");
		Assert.Equal(new object[] { 4, "look here", 30, 40, "Sword" }, new object[] { focus["window"], focus["txt"], focus["xx"], focus["yy"], focus["goodname"] });
		Send("28680 int 1");
		Send("28679 string end");
		Send("28692 int 12");
		// mFreeDirectFly is read only after the event of the last message has come, which gives
		// the earlier message time to be handled.
		Assert.Equal(12, Next("NOTIFY_GUI_OPEN_PANEL"));
		Assert.Equal(1, mClient.mFreeDirectFly);
	}

	[Fact]
	public void Items()
	{
		Connect();
		Send(MallBossTests.ItemDesp(50010, ""));
		StringBuilder plus = new StringBuilder("28687 int 2 int 50010");
		// The i-th int carries the value i, so each checked field shows its position: need type 3,
		// param5 8, AC 9, luck 19, accuracy 20, combat effectiveness 36.
		for (int i = 3; i <= 36; i++) plus.Append(" int ").Append(i);
		Send(plus.ToString());
		// The bonus of an unknown item type is dropped.
		Send(plus.ToString().Replace("50010", "50011"));
		Send("28686 int 17");
		Assert.Equal(17, Next("RES_PROTECT_ITEM"));
		Send("28698 int 3");
		// The state is read only after these later events have come, so both bonus messages have
		// been handled.
		Assert.Equal(3, Next("RES_UPGRADE_NOGOLD"));
		InterItemDef def;
		// The item table is read under its own lock.
		lock (mClient.mItemDesp2) def = mClient.mItemDesp2[50010];
		InterItemPlusDef ipd = Assert.Single(def.mPlusA);
		Assert.Equal(new int[] { 2, 50010, 3, 8, 9, 19, 20, 36 },
			new int[] { ipd.mItemPlusDef, ipd.mItemTypeID, ipd.mNeedType, ipd.mNeedParam5, ipd.mAC, ipd.mLuck, ipd.Accuracy, ipd.mComatEffectiveness });
		Assert.False(mClient.mItemDesp2.ContainsKey(50011));
	}

	[Fact]
	public void ExchangeAndTreasure()
	{
		Connect();
		Send("28702 int 4 int 30001 int 1 string done");
		Dictionary<object, object> info = (Dictionary<object, object>)Next("RES_INFO_ITEM_EXCHANGE");
		Assert.Equal("done", info["msg"]);
		Assert.Equal(new object[] { 4, 30001, 1, "done" },
			new object[] { mClient.mInfoItemExchangePos, mClient.mInfoItemExchangeTypeID, mClient.mInfoItemExchangeResult, mClient.mInfoItemExchangeMsg });
		Send("28703 int 5 int 30002 int 0");
		Assert.Equal(30002, Next<int>("RES_ITEM_EXCHANGE", "type_id"));
		// Each list message replaces its list.
		Send("28688 int 2 int 0 int 2 int 1 string A int 1 int 2 string B int 2");
		// Two type 2 lists: the second replaces the first, leaving only C. The type 4 list fills a
		// separate list, the find news.
		Send("28688 int 2 int 0 int 1 int 3 string C int 3");
		Send("28688 int 4 int 0 int 1 int 4 string D int 4");
		Next("NOTIFY_TREASURE_FIND_NEWS");
		Assert.Equal("C", ((Dictionary<object, object>)Assert.Single(mClient.mTreasureList))["treasure_name"]);
		Assert.Equal(4, ((Dictionary<object, object>)Assert.Single(mClient.mTreasureFindNews))["type_id"]);
		// Type 5 takes the listed positions out of the bag (two items the server put there).
		Send(BagBreakDownTests.Items(2001, 1001, 1, 2002, 1001, 1));
		Send("28688 int 5 int 0 int 1 int 6 string E int 2001");
		Next("NOTIFY_TREASURE_DEPOT_UPDATE");
		// Item 2001, the one listed, is taken out of the bag and 2002 stays.
		Assert.Equal(new object[] { 2002 }, new List<object>(mClient.mMainCharacter.mItems.Keys));
	}

	[Fact]
	public void Friends()
	{
		Connect();
		Send("28690 string Bob int 1 int 1 int 100 int 30 int 0 int 200 int 999");
		// Bob's second message updates his entry. Eve is added and then removed by a state of -1,
		// so only Bob is left.
		Send("28690 string Bob int 2 int 0 int 100 int 31 int 0 int 200 int 999");
		Send("28690 string Eve int 1 int 1 int 101 int 20 int 0 int 201 int 500");
		Send("28690 string Eve int -1 int 0 int 0 int 0 int 0 int 0 int 0");
		Send("28691");
		// The refresh event has no payload. It is sent after the list messages, so waiting for it
		// means they have been handled.
		Assert.Null(Next("RES_FRIEND_FRESH"));
		Dictionary<object, object> bob = (Dictionary<object, object>)Assert.Single(mClient.mMainCharacter.mFriends.Values);
		Assert.Equal(new object[] { "Bob", 2, 0, 31 }, new object[] { bob["name"], bob["title"], bob["online_state"], bob["level"] });
	}

	[Fact]
	public void Chat()
	{
		Connect();
		Send("28693 string map");
		Send("28694 string Bob string hi");
		Send("28695 string group");
		Send("28696 string guild");
		Send("28697 string normal");
		Send("28699 string world");
		Send("28700 string horn");
		// Each channel has its own queue, so the order of these checks does not have to match the
		// order of the sends.
		Assert.Equal("map", Next("RES_MAP_CHAT"));
		Dictionary<object, object> pm = (Dictionary<object, object>)Next("RES_PRIVATE_CHAT");
		Assert.Equal("Bob", pm["targetname"]);
		Assert.Equal("hi", pm["msg"]);
		Assert.Equal("group", Next("RES_GROUP_CHAT"));
		Assert.Equal("guild", Next("RES_GUILD_CHAT"));
		Assert.Equal("normal", Next("RES_NORMAL_CHAT"));
		Assert.Equal("world", Next("RES_WORLD_CHAT"));
		Assert.Equal("horn", Next("RES_HORN_CHAT"));
	}

	[Fact]
	public void Blackboard()
	{
		Connect();
		Send("28689 int 2 string \"Siege\" string \"The siege starts at eight\"");
		// The notice event carries null; the notice itself is stored on the client.
		Assert.Null(Next("BLACK_BOARD_NOTIFY"));
		Assert.Equal(2, mClient.mBlackBoardFlags);
		Assert.Equal("Siege", mClient.mBlackBoardTitle);
		Assert.Equal("The siege starts at eight", mClient.mBlackBoardMsg);
	}

	[Fact]
	public void ProsperityAndCharts()
	{
		Connect();
		Send("28701 int 500 int 1000");
		Next("PROSPERITY_CHANGE");
		Assert.Equal(500, mClient.mProsperity);
		Assert.Equal(1000, mClient.mProsperityNext);
		// Header ints: type 1, page 0, 2 rows and my rank 7. Each row then has name, level, job,
		// VIP, reborn level, guild name and param; Ben's empty guild name stays "".
		Send("2050 int 1 int 0 int 2 int 7 string Ann int 60 int 100 int 3 int 1 string Lions int 9000 string Ben int 59 int 101 int 0 int 0 string \"\" int 8000");
		List<Dictionary<object, object>> rows = (List<Dictionary<object, object>>)Next("CHART_INFO");
		Assert.Equal(2, rows.Count);
		Assert.Equal(new object[] { 1, 0, "Ann", 60, 100, 3, 1, "Lions", 9000 },
			new object[] { rows[0]["DDType"], rows[0]["DDPage"], rows[0]["DDName"], rows[0]["DDLevel"], rows[0]["DDJob"], rows[0]["DDVip"], rows[0]["DDRebornLevel"], rows[0]["DDGuildName"], rows[0]["DDParam"] });
		Assert.Equal("", rows[1]["DDGuildName"]);
		// The event's list is the very list that the client keeps.
		Assert.Same(rows, mClient.mChartData);
		Assert.Equal(7, mClient.mChartMyRank);
	}

	[Fact]
	public void TeamInfoAndStatusFillTheTeam()
	{
		Connect();
		Send("28705 string Lead int 2 string Lead int 100 int 30 string Mate int 102 int 25");
		Assert.Equal("Lead", Next("NOTIFY_TEAM_INFO"));
		List<Dictionary<object, object>> team = mClient.mMainCharacter.mTeamMembers;
		// The team list is shared with the client, so the test locks it while reading.
		lock (team)
		{
			Assert.Equal("Lead", mClient.mMainCharacter.mTeamLeader);
			Assert.Equal(new[] { "Lead", "Mate" }, team.ConvertAll(m => (string)m["name"]));
			Assert.Equal(25, team[1]["level"]);
			// Team info gives no online state, so each member starts at 0.
			Assert.Equal(0, team[1]["online"]);
		}
		// A name that is not in the team is passed over; the fields after it are still read.
		Send("28706 int 2 string Other int 1 int 9 int 9 string Mate int 1 int 40 int 80");
		Assert.Equal(2, Next("NOTIFY_TEAM_MEMBER_STATUS"));
		lock (team)
		{
			Assert.Equal(2, team.Count);
			Assert.Equal(new object[] { 1, 40, 80 }, new object[] { team[1]["online"], team[1]["hp"], team[1]["maxhp"] });
			// The leader is not in the status message, so his HP keeps the 0 it started with.
			Assert.Equal(0, team[0]["hp"]);
		}
	}
}
