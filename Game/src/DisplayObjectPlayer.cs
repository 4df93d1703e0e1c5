using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InterMsg;

/// <summary>
/// A creature on the map (player, monster, NPC, pet, collectable, the hero): its dress, its
/// motion from cell to cell, its actions (attack, magic, hit, death, relive), the HP it shows,
/// the numbers that float over it, its titles and the skill effects it plays.
/// </summary>
public class DisplayObjectPlayer : DisplayPixesObject
{
	public static class State
	{
		public const int DIE = (int)Motion.STATE.DIE;
	}

	/// <summary>
	/// Seconds a step of one cell takes, and an attack, magic or hit is shown.
	/// </summary>
	public const float STEP_TIME = 0.5f;
	public const float ACTION_TIME = 0.5f;
	public const float DEAD_TIME = 1f;
	public const float MOUNT_TIME = 5.5f;

	static readonly int[] DIR_X = { 0, 1, 1, 1, 0, -1, -1, -1 };
	static readonly int[] DIR_Y = { -1, -1, 0, 1, 1, 1, 0, -1 };

	public Motion mPlayer = new Motion();
	public int mState = PlayerState.idle;

	public GameObject ShadowTK2D;
	public NpcFlags Npc_flags;
	public tk2dSprite mEffect;
	public Vector3 mPlayerTitlePos = new Vector3(0, 110, 0);
	public GameObject mZhanShenSpecialTitle;
	public UILabel mTextGangsName;

	public int mHp;
	public int mMaxHp;
	public int mLevel;
	public int mRebornLevel;
	public int mGhostJob;
	public int mGender;
	public int mEquipEffect;

	public bool mSpecialMonster;
	public bool mDisableMagic;
	public bool mDisablePrepare;
	public bool mDisableRun;
	public bool mWalkThrow;
	public bool mHide;
	public bool mMountClose;
	public bool mIsMain;
	public bool mIsMainSlave;
	public bool mMountReady;
	public bool isRelive;

	public bool mMofadunbegin;
	public bool mJZZbegin;
	public bool mKBbegin;
	public DisplayEffectMCOwner JinZhongZhao;
	public DisplayEffectMCOwner KuangBao;
	public GameObject JinZhongZhaoEffect;
	public GameObject KuangBaoEffect;

	public GameMsgReceive _gameMsgReceive;
	public SkillSound _SkillSound;
	public mHeroSound _mHeroSound;
	public AttackSound _AttackSound;

	protected int[] mDress = new int[4];
	protected List<DisplayEffect> mEffects = new List<DisplayEffect>();
	List<tk2dSprite> mTitles = new List<tk2dSprite>();

	// The step being walked: from and to in pixels, and the time spent on it.
	protected bool mMoving;
	protected Vector2 mMoveFrom;
	protected Vector2 mMoveTo;
	protected float mMoveTime;
	protected float mMoveDuration;
	float mActionTime;

	protected virtual void Awake()
	{
		BuildParts();
	}

	/// <summary>
	/// Makes the parts a view did not give: name, shadow, dress sprites, effect sprite, quest mark.
	/// </summary>
	void BuildParts()
	{
		if (mTextName == null)
		{
			mTextName = NewLabel("Name", mPlayerTitlePos);
		}
		if (ShadowTK2D == null)
		{
			ShadowTK2D = NewSprite("Shadow", 1).gameObject;
		}
		if (Clothing_sprite == null)
		{
			Clothing_sprite = NewSprite("Cloth", 0);
		}
		if (Weapon_sprite == null)
		{
			Weapon_sprite = NewSprite("Weapon", -0.1f);
		}
		if (Wing_sprite == null)
		{
			Wing_sprite = NewSprite("Wing", 0.1f);
		}
		if (Mount_sprite == null)
		{
			Mount_sprite = NewSprite("Mount", 0.2f);
		}
		if (mEffect == null)
		{
			mEffect = NewSprite("Effect", -0.5f);
			mEffect.gameObject.SetActive(false);
		}
		if (Npc_flags == null)
		{
			Npc_flags = NewSprite("NpcFlags", -0.2f).gameObject.AddComponent<NpcFlags>();
			Npc_flags.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Puts on a part: 0 cloth, 1 weapon, 2 wing, 3 mount; resource 0 takes it off.
	/// </summary>
	public void Dress(int slot, int resId)
	{
		BuildParts();
		mDress[slot] = resId;
		tk2dSprite sprite = DressSprite(slot);
		if (sprite == null)
		{
			return;
		}
		if (resId != 0)
		{
			sprite.SetSprite(resId.ToString());
		}
		bool shown = resId != 0 && !HideObj && !mHide && !(DisplayMap.PlayerHide && !mIsMain && mObjectType == 501);
		if (slot == 3)
		{
			shown &= mSetectMount && !mMountClose;
		}
		sprite.gameObject.SetActive(shown);
	}

	tk2dSprite DressSprite(int slot)
	{
		switch (slot)
		{
			case 0:
				return Clothing_sprite;
			case 1:
				return Weapon_sprite;
			case 2:
				return Wing_sprite;
			default:
				return Mount_sprite;
		}
	}

	InterGhost FindGhost()
	{
		if (Global.mInterClient == null)
		{
			return null;
		}
		if (mIsMain && Global.mInterClient.mMainCharacter != null)
		{
			return Global.mInterClient.mMainCharacter;
		}
		if (Global.mInterClient.mMap == null)
		{
			return null;
		}
		lock (Global.mInterClient.mMap.mGhosts)
		{
			InterGhost ghost;
			Global.mInterClient.mMap.mGhosts.TryGetValue(mParam.ToString(), out ghost);
			return ghost;
		}
	}

	/// <summary>
	/// Shows the titles the player wears, one sprite each, then lays out the head.
	/// </summary>
	public void ShowTitle()
	{
		InterGhost ghost = FindGhost();
		short[] used = ghost != null ? ghost.mUsedTitles : new short[0];
		while (mTitles.Count < used.Length)
		{
			mTitles.Add(NewSprite("Title" + mTitles.Count, -0.3f));
		}
		for (int i = 0; i < mTitles.Count; i++)
		{
			bool worn = i < used.Length && used[i] != 0;
			if (worn)
			{
				mTitles[i].SetSprite("title_" + used[i]);
			}
			mTitles[i].gameObject.SetActive(worn);
		}
		headgearPos();
	}

	/// <summary>
	/// Stacks what is over the head from the name up: the guild name, the worn titles, then the
	/// war-god title when this player carries it.
	/// </summary>
	public void headgearPos()
	{
		float y = mPlayerTitlePos.y;
		if (mTextName != null)
		{
			mTextName.transform.localPosition = new Vector3(mPlayerTitlePos.x, y, mTextName.transform.localPosition.z);
		}
		if (mTextGangsName != null && mTextGangsName.gameObject.activeSelf)
		{
			y += 24;
			mTextGangsName.transform.localPosition = new Vector3(mPlayerTitlePos.x, y, -1);
		}
		foreach (tk2dSprite title in mTitles)
		{
			if (title.gameObject.activeSelf)
			{
				y += 40;
				title.transform.localPosition = new Vector3(mPlayerTitlePos.x, y, -0.3f);
			}
		}
		GameObject zhanShen = GameMsgReceive.ZhanShenTitle;
		if (zhanShen != null && zhanShen.transform.parent == transform)
		{
			zhanShen.transform.localPosition = new Vector3(26.6f, y + 40, 0);
		}
	}

	public void Show_gangsName(string name, int color)
	{
		if (mTextGangsName == null)
		{
			mTextGangsName = NewLabel("GangsName", mPlayerTitlePos);
		}
		mTextGangsName.text = name;
		mTextGangsName.color = ColorOf(color);
		mTextGangsName.gameObject.SetActive(!string.IsNullOrEmpty(name));
		headgearPos();
	}

	public void SetHP(int hp, int max)
	{
		mHp = hp;
		mMaxHp = max;
	}

	/// <summary>
	/// A green "+N" that floats over the object for a second.
	/// </summary>
	public void Add_HPChangeTips(int change)
	{
		FloatText("+" + change, Color.green);
	}

	/// <summary>
	/// The damage number over the object; a killing blow shows in yellow.
	/// </summary>
	public void Add_Injury(int change, uint attackerId, bool isDie, int flags)
	{
		FloatText("-" + Mathf.Abs(change), isDie ? Color.yellow : Color.red);
	}

	void FloatText(string text, Color color)
	{
		UILabel label = NewLabel("FloatText", new Vector3(0, mPlayerTitlePos.y + 30, -2));
		label.text = text;
		label.color = color;
		Destroy(label.gameObject, 1f);
	}

	public void injury()
	{
		if (mState == State.DIE || mMoving)
		{
			return;
		}
		Act((int)Motion.STATE.INJURY, Motion.ACTION_INJURY);
	}

	public void attack(Eff eff)
	{
		FaceTo(eff);
		Act((int)Motion.STATE.ATTACK, Motion.ACTION_ATTACK);
	}

	public void magic(Eff eff)
	{
		FaceTo(eff);
		Act((int)Motion.STATE.MAGIC, Motion.ACTION_MAGIC);
	}

	void Act(int state, int action)
	{
		StopMoving();
		mState = state;
		mPlayer.Action = action;
		mActionTime = ACTION_TIME;
	}

	void FaceTo(Eff eff)
	{
		DisplayPixesObject target = mOwner != null && eff.paramID != mParam ? mOwner.find_object(eff.paramID) : null;
		if (target != null)
		{
			trun(DirectionTo(target.mLogicPositionX, target.mLogicPositionY));
		}
		else if (eff.paramX != mLogicPositionX || eff.paramY != mLogicPositionY)
		{
			trun(DirectionTo(eff.paramX, eff.paramY));
		}
	}

	/// <summary>
	/// The direction from this object's cell to another cell.
	/// </summary>
	public int DirectionTo(int x, int y)
	{
		int dx = System.Math.Sign(x - mLogicPositionX);
		int dy = System.Math.Sign(y - mLogicPositionY);
		for (int dir = 0; dir < 8; dir++)
		{
			if (DIR_X[dir] == dx && DIR_Y[dir] == dy)
			{
				return dir;
			}
		}
		return mPlayer.Direction;
	}

	public void trun(int dir)
	{
		mPlayer.Direction = dir;
	}

	/// <summary>
	/// Falls dead: the dead action, and a monster's death dust when the game has one.
	/// </summary>
	public void die()
	{
		StopMoving();
		mState = State.DIE;
		mPlayer.Action = Motion.ACTION_DEAD;
		mActionTime = DEAD_TIME;
		if (mObjectType == 502 && _gameMsgReceive != null && _gameMsgReceive.Res_DieEffect != null)
		{
			GameObject go = (GameObject)Instantiate(_gameMsgReceive.Res_DieEffect);
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3(0, 0, -1);
			DisplayDieEffect dieEffect = go.GetComponent<DisplayDieEffect>();
			if (dieEffect != null)
			{
				dieEffect.mTarget = this;
			}
			go.SetActive(true);
		}
	}

	/// <summary>
	/// Stands up again in its dress.
	/// </summary>
	public void relive()
	{
		isRelive = false;
		mState = PlayerState.idle;
		mPlayer.Action = IdleAction();
		for (int slot = 0; slot < mDress.Length; slot++)
		{
			Dress(slot, mDress[slot]);
		}
		if (mTextName != null)
		{
			mTextName.gameObject.SetActive(mTextNameShow || DisplayMap.mShowPlayerName);
		}
	}

	protected int IdleAction()
	{
		return Mounted() ? Motion.ACTION_MOUNT_IDLE : Motion.ACTION_IDLE;
	}

	/// <summary>
	/// Whether it rides: it has a mount, shown, and the mount toggle has not put it away.
	/// </summary>
	bool Mounted()
	{
		return mSetectMount && !mMountClose && mDress[3] != 0;
	}

	/// <summary>
	/// Walks to a neighbouring cell, as the server tells of others.
	/// </summary>
	public void walk(int dir, int x, int y)
	{
		mPlayer.Direction = dir;
		MoveTo(x, y, (int)Motion.STATE.WALK);
	}

	protected void MoveTo(int x, int y, int state)
	{
		mMoveFrom = new Vector2(mPixelPositionX, mPixelPositionY);
		mLogicPositionX = x;
		mLogicPositionY = y;
		mMoveTo = new Vector2(x * CELL_WIDTH, y * CELL_HEIGHT);
		float cells = Mathf.Max(Mathf.Abs(mMoveTo.x - mMoveFrom.x) / CELL_WIDTH, Mathf.Abs(mMoveTo.y - mMoveFrom.y) / CELL_HEIGHT);
		mMoveDuration = STEP_TIME * (state == (int)Motion.STATE.RUN ? cells / 2 : cells);
		mMoveTime = 0;
		mMoving = mMoveDuration > 0;
		mState = state;
		if (Mounted())
		{
			mPlayer.Action = Motion.ACTION_MOUNT_MOVE;
		}
		else
		{
			mPlayer.Action = state == (int)Motion.STATE.RUN ? Motion.ACTION_RUN : Motion.ACTION_WALK;
		}
		if (!mMoving)
		{
			EndStep();
		}
	}

	protected void StopMoving()
	{
		mMoving = false;
	}

	/// <summary>
	/// Stands at once on a cell, playing the given action (0 stand).
	/// </summary>
	public void force_idle(int action, int x, int y)
	{
		StopMoving();
		mState = PlayerState.idle;
		mPlayer.Action = action == 0 ? IdleAction() : action;
		set_position(x, y);
	}

	protected virtual void EndStep()
	{
		mMoving = false;
		mState = PlayerState.idle;
		mPlayer.Action = IdleAction();
	}

	/// <summary>
	/// The cell (or with pixel set, its pixel position) some steps ahead in a direction.
	/// </summary>
	public Vector2 NextPosition(int dir, int steps, bool pixel)
	{
		int x = mLogicPositionX + DIR_X[dir & 7] * steps;
		int y = mLogicPositionY + DIR_Y[dir & 7] * steps;
		return pixel ? new Vector2(x * CELL_WIDTH, y * CELL_HEIGHT) : new Vector2(x, y);
	}

	/// <summary>
	/// A hit while getting on the mount starts the wait again; the mount comes when it ends.
	/// </summary>
	public void StartMountTimer()
	{
		mMountReady = true;
		StopCoroutine("MountTimer");
		StartCoroutine("MountTimer");
	}

	IEnumerator MountTimer()
	{
		yield return new WaitForSeconds(MOUNT_TIME);
		mMountReady = false;
		mSetectMount = true;
	}

	/// <summary>
	/// A click on another creature: a player or monster becomes the hero's target, its status
	/// showing; the hero goes next to an NPC, and the arrival (GameMsgReceive's goto end) talks
	/// to it.
	/// </summary>
	void OnClick()
	{
		DisplayGameObjectMain hero = DisplayMap.mTarget;
		if (hero == null || mIsMain || mState == State.DIE)
		{
			return;
		}
		if (mObjectType == 501 || mObjectType == 502)
		{
			hero.AttackTarget = this;
			Global.uiMsgReceive.OplayerS.OpenOtherPlayer(true, true);
		}
		else if (mObjectType == 500)
		{
			InterGhost ghost = FindGhost();
			int x = mLogicPositionX - System.Math.Sign(mLogicPositionX - hero.mLogicPositionX);
			int y = mLogicPositionY - System.Math.Sign(mLogicPositionY - hero.mLogicPositionY);
			DisplayMap.CrossAutoFindRoad(Global.mInterClient.mMap.mMap_ID, x, y, ghost != null ? ghost.mName : mName, 0, false);
		}
	}

	public void add_effect(DisplayEffect effect)
	{
		if (!mEffects.Contains(effect))
		{
			mEffects.Add(effect);
		}
	}

	public void remove_effect(DisplayEffect effect)
	{
		mEffects.Remove(effect);
	}

	/// <summary>
	/// A copy of the effect sprite on this object, scaled, for an effect to play on.
	/// </summary>
	public tk2dSprite CloneEffect(float scale)
	{
		GameObject go = (GameObject)Instantiate(mEffect.gameObject);
		go.transform.parent = transform;
		go.transform.localPosition = mEffect.transform.localPosition;
		go.transform.localScale = mEffect.transform.localScale * scale;
		go.SetActive(true);
		return go.GetComponent<tk2dSprite>();
	}

	protected override void Update()
	{
		base.Update();
		if (mMoving)
		{
			mMoveTime += Time.deltaTime;
			float t = Mathf.Min(1f, mMoveTime / mMoveDuration);
			SetPixelPosition((int)(mMoveFrom.x + (mMoveTo.x - mMoveFrom.x) * t), (int)(mMoveFrom.y + (mMoveTo.y - mMoveFrom.y) * t));
			if (t >= 1f)
			{
				EndStep();
			}
		}
		else if (mActionTime > 0)
		{
			mActionTime -= Time.deltaTime;
			if (mActionTime <= 0)
			{
				if (mState == State.DIE)
				{
					if (isRelive)
					{
						relive();
					}
				}
				else
				{
					mState = PlayerState.idle;
					mPlayer.Action = IdleAction();
				}
			}
		}
		if (Mount_sprite != null && Clothing_sprite != null && Clothing_sprite.gameObject.activeSelf)
		{
			Mount_sprite.gameObject.SetActive(Mounted());
		}
		// The lasting golden bell and rage loops go when their status ends.
		if (JinZhongZhao != null && !mJinZhongZhao)
		{
			JinZhongZhao.DestroyTheEnd();
			JinZhongZhao = null;
			Destroy(JinZhongZhaoEffect);
			mJZZbegin = false;
		}
		if (KuangBao != null && !mKuangBao)
		{
			KuangBao.DestroyTheEnd();
			KuangBao = null;
			Destroy(KuangBaoEffect);
			mKBbegin = false;
		}
		foreach (DisplayEffect effect in mEffects.ToArray())
		{
			effect.TheUpdate();
		}
	}
}
