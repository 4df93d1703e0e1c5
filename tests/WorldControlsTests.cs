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
	const string Window = "Root/UI/Windows/AfWindow";

	[Fact]
	public void TheMountIconListsTheServersMountsAndAClickSelectsOne()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			server.Send(ServerScript.ParseMessage(MallBossTests.ItemDesp(40001, "Horse")));
			server.Send(ServerScript.ParseMessage(MallBossTests.ItemDesp(40002, "Tiger")));
			// the window asks for the mounts; the reply lists them, the first selected
			int asked = server.Received().Count(m => m.mId == InterMsg.InterMsgIds.ICON_TALK);
			Player.Click("Root/UI/Main/LittleMap/RightTop/Mount");
			Assert.True(Player.RunUntil(() => server.Received().Count(m => m.mId == InterMsg.InterMsgIds.ICON_TALK) > asked, 5f), "no mounts asked");
			server.Send(ServerScript.ParseMessage("28770 string \"Mount\" string \"7_40001,9_40002\""));
			string grid = Window + "/Content/坐骑(Clone)/Grid";
			Assert.True(Player.RunUntil(() => CoreTests.Shown(grid + "/Item(Clone)#2"), 5f), "no mounts");
			Assert.True(CoreTests.Shown(grid + "/Item(Clone)#1/Frame"));
			Assert.False(CoreTests.Shown(grid + "/Item(Clone)#2/Frame"));
			// a click on the second selects it
			Player.Click(grid + "/Item(Clone)#2");
			Assert.True(CoreTests.Shown(grid + "/Item(Clone)#2/Frame"));
			Assert.False(CoreTests.Shown(grid + "/Item(Clone)#1/Frame"));
			Assert.Equal(9, Player.Find(Window + "/Content/坐骑(Clone)").GetComponent<TABLE.MountAndWing>().mSelectedMountID);
			Assert.True(Player.Errors.Count == 0, string.Join("\n", Player.Errors));
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
