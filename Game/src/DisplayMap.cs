using UnityEngine;
using System.Collections.Generic;
using AFEngine;
using InterMsg;
using InterSource;

/// <summary>
/// The map being played: its layer of objects, the hero (mTarget), the portals to other maps, the
/// display options, and the state of finding a road, auto fight and collecting that the scripts
/// share.
/// </summary>
public static class DisplayMap
{
	public enum ConnectState
	{
		NONE = 0,
		CONNECTING = 1,
		LOGIN = 2,
		SELECT_CHARACTER = 3,
		PLAY_GAME = 4,
		ENTER_ERROR = 5,
	}

	public static int mWidth;
	public static int mHeight;
	public static tk2dSpriteCollectionData GameItem;
	public static string mMapFile = string.Empty;
	public static int mWeather;

	/// <summary>
	/// Portals of the map: the cell that leads to each other map, by its name.
	/// </summary>
	public static Dictionary<string, Vector2> mMapconnVDD = new Dictionary<string, Vector2>();
	public static NetLoaderMaster mVDDLoader;
	public static NetLoaderMaster mVDDPreLoader;
	public static DisplayAnimLoader mAnimLoader = new DisplayAnimLoader();
	public static DisplayAnim mMonsterDieAnimLoader;

	public static DisplayGameObjectMain mTarget;
	public static DisplayLayer mLayerMid;
	public static PlantLoading mPlantLoading;

	/// <summary>
	/// A direction the player asked for while the hero was busy (-1 none).
	/// </summary>
	public static int mRundir = -1;

	public static bool mShowOtherPlayer = true;
	public static bool PlayerHide;
	public static bool mShowPlayerName = true;
	public static int mShowPlayerNum = -1;
	public static bool mShowXunzhang;

	public static string mLastTarget = string.Empty;
	public static string mLastFindTargetName = string.Empty;
	public static uint mLastFindTargetID;
	public static string mLastFindMap = string.Empty;
	public static int mLastFindMapX;
	public static int mLastFindMapY;
	public static int mWalk;
	public static uint mMonTarget;
	public static uint mPickUpItemID;
	public static int mIsPickUpItem;
	public static string mTmzcState = string.Empty;

	public static bool mIsOutHookPoint;
	public static bool mOneAttack;
	public static int mOneSkill;
	public static int mAutoFightState;
	public static bool mIsCrossAuto;
	public static bool mIsStopDoingSth;
	public static bool mIsDoingTask;
	public static bool mIsDoTask;
	public static bool mIsCollecting;
	public static bool mStartAutoFight;
	public static bool mStartFindTarget;
	public static bool mIsDelayTalk;
	public static bool mUseSkillNowFlag;
	public static bool mUpdatePos;
	public static bool mFlyToFight;
	public static bool ChangeMapLoading;
	public static bool initflag;
	public static bool mIsAutoLogin;
	public static bool mIsFirstInGame = true;
	public static bool ChangeCameraSize;
	public static bool CouldUseFeiXie;
	public static float GameCameraSize = 1f;
	public static int mConnectState;
	public static int mMallState;

	/// <summary>
	/// Enters a map: a new layer, and the hero made from the main character on the given cell.
	/// </summary>
	public static void entermap(string mapFile, int weather, NetLoaderMaster loader, int heroX, int heroY)
	{
		mMapFile = mapFile;
		mWeather = weather;
		mVDDLoader = loader;
		mVDDPreLoader = loader;
		mLayerMid = new DisplayLayer();

		GameMsgReceive receive = Global.mGameReceive.GetComponent<GameMsgReceive>();
		GameObject go = new GameObject("MainPlayer");
		go.transform.parent = receive.otherPlayerParent.transform;
		go.transform.localScale = Vector3.one;
		DisplayGameObjectMain hero = go.AddComponent<DisplayGameObjectMain>();
		InterGhost me = Global.mInterClient.mMainCharacter;
		hero._gameMsgReceive = receive;
		hero._hookController = receive._hookController;
		hero.mParam = me.mID;
		hero.mID = me.mID;
		hero.mName = me.mName;
		hero.mGhostJob = Global.mInterClient.mMainCharacter.mJob;
		hero.mGender = Global.mInterClient.mMainCharacter.mGender;
		hero.mLevel = me.mLevel;
		hero.mRebornLevel = me.mRebornLevel;
		hero.mEquipEffect = me.mEquipEffect;
		hero.mTeXiao = me.mTeXiao;
		hero.mTextNameShow = true;
		hero.mSetectMount = me.mMount != 0;
		hero.Dress(0, me.mCloth);
		hero.Dress(1, me.mWeapon);
		hero.Dress(2, me.mWing);
		hero.Dress(3, me.mMount);
		hero.set_position(heroX, heroY);
		hero.mPlayer.Direction = me.mDir;
		hero.mPlayer.Action = me.mMount != 0 ? Motion.ACTION_MOUNT_IDLE : Motion.ACTION_IDLE;
		hero.SetHP(me.mHp, me.mMaxHp);
		mLayerMid.add_object(hero);
		SetGhostName(me, hero);
		hero.ShowTitle();
		mPlantLoading = go.AddComponent<PlantLoading>();
		mTarget = hero;
		mRundir = -1;
		initflag = true;
		ChangeMapLoading = false;
		mConnectState = (int)ConnectState.PLAY_GAME;
	}

	/// <summary>
	/// Empties the map: every object but the hero leaves the layer and, when destroyObjects is
	/// set, is destroyed; the portals are forgotten.
	/// </summary>
	public static void CleanData(bool destroyObjects)
	{
		if (mLayerMid != null)
		{
			foreach (DisplayPixesObject obj in mLayerMid.Objects())
			{
				if (obj == null || obj == mTarget)
				{
					continue;
				}
				mLayerMid.remove_object(obj);
				if (destroyObjects)
				{
					Object.Destroy(obj.gameObject);
				}
			}
		}
		mMapconnVDD.Clear();
		mIsCollecting = false;
		mStartAutoFight = false;
		mStartFindTarget = false;
	}

	/// <summary>
	/// Leaves the world: the game's messages still waiting are dropped, the map is emptied, the
	/// hero goes, and the next entermap is a first entry.
	/// </summary>
	public static void DestroyTheEnd(bool destroyObjects)
	{
		Global.mGameReceive.GetComponent<GameMsgReceive>().DestroyedTheEnd();
		CleanData(destroyObjects);
		if (mTarget != null)
		{
			mTarget.DestroyTheEnd(true);
			if (destroyObjects)
			{
				Object.Destroy(mTarget.gameObject);
			}
		}
		mTarget = null;
		mLayerMid = null;
		mPlantLoading = null;
		initflag = false;
		mAutoFightState = 0;
		mIsCrossAuto = false;
		mIsDoingTask = false;
		mIsDoTask = false;
		mLastTarget = string.Empty;
		mLastFindTargetName = string.Empty;
		mLastFindTargetID = 0;
		mLastFindMap = string.Empty;
		mRundir = -1;
	}

	public static void SetMapconnData(string desMap, int fromX, int fromY)
	{
		mMapconnVDD[desMap] = new Vector2(fromX, fromY);
	}

	/// <summary>
	/// The name over a creature as its ghost has it: the text after "||" when there is one, in the
	/// ghost's name colour (white when it has none), with its level and guild refreshed.
	/// </summary>
	public static void SetGhostName(InterGhost ghost, DisplayObjectPlayer obj)
	{
		if (ghost == null || obj == null)
		{
			return;
		}
		int b = ghost.mName.IndexOf("||");
		string name = (b == -1) ? ghost.mName : ghost.mName.Substring(b + 2);
		obj.mLevel = ghost.mLevel;
		obj.mRebornLevel = ghost.mRebornLevel;
		obj.SetName(name, ghost.mNameColor != 0 ? ghost.mNameColor : 16777215, false);
		obj.headgearPos();
	}

	/// <summary>
	/// Goes to a cell of a map, by way of the portal to that map when it is another one (no known
	/// portal: no trip); with flyToFight the hero may be flown there (CouldUseFeiXie).
	/// </summary>
	public static void CrossAutoFindRoad(string map, int x, int y, string target, int walk, bool flyToFight)
	{
		mLastFindMap = map;
		mLastFindMapX = x;
		mLastFindMapY = y;
		mLastFindTargetName = target;
		mWalk = walk;
		mFlyToFight = flyToFight;
		CouldUseFeiXie = flyToFight;
		if (mTarget == null || Global.mInterClient == null || Global.mInterClient.mMap == null)
		{
			return;
		}
		mIsCrossAuto = true;
		if (Global.mInterClient.mMap.mMap_ID == map || Global.mInterClient.mMap.mName == map)
		{
			mTarget.Goto(x, y, walk);
			return;
		}
		Vector2 portal;
		if (mMapconnVDD.TryGetValue(map, out portal))
		{
			mTarget.Goto((int)portal.x, (int)portal.y, walk);
		}
		else
		{
			mIsCrossAuto = false;
		}
	}

	/// <summary>
	/// Whether an object is out of talking reach of the hero (more than 8 cells), or gone.
	/// </summary>
	public static bool IsTooFar(uint id)
	{
		if (mTarget == null || mLayerMid == null)
		{
			return true;
		}
		DisplayPixesObject obj = mLayerMid.find_object(id);
		if (obj == null)
		{
			return true;
		}
		return Mathf.Abs(obj.mLogicPositionX - mTarget.mLogicPositionX) > 8 || Mathf.Abs(obj.mLogicPositionY - mTarget.mLogicPositionY) > 8;
	}

	/// <summary>
	/// Hides the other players and pets (not the hero's own), or shows again those that the cap
	/// does not hide.
	/// </summary>
	public static void HidePlayer(bool hide)
	{
		PlayerHide = hide;
		if (mLayerMid == null)
		{
			return;
		}
		foreach (DisplayPixesObject obj in mLayerMid.UnHideObjs.Values)
		{
			DisplayObjectPlayer player = obj as DisplayObjectPlayer;
			if (player == null || player.mIsMain || player.mIsMainSlave)
			{
				continue;
			}
			player.Clothing_sprite.gameObject.SetActive(!hide);
			player.Weapon_sprite.gameObject.SetActive(!hide);
			player.Wing_sprite.gameObject.SetActive(!hide);
			player.Mount_sprite.gameObject.SetActive(!hide && player.mSetectMount);
		}
	}
}
