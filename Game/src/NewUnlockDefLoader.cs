using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The functions that open at a level, read from Resources NewUnlock/newunlockdef (one
/// "level|name|text" a line). At a level-up the function of the new level, if any, is shown
/// once.
/// </summary>
public class NewUnlockDefLoader
{
	List<NewUnlockDef> mDefs = new List<NewUnlockDef>();
	int mShownLevel;

	public void Load()
	{
		mDefs.Clear();
		TextAsset asset = Resources.Load("NewUnlock/newunlockdef") as TextAsset;
		foreach (string line in asset.text.Split('\n'))
		{
			string[] parts = line.Trim().Split('|');
			if (parts.Length < 3)
			{
				continue;
			}
			NewUnlockDef def = new NewUnlockDef();
			def.mLevel = int.Parse(parts[0]);
			def.mName = parts[1];
			def.mDesp = parts[2];
			mDefs.Add(def);
		}
	}

	public void TryShowNewUnlockPanel()
	{
		int level = Global.mInterClient.mMainCharacter.mLevel;
		if (level == mShownLevel)
		{
			return;
		}
		foreach (NewUnlockDef def in mDefs)
		{
			if (def.mLevel == level)
			{
				mShownLevel = level;
				Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Open_Panel_NewUnLock, def));
				return;
			}
		}
	}

	/// <summary>
	/// The first function that opens above the level, or null.
	/// </summary>
	public NewUnlockDef NextDef(int level)
	{
		NewUnlockDef next = null;
		foreach (NewUnlockDef def in mDefs)
		{
			if (def.mLevel > level && (next == null || def.mLevel < next.mLevel))
			{
				next = def;
			}
		}
		return next;
	}
}
