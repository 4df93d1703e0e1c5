using System;
using System.IO;
using System.Linq;
using System.Threading;
using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

// The UI effects on their views, the resource version file and the equipment offsets, from the start.
[Collection("Player")]
public class EffectsVersionTests
{
	const string Vip = "Root/UI/Main/LeftTop/VipEffect";
	const string Mall = "Root/UI/Windows/AfWindow/Content/商城(Clone)";

	static string Sprite(string path)
	{
		return Player.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void TheVipGlowAndTheMallsAtlasAndPictureRun()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			// the mall: its goods' price icons come from the item atlas, its background is the masked picture
			server.Send(ServerScript.ParseMessage("28737 int 20001 int 0 string \"Potion\" string \"\" int 0" + string.Concat(Enumerable.Repeat(" int 0", 33)) + " string \"\""));
			Player.Click("Root/UI/Main/LittleMap/RightTop/Mall");
			Assert.NotNull(server.WaitFor(InterMsg.InterMsgIds.VCOIN_SHOP_LIST, 5000));
			server.Send(ServerScript.ParseMessage("28900 uint 0 int 0 string \"\" int 1 int 0 int 7 int 20001 int 30 int 0 int 5 int 99"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Mall + "/MallUI/List/Item0"), 5f), "no mall goods");
			Assert.Same(Global.ItemAtlas, Player.Find(Mall + "/MallUI/List/Item0/PriceType").GetComponent<UISprite>().atlas);
			Material picture = Player.Find(Mall + "/OutBg/8").GetComponent<UITexture>().material;
			Assert.Equal("Unlit - Transparent Masked", picture.shader.name);
			Assert.Equal("mallbg_Alpha", picture.GetTexture("_Mask").name);
			Assert.Contains("8  [texture mallbg]", Player.Screen());

			// no VIP time: the VIP button's glow plays its green frames out of the button effect atlas
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Vip + "/ButtonEffect") && Sprite(Vip + "/ButtonEffect") == "lvan1", 5f), "no VIP glow");
			server.Send(ServerScript.ParseMessage("28677 int 1800003600"));
			Assert.True(Player.RunUntil(() => !CoreTests.Shown(Vip), 5f), "the glow stays with VIP time");
			server.Send(ServerScript.ParseMessage("28677 int 0"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Vip + "/ButtonEffect"), 5f), "no glow again");
			Assert.Single(Player.Find(Vip).transform.Cast<Transform>());

			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void ABoltWhoseCasterLeavesTheViewAsItsCastEndsDoesNotFly()
	{
		const string Scarecrow = "Root/Game/Players/OtherPlayer(Clone)";
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			Assert.True(Player.RunUntil(() => Player.Find(Scarecrow) != null, 5f), "no Scarecrow");
			// the Scarecrow casts a bolt (401) at the hero: the cast plays on it for 8 frames, then the bolt flies
			server.Send(ServerScript.ParseMessage("33033 uint 5001 int 401 string \"skill401\" uint 1001 int 10 int 12 int 401"));
			Assert.True(Player.RunUntil(() => CoreTests.Shown(Scarecrow + "/Effect(Clone)"), 5f), "no cast");
			int frames = 0;
			Player.RunUntil(() => frames++ == 6, 5f);
			// it leaves the view, read by the frame the cast ends in (its eighth): no bolt, and nothing thrown
			server.Send(ServerScript.ParseMessage("32772 uint 5001"));
			Assert.True(SpinWait.SpinUntil(() => { lock (Global.mInterClient.mMap.mGhosts) return !Global.mInterClient.mMap.mGhosts.ContainsKey("5001"); }, 5000), "no leave read");
			Thread.Sleep(100);
			frames = 0;
			Player.RunUntil(() => frames++ == 1, 5f);
			Assert.Null(DisplayMap.mLayerMid.find_object(5001));
			Assert.Null(Player.Find("Root/Game/AttactEffect(Clone)"));
			Player.RunFor(0.2f);
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}

	[Fact]
	public void TheVersionFileIsWrittenThenReadAndTheEquipmentOffsetsAreFetchedThenCached()
	{
		string version = Path.Combine(TestGame.Data, "ResVersion.xml");
		string cache = Path.Combine(TestGame.Data, "cache1", "xml", "EquipInside");
		const string Offsets = "/asset/qmsf/data/xml/EquipInside/EquipInside.txt";
		if (File.Exists(version))
			File.Delete(version);
		if (Directory.Exists(cache))
			Directory.Delete(cache, true);
		coordinate.CoordinateDate.Clear();
		CoreTests.Serve();

		// the first start writes the version file and fetches the offsets, keeping them in the cache
		TestGame.Start();
		Assert.True(Player.RunUntil(() => coordinate.CoordinateDate.Count == 2, 5f), "no offsets");
		Assert.Equal(new Vector2(12, -8), coordinate.CoordinateDate[30001]);
		Assert.Equal("ff9900", coordinate.I_Color["i_power"]);
		Assert.Contains("<version>1.0.0</version>", File.ReadAllText(version));
		Assert.True(File.Exists(Path.Combine(cache, "EquipInside.txt")));

		// the next start (a new process) reads the file as it is now, and the offsets from the cache
		File.WriteAllText(version, File.ReadAllText(version).Replace("1.0.0", "1.0.1"));
		coordinate.CoordinateDate.Clear();
		TestGame.Start();
		Assert.True(Player.RunUntil(() => coordinate.CoordinateDate.Count == 2, 5f), "no offsets from the cache");
		Assert.Equal("1.0.1", Player.Find("Root/GameSateData").GetComponent<GameSateData>().myData.info.version);
		Assert.Contains("1.0.1", File.ReadAllText(version));
		Assert.Equal(1, TestGame.Server.Requests(Offsets));

		// a newer version on the server is fetched again, a file that ends in a line break too
		TestGame.Server.Set("/asset/qmsf/data/xml/EquipInside/EquipInsideVer.txt", "2");
		TestGame.Server.Set(Offsets, "30001#1#2;\n");
		coordinate.CoordinateDate.Clear();
		TestGame.Start();
		Assert.True(Player.RunUntil(() => coordinate.CoordinateDate.Count == 1, 5f), "the newer offsets are not fetched");
		Assert.Equal(new Vector2(1, 2), coordinate.CoordinateDate[30001]);
		Assert.Equal("2", File.ReadAllText(Path.Combine(cache, "EquipInsideVer.txt")));
		Assert.Empty(Player.Errors);
		// and the next start reads them from the cache
		coordinate.CoordinateDate.Clear();
		TestGame.Start();
		Assert.True(Player.RunUntil(() => coordinate.CoordinateDate.Count == 1, 5f), "no newer offsets from the cache");
		Assert.Equal(2, TestGame.Server.Requests(Offsets));
		Assert.Empty(Player.Errors);
	}
}
