using UnityEngine;
using InterMsg;

/// <summary>
/// The hero: walks and runs where the player steers and tells the server of each step, goes to a
/// cell step by step (find-road), holds its attack target and attacks it.
/// </summary>
public class DisplayGameObjectMain : DisplayObjectPlayer
{
	public DisplayPixesObject AttackTarget;
	public HookController _hookController;

	bool mGoto;
	bool mGotoRun;
	int mGotoX;
	int mGotoY;

	protected override void Awake()
	{
		base.Awake();
		mIsMain = true;
		mObjectType = 999;
	}

	/// <summary>
	/// One cell in a direction; the server hears of it.
	/// </summary>
	public void walk(int dir)
	{
		Step(dir, 1, false);
	}

	/// <summary>
	/// Two cells in a direction.
	/// </summary>
	public void run(int dir)
	{
		Step(dir, mDisableRun ? 1 : 2, !mDisableRun);
	}

	void Step(int dir, int cells, bool running)
	{
		mPlayer.Direction = dir;
		Vector2 next = NextPosition(dir, cells, false);
		MoveTo((int)next.x, (int)next.y, running ? (int)Motion.STATE.RUN : (int)Motion.STATE.WALK);
		if (Global.mInterClient == null)
		{
			return;
		}
		if (running)
		{
			Global.mInterClient.Run(dir, (int)next.x, (int)next.y);
		}
		else
		{
			Global.mInterClient.Walk(dir, (int)next.x, (int)next.y);
		}
	}

	/// <summary>
	/// Goes to a cell step by step: mode 1 walks, any other runs. The arrival is told as the end
	/// of a goto.
	/// </summary>
	public void Goto(int x, int y, int mode)
	{
		mGoto = true;
		mGotoRun = mode != 1;
		mGotoX = x;
		mGotoY = y;
		if (!mMoving)
		{
			NextStep();
		}
	}

	void NextStep()
	{
		int dx = System.Math.Abs(mGotoX - mLogicPositionX);
		int dy = System.Math.Abs(mGotoY - mLogicPositionY);
		if (dx == 0 && dy == 0)
		{
			mGoto = false;
			InterClientEvent.Call_PLAYER_GOTO_END(null);
			return;
		}
		int dir = DirectionTo(mGotoX, mGotoY);
		bool running = mGotoRun && !mDisableRun && Mathf.Max(dx, dy) >= 2 && (dx == 0 || dy == 0 || dx == dy);
		Step(dir, running ? 2 : 1, running);
	}

	/// <summary>
	/// Moves straight to the cell the server puts the hero on, without telling it again.
	/// </summary>
	public void MoveTarget(int x, int y)
	{
		MoveTo(x, y, mState == (int)Motion.STATE.RUN ? (int)Motion.STATE.RUN : (int)Motion.STATE.WALK);
	}

	public void StopMove()
	{
		mGoto = false;
		StopMoving();
		// a dead hero stays down (the death message stops it after it falls)
		if (mState != State.DIE)
		{
			mState = PlayerState.idle;
			mPlayer.Action = IdleAction();
		}
		DisplayMap.mRundir = -1;
	}

	protected override void EndStep()
	{
		base.EndStep();
		if (mGoto)
		{
			NextStep();
		}
		else if (DisplayMap.mRundir >= 0)
		{
			int dir = DisplayMap.mRundir;
			DisplayMap.mRundir = -1;
			walk(dir);
		}
	}

	/// <summary>
	/// Attacks the held target with a skill: goes next to it first when it is farther than a
	/// cell.
	/// </summary>
	public void AttackButton(int skill)
	{
		if (AttackTarget == null || mState == State.DIE)
		{
			return;
		}
		int tx = AttackTarget.mLogicPositionX;
		int ty = AttackTarget.mLogicPositionY;
		if (Mathf.Abs(tx - mLogicPositionX) > 1 || Mathf.Abs(ty - mLogicPositionY) > 1)
		{
			Goto(tx - System.Math.Sign(tx - mLogicPositionX), ty - System.Math.Sign(ty - mLogicPositionY), 0);
			return;
		}
		Eff eff = new Eff();
		eff.ownerID = mParam;
		eff.paramID = AttackTarget.mParam;
		eff.skill_type = skill;
		eff.paramX = tx;
		eff.paramY = ty;
		attack(eff);
		if (Global.mInterClient != null)
		{
			Global.mInterClient.Turn(mPlayer.Direction);
			Global.mInterClient.UseSkill(skill, tx, ty, AttackTarget.mParam);
		}
	}

	/// <summary>
	/// Leaves the map: stops, drops the target and, when asked, the effects playing on the hero.
	/// </summary>
	public void DestroyTheEnd(bool clearEffects)
	{
		StopMove();
		AttackTarget = null;
		if (clearEffects)
		{
			foreach (DisplayEffect effect in mEffects.ToArray())
			{
				effect.DestroyTheEnd();
			}
			mEffects.Clear();
		}
		if (mOwner != null)
		{
			mOwner.remove_object(this);
		}
	}

	/// <summary>
	/// Starts collecting the plant the hero stands at.
	/// </summary>
	public void addPlantLoading()
	{
		DisplayMap.mIsCollecting = true;
		DisplayMap.mPlantLoading.StartToCollectPlant();
	}
}
