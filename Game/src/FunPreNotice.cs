using UnityEngine;

/// <summary>
/// The notice of the next function to open: its name and level, from the functions that open at
/// a level (NewUnlockDef), shown on the object "FunPreNotice" of the scene.
/// </summary>
public static class FunPreNotice
{
	static UILabel sLabel;

	/// <summary>
	/// Finds the notice's label in the scene and fills it.
	/// </summary>
	public static void Initialze()
	{
		GameObject notice = GameObject.Find("FunPreNotice");
		sLabel = notice == null ? null : notice.GetComponent<UILabel>();
		Refresh();
	}

	/// <summary>
	/// After a level-up: the next function above the main character's level.
	/// </summary>
	public static void Refresh()
	{
		if (sLabel == null || Global.mInterClient.mMainCharacter == null)
		{
			return;
		}
		NewUnlockDef next = Global.uiMsgReceive._DisplayGround.newUnlockDefLoader.NextDef(Global.mInterClient.mMainCharacter.mLevel);
		sLabel.text = next == null ? string.Empty : next.mLevel + "级开启 " + next.mName;
	}
}
