using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using GameServerStub;
using InterMsg;
using Xunit;

// The team messages as InterClient decodes them, sent by the stand-in game server on loopback.
[Collection("InterClientEvent")]
public class TeamTests : IDisposable
{
	private const int WAIT = 5000;

	private GameServer mServer;
	private InterClient mClient = new InterClient();
	private BlockingCollection<int> mConnect = new BlockingCollection<int>();
	private BlockingCollection<object> mBoard = new BlockingCollection<object>();
	private BlockingCollection<object> mInfo = new BlockingCollection<object>();
	private BlockingCollection<object> mStatus = new BlockingCollection<object>();

	public TeamTests()
	{
		mServer = new GameServer(ServerScript.Load(Path.Combine(AppContext.BaseDirectory, "scripts", "login.txt")), TextWriter.Null);
		InterClientEvent.NOTIFY_CONNECT += mConnect.Add;
		InterClientEvent.BLACK_BOARD_NOTIFY += mBoard.Add;
		InterClientEvent.NOTIFY_TEAM_INFO += mInfo.Add;
		InterClientEvent.NOTIFY_TEAM_MEMBER_STATUS += mStatus.Add;
	}

	public void Dispose()
	{
		mClient.DestroyTheEnd();
		mServer.Stop();
		InterClientEvent.NOTIFY_CONNECT -= mConnect.Add;
		InterClientEvent.BLACK_BOARD_NOTIFY -= mBoard.Add;
		InterClientEvent.NOTIFY_TEAM_INFO -= mInfo.Add;
		InterClientEvent.NOTIFY_TEAM_MEMBER_STATUS -= mStatus.Add;
	}

	private static T Next<T>(BlockingCollection<T> queue)
	{
		T v;
		Assert.True(queue.TryTake(out v, WAIT), "no event");
		return v;
	}

	[Fact]
	public void TeamInfoAndStatusFillTheTeam()
	{
		mClient.TheInit("127.0.0.1", mServer.Start(0));
		Assert.Equal(0, Next(mConnect));
		Next(mBoard);

		mServer.Send(ServerScript.ParseMessage("28705 string Lead int 2 string Lead int 100 int 30 string Mate int 102 int 25"));
		Assert.Equal("Lead", Next(mInfo));
		List<Dictionary<object, object>> team = mClient.mMainCharacter.mTeamMembers;
		lock (team)
		{
			Assert.Equal("Lead", mClient.mMainCharacter.mTeamLeader);
			Assert.Equal(new[] { "Lead", "Mate" }, team.ConvertAll(m => (string)m["name"]));
			Assert.Equal(25, team[1]["level"]);
			Assert.Equal(0, team[1]["online"]);
		}

		// A name that is not in the team is passed over; the fields after it are still read.
		mServer.Send(ServerScript.ParseMessage("28706 int 2 string Other int 1 int 9 int 9 string Mate int 1 int 40 int 80"));
		Assert.Equal(2, Next(mStatus));
		lock (team)
		{
			Assert.Equal(2, team.Count);
			Assert.Equal(1, team[1]["online"]);
			Assert.Equal(40, team[1]["hp"]);
			Assert.Equal(80, team[1]["maxhp"]);
			Assert.Equal(0, team[0]["hp"]);
		}
	}
}
