using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ground of the world screen: the top-left corner it feeds, whether the game is on, whether
/// tasks run by themselves, the definition files it loads once in the game (titles and new
/// unlocks), and the switch of the attack target among the objects in range.
/// </summary>
public class DisplayGround : MonoBehaviour
{
	public LeftTopController _LeftTopController;
	public bool isingame;
	public bool AutoDoTask;
	public TitleDefLoader titleDefLoader = new TitleDefLoader();
	public NewUnlockDefLoader newUnlockDefLoader = new NewUnlockDefLoader();

	public void BeginLoadDefJson()
	{
		isingame = true;
		titleDefLoader.BeginLoadJson(this, null);
		newUnlockDefLoader.Load();
	}

	/// <summary>
	/// The world has shown: the loading cover goes.
	/// </summary>
	void CloseLoading()
	{
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Close_LoadingBG, 0, true));
	}

	/// <summary>
	/// The next object within range cells of the hero, after the current target, becomes the
	/// target.
	/// </summary>
	public void ChangeRangeTarget(int range)
	{
		DisplayGameObjectMain hero = DisplayMap.mTarget;
		if (hero == null || DisplayMap.mLayerMid == null)
		{
			return;
		}
		List<DisplayPixesObject> inRange = new List<DisplayPixesObject>();
		foreach (DisplayPixesObject obj in DisplayMap.mLayerMid.Objects())
		{
			if (obj == hero)
			{
				continue;
			}
			int dx = System.Math.Abs(obj.mLogicPositionX - hero.mLogicPositionX);
			int dy = System.Math.Abs(obj.mLogicPositionY - hero.mLogicPositionY);
			if (dx <= range && dy <= range)
			{
				inRange.Add(obj);
			}
		}
		if (inRange.Count == 0)
		{
			return;
		}
		int current = inRange.IndexOf(hero.AttackTarget);
		hero.AttackTarget = inRange[(current + 1) % inRange.Count];
	}
}
