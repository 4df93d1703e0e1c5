/*
 * Receives game-server messages through a locked queue that other threads may fill, and applies
 * them on the main thread in Update to the map view kept in DisplayMap. It creates display objects
 * for nearby ghosts, moves, injures, kills and revives them, plays skill and status effects, and
 * drives NPC talk and path-finding state. In the shown code, interTogame is the only method that
 * enqueues. Update drains the queue each frame and switches on msgType to the process methods,
 * which read shared ghost data from Global.mInterClient.mMap.mGhosts while holding a lock on that
 * dictionary. Meet messages are not shown at once: they go into MeetList, and the MapMeet
 * coroutine shows one per frame. uiTogame handles UI commands directly, and its case 0 must run
 * before the enter message, because processEnterOK reads netloaderM and EnterGame uses heroname.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using AFEngine;
using InterMsg;
using InterSource;

/// <summary>
/// This class receives game-server messages through a locked queue and applies them to the map
/// view, one message at a time, in Update.
/// </summary>
public class GameMsgReceive : MonoBehaviour
{
	/// <summary>
	/// The CameraEffect component on this camera decides, in processMapMeet, whether an NPC sound
	/// plays at once or is deferred while the loading effect is showing.
	/// </summary>
	public Camera GameCamera;

	/// <summary>
	/// otherPlayerPrefab is cloned once per displayed ghost other than dropped items, and each
	/// clone is parented under otherPlayerParent.
	/// </summary>
	public GameObject otherPlayerPrefab;
	/// <summary>
	/// MapItemTK2D is cloned for each dropped item (ghost type 503). These clones are also parented
	/// under otherPlayerParent.
	/// </summary>
	public GameObject MapItemTK2D;
	/// <summary>
	/// Every ghost clone and item clone is placed under this object, so CleanPlayerItem can tear
	/// down a whole map's objects by destroying its children.
	/// </summary>
	public GameObject otherPlayerParent;

	/// <summary>
	/// This is static, so the pooled copy made by InitObjBegin is shared by every instance and
	/// created only once.
	/// </summary>
	private static GameObject mAttackEffectSource = null;
	/// <summary>
	/// Loaded from Resources in Awake. CloneAttackEffect makes fresh copies from this asset, so it
	/// must be loaded before any clone is requested.
	/// </summary>
	public static GameObject Res_AttackEffect;

	/// <summary>
	/// Awake overwrites this with the XmlDataParse component on the same GameObject, so any value
	/// set in the inspector is replaced.
	/// </summary>
	public XmlDataParse _xmlDataParse;
	
	public UIMsgReceive mUIMsgRec;

	public GameObject mLoadText;
	public GameObject mMapResLoadText;
	
	private GameObject mObjectSource;	
	private GameObject mItemSource;

	public static Transform PoorTransform;
	public static Transform ShadowPoor;

	public NetLoaderMaster netloaderM;
	/// <summary>
	/// A non-generic queue of Msgparam objects. Every read and write takes a lock on the queue
	/// itself, because interTogame can be called while Update is draining it.
	/// </summary>
	private Queue queue = new Queue();
	/// <summary>
	/// Holds boxed ghost IDs that are waiting to be shown. processMapMeetAddQueue appends them,
	/// MapMeet removes them from the front, and both map enter and map leave clear the list.
	/// </summary>
	public List<object> MeetList = new List<object>();
	/// <summary>
	/// Set from the UI login command in uiTogame case 0, and passed to EnterGame when the queued
	/// 12289 message is handled in Update.
	/// </summary>
	private string heroname = string.Empty;
	/// <summary>
	/// Set to true when uiTogame starts a new connection. processEnterOK and map entry set it back
	/// to false.
	/// </summary>
	public bool enterflag = false;

	/// <summary>
	/// MapMeet increments this every frame, and Update resets it every 3 seconds. A value of 0 at
	/// the check means the coroutine has stopped.
	/// </summary>
	private int MapMeetPing = 0;
	private float MapMeetPingTime = 0f;	
	/// <summary>
	/// A single shared title object. SetPlayerTitle moves it to the current holder, and map change
	/// destroys it. ZhanShenID and ZhanShenName record who holds it.
	/// </summary>
	public static GameObject ZhanShenTitle;
	public static uint ZhanShenID = 0;
	public static string ZhanShenName = string.Empty;

	public BuffController Buff;
	public static float GameScale;

	
	public SkillSound _SkillSound;
	public mHeroSound _mHeroSound;
	public AttackSound _AttackSound;
	public LevelUpHDTSSound _LevelUpHDTSSound;
	public DengLuSound _DengLuSound;
	public TenLoopSound _TenLoopSound;
	public MonsterSound _MonsterSound;
	public DropItemSound _DropItemSound;

	public NpcMap mNpcMap;
	public GameObject LittlePlayer;

	public tk2dSpriteCollectionData GameItem;

	public GameObject Res_Paralysis;

	public GameObject Res_DieEffect;

	public HookController _hookController;


	public GameObject Crit;

	/// <summary>
	/// These four fields make up the NPC talk state. processMapMeet and processGotoEnd set them,
	/// Update watches them, and NpcTalkOver resets them.
	/// </summary>
	public bool TalkToNpc;
	public DisplayPixesObject mTalkNpc;
	public string LastFindNpcName = string.Empty;
	public uint LastFindNpcID = 0;

	public GameObject littleMapCamera;
	/// <summary>
	/// StartMountTimer sets this to false, and MountTimer sets it back to true 5.5 seconds after
	/// the latest call.
	/// </summary>
	public bool mCanMount = true;

	/// <summary>
	/// The hero HP from the previous processHpMpChange call. It is used only to tell whether HP
	/// went up.
	/// </summary>
	int LastMainCharacterHP = 0;
	/// <summary>
	/// The camera size that was active before entering an fb1 or fb2 map, kept so it can be
	/// restored when a normal map is entered.
	/// </summary>
	float LastGameCameraSize = 0f;
	/// <summary>
	/// Runs before Start. It publishes this GameObject through Global.mGameReceive and subscribes
	/// processEnterOK. The scene objects named Poor and ShadowPoor must exist, or reading
	/// .transform fails.
	/// </summary>
	void Awake()
	{
		Global.mGameReceive = this.gameObject;
		_xmlDataParse = GetComponent<XmlDataParse>();

		InterSourceEvent.ENTERGAMEOK += processEnterOK;

		PoorTransform = GameObject.Find("Poor").transform;
		ShadowPoor = GameObject.Find("ShadowPoor").transform;
		Res_AttackEffect = (GameObject)Resources.Load("GameController/Player/AttactEffect", typeof(GameObject));
		RegisterGameEvent();
	}

	/// <summary>
	/// Subscribes to MsgDispatch events. The string key SkillTest routes to TestSkillEffect.
	/// </summary>
	void RegisterGameEvent()
	{
		//GameEvent分发
		MsgDispatch.AddListener(MSG_KIND.UPDATE_USED_TITLE, processTitleUsed);
		MsgDispatch.AddListener("SkillTest", TestSkillEffect);
	}

	// Use this for initialization
	void Start()
	{
		// The object is scaled by 1 / screen height, so pixel units fit the screen. For example, a
		// height of 720 gives about 0.00139.
		GameScale = 1f / Screen.height;
		// Uniform scaling means a child placed at pixel coordinates lands at the matching screen
		// height. For example, y = 360 on a 720-pixel screen maps to 0.5.
		this.transform.localScale = new Vector3(GameScale, GameScale, GameScale);
		DisplayMap.mHeight = Screen.height;
		DisplayMap.mWidth = Screen.width;
		DisplayMap.GameItem = GameItem;
		// The coroutine is started by name so that Update can stop and restart it by the same
		// name. StopCoroutine with a string stops only coroutines that were started with a string.
		StartCoroutine("MapMeet");

	}

	/// <summary>
	/// Makes one inactive pooled copy each of the player prefab, the attack effect and the item
	/// prefab. Repeated calls create nothing new, because InstantiateWithSource skips fields that
	/// are already filled.
	/// </summary>
	void InitObjBegin()
	{
		InstantiateWithSource(ref mObjectSource, otherPlayerPrefab);
		InstantiateWithSource(ref mAttackEffectSource, Res_AttackEffect);

		InstantiateWithSource(ref mItemSource, MapItemTK2D);
	}

	/// <summary>
	/// The object is created only when obj is still null. Each copy is parked under the pool and
	/// left inactive.
	/// </summary>
	void InstantiateWithSource(ref GameObject obj, GameObject source)
	{
		if (obj != null)
			return;

		obj = GameObject.Instantiate(source);
		obj.transform.parent = PoorTransform;
		obj.SetActive(false);
	}
	/// <summary>
	/// Tracks every clone made by CloneAttackEffect. Clones destroyed by the 3-second timer stay in
	/// the list as destroyed references until ClearAttackEffectList runs, which is why that method
	/// checks each entry first.
	/// </summary>
	static List<GameObject>effectMapFlyList= new List<GameObject>();
	public static void ClearAttackEffectList()
	{
		// A destroyed entry compares equal to null in Unity, so it is skipped. Clear then empties
		// the list whether or not each entry was alive.
		for(int i=0;i<effectMapFlyList.Count;i++)
		{
			if(effectMapFlyList[i]!=null)
				GameObject.Destroy(effectMapFlyList[i]);
		}
		effectMapFlyList.Clear();
	}
	/// <summary>
	/// Unity's bool conversion is false both for null and for an object that is already destroyed,
	/// so both cases return without calling Destroy.
	/// </summary>
	public static void DestroyAttackEffect(GameObject obj)
	{
		if (!obj)
			return;
		
		GameObject.Destroy(obj);
	}
	/// <summary>
	/// Each clone is tracked in effectMapFlyList. By default, the clone also destroys itself after
	/// 3 seconds.
	/// </summary>
	public static GameObject CloneAttackEffect(bool needAutoDestroy = true)
	{ 
		// This method is static, so it reaches a MonoBehaviour through
		// Global.uiMsgReceive._gameMsgReceive to run the delay coroutine. That reference must be
		// set before an auto-destroyed clone is requested.
		GameObject go = GameObject.Instantiate(Res_AttackEffect);
		effectMapFlyList.Add(go);
		go.SetActive(true);
		if (needAutoDestroy)
			Global.uiMsgReceive._gameMsgReceive.DelayToDestroyEffect(go);
		return go;
	}

	/// <summary>
	/// The coroutine runs on this component, so disabling or destroying it stops pending delayed
	/// destroys.
	/// </summary>
	public void DelayToDestroyEffect(GameObject effect)
	{
		StartCoroutine(DelayToDestroyEffectImpl(effect));
	}

	/// <summary>
	/// The effect may already be gone, for example after ClearAttackEffectList, so it is checked
	/// before Destroy.
	/// </summary>
	IEnumerator DelayToDestroyEffectImpl(GameObject effect)
	{
		yield return new WaitForSeconds(3);
		if (!effect)
			yield break;
		GameObject.Destroy(effect);
	}

	/// <summary>
	/// Only the references are dropped here. The loading objects themselves are not destroyed by
	/// this method.
	/// </summary>
	public void DestroyLoadingBar()
	{
		mLoadText = null;
		mMapResLoadText = null;
	}

	/// <summary>
	/// Messages still waiting for the old connection are dropped before it is released.
	/// </summary>
	public void DestroyedTheEnd()
	{
		lock (queue)
		{
			queue.Clear();
		}
		netloaderM = null;
	}

	/// <summary>
	/// The enter message is queued rather than handled here, so EnterGame runs from Update along
	/// with the other messages.
	/// </summary>
	public void processEnterOK(object param)
	{
		// netloaderM must be non-null at this point. uiTogame case 0 creates it before the
		// connection can report that the game was entered.
		DisplayMap.mMapconnVDD = netloaderM.mMapconnVDD;
		Msgparam msgparam = new Msgparam();
		// The type 12289 matches the first case in Update, which calls EnterGame with the stored
		// hero name.
		msgparam.msgType = 12289;
		msgparam.param = param;
		interTogame(msgparam);
		enterflag = false;
		DestroyLoadingBar();
	}

	//***********************************************
	public void uiTogame(object obj)
	{
		// UI commands are handled at once on the calling thread rather than queued. Cases 256 to
		// 261 first forward the command to UI listeners under a key of "ui" plus the UIMsgType
		// value, and then apply it to the hero.
		Msgparam msgparam = (Msgparam)obj;
		switch (msgparam.msgType)
		{
			// Case 0 starts a fresh connection. It empties the queue and releases the old loader,
			// unloads unused assets, forces a collection, and then creates and initialises a new
			// NetLoaderMaster.
			case 0:
			{
					heroname = msgparam.param.ToString();
					DestroyedTheEnd();
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
					this.netloaderM = new NetLoaderMaster();
					netloaderM.TheInit("","1.0","192.168.1.1");
					enterflag = true;
					break;
				}

			// The param is unboxed to int inside attack, so it must be a boxed int.
			case 256:
			{
					MsgDispatch.SendMsg("ui" + UIMsgType.ATTACK, msgparam.param, false);
					attack(msgparam.param);

					break;
				}

			case 257:
			{
					MsgDispatch.SendMsg("ui" + UIMsgType.DIE, msgparam.msgDirection, false);
					die(msgparam.msgDirection);
					break;
				}

			case 258:
			{
					// Unlike the other cases, idle receives the param cast to
					// DisplayGameObjectMain, so a param of any other type throws here.
					idle((DisplayGameObjectMain)msgparam.param, msgparam.msgDirection);
					break;
				}
			case 259:
			{
					MsgDispatch.SendMsg("ui" + UIMsgType.MAGIC, msgparam.msgDirection, false);
					magic(msgparam.msgDirection);
					break;
				}

			case 260:
			{
					MsgDispatch.SendMsg("ui" + UIMsgType.RUN, msgparam.msgDirection, false);
					run(msgparam.msgDirection);
					break;
				}

			case 261:
			{
					MsgDispatch.SendMsg("ui" + UIMsgType.WALK, msgparam.msgDirection, false);
					walk(msgparam.msgDirection);
					break;
				}

			case 768:
			{
					break;
				}

			case 769:
			{
					break;
				}

			// Effects sent from the UI are played at once through processPlay_Effect and are not
			// queued.
			case 1024:
				{
					
					processPlay_Effect(msgparam.param);
					break;
				}
		
		}

	}

	//********************************************
	void gameTogame(System.Object obj)
	{

	}

	//********************************************


	public void interTogame(System.Object obj)
	{
		// Safe to call from any thread, since the only shared state it touches is the queue, under
		// its own lock. Messages are handled in the order they arrive.
		lock (queue)
		{
			queue.Enqueue(obj);
		}
	}
	/// <summary>
	/// Destroy takes effect at the end of the frame, so childCount and the child indexes stay
	/// stable while this loop runs. Every child is reached.
	/// </summary>
	public void CleanPlayerItem()
	{
		for(int i=0;i<otherPlayerParent.transform.childCount;i++)
			GameObject.Destroy(otherPlayerParent.transform.GetChild(i).gameObject);
	}

	IEnumerator SkillSlave()
	{
		// About 1.5 s after login or revival, a hero whose mJob is 102 and who still exists tries
		// to summon. After another 1.5 s, SetFirstGetTask clears mIsFirstOpenTask, about 3 s after
		// the start.
		yield return new WaitForSeconds(1.5f);
		if (DisplayMap.mTarget != null && (Global.mInterClient.mMainCharacter.mJob == 102))
		{
			_hookController.CheckToUesZhaoHuan();
		}
		StartCoroutine(SetFirstGetTask());
	}

	IEnumerator SetFirstGetTask()
	{
		yield return new WaitForSeconds(1.5f);
		XmlDataParse.mIsFirstOpenTask = false;
	}

	void attack(object param)
	{
		// Unlike run and walk, this does not check DisplayMap.mTarget for null. The param is
		// unboxed as int.
		DisplayMap.mTarget.AttackButton((int)param);
	}

	void die(int msgDirection)
	{

	}

	void idle(DisplayGameObjectMain go, int msgDirection)
	{
		
	}

	void magic(int msgDirection)
	{

	}

	/// <summary>
	/// While the hero is busy, the direction is stored in mRundir to be used later. Only an idle
	/// hero starts running at once.
	/// </summary>
	void run(int msgDirection)
	{
		if (DisplayMap.mTarget == null)
			return;

		if (DisplayMap.mTarget.mState != PlayerState.idle)
			DisplayMap.mRundir = msgDirection;
		else
			DisplayMap.mTarget.run(msgDirection);
	}

	void walk(int msgDirection)
	{
		// The toast is closed even when there is no hero, because this call comes before the null
		// check.
		mUIMsgRec.CloseToastWhenFarFromNPC();

		if (DisplayMap.mTarget == null)
			return;
		if (DisplayMap.mTarget.mState != PlayerState.idle)
			DisplayMap.mRundir = msgDirection;
		else
			DisplayMap.mTarget.walk(msgDirection);
	}

	void processMapConn(object param)
	{
		// The target map name and the from coordinates are handed to DisplayMap, which keeps them
		// for the coming map connection.
		InterMapConn msg = param as InterMapConn;
		DisplayMap.SetMapconnData(msg.mDesMapName, msg.mFromX, msg.mFromY);
	}

	/// <summary>
	/// IDs are kept boxed, and MapMeet matches them to mGhosts keys through ToString. A duplicate
	/// ID is ignored.
	/// </summary>
	void processMapMeetAddQueue(object param)
	{
		// A hard cast, so param must be an InterGhost. Only its ID is kept. MapMeet later reads
		// the current ghost data from mGhosts.
		InterGhost ghost = (InterGhost)param;
		if (!MeetList.Contains(ghost.mID))
		{
			MeetList.Add(ghost.mID);
		}
	}

	/// <summary>
	/// An ID still waiting in MeetList was never displayed, so removing it is enough. An ID that is
	/// not waiting is already on screen and is torn down through processMapBye.
	/// </summary>
	void processMapDequeue(object param)
	{
		if (MeetList.Contains(param))
		{
			MeetList.Remove(param);
		}
		else
		{
			processMapBye(param);
		}
	}

	// 每帧最多显示一个附近的角色
	IEnumerator MapMeet()
	{
		// Only the head of MeetList is tried each frame. If its ID is not yet in mGhosts, it stays
		// at the head and is retried on the next frame, and entries behind it wait.
		InterGhost ghost = null;
		while (true)
		{
			// Each frame bumps this counter. Update reads it to tell whether this coroutine is
			// still running.
			MapMeetPing++;
			if (MeetList.Count > 0 && Global.mInterClient != null && Global.mInterClient.mMap != null)
			{
				lock (Global.mInterClient.mMap.mGhosts)
				{
					string key = MeetList[0].ToString();
					if (Global.mInterClient.mMap.mGhosts.ContainsKey(key))
					{
						ghost = Global.mInterClient.mMap.mGhosts[key];
						if (ghost != null)
						{
							processMapMeet(ghost);
						}
						// The entry is removed even when the stored ghost is null, so a null ghost
						// cannot block the list.
						MeetList.Remove(MeetList[0]);
					}
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Builds the display object for one ghost. Types 503 (dropped items) and everything else
	/// except 999 take separate paths, and a ghost of type 999 gets no object here. Branches by
	/// mType decide layer registration, name style, hide rules and buffs.
	/// </summary>
	void processMapMeet(object param)
	{
		if (param == null)
			return;
		InterGhost ghost = param as InterGhost;
		// An ID that is already in the mid layer is not created again.
		if (DisplayMap.mLayerMid != null && DisplayMap.mLayerMid.find_object(ghost.mID) != null)
			return;

		// The common setup below (prefab clone, dress, title, name, position) is done for every
		// non-item ghost before the per-type branches.
		if (ghost.mType != 503 && ghost.mType != 999)
		{
			GameObject go = GameObject.Instantiate(otherPlayerPrefab);
			DisplayObjectPlayer player = go.GetComponent<DisplayObjectPlayer>();
			go.transform.parent = otherPlayerParent.transform;
			go.transform.localScale = Vector3.one;
			if (ghost.mNameHeight > 0)
			{
				player.mPlayerTitlePos = new Vector3(player.mPlayerTitlePos.x, ghost.mNameHeight, player.mPlayerTitlePos.z);
			}
			player._gameMsgReceive = this;
			player.mParam = ghost.mID;
			player.mEquipEffect = ghost.mEquipEffect;
			player.mObjectType = ghost.mType;
			// Dress slots 0 to 3 take the cloth, weapon, wing and mount IDs in that order.
			// processPlayerChange uses the same order when equipment changes.
			player.Dress(0, ghost.mCloth);
			player.Dress(1, ghost.mWeapon);
			player.Dress(2, ghost.mWing);
			player.Dress(3, ghost.mMount);
			player.ShowTitle();
			player.gameObject.SetActive(true);
			DisplayMap.SetGhostName(ghost, player);
			player.set_position(ghost.mX, ghost.mY);
			// This is the default name size. Types 502 and 500 lower it to 34 in their branches.
			player.mTextName.fontSize = 36;

			// Type 502 branch: the object is added to the mid layer, and magic, prepare and run
			// are turned off. A special monster turns magic back on and may get its own title
			// object, separate from the shared ZhanShenTitle.
			if (ghost.mType == 502)
			{
				player.mTeXiao = ghost.mTeXiao;
				player.mTextName.fontSize = 34;
				DisplayMap.mLayerMid.add_object(player);
				player.mLevel = ghost.mLevel;
				player.mDisableMagic = true;
				player.mDisablePrepare = true;
				player.mDisableRun = true;
				player.ShadowTK2D.SetActive(true);
				player.mWalkThrow = Global.mInterClient.mMap.IsInSafeArea(ghost.mX, ghost.mY);
				// For a name that contains the listed text, digits are stripped and the name is
				// drawn with the fixed colour, and the label shows mKingGuild.
				if (ghost.mName.Contains("守护神兽"))
				{
					// This removes every digit from 0 to 9 from the name before it is shown.
					for (int digit = 0; digit < 10; digit++)
					{
						ghost.mName = ghost.mName.Replace(digit.ToString(), string.Empty);
					}
					player.mName = ghost.mName;
					player.SetName(player.mName, 16745472, false);
					player.Show_gangsName(Global.mInterClient.mKingGuild, 16777215);
				}
				player.mSpecialMonster = ghost.mSpecialMonster;
				if (player.mSpecialMonster)
				{
					player.mDisableMagic = false;
					if (ghost.mZhanShenSpecial == 1)
					{
						// A per-object title, placed at the same local offset as the shared title
						// in SetPlayerTitle.
						player.mZhanShenSpecialTitle = (GameObject)Instantiate(Resources.Load("GameController/Player/ZhanShenTitle"));
						player.mZhanShenSpecialTitle.transform.parent = player.gameObject.transform;
						player.mZhanShenSpecialTitle.transform.localPosition = new Vector3(26.6f, 120f, 0f);
						player.mZhanShenSpecialTitle.transform.localScale = new Vector3(1f, 1f, 1f);
					}
				}
				// This runs after add_object, because processPlayer_Buff finds the object through
				// find_object. Called earlier, it would find nothing and apply no status visuals.
				processPlayer_Buff(player.mParam);
			}
			else if (ghost.mType == 505)
			{
				DisplayMap.mLayerMid.add_object(player);
				player.mName = ghost.mName;
				player.mID = ghost.mID;
				player.mDisableMagic = true;
				player.mDisablePrepare = true;
				player.mDisableRun = true;
				player.ShadowTK2D.SetActive(true);
				player.mWalkThrow = Global.mInterClient.mMap.IsInSafeArea(ghost.mX, ghost.mY);
			}
			else if (ghost.mType == 507)
			{
				DisplayMap.mLayerMid.add_object(player);
				player.mDisableMagic = true;
				player.mDisablePrepare = true;
				player.mDisableRun = true;
				player.ShadowTK2D.SetActive(false);
				player.mWalkThrow = Global.mInterClient.mMap.IsInSafeArea(ghost.mX, ghost.mY);
			}
			else if (ghost.mType == 501)
			{
				player.mTeXiao = ghost.mTeXiao;
				player.mID = ghost.mID;
				player.mName = ghost.mName;
				player.mGhostJob = ghost.mGhostJob;
				player.mGender = ghost.mGhostGender;
				player.mLevel = ghost.mLevel;
				player.mRebornLevel = ghost.mRebornLevel;
				player.mHide = !DisplayMap.mShowOtherPlayer;
				player.ShadowTK2D.SetActive(true);
				player.mMountClose = false;
				// A value of -1 means there is no cap. Otherwise, once the visible count reaches
				// the cap, new players and slaves get HideObj set, and their equipment sprites are
				// turned off.
				if (DisplayMap.mShowPlayerNum != -1 && DisplayMap.mLayerMid.UnHideObjs.Count >= DisplayMap.mShowPlayerNum)
				{
					player.HideObj = true;
				}
				if (player.HideObj || DisplayMap.PlayerHide)
				{
					player.Clothing_sprite.gameObject.SetActive(false);
					player.Weapon_sprite.gameObject.SetActive(false);
					player.Wing_sprite.gameObject.SetActive(false);
					player.Mount_sprite.gameObject.SetActive(false);
				}
				DisplayMap.mLayerMid.add_object(player);
				// If this player was the hero's last target, the new object becomes the attack
				// target again, for example after the player left view and came back.
				if (player.mName == DisplayMap.mLastTarget && DisplayMap.mTarget != null)
				{
					DisplayMap.mTarget.AttackTarget = player;
				}
				CheckParalysis(player);
				CheckRingBuff();
				// Like the monster branch, buffs are applied after add_object, so find_object can
				// locate the new player.
				processPlayer_Buff(player.mParam);
				player.mWalkThrow = Global.mInterClient.mMap.IsInSafeArea(ghost.mX, ghost.mY);
			}
			else if (ghost.mType == 504)
			{
				// A result greater than 0 requires the hero's name to appear after the first
				// character, so a name that starts with it does not count.
				if (ghost.mName.IndexOf(Global.mInterClient.mMainCharacter.mName) > 0)
				{
					player.mIsMainSlave = true;
				}
				if (!player.mIsMainSlave)
				{
					player.mHide = !DisplayMap.mShowOtherPlayer;
					if (DisplayMap.mShowPlayerNum != -1 && DisplayMap.mLayerMid.UnHideObjs.Count >= DisplayMap.mShowPlayerNum)
					{
						player.HideObj = true;
					}
					if (player.HideObj || DisplayMap.PlayerHide)
					{
						player.Clothing_sprite.gameObject.SetActive(false);
						player.Weapon_sprite.gameObject.SetActive(false);
						player.Wing_sprite.gameObject.SetActive(false);
						player.Mount_sprite.gameObject.SetActive(false);
					}
				}
				// A slave that belongs to the hero skips the hide rules above, so it stays visible
				// regardless of the cap.
				DisplayMap.mLayerMid.add_object(player);
				player.mWalkThrow = Global.mInterClient.mMap.IsInSafeArea(ghost.mX, ghost.mY);
				player.SetName(ghost.mName, ghost.mNameColor, false);
				player.mTextName.effectStyle = UILabel.Effect.Shadow;
				player.mDisableMagic = true;
				player.mDisablePrepare = true;
				player.mDisableRun = true;
				player.mTextName.effectColor = Color.grey;
				player.ShadowTK2D.SetActive(true);
			}
			else if (ghost.mType == 500)
			{
				player.mTextName.fontSize = 34;
				DisplayMap.mLayerMid.add_object(player);
				player.mTextNameShow = true;
				Vector3 namePos = player.mTextName.gameObject.transform.localPosition;
				namePos.y = ghost.mNameHeight;
				player.mTextName.gameObject.transform.localPosition = namePos;
				player.ShadowTK2D.SetActive(true);
				if (DisplayMap.mShowPlayerName)
				{
					// The display name is the text after "||" when there is one. For example,
					// "abc||Bob" shows as "Bob", and a name without "||" is shown whole.
					int sepIndex = ghost.mName.IndexOf("||");
					string name = (sepIndex == -1) ? ghost.mName : ghost.mName.Substring(sepIndex + 2, ghost.mName.Length - (sepIndex + 2));
					player.SetName(name, ghost.mNameColor, false);
				}
				// When the NPC that path-finding was heading for comes into view, talk mode starts
				// and the NPC becomes the hero's target. Its sound plays now, or is handed to
				// CameraEffect to play after loading.
				if (ghost.mName == LastFindNpcName)
				{
					TalkToNpc = true;
					LastFindNpcName = ghost.mName;
					LastFindNpcID = ghost.mID;
					mTalkNpc = DisplayMap.mLayerMid.find_object(LastFindNpcID);
					if (mTalkNpc != null && DisplayMap.mTarget != null)
					{
						DisplayMap.mTarget.AttackTarget = mTalkNpc;
						ShowSelectedRing(mTalkNpc.transform.position);
						CameraEffect cameraEffect = GameCamera.GetComponent<CameraEffect>();
						if (!cameraEffect.showLoading)
						{
							_xmlDataParse.PlayNpcSound(LastFindNpcName, mTalkNpc.transform.position);
						}
						else
						{
							cameraEffect.NpcName = LastFindNpcName;
							cameraEffect.NpcPos = mTalkNpc.transform.position;
							cameraEffect.DelyPlayNpcSound = true;
						}
					}
				}
				// Flag 1 shows the accept marker, flag 10 shows the complete marker, and any other
				// value hides the marker. processNpcShowFlags uses the same mapping.
				switch (ghost.mNpcShowFlags)
				{
					case 1:
						player.Npc_flags.npcFlagAccept();
						break;
					case 10:
						player.Npc_flags.npcFlagComlete();
						break;
					default:
						player.Npc_flags.gameObject.SetActive(false);
						break;
				}
			}

			player._SkillSound = _SkillSound;
			player._mHeroSound = _mHeroSound;
			player._AttackSound = _AttackSound;
			// Depth follows the y pixel, so lower objects draw in front. For example, y = 300
			// gives z = -3.
			go.transform.localPosition = new Vector3(player.mPixelPositionX, -player.mPixelPositionY, -player.mPixelPositionY / 100f);
			player.mPlayer.Direction = ghost.mDir;
			// The owner is set to the mid layer for every non-item ghost, including types that
			// skipped add_object, such as 999.
			player.set_owner(DisplayMap.mLayerMid);
			// HP is set only when the ghost has a max HP above 0. A ghost at 0 HP or below is
			// shown dead.
			if (ghost.mMaxHp > 0)
			{
				if (ghost.mHp <= 0)
				{
					player.SetHP(0, 0);
					player.die();
				}
				else
				{
					player.SetHP(ghost.mHp, ghost.mMaxHp);
				}
			}

			if (ghost.mType == 500)
			{
				switch (ghost.mNpcShowFlags)
				{
					case 1:
						player.Npc_flags.npcFlagAccept();
						break;
					case 10:
						player.Npc_flags.npcFlagComlete();
						break;
					default:
						player.Npc_flags.gameObject.SetActive(false);
						break;
				}
			}
			else if (ghost.mType == 501)
			{
				if (player.mName == ZhanShenName)
				{
					SetPlayerTitle(ghost.mID);
				}
				if (ghost.mHp > 0)
				{
					// For a live player, Action is 8 when mMount is non-zero and 0 otherwise. A
					// player with HP at 0 or below gets 7.
					player.mPlayer.Action = (ghost.mMount != 0) ? 8 : 0;
				}
				else
				{
					player.mPlayer.Action = 7;
				}
				Dictionary<string, int> mountInfo = new Dictionary<string, int>();
				mountInfo.Add("id", (int)ghost.mID);
				// flags is 0 when the ghost has a mount. processOperatorMount turns that 0 into
				// mSetectMount = true.
				mountInfo.Add("flags", (ghost.mMount != 0) ? 0 : 1);
				// The mount flag dictionary is built in the same shape that NOTIFY_OPERATOR_MOUNT
				// delivers, so the same handler serves both paths.
				processOperatorMount(mountInfo);
			}
		}
		else if (ghost.mType == 503)
		{
			int iconId = 1;
			float itemScale = 0.5f;
			int nameColor = 16777215;
			// mItemDesp2 is locked here as it is at its other uses in this class, since it is
			// shared with the client data.
			lock (Global.mInterClient.mItemDesp2)
			{
				if (Global.mInterClient.mItemDesp2.ContainsKey(ghost.mCloth))
				{
					InterItemDef itemDef = Global.mInterClient.mItemDesp2[ghost.mCloth];
					iconId = itemDef.mIconID;
					// Clothes, weapons and the three listed item IDs are drawn at full size, and
					// all other drops at half size. When the item has no definition, icon 1 and
					// white are used.
					if (InterItemDef.IsCloth(ghost.mCloth) || InterItemDef.IsWeapon(ghost.mCloth) || ghost.mCloth == 19000 || ghost.mCloth == 19007 || ghost.mCloth == 120009)
					{
						itemScale = 1f;
					}
					if (itemDef.mColor > 0)
					{
						nameColor = itemDef.mColor;
					}
				}
			}
			GameObject itemObj = GameObject.Instantiate(MapItemTK2D);
			itemObj.transform.parent = otherPlayerParent.transform;
			itemObj.transform.localScale = Vector3.one;
			itemObj.SetActive(true);
			DisplayObjectItem item = itemObj.GetComponent<DisplayObjectItem>();
			item.mTeXiao = ghost.mTeXiao;
			item.set_position(ghost.mX, ghost.mY);
			// Unlike players, the item keeps its current z, so it does not get the y-based depth.
			itemObj.transform.localPosition = new Vector3(item.mPixelPositionX, -item.mPixelPositionY, item.transform.localPosition.z);
			item.mObjectType = 503;
			item.Display_ObjectItem(ghost.mX, ghost.mY, iconId, itemScale);
			item.TheInit(DisplayMap.mVDDLoader);
			item.mParam = ghost.mID;
			item.SetName(ghost.mName, nameColor, 0, 0, false);
			item.set_owner(DisplayMap.mLayerMid);
			item.mTextNameShow = true;
			DisplayMap.mLayerMid.add_object(item);
			// The drop sound is chosen by the item's mTeXiao value.
			_DropItemSound.PlaySound(item.mTeXiao);
		}
	}

	/// <summary>
	/// The param is unboxed as uint, so it must be a boxed uint. If the leaving object was the
	/// hero's attack target, the target is cleared. If it was also the talk NPC, talk mode ends
	/// before the object is removed from the layer and destroyed.
	/// </summary>
	void processMapBye(object param)
	{
		if (DisplayMap.mLayerMid == null)
			return;
		uint id = (uint)param;
		DisplayPixesObject obj = DisplayMap.mLayerMid.find_object(id);
		if (DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget != null && DisplayMap.mTarget.AttackTarget.mParam == id)
		{
			DisplayMap.mTarget.AttackTarget = null;
			if (LastFindNpcID == id)
			{
				NpcTalkOver();
			}
		}
		if (obj != null)
		{
			DisplayMap.mLayerMid.remove_object(obj);
			GameObject.Destroy(obj.gameObject);
		}
	}

	/// <summary>
	/// Runs each frame. It first checks the MapMeet heartbeat, then keeps the NPC talk target, and
	/// then drains the message queue.
	/// </summary>
	void Update()
	{
		// Real seconds, so the check below fires every 3 real seconds.
		MapMeetPingTime += Time.unscaledDeltaTime;
		if (MapMeetPingTime >= 3.0f)
		{
			MapMeetPingTime = 0;
			// If MapMeet has not ticked within the last 3 seconds, the coroutine is restarted.
			// Otherwise pending meet IDs would never be shown.
			if (MapMeetPing > 0)
			{
				MapMeetPing = 0;
			}
			else
			{
				StopCoroutine("MapMeet");
				StartCoroutine("MapMeet");
			}
		}

		//NPC对话体
		if (TalkToNpc)
		{
			// Talk mode ends only when both the name and the ID differ from the current find
			// target.
			if (DisplayMap.mLastFindTargetName != LastFindNpcName && DisplayMap.mLastFindTargetID != LastFindNpcID)
			{
				if (DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget!=null )
				{
					DisplayMap.mTarget.AttackTarget= null;
					
				}
				NpcTalkOver();
			}
			else if (mTalkNpc != null)
			{
				// While talk mode still matches the find target, mTalkNpc is applied again as the
				// attack target every frame, so anything that cleared it in between is undone.
				DisplayMap.mTarget.AttackTarget = mTalkNpc;
			}
		}

		// The count is read under the lock. A value of 0 skips the loop without touching the queue
		// again.
		int i = 0;
		lock (queue)
		{
			i = queue.Count;
		}

		// The loop processes at most the messages counted above, plus any that arrive while it
		// runs, because i is refreshed after each message. A message is dequeued under the lock but
		// handled outside it, so other threads can keep enqueueing while a handler runs. It leaves
		// the queue before its handler runs, so a handler that throws drops only its own message,
		// and an empty queue ends the loop.
		while (i > 0)
		{
			Msgparam msgparam;
			lock(queue)
			{
				if(queue.Count==0)
					break;
				msgparam = (Msgparam)queue.Dequeue();
			}
			switch (msgparam.msgType)
			{
				// Queued by processEnterOK. It uses the hero name stored by uiTogame case 0.
				case 12289:
					{
						Global.mInterClient.EnterGame(heroname);
						break;
					}

				// Type 4 sets up the in-game UI. It records the hero HP as the panel's last HP,
				// starts the HUD pieces and the little map, and fetches mount data.
				case 4:
					{
						mUIMsgRec._GamePanelController.lastHp = Global.mInterClient.mMainCharacter.mHp;
						
						mUIMsgRec.leftTopController.HpMpUpdate();
						mUIMsgRec._LoginController.InGame();
						mUIMsgRec._DisplayGround._LeftTopController.start();
						mUIMsgRec.Rotary.Init();

						mUIMsgRec.GetMountData();

						mUIMsgRec.littleMap.Init();
						//设置点击方向
						if (PlayerPrefs.HasKey("isLeftDir"))
						{
							if (PlayerPrefs.GetInt("isLeftDir") == 0)
							{
								mUIMsgRec._GamePanelController.SendMessage("ChangJoystaic", true);
							}
							else
							{
								mUIMsgRec._GamePanelController.SendMessage("ChangJoystaic", false);
							}
						}
						else
						{
							mUIMsgRec._GamePanelController.SendMessage("ChangJoystaic", true);
						}
						break;
					}

				case InterMsgIds.NOTIFY_MAP_ENTER:
					{

						Global.mInterClient.GetVipinfo(Global.mInterClient.mMainCharacter.mVip);
						DisplayMap.mIsOutHookPoint = false;
						InterMap mapInfo = (InterMap)msgparam.param;

						DisplayMap.mOneAttack = false;
						// An mOneSkill of 100 is reset to 0 unless the hero's job is 100.
						// processDie applies the same rule.
						if (DisplayMap.mOneSkill == 100)
						{
							if(Global.mInterClient.mMainCharacter.mJob != 100) 
								DisplayMap.mOneSkill = 0;
						}
						XmlDataParse.mIsGetTask = false;
						if(DisplayMap.mPlantLoading != null && DisplayMap.mPlantLoading.mShowLoading)
						{
							DisplayMap.mPlantLoading.StopLoading();
						}
						if (mUIMsgRec.confirmWindow.gameObject.activeSelf)
						{
							mUIMsgRec.confirmWindow.PressCancle();
						}


						// initflag separates a map change, which tears down the old hero and all
						// shown objects, from the first entry, which starts the login-only tasks.
						if (DisplayMap.initflag)
						{
							
							// Entering the map with this name ends NPC talk and sets mFlyToFight.
							// The alert is shown only when mTmzcState matches the listed event.
							if (Global.mInterClient.mMap.mName == "屠魔战场")
							{
								NpcTalkOver();
								DisplayMap.mFlyToFight = true;
								if (DisplayMap.mTmzcState == "event:talk_jinru")
								{
									Global.Alert("为了避免不必要的损失，请先清理背包，保持足够的空间！");
								}
							}

							mUIMsgRec.littleMap.CancelTips();
							mUIMsgRec.littleMap.Init();

							// Tells the UI receiver about the map change, with param false.
							Msgparam switchParam = new Msgparam();
							switchParam.msgType = UIMsgType.ChANGEMAP;
							switchParam.param = false;
							Global.mUIReceive.SendMessage("uiToui", switchParam);

							DisplayMap.ChangeMapLoading = true;
							DisplayMap.mAutoFightState = 0;
							if (ZhanShenTitle != null)
							{
								UnityEngine.Object.Destroy(ZhanShenTitle);
								ZhanShenTitle = null;
							}
							if (DisplayMap.mTarget != null)
							{
								if(!DisplayMap.mIsCrossAuto)
								{
									DisplayMap.mTarget.StopMove();
								}
								DisplayMap.mTarget.DestroyTheEnd(true);
								// The hero object is destroyed here, and entermap below is
								// expected to set DisplayMap.mTarget again before mTarget is used
								// further down.
								UnityEngine.Object.Destroy(DisplayMap.mTarget.gameObject);
							}
							DisplayMap.mIsStopDoingSth = true;
							DisplayMap.mIsPickUpItem = 0;
							// IDs waiting from the old map are dropped so MapMeet does not try to
							// show them on the new one.
							MeetList.Clear();
							DisplayMap.CleanData(true);

							CleanPlayerItem();
							_xmlDataParse.ClearTargetSelect(false);
						}
						else
						{
							// This branch runs only on first entry: it stamps LoginTime in UTC
							// ticks, starts SkillSlave and opens mail.
							DisplayMap.mIsDoingTask = false;
							UIMsgReceive.LoginTime = DateTime.Now.ToUniversalTime().Ticks;
							StartCoroutine(SkillSlave());
							 
							Global.mInterClient.OpenMail();
						}
						enterflag = false;
						//加载新图
						DisplayMap.entermap(mapInfo.mMapFile,mapInfo.mWeather,netloaderM, Global.mInterClient.mMainCharacter.mX, Global.mInterClient.mMainCharacter.mY);
						// A map file name that contains fb1 or fb2 gets a fixed camera size. The
						// main camera, the little-map camera and PlayerPrefs GameCameraSize are
						// all updated together.
						if (mapInfo.mMapFile.Contains("fb1") || mapInfo.mMapFile.Contains("fb2"))
						{
							LastGameCameraSize = DisplayMap.GameCameraSize;
							// For example, a screen height of 720 gives 720 / 7 / 80 ≈ 1.286, so
							// the size is 0.5 / 1.286 ≈ 0.389. The little-map camera always shows
							// twice that size.
							DisplayMap.GameCameraSize = 0.5f / (Screen.height / 7f / 80);
							Global.mGameReceive.GetComponent<GameMsgReceive>().littleMapCamera.GetComponent<Camera>().orthographicSize = DisplayMap.GameCameraSize * 2;
							PlayerPrefs.SetFloat("GameCameraSize", DisplayMap.GameCameraSize);
							Camera.main.orthographicSize = DisplayMap.GameCameraSize;
						}
						else
						{
							// A LastGameCameraSize of 0 means no size was saved. Otherwise, the
							// size saved on entering the map is restored once and then cleared.
							if (LastGameCameraSize != 0f)
							{
								DisplayMap.GameCameraSize = LastGameCameraSize;
								Global.mGameReceive.GetComponent<GameMsgReceive>().littleMapCamera.GetComponent<Camera>().orthographicSize = DisplayMap.GameCameraSize * 2;
								PlayerPrefs.SetFloat("GameCameraSize", DisplayMap.GameCameraSize);
								Camera.main.orthographicSize = DisplayMap.GameCameraSize;
								LastGameCameraSize = 0f;
							}
						}

						mUIMsgRec.leftTopController.HpMpUpdate();

						_xmlDataParse.mNpcTalkSound.GetComponent<AudioSource>().Stop();
						mUIMsgRec.LoginMusicSlowDown();
						// The new hero gets the shared sound components, and its current statuses
						// are applied, as for any other object.
						DisplayMap.mTarget._SkillSound = _SkillSound;
						DisplayMap.mTarget._mHeroSound = _mHeroSound;
						DisplayMap.mTarget._AttackSound = _AttackSound;
						processPlayer_Buff(DisplayMap.mTarget.mParam);
						break;
					}


				case InterMsgIds.NOTIFY_MAP_MEET:
					{
						// The ghost is only queued here. MapMeet shows it on a later frame.
						processMapMeetAddQueue(msgparam.param);
						break;
					}

				case InterMsgIds.NOTIFY_MAP_CONN:
					{
						processMapConn(msgparam.param);

						break;
					}
				// Type 32770 is accepted and ignored.
				case 32770:
					break;

				case InterMsgIds.NOTIFY_MAP_BYE:
					{
						// A bye for an ID still waiting in MeetList only drops it. Otherwise the
						// displayed object is removed.
						processMapDequeue(msgparam.param);
						break;
					}

				// On leaving a map, open countdown, team and tip panels are destroyed and their
				// open flags cleared. MeetList is emptied, the camera effect starts, and the UI is
				// reset with a Msgparam of 1, 1, null.
				case InterMsgIds.NOTIFY_MAP_LEAVE:
					{
						if (ChatMessage.isChangItem && mUIMsgRec.changItemTipsPanel != null)
						{
							ChangItemTips changItemTips = mUIMsgRec.changItemTipsPanel.GetComponent<ChangItemTips>();
							changItemTips.ChangeItem_Click();
							ChatMessage.isChangItem = false;
						}
						mUIMsgRec.JiaZai.SetActive(false);
						mUIMsgRec.itemTipPanel.CloseTip();
						//持久提示面板
						if (mUIMsgRec.fbcounttimePanel != null)
						{
							FBCOUNTTIME FBCounttimeScript = mUIMsgRec.fbcounttimePanel.GetComponent<FBCOUNTTIME>();
							if (FBCounttimeScript.TimeAnchor != null)
								GameObject.Destroy(FBCounttimeScript.TimeAnchor);
							GameObject.Destroy(mUIMsgRec.fbcounttimePanel);
							mUIMsgRec.fbcounttimePanel = null;
							mUIMsgRec.fbcountopenFlag = false;
						}
						if (mUIMsgRec.pkcounttimePanel != null)
						{
							GameObject.Destroy(mUIMsgRec.pkcounttimePanel);
							mUIMsgRec.pkcounttimePanel = null;
							mUIMsgRec.pkcountopenFlag = false;
						}
						if (mUIMsgRec.zyzPanel != null)
						{
							GameObject.Destroy(mUIMsgRec.zyzPanel);
							mUIMsgRec.zyzPanel = null;
							mUIMsgRec.zyzopenFlag = false;
						}
						if (mUIMsgRec.teaminvitePanel != null)
						{
							GameObject.Destroy(mUIMsgRec.teaminvitePanel);
							mUIMsgRec.teaminvitePanel = null;
							mUIMsgRec.TeamInviteopenFlag = false;
						}
						if (mUIMsgRec.teamreqPanel != null)
						{
							GameObject.Destroy(mUIMsgRec.teamreqPanel);
							mUIMsgRec.teamreqPanel = null;
							mUIMsgRec.TeamReqopenFlag = false;
						}
						// TipsNum is cleared after the loop rather than inside it, because
						// changing a collection during foreach throws.
						foreach (int tipIndex in mUIMsgRec.TipsNum)
						{
							mUIMsgRec.ClosePanel(tipIndex, false);
						}
						mUIMsgRec.TipsNum.Clear();
						MeetList.Clear();
						//显示滤镜效果
						mUIMsgRec.GameCameraEffect.StartInstantiate();
						mUIMsgRec.PanelOut(true, true);

						//set UI backto the start state
						mUIMsgRec.uiToui(new Msgparam(1, 1, null));

						break;
					}
				case InterMsgIds.NOTIFY_RELIVE:
					{

						processRelive(msgparam.param);

						break;
					}
				case InterMsgIds.RES_ATTACK_MODE:
					{

						processAttackModeRes(msgparam.param);

						break;
					}
				// The param dictionary must contain newx, newy, dir and srcid. mWalkThrow is
				// updated from the safe area at the new position before the walk starts.
				case InterMsgIds.NOTIFY_WALK:
					{
						if (DisplayMap.mLayerMid == null)//因为异步的问题，所以这个地方也要判断。
							break;
						Dictionary<object, object> idata = msgparam.param as Dictionary<object, object>;
						if (idata != null)
						{
							int newx = (int)(idata["newx"]);
							int newy = (int)idata["newy"];
							int dir = (int)idata["dir"];
							uint id = (uint)idata["srcid"];
							DisplayObjectPlayer obj = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);
							if(obj != null && Global.mInterClient!=null&& Global.mInterClient.mMap!=null)
							{
								if(Global.mInterClient.mMap.IsInSafeArea(newx,newy))
								{
									obj.mWalkThrow=true;
								}else
								{
									obj.mWalkThrow=false;
								}
								obj.walk(dir, newx, newy);
							}

						}

						break;
					}

				// A run notification is handled the same way as NOTIFY_WALK, including the call to
				// walk with the new position.
				case InterMsgIds.NOTIFY_RUN:
					{
						if (DisplayMap.mLayerMid == null)
							break;
						Dictionary<object, object> idata = msgparam.param as Dictionary<object, object>;
						if (idata != null)
						{
							int newx = (int)(idata["newx"]);
							int newy = (int)idata["newy"];
							int dir = (int)idata["dir"];
							uint id = (uint)idata["srcid"];
							DisplayObjectPlayer obj = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);
							if(obj != null && Global.mInterClient!=null&& Global.mInterClient.mMap!=null)
							{
								if(Global.mInterClient.mMap.IsInSafeArea(newx,newy))
								{
									obj.mWalkThrow=true;
								}else
								{
									obj.mWalkThrow=false;
								}
								obj.walk(dir, newx, newy);
							}
						}

						break;
					}

				case InterMsgIds.NOTIFY_DIE:
					{

						processDie(msgparam.param);


						break;
					}

				case InterMsgIds.NOTIFY_USE_SKILL:
					{
						processUseSkill(msgparam.param);
						break;
					}

				case InterMsgIds.RES_SKILL_UPGRADE:
					{

						processRseSkill(msgparam.param);
						break;
					}

				case InterMsgIds.NOTIFY_TURN:
					{
						processTurn(msgparam.param);
						break;

					}

				case InterMsgIds.NOTIFY_INJURY:
					{

						ProcessInjury(msgparam.param);
						break;
					}

				case InterMsgIds.NOTIFY_PLAY_EFFECT:
					{

						processPlay_Effect(msgparam.param);

						break;
					}

				case 33047:
					{
						processUseSkill_Ex(msgparam.param);
						break;
					}

				case InterMsgIds.NOTIFY_PK_STATE:
					{

						processPKstate_Effect(msgparam.param);

						break;
					}
				//人物行走
				case InterMsgIds.NOTIFY_PLAYER_WALK:
					{
						if (DisplayMap.mLayerMid == null)
							break;
						Dictionary<object, object> idata = msgparam.param as Dictionary<object, object>;
						if (idata != null)
						{
							int newx = (int)(idata["newx"]);
							int newy = (int)idata["newy"];
							int dir = (int)idata["dir"];
							uint id = (uint)idata["srcid"];
							DisplayObjectPlayer obj = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);
							if (obj != null)
							{
								if(Global.mInterClient.mMap.IsInSafeArea(newx,newy))
								{
									obj.mWalkThrow=true;
								}else
								{
									obj.mWalkThrow=false;
								}

								obj.walk(dir, newx, newy);

							}


						}
						break;
					}

				case InterMsgIds.RES_RUN:
					{

						processResRun(msgparam.param);


						break;
					}

				case InterMsgIds.NOTIFY_PLAYER_CHANGE:
					{

						processPlayerChange(msgparam.param);


						break;
					}

				case InterMsgIds.NOTIFY_ITEM_TALK:
					{
						
						processItemTalk(msgparam.param);


						break;
					}
				
				//buff 增加
				case InterMsgIds.NOTIFY_STATUS_CHANGE:
				{
						processPlayer_BuffChange(msgparam.param);
						break;
				}
				case InterMsgIds.NOTIFY_HP_CHANGE://change hp /mp
					{
						processHpMpChange(msgparam.param);
						break;
					}

				// A player is forced idle at the new cell, and then any displayed object is placed
				// there.
				case InterMsgIds.NOTIFY_FORCE_POSITION:
					{
						Dictionary<object, object> idata = msgparam.param as Dictionary<object, object>;
						if (idata != null)
						{
							uint id = (uint)idata["srcid"];
							int newx = (int)(idata["newx"]);
							int newy = (int)idata["newy"];
							DisplayPixesObject obj = DisplayMap.mLayerMid.find_object(id);
							if (obj != null)
							{

								DisplayObjectPlayer dp = obj as DisplayObjectPlayer;
								if (dp != null)
								{
									dp.force_idle(0, newx, newy);
								}
								obj.set_position(newx, newy);

							}
							// Only when the moved object is the hero does this end the pending
							// goto and notify the UI.
							if(id==DisplayMap.mTarget.mParam)
							{
								DisplayMap.mIsDelayTalk = false;
								InterClientEvent.Call_PLAYER_GOTO_END(null);
								MsgDispatch.SendMsg("ui" + UIMsgType.GOTOEND, null, false);
							}

						}

						break;
					}
				// Type 33029 marks the end of a goto and runs the arrival logic in processGotoEnd.
				case 33029:
					{

						processGotoEnd();


						break;
					}
				case InterMsgIds.NOTIFY_ZHANSHEN_TITLE:
					processPlayerTitle(msgparam.param);
					break;
				case InterMsgIds.NOTIFY_FIND_ROAD_GOTO:
					processFindRoadGoto(msgparam.param);
					break;
				case InterMsgIds.NOTIFY_NPC_SHOW_FLAGS:
					{
						processNpcShowFlags(msgparam.param);
						break;
					}
				case InterMsgIds.NOTIFY_MAIN_PLAYER_POSITION:
				{
						//服务端主角位置
						processMainPlayerPosition(msgparam.param);
						break;
				}
				case InterMsgIds.NOTIFY_OPERATOR_MOUNT:
					processOperatorMount(msgparam.param);
					break;
				case InterMsgIds.NOTIFY_NAME_CHANGE://处理头顶名变化
					{
						processNPCNameChange(msgparam.param);
						break;
					}
			}
			// The count is re-read so that messages added during the handler are processed in the
			// same frame.
			lock(queue)
			{
				i = queue.Count;
			}
		}

	}

	/// <summary>
	/// param must be a Dictionary of string to object with keys ID and status. The incoming status
	/// only supplies its id; the ghost's stored status under that id decides whether the buff is
	/// applied or cleared.
	/// </summary>
	void processPlayer_BuffChange(object param)
	{

		// If param is not a dictionary of that type, the as-cast gives null and nothing happens.
		Dictionary<string, object> idata = param as Dictionary<string, object>;
		if (idata != null)
		{
			uint id = (uint)idata["ID"];
			if(Global.mInterClient!=null&&Global.mInterClient.mMap!=null)
			{
				// processPlay_Effect, called further down, locks mGhosts again. C# locks are
				// reentrant on the same thread, so that nested lock does not block.
				lock(Global.mInterClient.mMap.mGhosts)
				{
					if(Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))
					{
						InterGhost ghost = Global.mInterClient.mMap.mGhosts[id.ToString()];
						if(ghost!=null)
						{
							bool IsMain = false;
							if(DisplayMap.mTarget!=null && ghost.mID == DisplayMap.mTarget.mParam)
							{
								IsMain = true;
							}
							if(DisplayMap.mLayerMid!=null)
							{
								DisplayPixesObject diso=DisplayMap.mLayerMid.find_object(id);
								if(diso!=null)
								{
									// A value of -1 means no effect. Only a returned 0, 54 or 55
									// replays the matching skill effect on this object.
									int retn = -1;
									InterStatus staterecNow = (InterStatus)(idata["status"]);
									if(staterecNow!=null)
									{
										int staterecID = staterecNow.id;
										if(ghost.mStatus.ContainsKey(staterecID))
										{
											staterecNow = (InterStatus)ghost.mStatus[staterecID];
											if(staterecNow!=null)
											{
												// A status with time left is applied. A status with
												// no time left clears its visual flag and, for the
												// hero, its buff icon.
												if(staterecNow.dura>0)
												{
													// The last argument true separates this
													// single-status update from the full rebuild in
													// processPlayer_Buff, which passes false.
													retn = new BuffSelector(Buff).Buff_Hander(IsMain, staterecID, staterecNow, diso, retn, true);
												}else
												{
													switch(staterecID)
													{
													case 0://秘法盾
														diso.mMofadun = false;
														break;
													case 1://透明色
														diso.mAlphaColor = false;
														break;
													case 5://石头
														diso.mGreenColor = false;
														break;
													case 20://石化
														diso.mGrayColor = false;
														diso.mPetrifaction = false;
														break;
													case 54://金钟罩
														diso.mJinZhongZhao = false;
														break;
													case 55://狂暴
														diso.mKuangBao = false;
														break;
													}
													if (IsMain == true)
													{
														Buff.RemoveBuffItem(staterecID);
													}
												}
											}
										}
									}
								
									// A returned 0 replays skill412, 54 replays skill903, and 55
									// replays skill904. The object is both owner and target, at
									// its own pixel position.
									if (retn == 0 || retn == 54 || retn==55)
									{
										IDictionary eff = new Dictionary<object, object>();
										switch (retn)
										{
											case 0:
												eff["skill_name"] = "skill412";
												eff["skill_type"] = 412;
												eff["resID"] = 0;
												break;
											case 54:
												eff["skill_name"] = "skill903";
												eff["skill_type"] = 903;
												eff["resID"] = 0;
												break;
											case 55:
												eff["skill_name"] = "skill904";
												eff["skill_type"] = 904;
												eff["resID"] = 0;
												break;
										}
										eff["paramID"] = diso.mParam;
										eff["ownerID"] = diso.mParam;
										eff["paramX"] = diso.mPixelPositionX;
										eff["paramY"] = diso.mPixelPositionY;
										processPlay_Effect(eff);
									}
								}
							}

							// InitOver is called for the hero even when the object was not found
							// in the layer.
							if (IsMain)
							{
								Buff.InitOver();
							}
						}
					}
				}
			}
		}
	}


	/// <summary>
	/// Rebuilds every status visual for one ghost from its whole mStatus table. param must be a
	/// boxed uint ID. For the hero, Buff.Init runs first and CheckRingBuff and Buff.InitOver run
	/// last, so the buff bar is rebuilt from scratch.
	/// </summary>
	void processPlayer_Buff(object param)
	{
		uint id =  (uint)param;
		if(Global.mInterClient!=null&&Global.mInterClient.mMap!=null)
		{
			lock(Global.mInterClient.mMap.mGhosts)
			{
				if(Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))
				{
					InterGhost ghost = Global.mInterClient.mMap.mGhosts[id.ToString()];
					if(ghost!=null)
					{
						bool IsMain = false;
						if(DisplayMap.mTarget!=null && ghost.mID == DisplayMap.mTarget.mParam)
						{
							IsMain = true;
							Buff.Init();
						}
						if(DisplayMap.mLayerMid!=null)
						{
							DisplayPixesObject diso=DisplayMap.mLayerMid.find_object(id);
							if(diso!=null)
							{
								// All colour flags are cleared first, so only statuses that are
								// still active set them again below.
								diso.mAlphaColor = false;
								diso.mGreenColor = false;
								diso.mBlueColor = false;
								diso.mPetrifaction = false;
								diso.mGrayColor = false;
								// retn is passed into each Buff_Hander call and replaced by its
								// result. The value left after the loop decides whether one effect
								// is replayed.
								int retn = -1;
								int staterecID = 0;
								foreach (var stateId in ghost.mStatus.Keys)
								{
									staterecID = (int)stateId;
									InterStatus staterec = ghost.mStatus[staterecID] as InterStatus;
									if(staterec!=null)
									{
										if(staterec.dura>0)
										{
											retn = new BuffSelector(Buff).Buff_Hander(IsMain, staterecID, staterec, diso, retn, false);
										}else
										{
											switch (staterecID)
											{
												case 0://秘法盾
													diso.mMofadun = false;
													break;
												case 1://透明色
													diso.mAlphaColor = false;
													break;
												case 5://石头
													diso.mGreenColor = false;
													break;
												case 20://石化
													diso.mGrayColor = false;
													diso.mPetrifaction = false;
													break;
												case 54://金钟罩
													diso.mJinZhongZhao = false;
													break;
												case 55://狂暴
													diso.mKuangBao = false;
													break;
											}
											if (IsMain == true)
											{
												Buff.RemoveBuffItem(staterecID);
											}
										}
									}
								}
								if (retn == 0 || retn == 54 || retn==55)
								{
									IDictionary eff = new Dictionary<object, object>();
									switch (retn)
									{
										case 0:
											eff["skill_name"] = "skill412";
											eff["skill_type"] = 412;
											eff["resID"] = 0;
											break;
										case 54:
											eff["skill_name"] = "skill903";
											eff["skill_type"] = 903;
											eff["resID"] = 0;
											break;
										case 55:
											eff["skill_name"] = "skill904";
											eff["skill_type"] = 904;
											eff["resID"] = 0;
											break;
									}
									eff["paramID"] = diso.mParam;
									eff["ownerID"] = diso.mParam;
									eff["paramX"] = diso.mPixelPositionX;
									eff["paramY"] = diso.mPixelPositionY;
									processPlay_Effect(eff);
								}

							}

							if (IsMain)
							{
								CheckRingBuff();
								Buff.InitOver();
							}
						}
					}
				}
			}
		}
	}

	public void CheckParalysis(DisplayPixesObject obj)
	{
		// The last binary digit is the lowest bit of mTeXiao. For example, 5 gives "101", which
		// adds the paralysis sprite, and 4 gives "100", which removes it. A sprite is never added
		// twice, because ParalysisStat must be null first.
		string s = System.Convert.ToString(obj.mTeXiao, 2);
		// An mTeXiao of 0 gives "0", so the string always has at least one character and the index
		// is valid.
		if ((s[s.Length - 1] == '1') && (obj.ParalysisStat == null))
		{
			GameObject go = GameObject.Instantiate(Res_Paralysis);
			go.transform.parent = obj.transform;
			go.transform.localPosition = new Vector3(-76.0f, 40.0f, 0.04f);
			go.transform.localScale = new Vector3(120.0f, 120.0f, 120.0f);
			obj.ParalysisStat = go.GetComponent<tk2dSprite>();
		}
		else if ((s[s.Length - 1] == '0') && (obj.ParalysisStat != null))
		{
			GameObject.Destroy(obj.ParalysisStat.gameObject);
		}
	}

	public void CheckRingBuff()
	{
		if(Global.mInterClient.mMainCharacter.mItems==null)
			return;
		// The list is rebuilt on every call. Bit positions 1 to 9 map to ring buff IDs 50103 to
		// 50111, and every entry has time 0.
		List<RingBuff> BuffList = new List<RingBuff>();
		BuffList.Add(new RingBuff(1, 50103, "攻击时有一定几率使目标进入麻痹状态,被麻痹的目标将无法移动及反击",0));
		BuffList.Add(new RingBuff(2, 50104, "使用当前魔法抵消所受到的伤害",0));
		BuffList.Add(new RingBuff(3, 50105, "死亡后有一定几率满血满蓝复活",0));
		BuffList.Add(new RingBuff(4, 50106, string.Empty,0));
		BuffList.Add(new RingBuff(5, 50107, "濒临死亡的一段时间进入反击状态，攻击大幅提升", 0));
		BuffList.Add(new RingBuff(6, 50108, "使用后进入隐身状态，攻击或被招式命中时自动解除隐身",0));
		BuffList.Add(new RingBuff(7, 50109, "对目标造成伤害的同时，立即为自身回复当前所造成伤害值一定百分比的血量",0));
		BuffList.Add(new RingBuff(8, 50110, "通过祝福油获得的幸运值基础上，额外增加一定的幸运值",0));
		BuffList.Add(new RingBuff(9, 50111, "提升一定的暴击率", 0));

		// Each RingBuff checks one bit of mEquipEffect, counted by rightPosition. A buff item is
		// created when its bit is set and removed when it is not.
		System.String bin = Convert.ToString(Global.mInterClient.mMainCharacter.mEquipEffect, 2);
		for (int i = 0; i < BuffList.Count; i++)
		{
			RingBuff item = BuffList[i];
			if(new AttributeUtil().hasRingEffect(bin, item.rightPosition))
			{
				Buff.CreateBuffItem((item.id).ToString(), item.id, item.desc, item.time);
			}
			else
			{
				Buff.RemoveBuffItem(item.id);
			}
		}
	}

	/// <summary>
	/// Corrects the hero after a run reply. A gap of 5 or more cells on either axis always resets
	/// the position. For example, client (100,100) and server (106,100) are reset, but server
	/// (103,100) is applied only when moveStep equals mMoveStep.
	/// </summary>
	void processResRun(object param)
	{
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if (idata != null && DisplayMap.mTarget != null)
		{

			//实时网络坐标和本地坐标校正
			if (Math.Abs(Global.mInterClient.mMainCharacter.mX - (int)idata["newx"]) >= 5 || Math.Abs(Global.mInterClient.mMainCharacter.mY - (int)idata["newy"]) >= 5)
			{
				// This reads newx, newy and dir. The hero must exist, which the check above
				// ensures.
				ResRunHander((int)idata["dir"], (int)idata["newx"], (int)idata["newy"]);
			}
			else
			{
				if (Global.mInterClient.mMoveStep == (int)idata["moveStep"])
					ResRunHander((int)idata["dir"], (int)idata["newx"], (int)idata["newy"]);
			}
			//都在附近拾取，挂机的吸物也走相同的逻辑
			if (DisplayMap.mAutoFightState == 0)
			{
				// Auto pickup at the new position runs only when mAutoFightState is 0.
				_xmlDataParse.TryPickupItem((int)idata["newx"], (int)idata["newy"]);

			}

		}

	}
	void ResRunHander(int dir, int newx, int newy)
	{
		// While Action is 2 or 9, the hero is moved toward the point. In any other action, it is
		// placed there at once.
		if (DisplayMap.mTarget.mPlayer.Action == 2 || DisplayMap.mTarget.mPlayer.Action == 9)
		{
			DisplayMap.mTarget.mPlayer.Direction = dir;
			DisplayMap.mTarget.MoveTarget(newx, newy);
		}
		else
		{
			DisplayMap.mTarget.mPlayer.Direction = dir;
			DisplayMap.mTarget.set_position(newx, newy);
		}
	}

	/// <summary>
	/// param must be a dictionary with msg, item_id and seed. Other types are ignored.
	/// </summary>
	void processItemTalk(object param)
	{
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if (idata != null)
		{
			_xmlDataParse.ShowItemTask((string)idata["msg"], (int)idata["item_id"], (int)idata["seed"]);
		}
	}

	/// <summary>
	/// Attack modes 100 to 105 map to the sprite names below. Any other mode leaves the sprite
	/// unchanged. Afterwards, every displayed object of type 501, 999 or 504 has its name redrawn
	/// through SetGhostName.
	/// </summary>
	void processAttackModeRes(object param)
	{
		string modeSprite = null;
		switch (Global.mInterClient.mMainCharacter.mAttackMode)
		{
			case 100:
				modeSprite = "quanti";
				break;
			case 101:
				modeSprite = "heping";
				break;
			case 102:
				modeSprite = "zudui";
				break;
			case 103:
				modeSprite = "gonghui";
				break;
			case 104:
				modeSprite = "shane";
				break;
			case 105:
				modeSprite = "zhenying";
				break;
		}
		if (modeSprite != null)
		{
			mUIMsgRec._DisplayGround._LeftTopController.PeaceMode.spriteName = modeSprite;
		}
		lock (Global.mInterClient.mMap.mGhosts)
		{
			foreach (InterGhost ghost in Global.mInterClient.mMap.mGhosts.Values)
			{
				DisplayPixesObject obj = DisplayMap.mLayerMid.find_object(ghost.mID);
				if (obj != null && (obj.mObjectType == 501 || obj.mObjectType == 999 || obj.mObjectType == 504))
				{
					DisplayMap.SetGhostName(ghost, (DisplayObjectPlayer)obj);
				}
			}
		}
	}

	/// <summary>
	/// Convert.ToUInt32 accepts any boxed number type. The display object and the ghost must both
	/// exist before the player is dressed again, its paralysis and the hero's ring buffs are
	/// checked, and its name is redrawn.
	/// </summary>
	void processPlayerChange(object param)
	{
		if (Global.mInterClient == null || DisplayMap.mLayerMid == null || DisplayMap.mTarget == null)
			return;
		uint id = Convert.ToUInt32(param);
		DisplayObjectPlayer player = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);
		lock (Global.mInterClient.mMap.mGhosts)
		{
			if (player != null && Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))
			{
				InterGhost ghost = Global.mInterClient.mMap.mGhosts[id.ToString()];
				player.mTeXiao = ghost.mTeXiao;
				player.mEquipEffect = ghost.mEquipEffect;
				player.Dress(0, ghost.mCloth);
				player.Dress(1, ghost.mWeapon);
				player.Dress(2, ghost.mWing);
				player.Dress(3, ghost.mMount);
				CheckParalysis(player);
				CheckRingBuff();
				DisplayMap.SetGhostName(ghost, player);
				if (DisplayMap.mTarget != null && id == DisplayMap.mTarget.mParam)
				{
					// Only a change to the hero asks the UI to refresh the equipment power tag.
					MsgDispatch.SendMsg("ui" + UIMsgType.REFRESH_EQUIP_POWER_TAG, null, false);
				}
			}
		}
	}

	/// <summary>
	/// param needs id and hp, and hp_change is optional. The new HP is written back into the ghost,
	/// and a ghost with mDead above 0 is shown at 0 HP.
	/// </summary>
	void processHpMpChange(object param)
	{
		if (DisplayMap.mLayerMid == null || Global.mInterClient == null || Global.mInterClient.mMap == null || Global.mInterClient.mMap.mGhosts == null)
			return;
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if (idata == null)
			return;
		uint id = (uint)idata["id"];
		int hp = (int)idata["hp"];
		int hpChange = 0;
		if (idata.ContainsKey("hp_change"))
		{
			hpChange = (int)idata["hp_change"];
		}
		lock (Global.mInterClient.mMap.mGhosts)
		{
			if (Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))
			{
				DisplayObjectPlayer player = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);
				if (player != null)
				{
					InterGhost ghost = Global.mInterClient.mMap.mGhosts[id.ToString()];
					ghost.mHp = hp;
					if (ghost.mDead > 0)
					{
						player.SetHP(0, 0);
					}
					else
					{
						player.SetHP(ghost.mHp, ghost.mMaxHp);
					}
					if (id == Global.mInterClient.mMainCharacter.mID)
					{
						// Healing tips appear only for a positive hp_change, so a missing key or a
						// loss shows no tip.
						if (hpChange > 0)
						{
							player.Add_HPChangeTips(hpChange);
						}
						mUIMsgRec.leftTopController.HpMpUpdate();
						// The new HP is compared with the value from the previous update, so the
						// first update after start compares against 0.
						bool hpRaised = hp > LastMainCharacterHP;
						MsgDispatch.SendMsg(UIMsgType.MAIN_CHARACTER_HP_CHANGE, hpRaised, false);
						LastMainCharacterHP = hp;
					}
				}
			}
		}
	}

	//技能升级成功处理
	void processRseSkill(object param)
	{
		// Runs only when skill_param is 0 and the hero exists. For skills 106 and 406, column 2 of
		// the first SkillParam.data row whose column 0 matches becomes the cooldown, sent in
		// msgDirection. Any other skill type sends nothing.
		Dictionary<object, object> idata = param as Dictionary<object, object>;

		if (DisplayMap.mTarget != null && (int)idata["skill_param"] == 0)
		{

			Msgparam cdMsg = new Msgparam();
			cdMsg.msgType = UIMsgEumn.Skill_CD;
			bool have = true;
			switch ((int)idata["skill_type"])
			{
				case 106:

					cdMsg.param = 106;
					// If no row matches, msgDirection keeps the value a new Msgparam starts with.
					for (int i = 0; i < SkillParam.data.GetLength(0); i++)
					{
						if (SkillParam.data[i, 0] == 106)
						{
							cdMsg.msgDirection = SkillParam.data[i, 2];
							break;
						}
					}
					break;
				case 406:

					cdMsg.param = 406;
					for (int i = 0; i < SkillParam.data.GetLength(0); i++)
					{
						if (SkillParam.data[i, 0] == 406)
						{
							cdMsg.msgDirection = SkillParam.data[i, 2];
							break;
						}
					}
					break;
				default:
					have = false;
					break;
			}
			if (have)
				Global.uiMsgReceive.uiToui(cdMsg);

		}
	}
	//使用技能!  我，别人 都是这个消息
	void processUseSkill(object param)
	{
		// Handles skill casts by the hero and by others. The keys read below must all be present.
		// A caster that is not displayed is skipped.
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if (idata == null)
			return;


		uint id = (uint)idata["srcid"];
		DisplayObjectPlayer player = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(id));
		if (player == null)
			return;

		// While a shield, bell or frenzy start flag is set, a repeated cast message for that skill
		// is ignored. processPlay_Effect calls CreatSkillParam before it sets the flag, so that
		// first pass still gets through here.
		switch ((int)idata ["skill_type"])
		{
		case 412://魔法盾
			{
				if(player.mMofadunbegin)
				{
					return;
				}
				break;
			}
		case 903://金钟罩
			{
				if(player.mJZZbegin)
				{
					return;
				}
				break;
			}
		case 904://狂暴
			{
				if(player.mKBbegin)
				{
					return;
				}
				break;
			}
		}
		Eff eff = new Eff();
		eff.ownerID = id;
		eff.skill_type = (int)idata["skill_type"];
		eff.skill_name = (string)idata["skill_name"];
		eff.paramX = (int)idata["paramX"];
		eff.paramY = (int)idata["paramY"];
		eff.paramID = (uint)idata["paramID"];
		eff.resID = (int)idata["resID"];

		// Skill types of 400 and above play as magic, 105 has its own path, and everything else
		// plays as a normal attack.
		if (eff.skill_type >= 400)
			player.magic(eff);
		else if (eff.skill_type == 105)//野蛮冲撞
			ShowYeManChongZhuang(eff);
		else
			player.attack(eff);

		// When the hero hits a displayed player of type 501, the other-player panel opens.
		DisplayObjectPlayer target = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(eff.paramID));
		if (target != null && target.mObjectType == 501 && DisplayMap.mTarget != null && eff.ownerID == DisplayMap.mTarget.mParam)
		{
			mUIMsgRec.OplayerS.OpenOtherPlayer(true, true);
		}

	}

	/// <summary>
	/// The turn animation runs only when the direction actually changes, so repeated turn messages
	/// do nothing.
	/// </summary>
	void processTurn(object param)
	{
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if (idata != null)
		{
			DisplayObjectPlayer player = DisplayMap.mLayerMid.find_object((uint)(idata["srcid"])) as DisplayObjectPlayer;
			if (player != null)
			{
				if (player.mPlayer.Direction != (int)(idata["dir"]))
				{
					player.trun((int)idata["dir"]);
				}
			}


		}
	}

	//仅供调试使用，发送技能特效消息
	void TestSkillEffect(object param)
	{
		// Reached through the SkillTest dispatch key. Types 903 and 904 set the matching flag on
		// the hero and play the effect with the hero as owner and target.
		int skillType = (int)param;
		Dictionary<object, object> eff = new Dictionary<object, object>();
		switch (skillType)
		{
			case 903:
				eff["skill_name"] = "skill903";
				eff["skill_type"] = 903;
				eff["resID"] = 0;
				DisplayMap.mTarget.mJinZhongZhao = true;
				break;
			case 904:
				eff["skill_name"] = "skill904";
				eff["skill_type"] = 904;
				eff["resID"] = 0;
				DisplayMap.mTarget.mKuangBao = true;
				break;
		}
		eff["paramID"] = DisplayMap.mTarget.mParam;
		eff["ownerID"] = DisplayMap.mTarget.mParam;
		eff["paramX"] = DisplayMap.mTarget.mPixelPositionX;
		eff["paramY"] = DisplayMap.mTarget.mPixelPositionY;
		processPlay_Effect(eff);
	}

	/// <summary>
	/// Builds an Eff from the message. The optional local key defaults to the Eff default. Shield,
	/// bell and frenzy effects are first sent back as a cast. Type 602 from the hero also updates
	/// the level display and checks the bag for newly equippable items.
	/// </summary>
	void processPlay_Effect(object param)
	{
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if (idata == null)
			return;


		Eff eff = new Eff();
		eff.skill_name = (string)idata["skill_name"];
		eff.skill_type = (int)idata["skill_type"];
		eff.paramID = (uint)idata["paramID"];
		eff.resID = (int)idata["resID"];
		eff.ownerID = (uint)idata["ownerID"];
		eff.paramX = (int)idata["paramX"];
		eff.paramY = (int)idata["paramY"];

		if (idata.ContainsKey("local"))
			eff.local = (bool)idata["local"];

		DisplayObjectPlayer player = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(eff.ownerID));
		if (player!=null)
		{
			switch (eff.skill_type)
			{
				case 412://魔法盾
					{
						// On the first effect, the cast is routed back through processUseSkill,
						// and only then is the flag set. Swapping these two steps would make
						// processUseSkill drop the cast.
						if(!player.mMofadunbegin)
						{
						CreatSkillParam(eff);
						player.mMofadunbegin=true;
						return;
						}
						break;
					}
				case 903://金钟罩
					{
						if(!player.mJZZbegin)
						{
							CreatSkillParam(eff);
							player.mJZZbegin=true;
							return;
						}
						break;
					}
				case 904://狂暴
					{
						if(!player.mKBbegin)
						{
						CreatSkillParam(eff);
						player.mKBbegin=true;
						return;
						}
						break;
					}
			}
		}

		// Type 602 for the hero plays sound 10215 at full volume, refreshes notices, redraws the
		// level label from the reborn level and level, and may show the unlock panel.
		if (player != null && eff.skill_type == 602 && player.mIsMain)
		{

			_LevelUpHDTSSound.GetComponent<AudioSource>().volume = 1.0f;
			_LevelUpHDTSSound.PlaySound(10215);
			FunPreNotice.Refresh();
			mUIMsgRec._DisplayGround._LeftTopController.Level.text = "[" + Global.mInterClient.mMainCharacter.mRebornLevel.ToString()
						+ "转] Lv." + Global.mInterClient.mMainCharacter.mLevel.ToString();
			mUIMsgRec._DisplayGround.newUnlockDefLoader.TryShowNewUnlockPanel();
			GameObject.Find("AF_Recieve").GetComponent<Recieve>().OnRoleLevelUp();

		}
		// BuildEffect may return null, and then nothing plays.
		DisplayEffect effect = DisplayEffectFactory.BuildEffect(eff);

		if (effect != null)
			effect.start();

		lock(Global.mInterClient.mMap.mGhosts)
		{
			// After type 602, the owner's name is redrawn from its ghost, because the level may
			// appear in the name.
			if(player!=null && Global.mInterClient.mMap.mGhosts.ContainsKey(player.mParam.ToString()) && eff.skill_type == 602)
			{
				DisplayMap.SetGhostName(Global.mInterClient.mMap.mGhosts[player.mParam.ToString()],player);
			}
		}
		if (DisplayMap.mTarget!=null && eff.ownerID == DisplayMap.mTarget.mParam &&
				(eff.skill_type == 602))
		{

			lock (Global.mInterClient.mMainCharacter.mItems)
			{
				// Each bag item's definition is fetched through GetDesp, which calls
				// ShowEquipCanEquipTips with the item as param. Then the change panel is shown.
				foreach (object itemObj in Global.mInterClient.mMainCharacter.mItems.Values)
				{
					InterItem item = itemObj as InterItem;
					EquipUtil.GetDesp(item.mTypeID, ShowEquipCanEquipTips, item);

				}
			}
			mUIMsgRec._ChatMessage.ShowItemChangePanel();
		}

	}
	/// <summary>
	/// Repacks an Eff into the dictionary shape that processUseSkill reads, with ownerID stored
	/// under srcid.
	/// </summary>
	void CreatSkillParam(Eff eff)
	{
		IDictionary info = new Dictionary<object, object>();
		info["skill_type"] = eff.skill_type;
		info["skill_name"] = eff.skill_name;
		info["paramX"] = eff.paramX;
		info["paramY"] = eff.paramY;
		info["paramID"] = eff.paramID;
		info["srcid"] = eff.ownerID;
		info["resID"] = eff.resID;
		processUseSkill(info);
	}
	/// <summary>
	/// Records in the chat item list, keyed by bag position, the items the hero could equip now. A
	/// later item at the same position replaces the earlier one. A type ID divided by 10000 equal
	/// to 12, such as 120009, also counts.
	/// </summary>
	void ShowEquipCanEquipTips(InterItemDef itemDef,object param)
	{
		InterItem item=(InterItem)param;
		if (InterItemDef.IsEquipment(item.mTypeID) || InterItemDef.IsWingEquip(item.mTypeID) || item.mTypeID / 10000 == 12 || InterItemDef.IsfashionCloth(item.mTypeID) || InterItemDef.IsfashionWeapon(item.mTypeID))
		{
			// The definition is read again from mItemDesp2 by type ID, not from the itemDef
			// argument, so the type ID must be present there.
			if (EquipUtil.IsEnoughLevelToEquip(Global.mInterClient.mItemDesp2[item.mTypeID]))
			{
				if (Global.mInterClient.mItemDesp2[item.mTypeID].mNeedType == Global.mInterClient.mMainCharacter.mJob || Global.mInterClient.mItemDesp2[item.mTypeID].mNeedType == 0)
				{
					// Only positions 0 to 49 are considered, and only for items with durability
					// left.
					if (item.mPosition >= 0 && item.mPosition < 50 && item.mDuration > 0)
					{
						if (InterItemDef.IsCloth(item.mTypeID) || InterItemDef.IsfashionCloth(item.mTypeID))
						{
							// For gender 200, only resource IDs from 1 to 999 count. For other
							// genders, only IDs above 1000 count.
							if (Global.mInterClient.mMainCharacter.mGender == 200)
							{
								if (Global.mInterClient.mItemDesp2[item.mTypeID].mResourceID != 0 && Global.mInterClient.mItemDesp2[item.mTypeID].mResourceID < 1000)
								{
									if (!mUIMsgRec._ChatMessage.ItemList.ContainsKey(item.mPosition))
									{
										mUIMsgRec._ChatMessage.ItemList.Add(item.mPosition, item.mTypeID);
									}
									else
									{
										mUIMsgRec._ChatMessage.ItemList[item.mPosition] =item.mTypeID;
									}
								}
							}
							else
							{
								// A resource ID of exactly 1000 matches neither gender rule, so
								// such a cloth never gets recorded.
								if (Global.mInterClient.mItemDesp2[item.mTypeID].mResourceID > 1000)
								{
									if (!mUIMsgRec._ChatMessage.ItemList.ContainsKey(item.mPosition))
									{
										mUIMsgRec._ChatMessage.ItemList.Add(item.mPosition, item.mTypeID);
									}
									else
									{
										mUIMsgRec._ChatMessage.ItemList[item.mPosition] =item.mTypeID;
									}
								}
							}


						}
						else
						{
							if (!mUIMsgRec._ChatMessage.ItemList.ContainsKey(item.mPosition))
							{
								mUIMsgRec._ChatMessage.ItemList.Add(item.mPosition, item.mTypeID);
							}
							else
							{
								mUIMsgRec._ChatMessage.ItemList[item.mPosition] =item.mTypeID;
							}

						}

					}
				}
			}
		}
	}

	void processUseSkill_Ex(object param)
	{
	}

	//野蛮冲撞特殊处理
	void ShowYeManChongZhuang(Eff eff)
	{
		// A charge skill builds and starts its effect directly instead of going through the
		// player's attack animation.
		DisplayEffect effect = DisplayEffectFactory.BuildEffect(eff);

		if (effect != null)
			effect.start();

		if (eff.skill_type == 105)
		{
			_SkillSound.GetComponent<AudioSource>().volume = 1.0f;
			// The charge plays sound 3001 at full volume on the skill sound source.
			_SkillSound.PlaySound(3001);
		}
		DisplayObjectPlayer target = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(eff.paramID));
		if (target != null && target.mObjectType == 501 && DisplayMap.mTarget != null &&
			eff.ownerID == DisplayMap.mTarget.mParam)
		{
			mUIMsgRec.OplayerS.OpenOtherPlayer(true, true);
		}

	}

	/// <summary>
	/// param must be a boxed uint ID. The ghost lookup and checks run under the lock, but the
	/// effect is built after the lock is released.
	/// </summary>
	public void processLaunchedMount(object param)
	{
		if (Global.mInterClient.mMap == null)
			return;
		lock (Global.mInterClient.mMap.mGhosts)
		{
			if (!Global.mInterClient.mMap.mGhosts.ContainsKey(((uint)(param)).ToString()))
			{
				return;
			}
			InterGhost ghost = Global.mInterClient.mMap.mGhosts[((uint)(param)).ToString()];
			if (ghost == null)
				return;
			// The launch effect plays only for the main character, and only when mMount is 3 or
			// more.
			if (ghost.mMount < 3)
				return;
			if ((uint)(param) != Global.mInterClient.mMainCharacter.mID)
			{
				return;
			}
		}
		Eff eff = new Eff();
		eff.skill_name = "LaunchedMount";
		// The launch effect uses skill type 10000 with the same ID as owner and target, and no
		// position.
		eff.skill_type = 10000;
		eff.ownerID = (uint)(param);
		eff.paramID = (uint)(param);
		DisplayEffect effect = DisplayEffectFactory.BuildEffect(eff);

		if (effect != null)
			effect.start();
	}

	/// <summary>
	/// param must be a boxed uint. For a player (501) or type 999 that is on screen, the name is
	/// redrawn through SetGhostName.
	/// </summary>
	void processPKstate_Effect(object param)
	{
		if (DisplayMap.mLayerMid == null || Global.mInterClient.mMap == null || Global.mInterClient.mMap.mGhosts == null)
			return;
		lock (Global.mInterClient.mMap.mGhosts)
		{
			if (Global.mInterClient.mMap.mGhosts.ContainsKey(((uint)(param)).ToString()))
			{
				InterGhost ghost = Global.mInterClient.mMap.mGhosts[((uint)(param)).ToString()];
				if (ghost.mType == 501 || ghost.mType == 999)
				{
					DisplayObjectPlayer player = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object((uint)(param)));
					if (player != null)
					{
						DisplayMap.SetGhostName(ghost, player);
					}
				}
			}
		}
	}
	/// <summary>
	/// Handles a death. The killer comes from attacker. Injury numbers appear only when the hero or
	/// the hero's slave is involved, and never for type 507. The hero's own death runs the relive
	/// flow, while another death clears the hero's attack target when it was the victim.
	/// </summary>
	void processDie(object param)
	{
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if (idata != null && DisplayMap.mTarget != null)
		{

			DisplayObjectPlayer player = DisplayMap.mLayerMid.find_object((uint)(idata["srcid"])) as DisplayObjectPlayer;
			if (player != null)
			{
				// The attacker arrives as an int and is converted here to match the uint object
				// IDs.
				uint attackID = Convert.ToUInt32((int)idata["attacker"]);
				DisplayObjectPlayer attacker = DisplayMap.mLayerMid.find_object(attackID) as DisplayObjectPlayer;
				if (player.mObjectType != 507)
				{
					if ((int)idata["change"] != 0)
					{
						if (((DisplayMap.mTarget!=null&&attackID == DisplayMap.mTarget.mParam) || (DisplayMap.mTarget!=null&&(uint)(idata["srcid"]) == DisplayMap.mTarget.mParam)) || (attacker != null && attacker.mIsMainSlave) || player.mIsMainSlave)
						{
							// The final change is shown with the victim as source, true, and flag
							// 301.
							player.Add_Injury((int)idata["change"], player.mParam, true, 301);
							// The UI message is sent when the hero kills a player, or when the
							// hero dies.
							if (((attackID == DisplayMap.mTarget.mParam) && (player.mObjectType == 501)) || player.mIsMain)
							{
								InterSource.Msgparam shakeMsg = new InterSource.Msgparam();
								shakeMsg.msgType = UIMsgEumn.Show_Shake;
								Global.uiMsgReceive.uiToui(shakeMsg);
							}
							if (player.mIsMain && player.mMountReady)
							{
								player.StartMountTimer();
							}


						}
					}
				}
				player.SetHP(0, 0);

				// The hero death sound plays only when the hero is not yet a ghost: 152 for gender
				// 200, 153 otherwise, both at half volume.
				if (player.mParam == Global.mInterClient.mMainCharacter.mID && player.mState != PlayerState.ghost && _mHeroSound != null)
				{
					if (Global.mInterClient.mMainCharacter.mGender == 200)
					{
						_mHeroSound.GetComponent<AudioSource>().volume = 0.5f;
						_mHeroSound.PlaySound(152);
					}
					else
					{
						_mHeroSound.GetComponent<AudioSource>().volume = 0.5f;
						_mHeroSound.PlaySound(153);
					}
				}
				if (player.mObjectType == 502)
				{
					// A dying monster plays the sound picked by its mTeXiao.
					_MonsterSound.PlaySound(player.mTeXiao);
				}
				player.die();
				if (player.mParam == Global.mInterClient.mMainCharacter.mID)
				{
					DisplayMap.mTarget.StopMove();
					if(DisplayMap.mIsCrossAuto){
						DisplayMap.mIsCrossAuto = false;
						_xmlDataParse.HideFlyButton();
					}
					// When the map allows automatic revival, only an alert is shown. Otherwise the
					// UI opens the revival panel.
					if (Global.mInterClient.mMap.mOptionAutoAlive != 0)
					{
						Global.Alert(InterMsg.PromptString.cRecverAutoRelive);
					}
					else
					{
						InterSource.Msgparam msgparam = new InterSource.Msgparam();
						msgparam.msgType = UIMsgEumn.Dead_Open_RevivalPanel;
						Global.uiMsgReceive.uiToui(msgparam);
					}
				}
				else
				{
					// When the hero had no attack target at all, auto fight still stops, and
					// finding restarts if an auto-fight state is active.
					if (DisplayMap.mTarget!=null&&DisplayMap.mTarget.AttackTarget!=null)
					{
						if ((uint)(idata["srcid"]) == DisplayMap.mTarget.AttackTarget.mParam)
						{
							if (DisplayMap.mTarget.AttackTarget.mObjectType == 501)
							{
								mUIMsgRec.OplayerS.OpenOtherPlayer(false, true);
							}
							DisplayMap.mStartAutoFight = false;
							DisplayMap.mTarget.AttackTarget = null;
							DisplayMap.mLastFindTargetID = 0;
							if (DisplayMap.mAutoFightState != 0)
							{
								DisplayMap.mStartFindTarget = true;
							}

						}
					}
					else
					{
						DisplayMap.mStartAutoFight = false;
						if (DisplayMap.mAutoFightState != 0)
						{
							DisplayMap.mStartFindTarget = true;
						}

					}

					if (DisplayMap.mOneAttack == true)
					{
						if (DisplayMap.mOneSkill == 100)
						{
							if(Global.mInterClient.mMainCharacter.mJob != 100) 
								DisplayMap.mOneSkill = 0;
						}
						DisplayMap.mOneAttack = false;
					}

				}

			}
		}
	}
	/// <summary>
	/// srcid is converted with Convert.ToUInt32, so any boxed number type works. Reviving the hero
	/// also stops movement, sends Player_Reborn to the UI and starts SkillSlave again.
	/// </summary>
	void processRelive(object param)
	{
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if ((idata != null) && (DisplayMap.mTarget != null))
		{
			uint id = Convert.ToUInt32(idata["srcid"]);
			DisplayObjectPlayer player = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(id));
			if (player != null)
			{
				if (id == Global.mInterClient.mMainCharacter.mID)
				{
					DisplayMap.mTarget.StopMove();

					Msgparam reliveMsg = new Msgparam();
					reliveMsg.msgType = UIMsgEumn.Player_Reborn;
					Global.uiMsgReceive.uiToui(reliveMsg);
					StartCoroutine(SkillSlave());
				}

				// A monster that is not a ghost only gets isRelive set. Every other object has its
				// gear sprites reset to default and hidden before relive runs.
				if ((player.mObjectType == 502) && (player.mState != PlayerState.ghost))
				{
					player.isRelive = true;
				}
				else
				{
					if (player.Clothing_sprite)
					{
						player.Clothing_sprite.SetSprite(DisplayMap.GameItem,"default");
						player.Clothing_sprite.gameObject.SetActive(false);
					}
					if (player.Weapon_sprite)
					{
						player.Weapon_sprite.SetSprite(DisplayMap.GameItem, "default");
						player.Weapon_sprite.gameObject.SetActive(false);
					}
					if (player.Wing_sprite)
					{

						player.Wing_sprite.SetSprite(DisplayMap.GameItem, "default");
						player.Wing_sprite.gameObject.SetActive(false);
					}
					if (player.Mount_sprite)
					{

						player.Mount_sprite.SetSprite(DisplayMap.GameItem, "default");
						player.Mount_sprite.gameObject.SetActive(false);
					}
					if (player.mEffect)
					{
						player.mEffect.SetSprite(DisplayMap.GameItem, "default");
						player.mEffect.gameObject.SetActive(false);
					}
					player.relive();
				}
			}
		}
	}

	/// <summary>
	/// Handles damage. First it may pause auto-hook when another player hits the hero at low HP.
	/// Then it updates the target's HP and shows the hit. When the hero is hit, a hidden attacker
	/// is forced into view under the visible-player cap.
	/// </summary>
	void ProcessInjury(object param)
	{
		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if ((idata != null) && (DisplayMap.mTarget != null))
		{
			uint id = (uint)(idata["srcid"]);
			int newhp = (int)(idata["newhp"]);
			int change = (int)(idata["change"]);
			int flags = (int)(idata["flags"]);
			uint attackerID = Convert.ToUInt32((int)idata["attacker"]);

			// Auto-hook reacts only when the hero is hit and HP has fallen to half or less. For
			// example, 400 of 1000 gives 0.4. Maps whose ID contains fb4, pk or lwc are excluded.
			if ((((DisplayMap.mAutoFightState == 1) && (id == DisplayMap.mTarget.mParam))
				&& ((((float)newhp) / ((float)(Global.mInterClient.mMainCharacter.mMaxHp))) <= 0.5f))
				&& (((Global.mInterClient != null) && (Global.mInterClient.mMap != null))
				&& ((!Global.mInterClient.mMap.mMap_ID.Contains("fb4")
				 && !Global.mInterClient.mMap.mMap_ID.Contains("pk")) && !Global.mInterClient.mMap.mMap_ID.Contains("lwc"))))
			{
				// Auto-hook reacts only when PlayerPrefs hook9 exists and equals 1, and only if
				// the attacker's ghost is a player (type 501).
				if (PlayerPrefs.HasKey("hook9"))
				{
					if (PlayerPrefs.GetInt("hook9") == 1)
					{
						lock (Global.mInterClient.mMap.mGhosts)
						{
							if (Global.mInterClient.mMap.mGhosts.ContainsKey((attackerID.ToString())))
							{
								InterGhost attackerGhost = Global.mInterClient.mMap.mGhosts[(attackerID.ToString())];
								if (attackerGhost.mType == 501)
								{
									_hookController.StopHook();
									
									_hookController.AutoUseRandomItem(false);
									// Cancelling first keeps only one StartHook pending, so
									// repeated hits push the restart back to 1 second after the
									// last hit.
									CancelInvoke("StartHook");
									Invoke("StartHook", 1.0f);
								}
							}
						}
					}
				}
			}


			// The HP update needs both the display object and its ghost. A ghost with mDead above
			// 0 is shown at 0 HP.
			DisplayObjectPlayer player = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(id));
			lock (Global.mInterClient.mMap.mGhosts)
			{
				if (player != null && Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))//防止对象已经死了
				{
					InterGhost ghost = Global.mInterClient.mMap.mGhosts[id.ToString()];
					if (ghost.mDead > 0)
					{
						player.SetHP(0, 0);
					}
					else
					{
						player.SetHP(newhp, ghost.mMaxHp);
					}
					player.injury();

					DisplayObjectPlayer attacker = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(attackerID));
					// Hit numbers appear only when the hero is the attacker or the target, or a
					// slave of the hero is involved. Then a ready mount timer restarts for the
					// hero.
					if ((DisplayMap.mTarget!=null&&attackerID == DisplayMap.mTarget.mParam) || (DisplayMap.mTarget!=null&&id == DisplayMap.mTarget.mParam) || (((attacker != null) && attacker.mIsMainSlave) || player.mIsMainSlave))
					{
						player.Add_Injury(change, attackerID, false, flags);
						if (player.mIsMain && player.mMountReady)
						{
							player.StartMountTimer();
						}
						if (id == DisplayMap.mTarget.mParam)
						{

							if (attacker != null)
							{

								if (DisplayMap.mShowPlayerNum != -1)
								{
									if (attacker.HideObj == true)
									{
										switch (DisplayMap.mShowPlayerNum)
										{
											// When mShowPlayerNum is 0, nothing else is visible,
											// so the attacker is simply moved into the visible
											// set.
											case 0:
												attacker.HideObj = false;
												if (!DisplayMap.mLayerMid.UnHideObjs.ContainsKey(attacker.mParam))
												{
													DisplayMap.mLayerMid.UnHideObjs.Add(attacker.mParam, attacker);
												}
												if (DisplayMap.mLayerMid.HideObjs.ContainsKey(attacker.mParam))
												{
													DisplayMap.mLayerMid.HideObjs.Remove(attacker.mParam);
												}
												if (DisplayMap.PlayerHide == false)
												{
													attacker.Clothing_sprite.gameObject.SetActive(true);
													attacker.Weapon_sprite.gameObject.SetActive(true);
													attacker.Wing_sprite.gameObject.SetActive(true);
													attacker.Mount_sprite.gameObject.SetActive(true);
												}
												break;
											default:
												attacker.HideObj = false;
												// With a cap of 3 and 3 visible, one object is
												// hidden and removed, leaving 2. The attacker is
												// then added back, giving 3.
												if (DisplayMap.mLayerMid.UnHideObjs.Count >= DisplayMap.mShowPlayerNum)
												{
													// The values are copied into an ArrayList because
													// the loop removes entries from UnHideObjs. Objects
													// are hidden only until the visible count drops
													// below mShowPlayerNum.
													foreach (DisplayPixesObject item in new ArrayList(DisplayMap.mLayerMid.UnHideObjs.Values))
													{
														if (!DisplayMap.mLayerMid.HideObjs.ContainsKey(item.mParam))
														{
															DisplayMap.mLayerMid.HideObjs.Add(item.mParam, item);
														}
														item.Clothing_sprite.gameObject.SetActive(false);
														item.Weapon_sprite.gameObject.SetActive(false);
														item.Wing_sprite.gameObject.SetActive(false);
														item.Mount_sprite.gameObject.SetActive(false);
														item.HideObj = true;
														DisplayMap.mLayerMid.UnHideObjs.Remove(item.mParam);
														if (DisplayMap.mLayerMid.UnHideObjs.Count < DisplayMap.mShowPlayerNum)
															break;
													}
												}
												if (!DisplayMap.mLayerMid.UnHideObjs.ContainsKey(attacker.mParam))
												{
													DisplayMap.mLayerMid.UnHideObjs.Add(attacker.mParam, attacker);
												}
												if (DisplayMap.mLayerMid.HideObjs.ContainsKey(attacker.mParam))
												{
													DisplayMap.mLayerMid.HideObjs.Remove(attacker.mParam);
												}
												if (DisplayMap.PlayerHide == false)
												{
													attacker.Clothing_sprite.gameObject.SetActive(true);
													attacker.Weapon_sprite.gameObject.SetActive(true);
													attacker.Wing_sprite.gameObject.SetActive(true);
													attacker.Mount_sprite.gameObject.SetActive(true);
												}
												break;
										}
										player.headgearPos();
									}
								}
								// Only a player attacker (type 501) makes the panel show the hurt
								// cue.
								if (attacker.mObjectType == 501)
								{
									Global.uiMsgReceive._GamePanelController.TellGetHurt();
								}

							}



						}

					}
					// The hurt sound is 150 for gender 200 and 151 otherwise, at full volume.
					if (id == Global.mInterClient.mMainCharacter.mID && player!=null)
					{
						if (_mHeroSound != null)
						{
							if (Global.mInterClient.mMainCharacter.mGender == 200)
							{
								_mHeroSound.GetComponent<AudioSource>().volume = 1f;
								player._mHeroSound.PlaySound(150);
							}
							else
							{
								_mHeroSound.GetComponent<AudioSource>().volume = 1f;
								player._mHeroSound.PlaySound(151);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke from ProcessInjury, one second after the last qualifying hit.
	/// </summary>
	void StartHook()
	{
		_hookController.BeginHook();
	}

	/// <summary>
	/// param must be a dictionary with name. The first ghost in mGhosts with that name gets the
	/// title, and the method returns. If none matches, the title is destroyed and the hero's
	/// headgear is refreshed later.
	/// </summary>
	void processPlayerTitle(object param)
	{

		Dictionary<object, object> idata = param as Dictionary<object, object>;
		if (idata != null)
		{
			ZhanShenName = (string)(idata["name"]);
			lock (Global.mInterClient.mMap.mGhosts)
			{
				foreach (InterMsg.InterGhost item in Global.mInterClient.mMap.mGhosts.Values)
				{
					if (item.mName == (string)(idata["name"]))
					{
						SetPlayerTitle(item.mID);
						return;
					}
				}
			}
			if (ZhanShenTitle != null)
			{
				GameObject.Destroy(ZhanShenTitle);
			}
			// Destroy takes effect at the end of the frame, so the headgear position is refreshed
			// 0.1 s later, after the title object is gone.
			Invoke("RefreshmMainPlayerTitle", 0.1f);
		}
	}

	/// <summary>
	/// ZhanShenID is updated even when the object is not displayed. One title object is reused and
	/// moved to the holder at a fixed offset with z scale 0.65, and the holder's headgear is then
	/// laid out again.
	/// </summary>
	void SetPlayerTitle(uint id)
	{
		if (DisplayMap.mLayerMid == null)
			return;
		DisplayObjectPlayer dis = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(id));
		ZhanShenID = id;
		if (dis != null)
		{
			// Once a destroyed title is gone, Unity reports the static reference as null, so the
			// next call creates a fresh one.
			if (ZhanShenTitle == null)
			{
				ZhanShenTitle = (GameObject)Instantiate(Resources.Load("GameController/Player/ZhanShenTitle"));
			}
			ZhanShenTitle.transform.parent = dis.gameObject.transform;
			ZhanShenTitle.transform.localPosition = new UnityEngine.Vector3(26.6f, 120f, 0f);
			ZhanShenTitle.transform.localScale = new Vector3(1, 1, 0.65f);
			dis.headgearPos();
		}
		else
		{
			if (ZhanShenTitle != null)
			{
				GameObject.Destroy(ZhanShenTitle);
			}
		}
	}

	/// <summary>
	/// Lays out the hero's headgear again after the title was removed. Called through Invoke with a
	/// 0.1 s delay.
	/// </summary>
	void RefreshmMainPlayerTitle()
	{
		if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null && DisplayMap.mTarget != null)
		{
			DisplayObjectPlayer dis = DisplayMap.mTarget.GetComponent<DisplayObjectPlayer>();
			if (dis != null)
			{
				dis.headgearPos();
			}
		}
	}

	/// <summary>
	/// Reached through the UPDATE_USED_TITLE dispatch. param must be a boxed uint.
	/// </summary>
	void processTitleUsed(object param)
	{
		if (DisplayMap.mLayerMid == null)
			return;
		uint id = (uint)(param);
		DisplayObjectPlayer dis = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(id));
		if (dis != null)
		{
			dis.ShowTitle();
		}
	}

	/// <summary>
	/// param must be an InterGhost, since it is cast directly. Only NPCs that are already displayed
	/// update their marker.
	/// </summary>
	void processNpcShowFlags(object param)
	{
		InterGhost ghost = (InterGhost)param;
		DisplayObjectPlayer dis = (DisplayObjectPlayer)(DisplayMap.mLayerMid.find_object(ghost.mID));
		if (ghost != null && dis != null)
		{
			switch (ghost.mNpcShowFlags)
			{
				case 1:
					dis.Npc_flags.npcFlagAccept();
					break;
				case 10:
					dis.Npc_flags.npcFlagComlete();
					break;
				default:
					dis.Npc_flags.gameObject.SetActive(false);
					break;
			}
		}
	}

	/// <summary>
	/// Runs when a goto ends. It settles cross-map state, then scans the ghosts. The first ghost
	/// whose type and name or ID match the find target decides the action: talk, fight, collect or
	/// pick up. Ghosts of types 501, 502, 507 and 503 seen before that end any NPC talk.
	/// </summary>
	void processGotoEnd()
	{
		mUIMsgRec.CloseToastWhenFarFromNPC();

		// The autofightstart marker is replaced by the target name taken from the current task
		// text.
		if (DisplayMap.mLastFindTargetName == "autofightstart")
		{
			DisplayMap.mLastFindTargetName = _xmlDataParse.FindTaskTargetName(_xmlDataParse.mTaskHtml);
		}
		
		DisplayMap.mIsPickUpItem = 0;

		XmlDataParse.PointerStatus = false;

		// Arriving back from outside the hook point in auto-fight state 1 only restarts target
		// finding.
		if(DisplayMap.mIsOutHookPoint && DisplayMap.mAutoFightState == 1)
		{

			DisplayMap.mIsOutHookPoint = false;
			DisplayMap.mStartFindTarget = true;
			return;
		}

		if (DisplayMap.mTarget == null)
			return;


		if (Global.mInterClient != null && Global.mInterClient.mMap != null && Global.mInterClient.mMap.mMap_ID == DisplayMap.mLastFindMap)
		{

			// The cross-map trip counts as done within 2 cells of the target on each axis.
			if ((Math.Abs(DisplayMap.mTarget.mLogicPositionX - DisplayMap.mLastFindMapX) <= 2) && (Math.Abs(DisplayMap.mTarget.mLogicPositionY - DisplayMap.mLastFindMapY) <= 2))
			{
				DisplayMap.mIsCrossAuto = false;
				if (_xmlDataParse.mFlyButton.activeSelf)
				{
					_xmlDataParse.HideFlyButton();
				}
			}
		}
		// A pending single attack on an existing target starts auto fight, and the ghost scan is
		// skipped.
		if ((DisplayMap.mTarget.AttackTarget != null) && (DisplayMap.mOneAttack == true))
		{
			if (DisplayMap.mTarget._hookController != null)
				DisplayMap.mUseSkillNowFlag = true;
			DisplayMap.mStartAutoFight = true;
			return;
		}
		lock (Global.mInterClient.mMap.mGhosts)
		{
			foreach (InterGhost ghost in Global.mInterClient.mMap.mGhosts.Values)
			{

				switch (ghost.mType)
				{
					case 500:
						if (ghost.mName == DisplayMap.mLastFindTargetName)
						{
							TalkToNpc = true;
							LastFindNpcName = ghost.mName;
							LastFindNpcID = ghost.mID;
							DisplayMap.mIsCrossAuto = false;
							if (mUIMsgRec._dialogController.gameObject.activeSelf || mUIMsgRec._dialogControllerSpecial.gameObject.activeSelf)
							{
								// If the dialog for this same NPC is already open, the talk
								// request is not sent again.
								if(_xmlDataParse.mTalkNPCName == ghost.mName)
								{
									return;
								}
							}
							if (DisplayMap.mLayerMid != null)
							{
								mTalkNpc = DisplayMap.mLayerMid.find_object(LastFindNpcID);
								if (mTalkNpc != null)
								{
									DisplayMap.mTarget.AttackTarget = mTalkNpc;
									ShowSelectedRing(mTalkNpc.transform.position);
									_xmlDataParse.PlayNpcSound(LastFindNpcName, mTalkNpc.transform.position);
								}
							}
							// The talk request sends the NPC ID with the string "100".
							Global.mInterClient.NpcTalk((int)LastFindNpcID, "100");
							return;
						}
						break;
					case 501:
						{
							NpcTalkOver();//任务玩家
							if (DisplayMap.mTarget.AttackTarget != null && ghost.mID == DisplayMap.mMonTarget)
							{
								DisplayPixesObject target = DisplayMap.mLayerMid.find_object(DisplayMap.mTarget.AttackTarget.mParam);
								if (target != null)
								{
									DisplayMap.mIsCrossAuto = false;
									if (DisplayMap.mTarget._hookController != null)
										DisplayMap.mUseSkillNowFlag = true;
									DisplayMap.mStartAutoFight = true;
									return;
								}
							}
							break;
						}
					case 502:
						NpcTalkOver();//怪物任务
						if (DisplayMap.mAutoFightState == 0)
						{
							if (DisplayMap.mIsDoTask || DisplayMap.mIsDoingTask)
							{
								// During a task, a target name that contains the listed text
								// matches any monster. Otherwise the name must match exactly. A
								// match switches to auto-fight state 2.
								if (DisplayMap.mLastFindTargetName.Contains("任意怪") || ghost.mName == DisplayMap.mLastFindTargetName)
								{
									DisplayMap.mIsDoTask = false;
									DisplayMap.mIsCrossAuto = false;
									DisplayMap.mAutoFightState = 2;
									DisplayMap.mStartFindTarget = true;
									return;
								}

							}
						}
						if (ghost.mID == DisplayMap.mLastFindTargetID)
						{
							DisplayPixesObject target = DisplayMap.mLayerMid.find_object(DisplayMap.mLastFindTargetID);
							DisplayObjectPlayer targetPlayer = target as DisplayObjectPlayer;
							// If the found target is already a ghost, mMonTarget is cleared and no
							// attack starts.
							if (targetPlayer != null && targetPlayer.mState == PlayerState.ghost)
							{
								DisplayMap.mMonTarget = 0;
								DisplayMap.mIsCrossAuto = false;
								return;
							}

							if (DisplayMap.mTarget != null && target != null)
							{
								DisplayMap.mTarget.AttackTarget = target;
								if (DisplayMap.mTarget._hookController != null)
									DisplayMap.mUseSkillNowFlag = true;
								DisplayMap.mStartAutoFight = true;
							}

							DisplayMap.mMonTarget = 0;
							return;
						}
						break;
					case 507:
						NpcTalkOver();//采集
						// Collection targets count only when mDead is not 1. A task name match
						// starts collecting, and an ID match adds the plant loading bar to the
						// hero.
						if (ghost.mDead != 1)
						{
							if (DisplayMap.mIsDoTask && ghost.mName == DisplayMap.mLastFindTargetName)
							{
								DisplayMap.mIsDoTask = false;
								DisplayMap.mIsCrossAuto = false;
								DisplayMap.mAutoFightState = 0;
								DisplayMap.mStartAutoFight = false;
								DisplayMap.mPlantLoading.DownMount();
								DisplayMap.mIsCollecting = true;
								DisplayMap.mPlantLoading.StartToCollectPlant();
								return;
							}

							if (DisplayMap.mTarget != null)
							{
								if (ghost.mID == DisplayMap.mLastFindTargetID)
								{
									DisplayMap.mIsCrossAuto = false;
									DisplayMap.mAutoFightState = 0;
									DisplayMap.mStartAutoFight = false;
									DisplayMap.mPlantLoading.DownMount();
									DisplayMap.mTarget.addPlantLoading();
									return;
								}
							}
						}
						break;
					case 503:
						NpcTalkOver();//道具
						if (ghost.mID == DisplayMap.mLastFindTargetID)
						{
							// Picking up clears the find target. Target finding resumes only if an
							// auto-fight state is active.
							Global.mInterClient.PickUp(ghost.mID);
							DisplayMap.mPickUpItemID = ghost.mID;
							DisplayMap.mLastFindTargetName = string.Empty;
							DisplayMap.mLastFindTargetID = 0;
							if (DisplayMap.mAutoFightState != 0)
							{
								DisplayMap.mStartFindTarget = true;
								return;
							}
						}
						break;
				}

			}
		}
	}

	/// <summary>
	/// mUpdatePos is cleared even when the message is malformed or the correction is dropped. The
	/// key sdir must be present, though only spos_x and spos_y are passed to Goto.
	/// </summary>
	void processMainPlayerPosition(object param)
	{
		DisplayMap.mUpdatePos = false;

		Dictionary<string, int> idata = param as Dictionary<string, int>;
		if (idata != null)
		{
			if (idata.ContainsKey("cpos_x") && idata.ContainsKey("cpos_y") && idata.ContainsKey("cdir"))
			{
				if ((DisplayMap.mTarget.mLogicPositionX == idata["cpos_x"]) && (DisplayMap.mTarget.mLogicPositionY == idata["cpos_y"]) && (DisplayMap.mTarget.mPlayer.Direction == idata["cdir"]))
				{
					// The server position is applied only when the hero still stands at the client
					// position and faces the direction in this message. If the hero has moved or
					// turned since then, the correction is dropped.
					if (idata.ContainsKey("spos_x") && idata.ContainsKey("spos_y") && idata.ContainsKey("sdir"))
					{
						DisplayMap.mTarget.Goto(idata["spos_x"], idata["spos_y"], 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the same "||" split as NPC names in processMapMeet. TryGetValue leaves ghost null for
	/// an unknown ID, and then nothing changes.
	/// </summary>
	public void processNPCNameChange(object param)
	{
		//头顶名过换
		uint id = Convert.ToUInt32(param);
		if (DisplayMap.mLayerMid == null)
			return;
		if (Global.mInterClient.mMap == null)
			return;
		lock (Global.mInterClient.mMap.mGhosts)
		{
			DisplayPixesObject diso = DisplayMap.mLayerMid.find_object(id);
			InterGhost ghost;
			Global.mInterClient.mMap.mGhosts.TryGetValue(id.ToString(), out ghost);
			if (diso != null && ghost != null && DisplayMap.mShowPlayerName)
			{
				int sepIndex = (ghost.mName).IndexOf("||");
				String name = (sepIndex == -1) ? ghost.mName : ghost.mName.Substring(sepIndex + 2, ghost.mName.Length - (sepIndex + 2));
				diso.SetName(name, ghost.mNameColor, false);
			}
		}
	}

	void processOperatorMount(object param)
	{
		// A hard cast, so param must be a Dictionary of string to int, with keys id and flags.
		Dictionary<string, int> idata = (Dictionary<string, int>)param;
		if (idata != null)
		{
			DisplayPixesObject obj = DisplayMap.mLayerMid.find_object((uint)(idata["id"]));
			if (obj != null)
			{
				if (idata["flags"] == 0)
				{
					obj.mSetectMount = true;
				}
				else
				{
					obj.mSetectMount = false;
				}
			}
		}
	}
	#region 服务端自动寻路
	//服务端返回自动寻路
	public void processFindRoadGoto(object param)
	{
		// Stops the hero and clears its target, then stores the destination that processGotoEnd
		// compares against on arrival. param must hold map, x, y, target and walk.
		if (DisplayMap.mTarget != null)
		{
			DisplayMap.mTarget.StopMove();
			DisplayMap.mTarget.AttackTarget = null;
		}
		DisplayMap.mStartFindTarget = false;
		DisplayMap.mIsDoingTask = true;
		Dictionary<object, object> idata = (Dictionary<object, object>)param;
		DisplayMap.mLastFindMap = (string)idata["map"];
		DisplayMap.mLastFindMapX = (int)idata["x"];
		DisplayMap.mLastFindMapY = (int)idata["y"];
		DisplayMap.mLastFindTargetName = (string)idata["target"];
		DisplayMap.mWalk = (int)idata["walk"];
		DisplayMap.CrossAutoFindRoad(DisplayMap.mLastFindMap, DisplayMap.mLastFindMapX, DisplayMap.mLastFindMapY, DisplayMap.mLastFindTargetName, DisplayMap.mWalk, DisplayMap.mFlyToFight);

	}
	#endregion

	/// <summary>
	/// Restarting the coroutine resets the 5.5 s wait, so the last call decides when mounting is
	/// allowed again.
	/// </summary>
	public void StartMountTimer()
	{
		mCanMount = false;
		StopCoroutine("MountTimer");
		StartCoroutine("MountTimer");
	}

	/// <summary>
	/// Started by name so StartMountTimer can stop the pending run.
	/// </summary>
	IEnumerator MountTimer()
	{
		yield return new WaitForSeconds(5.5f);
		mCanMount = true;
	}

	void ShowSelectedRing(Vector3 target)
	{
		// The target ring is created only once, on first use, and is shown only when a hero
		// exists.
		if (_xmlDataParse.TargetRingObj == null)
		{
			_xmlDataParse.AddTargetRing();
		}
		if (DisplayMap.mTarget != null)
		{
			_xmlDataParse.ShowTargetRingObj(false);
		}

	}

	/// <summary>
	/// The talk target is cleared only while talk mode is on, so calling this at any other time
	/// does nothing.
	/// </summary>
	public void NpcTalkOver()
	{
		if (TalkToNpc)
		{
			LastFindNpcName = string.Empty;
			LastFindNpcID = 0;
			mTalkNpc = null;
			// talkToNpc is cleared last.
			TalkToNpc = false;
		}
	}

	/// <summary>
	/// Each entry links a ring buff ID to the bit position in mEquipEffect that turns it on.
	/// </summary>
	private class RingBuff
	{
		/// <summary>
		/// rightPosition is the bit position that hasRingEffect checks in the binary mEquipEffect
		/// string.
		/// </summary>
		public int rightPosition;
		public int id;
		public string desc;
		/// <summary>
		/// Passed to Buff.CreateBuffItem. Every entry in CheckRingBuff uses 0.
		/// </summary>
		public float time;

		public RingBuff(int rightPosition, int id, string desc, float time = 0)
		{
			this.rightPosition = rightPosition;
			this.id = id;
			this.desc = desc;
			this.time = time;
		}

	}

}
