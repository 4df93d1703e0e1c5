using GameServerStub;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>The mount toggle of the in-game controls. (The title window is not tested: nothing opens it.)</summary>
[Collection("Player")]
public class RideTitleWindowTests
{
	const string RidePath = "Root/UI/Main/Ride";

	static float Alpha(string name)
	{
		return Player.Find(RidePath + "/" + name).GetComponent<UISprite>().alpha;
	}

	[Fact]
	public void TheRideButtonShowsInTheGameAndItsClicksToggleTheMountWithACooldown()
	{
		GameServer server = CoreTests.EnterTheWorld();
		try
		{
			Player.RunFor(0.5f);
			Assert.True(CoreTests.Shown(RidePath));
			Assert.Equal(1f, Alpha("BG"));
			Assert.Equal(0f, Alpha("BG2"));

			// the hero enters with the mount open and the saved flag 0: two clicks bring them in step
			// with the shown button, the third fades it over
			Player.Click(RidePath);
			Player.Click(RidePath);
			Assert.True(DisplayMap.mTarget.mMountClose);
			Player.Click(RidePath);
			Assert.True(Player.RunUntil(() => Alpha("BG") == 0f && Alpha("BG2") == 1f, 2f), "no fade");
			Assert.False(DisplayMap.mTarget.mMountClose);
			Assert.Equal(1, PlayerPrefs.GetInt("LaunchedMountStatus_Hero"));

			Player.Click(RidePath);
			Assert.True(Player.RunUntil(() => CoreTests.Shown("Alert"), 2f), "no alert");
			Assert.Contains("坐骑技能冷却中,请稍后...", Player.Screen());
			Assert.Empty(Player.Errors);
		}
		finally
		{
			Global.mInterClient.DestroyTheEnd();
			server.Stop();
		}
	}
}
