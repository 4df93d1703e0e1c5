using UnityEngine;
using InterMsg;

/// <summary>
/// Auto fight (hooking): while on, finds the nearest living monster, makes it the hero's target
/// and attacks it every ATTACK_GAP seconds until it dies, then looks again. It can summon the
/// Taoist's pet and use a random-teleport item to get away.
/// </summary>
public class HookController : MonoBehaviour
{
	public const float ATTACK_GAP = 1f;
	public const int SUMMON_SKILL = 102;
	public const string RANDOM_ITEM = "随机";
	public const string NO_RANDOM_ITEM = "没有随机传送物品";

	public GameObject AutoTips;
	float mAttackTime;

	public void BeginHook()
	{
		DisplayMap.mAutoFightState = 1;
		DisplayMap.mStartFindTarget = true;
		if (AutoTips != null)
		{
			AutoTips.SetActive(true);
		}
	}

	public void StopHook()
	{
		DisplayMap.mAutoFightState = 0;
		DisplayMap.mStartFindTarget = false;
		DisplayMap.mStartAutoFight = false;
		if (DisplayMap.mTarget != null)
		{
			DisplayMap.mTarget.StopMove();
		}
		HideAutoTips();
	}

	public void HideAutoTips()
	{
		if (AutoTips != null)
		{
			AutoTips.SetActive(false);
		}
	}

	/// <summary>
	/// The Taoist summons a pet when none of the hero's own is on the map.
	/// </summary>
	public void CheckToUesZhaoHuan()
	{
		if (DisplayMap.mTarget == null || DisplayMap.mLayerMid == null)
		{
			return;
		}
		foreach (DisplayPixesObject obj in DisplayMap.mLayerMid.Objects())
		{
			DisplayObjectPlayer player = obj as DisplayObjectPlayer;
			if (player != null && player.mIsMainSlave)
			{
				return;
			}
		}
		Eff eff = new Eff();
		eff.ownerID = DisplayMap.mTarget.mParam;
		eff.skill_type = SUMMON_SKILL;
		eff.paramX = DisplayMap.mTarget.mLogicPositionX;
		eff.paramY = DisplayMap.mTarget.mLogicPositionY;
		DisplayMap.mTarget.magic(eff);
	}

	/// <summary>
	/// Uses the first random-teleport item of the bag; with tip, says so when there is none.
	/// </summary>
	public void AutoUseRandomItem(bool tip)
	{
		InterCharacter me = Global.mInterClient.mMainCharacter;
		lock (me.mItems)
		{
			foreach (object value in me.mItems.Values)
			{
				InterItem item = value as InterItem;
				InterItemDef def;
				if (item == null || item.mPosition < 0 || !Global.mInterClient.mItemDesp2.TryGetValue(item.mTypeID, out def))
				{
					continue;
				}
				if (def.mName.Contains(RANDOM_ITEM))
				{
					Global.mInterClient.BagUseItem(item.mPosition, item.mTypeID, 1);
					return;
				}
			}
		}
		if (tip)
		{
			Global.Alert(NO_RANDOM_ITEM);
		}
	}

	void Update()
	{
		DisplayGameObjectMain hero = DisplayMap.mTarget;
		if (DisplayMap.mAutoFightState == 0 || hero == null || DisplayMap.mLayerMid == null)
		{
			return;
		}
		DisplayObjectPlayer target = hero.AttackTarget as DisplayObjectPlayer;
		if (target != null && target.mState == PlayerState.ghost)
		{
			hero.AttackTarget = null;
			DisplayMap.mStartFindTarget = true;
		}
		if (DisplayMap.mStartFindTarget)
		{
			DisplayMap.mStartFindTarget = false;
			hero.AttackTarget = Nearest(hero);
			DisplayMap.mStartAutoFight = hero.AttackTarget != null;
		}
		if (!DisplayMap.mStartAutoFight || hero.AttackTarget == null)
		{
			return;
		}
		mAttackTime -= Time.deltaTime;
		if (mAttackTime <= 0)
		{
			mAttackTime = ATTACK_GAP;
			hero.AttackButton(DisplayMap.mOneSkill);
		}
	}

	DisplayPixesObject Nearest(DisplayGameObjectMain hero)
	{
		DisplayPixesObject best = null;
		int bestDistance = int.MaxValue;
		foreach (DisplayPixesObject obj in DisplayMap.mLayerMid.Objects())
		{
			DisplayObjectPlayer monster = obj as DisplayObjectPlayer;
			if (monster == null || monster.mObjectType != 502 || monster.mState == PlayerState.ghost)
			{
				continue;
			}
			int distance = System.Math.Max(System.Math.Abs(monster.mLogicPositionX - hero.mLogicPositionX), System.Math.Abs(monster.mLogicPositionY - hero.mLogicPositionY));
			if (distance < bestDistance)
			{
				best = monster;
				bestDistance = distance;
			}
		}
		return best;
	}
}
