using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using AFEngine;
using AFUI;
using InterMsg;
using InterSource;
using Object = UnityEngine.Object;

/// <summary>
/// The state of the interface router: the panel and tip ids, the scene objects and controllers it
/// drives, the panels it has loaded, the message registries, and the helpers the other parts call.
/// </summary>
public partial class UIMsgReceive : MonoBehaviour
{
	public static UIMsgReceive instance;

	// login-flow panels (ClosePanel and mLoginUIState); apart from every PanelName value
	public const int LOGINPANEL = 101;
	public const int SELECTSERV = 102;
	public const int CHAR = 103;
	public const int REGISTER = 104;
	public const int NONETWORKTIPS = 105;
	public const int CONNECTAGAINTIPS = 106;
	public const int LOADING = 107;
	public const int BGPANEL = 108;
	public const int AIFENGLOGIN = 109;

	// sub-panels (UIPanelState), equal to the PanelName values PanelOut switches on
	public const int SELL = (int)UIPanelManager.PanelName.SellPanel;
	public const int TOAST = (int)UIPanelManager.PanelName.ToastPanel;
	public const int TASKPANEL = (int)UIPanelManager.PanelName.TASKPANEL;
	public const int DIALOGPANEL = (int)UIPanelManager.PanelName.DIALOGPANEL;
	public const int ONEKEYADD = (int)UIPanelManager.PanelName.OneKeyAddPanel;
	public const int DISCOUNTSHOPPING = (int)UIPanelManager.PanelName.DiscountShopping;
	public const int DUNGEONSPANEL = (int)UIPanelManager.PanelName.Dungeons;
	public const int SMALLASSISTANT = (int)UIPanelManager.PanelName.SmallAssitant;
	public const int EQUIPQUICKPUSH = (int)UIPanelManager.PanelName.EquipPushPanel;
	public const int UTIMATESKILLTIP = (int)UIPanelManager.PanelName.UtimateSkillTipsPanel;
	public const int NEWUNLOCKPANEL = (int)UIPanelManager.PanelName.NewUnLock;
	public const int ITEMRECOMMENDPANEL = (int)UIPanelManager.PanelName.ItemRecommendPanel;
	public const int NEWPLAYERTIPS = (int)UIPanelManager.PanelName.NEWPLAYPANEL;
	// The trade window has no PanelName.
	public const int TRANSACTION = 10;

	// tips (TipsPanelState and TipsNum), equal to the PanelName values SetTipsPanel switches on
	public const int ACTIPS = (int)UIPanelManager.PanelName.ActivityTipsPanel;
	public const int AVATIPS = (int)UIPanelManager.PanelName.ActivateTipsPanel;
	public const int CITIPS = (int)UIPanelManager.PanelName.ChangItemTipsPanel;
	public const int EQTIPS = (int)UIPanelManager.PanelName.EquipTipsPanel;
	public const int TSTIPS = (int)UIPanelManager.PanelName.TaskTipsPanel;
	public const int VIPALERT = (int)UIPanelManager.PanelName.VipAlertPanel;
	public const int HDTSMSG = (int)UIPanelManager.PanelName.HDTSPanel;
	public const int ZHUANSHENSUCESS = (int)UIPanelManager.PanelName.ZhuanShengSuccessTip;

	/// <summary>
	/// Data of one "confirm game" entry of the JYL panel.
	/// </summary>
	public class LoadJYLPanelParam
	{
		public string content;
		public int seed;
	}

	/// <summary>
	/// Where a dungeon tip goes and what it shows.
	/// </summary>
	public class LoadUniversalFBTipParam
	{
		public Transform tran;
		public object param;
	}

	// scene objects
	public GameObject Windows;
	public GameObject Windows_BG;
	public GameObject Login;
	public GameObject JiaZai;
	public GameObject DownAnchor;
	public GameObject leftAnchor;
	public GameObject rightAnchor;
	public GameObject TopAnchor;
	public GameObject mPopupParent;
	public GameObject FCM;
	public UILabel mChinaLimitTipsLab;
	public GameObject mTaskTips;
	public UIPanel mMainPanel;
	public UICamera _UICamera;
	public Camera _Camera;
	public GameObject activityTipPrefab;
	public UIAtlas Res_ItemEffect;
	public UIAtlas SelectedEffect;
	public float SelectedEffectTime = 0.5f;
	public GameSound _UseItemSound;

	// controllers
	public LoginController _LoginController;
	public ChatMessage _ChatMessage;
	public XmlDataParse _xmlDataParse;
	public DisplayGround _DisplayGround;
	public LeftTopController leftTopController;
	public RotaryContrillers Rotary;
	public LittleMap littleMap;
	public GamePanelController _GamePanelController;
	public GamePanelOut _GamePanelOut;
	public BGController _BGController;
	public DialogController _dialogController;
	public DialogControllerSpecial _dialogControllerSpecial;
	public GameMsgReceive _gameMsgReceive;
	public HDTSController _HDTSController;
	public CameraEffect GameCameraEffect;
	public Behaviour _GameCameraEffect;
	public AfWindow fullShiledMgr;
	public ConfirmWindow confirmWindow;
	public ItemTipPanel itemTipPanel;
	public OneKeyResult mOneKeyResult;
	public OtherPlayerStatus OplayerS;
	public GuideTip GuidePanel;
	public Recieve m_Recieve;
	public DengLuSound _DengLuSound;
	public TenLoopSound _tenLoopSound;
	public HotKey mHotKey;
	public BuyPlugs mBuyPlugs;
	public FBStatistics mFBStatistics;
	public Medal mMedal;

	// loaded panels
	public GameObject bgPanel;
	public GameObject loginPanel;
	public GameObject selectServerPanel;
	public GameObject registerPanel;
	public GameObject loadingPanel;
	public GameObject loadingBgPanel;
	public GameObject noNetworkTipsPanel;
	public GameObject connectAgainTipsPanel;
	public GameObject aifengloginPanel;
	public GameObject newPlayerTipsPanel;
	public GameObject RevivalPanel;
	public GameObject taskPanel;
	public GameObject toastPanel;
	public GameObject SellPanel;
	public GameObject TransactionPanel;
	public GameObject oneKeyAddPanel;
	public GameObject discountShoppingPanel;
	public GameObject dungeonsPanel;
	public GameObject smallAssistantPanel;
	public GameObject itemRecommendPanel;
	public GameObject equipQuickPushPanel;
	public GameObject utimateSkillTipPanel;
	public GameObject newUnlockPanel;
	public GameObject fbcounttimePanel;
	public GameObject pkcounttimePanel;
	public GameObject zyzPanel;
	public GameObject teaminvitePanel;
	public GameObject teamreqPanel;
	public GameObject activityTipsPanel;
	public GameObject activateTipsPanel;
	public GameObject changItemTipsPanel;
	public GameObject equipTipsPanel;
	public GameObject vipalertPanel;
	public GameObject hdtsPanel;
	public GameObject ZhuanshengSuccessTip;
	public UILabel PowerAnimationObj;
	public mCharacter.CharacterPanel mCharacterPanel;
	public LoadingPanel loadController;
	public Equip mSellPanel;
	public Transaction TransactionObj;
	public JYLPanel jylPanel;
	public DeadGift mDeadGift;
	public NewFunctionTipsSpecial mNewFunctionTipsSpecial;

	// flags
	public bool SecPanel;
	public bool IsDie;
	public bool AddMainPanelAlpha;
	public bool mIsGameBack;
	public bool mDelayDialog;
	public bool RecPKHDTS = true;
	public bool ReduceDengLuMusic;
	public bool SellFlag;
	public bool TransactionFlag;
	public bool ToastopenFlag;
	public bool AcvaTipsopenFlag;
	public bool ChangTipsopenFlag;
	public bool EquipTipsopenFlag;
	public bool TaskTipsopenFlag;
	public bool VipAlertFlag;
	public bool HdtsFlag;
	public bool ZhuanShengSuccessFlag;
	public bool fbcountopenFlag;
	public bool pkcountopenFlag;
	public bool zyzopenFlag;
	public bool TeamInviteopenFlag;
	public bool TeamReqopenFlag;
	public bool DiscountShoppingOpenFlag;
	public bool DungeonsPanelOpenFlag;
	public bool SmallAssistantOpenFlag;
	public bool EquipQuickPushOpenFlag;
	public bool ItemRecommendPanelOpenFlag;
	public bool UtimateSkillTipPanelOpenFlag;
	public bool NewUnlockPanelOpenFlag;
	public static bool ShowJHM;

	// state
	public int UIPanelState;
	public int TipsPanelState;
	public int mLoginUIState;
	// 1 back to login, 2 back to character select, 3 reconnecting
	public int mBackState;
	// what the background does once loaded: 1 opens login, 2 stays hidden, 3 shows, -1 done
	public int mBgState;
	public int HDTSSeed = -1;
	public int PKSeed;
	public int BuyItemID;
	public int Liveaddpoint;
	public int mEmailNum;
	public int VIPTIMELIMIT;
	public int VIPDRAWSTATUS;
	public static int VIPTIME;
	public long Timenow;
	public static long LoginTime;
	public float mConnectAgainTime;
	public float LoginLoadingTime = 2f;
	public string PkLeftEvent = string.Empty;
	public string WhoKillMe = string.Empty;
	public string DeadGiveEquip = string.Empty;
	public string DelayNewFunctionParam = string.Empty;
	public NewUnlockDef DelayNewUnlockParam;

	// collections
	Queue queue = new Queue();
	Dictionary<int, UIMsgDeal> uiMsgFunMap = new Dictionary<int, UIMsgDeal>();
	InterMsgMap inter2UIMap = new InterMsgMap();
	Dictionary<int, string> stateUrlMap = new Dictionary<int, string>();
	List<int> _ignoreList = new List<int>();
	public List<int> TipsNum = new List<int>();
	public List<GameObject> mTSTIPSList = new List<GameObject>();
	public List<Vector3> mTSTIPSPositionList = new List<Vector3>();
	public Dictionary<int, int> mDisposeFlag;
	public Dictionary<int, int> mActivityNum;
	public List<string> mLocalEmail = new List<string>();
	public Dictionary<string, int> FunctionLevel = new Dictionary<string, int>();

	// seconds between two checks of the offline reward
	const float OFFLINE_CHECK_TIME = 60f;

	void Awake()
	{
		Global.mUIReceive = this.gameObject;
		Global.uiMsgReceive = this;
		instance = this;
		// The login-flow and tip panels are loaded again each time, so their states are not kept.
		_ignoreList.Add(LOADING);
		_ignoreList.Add(TSTIPS);
		RegisterUIMsg();
		RegisterInterMsg();
		InterEventBridge.Attach();
	}

	void Start()
	{
		StartCoroutine(MainPanelFade());
	}

	void OnDestroy()
	{
		InterEventBridge.Detach();
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// The interface messages that have no case in uiToui.
	/// </summary>
	void RegisterUIMsg()
	{
		// 1: the full-screen window; direction 0 opens the window named in the param, any other
		// direction closes the open one.
		uiMsgFunMap[(int)UIFullShieldWindow.UIFullShieldWindowMSG_Types.LOAD] = new UIMsgDeal(delegate(Msgparam msg)
		{
			FullShieldWindowMsg window = msg.param as FullShieldWindowMsg;
			if (msg.msgDirection == 0 && window != null)
			{
				fullShiledMgr.Open(window);
			}
			else
			{
				fullShiledMgr.Close();
			}
		});
		uiMsgFunMap[(int)MSG_Types.MSG_UPDATE_WINDOW] = new UIMsgDeal(delegate(Msgparam msg)
		{
			SendMessageToMenu((FullShieldUpdateMsg)msg.param);
		});
		uiMsgFunMap[(int)MSG_Types.MSG_ARANA_EXCEL] = OpenWindowDeal("竞技场");
		uiMsgFunMap[(int)MSG_Types.MSG_EuipConnonPannel_EXCEL] = OpenWindowDeal("装备图鉴");
		uiMsgFunMap[(int)MSG_Types.MSG_TaoZhuangPannel_EXCEL] = OpenWindowDeal("套装");
		// The anti-addiction notice: a text shows the box, an empty one hides it.
		uiMsgFunMap[(int)MSG_Types.MSG_EQUIP_EN_CHINA] = new UIMsgDeal(delegate(Msgparam msg)
		{
			string text = msg.param as string;
			MsgUIToUI(string.IsNullOrEmpty(text) ? UIMsgEumn.HideChinaLimitTips : UIMsgEumn.ShowChinaLimitTips, text);
		});
		// The login screens take input again once the server has answered.
		UIMsgDeal unlock = new UIMsgDeal(delegate(Msgparam msg)
		{
			_LoginController.mLoginLock = false;
		});
		uiMsgFunMap[InterRecEvent.LOGIN_NOT_LOCK] = unlock;
		uiMsgFunMap[InterRecEvent.LOGIN_UNLOCK] = unlock;
		// Badges of the activity icons: name -> shown.
		uiMsgFunMap[InterRecEvent.REF_ACTIVITY_STATE] = new UIMsgDeal(delegate(Msgparam msg)
		{
			Dictionary<string, bool> states = (Dictionary<string, bool>)msg.param;
			foreach (KeyValuePair<string, bool> state in states)
			{
				leftTopController.SetActivityState(state.Key, state.Value);
			}
		});
		// After the session is up: characters to choose from, or a first one to create.
		uiMsgFunMap[ProtoConstants.Account_Login] = new UIMsgDeal(delegate(Msgparam msg)
		{
			MsgUIToUI(UIMsgEumn.Open_SelectChar, null);
		});
		uiMsgFunMap[ProtoConstants.Account_Register] = new UIMsgDeal(delegate(Msgparam msg)
		{
			MsgUIToUI(UIMsgEumn.Open_CreateRoleName, null);
		});
		// The map changes: the sub-panels that do not survive a map change close (param: gc).
		uiMsgFunMap[UIMsgType.ChANGEMAP] = new UIMsgDeal(delegate(Msgparam msg)
		{
			PanelOut(msg.param is bool ? (bool)msg.param : true, true);
		});
	}

	/// <summary>
	/// A feature notice (its XML) or an achievement notice (AchieveParam), under the notices'
	/// controller.
	/// </summary>
	void ShowNotice(object param)
	{
		NewFunctionNoticeController controller = NewFunctionNoticeController.Instance;
		controller.Show();
		GameObject notice = Instantiate(Resources.Load("NewFunction/NewFunctionNotice", typeof(GameObject))) as GameObject;
		notice.transform.parent = controller.transform;
		notice.transform.localScale = Vector3.one;
		notice.transform.localPosition = Vector3.zero;
		controller.ParseXmlAndTween(param, notice.GetComponent<NewFunctionNotice>());
	}

	UIMsgDeal OpenWindowDeal(string windowName)
	{
		return new UIMsgDeal(delegate(Msgparam msg)
		{
			fullShiledMgr.Open(new FullShieldWindowMsg(windowName, null, msg.param));
		});
	}

	/// <summary>
	/// Events the network raises that go to MsgDispatch listeners: the bridge queues them here, so
	/// that the listeners run on the main thread, in Update.
	/// </summary>
	void RegisterInterMsg()
	{
		foreach (int id in InterEventBridge.DispatchIds)
		{
			int msgId = id;
			inter2UIMap.Register(msgId, new UIMsgDeal(delegate(Msgparam msg)
			{
				MsgDispatch.SendMsg(msgId, msg.param, false);
			}));
		}
		// An achievement reached (showflag 1) whose description the server gave shows its notice.
		inter2UIMap.Register(InterMsgIds.NOTIFY_ACHIEVE_CHANGE, new UIMsgDeal(delegate(Msgparam msg)
		{
			MsgDispatch.SendMsg(InterMsgIds.NOTIFY_ACHIEVE_CHANGE, msg.param, false);
			Dictionary<object, object> ach = (Dictionary<object, object>)msg.param;
			Dictionary<object, object> desp;
			lock (Global.mInterClient.mAchDesp)
			{
				Global.mInterClient.mAchDesp.TryGetValue((int)ach["id"], out desp);
			}
			if ((int)ach["showflag"] == 1 && desp != null)
			{
				AchieveParam reached = new AchieveParam();
				reached.mID = (int)ach["id"];
				reached.mName = (string)desp["name"];
				reached.mAchieve = (string)desp["achieve"];
				reached.mItem.AddRange(((string)desp["item"]).Split(','));
				ShowNotice(reached);
			}
		}));
		// A window event ({windowid, talkid, msg}) goes to its MsgDispatch listeners; the growth
		// fund's offers (talk 1) and an offer bought (talk 2) update its window.
		inter2UIMap.Register((int)InterMsgType.GameEventMsg, new UIMsgDeal(delegate(Msgparam msg)
		{
			MsgDispatch.SendMsg((int)InterMsgType.GameEventMsg, msg.param, false);
			Dictionary<object, object> windowEvent = (Dictionary<object, object>)msg.param;
			if ((int)windowEvent["windowid"] == (int)WindowID.WID_JiJin)
			{
				UpdateAfWindow("成长基金", null, (int)windowEvent["talkid"] == 1 ? "SetDate" : "BuyDown", windowEvent["msg"]);
			}
		}));
		// The hero's death: the killer and drops the revival panel shows, the gift opened on relive;
		// a panel already built for this death (its bundle kept) shows them at once.
		inter2UIMap.Register(InterMsgIds.NOTIFY_DEATH_INFO, new UIMsgDeal(delegate(Msgparam msg)
		{
			Dictionary<object, object> death = (Dictionary<object, object>)msg.param;
			WhoKillMe = (string)death["killer"];
			DeadGiveEquip = (string)death["gift"];
			loadRevival(null, null);
		}));
		// The break-down's result shows in its panel.
		inter2UIMap.Register(InterMsgIds.RES_BREAK_DOWN_ITEM, new UIMsgDeal(delegate(Msgparam msg)
		{
			mOneKeyResult.ShowResuilt((string)msg.param);
		}));
		// An icon talk's reply, by the name it was asked with: the mall's VIP picture, the selected
		// boss's next refresh, the title window's grid built again with the titles the server sent,
		// the features' unlock levels ("name_level,name_level").
		inter2UIMap.Register(InterMsgIds.RES_ICON_TALK, new UIMsgDeal(delegate(Msgparam msg)
		{
			Dictionary<object, object> reply = (Dictionary<object, object>)msg.param;
			string text = (string)reply["msg"];
			switch ((string)reply["name"])
			{
			case "shopbg":
				UpdateAfWindow("商城", null, "SetBGTex", text);
				break;
			case "KaiFu":
				UpdateAfWindow("开服活动", null, "SetButtons", text);
				break;
			case "Mount":
				// the player's mounts, "mountid_typeid" joined by ','
				List<MountData> mounts = new List<MountData>();
				foreach (string entry in text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] ids = entry.Split('_');
					mounts.Add(new MountData { mMountID = int.Parse(ids[0]), mMountTypeId = int.Parse(ids[1]) });
				}
				UpdateAfWindow("坐骑", null, "ShowMounts", mounts);
				break;
			case "BossReliveTime":
				UpdateAfWindow("BOSS挑战", null, "SetBossUpdateTime", text);
				break;
			case "TitleWindow":
				UpdateAfWindow("角色", "称号", "RefreshTitleItem", text);
				break;
			case "FunctionLevel":
				FunctionLevel.Clear();
				foreach (string entry in text.Split(','))
				{
					string[] pair = entry.Split('_');
					int level;
					if (pair.Length > 1 && int.TryParse(pair[1], out level))
					{
						FunctionLevel[pair[0]] = level;
					}
				}
				break;
			default:
				// a server-open event tab's content
				UpdateAfWindow("开服活动", null, "SetContent", reply);
				break;
			}
		}));
	}

	/// <summary>
	/// The connection is gone. In the game (the hero on the map) the first loss reconnects by
	/// itself; a loss while reconnecting, or outside the game, shows the no-network tip.
	/// </summary>
	void DisconnectNet()
	{
		if (DisplayMap.mTarget != null && mConnectAgainTime == 0f)
		{
			mConnectAgainTime = Time.time;
			GoConnectAgain();
		}
		else
		{
			mConnectAgainTime = 0f;
			ShowNoNetworkTips();
		}
	}

	/// <summary>
	/// The server closed the session: its reason is shown, then the account is switched.
	/// </summary>
	IEnumerator SessionClosed(object param)
	{
		yield return null;
		string reason = param as string;
		if (!string.IsNullOrEmpty(reason))
		{
			Global.Alert(reason);
		}
		yield return new WaitForSeconds(1f);
		m_Recieve.SwitchAccount();
	}

	/// <summary>
	/// After entering the game: once the first map has loaded, the game controls show and the main
	/// panel fades in, unless the game was left before.
	/// </summary>
	IEnumerator OnEnterGame()
	{
		LoginTime = DateTime.Now.ToUniversalTime().Ticks;
		while (DisplayMap.ChangeMapLoading)
		{
			yield return null;
		}
		yield return null;
		// the game was left meanwhile (session closed, back to login or character select)
		if (!_DisplayGround.isingame)
		{
			yield break;
		}
		_LoginController.GameCon.SetActive(true);
		_LoginController.LittleMap.SetActive(true);
		_ChatMessage.gameObject.SetActive(true);
		// the in-game UI (left-top, little map, rotary bar, ...) is set up by GameMsgReceive
		_gameMsgReceive.interTogame(new Msgparam(4, 0, null));
		// the activity reminder's minute check starts; the cleanups that leave the game stop it
		_HDTSController.InitStart();
		// the loading cover goes a moment after the world shows (back to login cancels it)
		_DisplayGround.Invoke("CloseLoading", 0.5f);
		if (newPlayerTipsPanel == null)
		{
			AddMainPanelAlpha = true;
		}
	}

	/// <summary>
	/// Asks for the offline reward now and then while the game runs; leaving the game ends it.
	/// </summary>
	IEnumerator CheckOffLine()
	{
		while (true)
		{
			yield return new WaitForSeconds(OFFLINE_CHECK_TIME);
			if (DisplayMap.mConnectState != (int)DisplayMap.ConnectState.PLAY_GAME)
			{
				yield break;
			}
			Global.mInterClient.IconTalk("OffLine", string.Empty, "check");
		}
	}

	/// <summary>
	/// The main panel fades in while AddMainPanelAlpha is set.
	/// </summary>
	IEnumerator MainPanelFade()
	{
		while (true)
		{
			if (AddMainPanelAlpha && mMainPanel != null)
			{
				mMainPanel.alpha = Mathf.Min(1f, mMainPanel.alpha + Time.deltaTime * 2f);
				if (mMainPanel.alpha >= 1f)
				{
					AddMainPanelAlpha = false;
				}
			}
			yield return null;
		}
	}

	string LocalEmailKey()
	{
		return "LocalEmail_" + Global.mInterClient.mMainCharacter.mName;
	}

	/// <summary>
	/// Mail the client keeps itself, one letter a line, per character.
	/// </summary>
	void LocalEmailInit()
	{
		mLocalEmail.Clear();
		string saved = PlayerPrefs.GetString(LocalEmailKey(), string.Empty);
		foreach (string letter in saved.Split('\n'))
		{
			if (letter.Length > 0)
			{
				mLocalEmail.Add(letter);
			}
		}
	}

	int LocalEmailCount()
	{
		return mLocalEmail.Count;
	}

	/// <summary>
	/// Counts the VIP time down; when it runs out the VIP window and button learn of it.
	/// </summary>
	void UpdateVIPTime()
	{
		if (VIPTIME <= 0 || Global.mInterClient.mMainCharacter == null)
		{
			return;
		}
		long now = DateTime.Now.ToUniversalTime().Ticks;
		int left = VIPTIMELIMIT - (int)((now - LoginTime) / 10000000) - Global.mInterClient.mMainCharacter.mLoadtime;
		if (left == VIPTIME)
		{
			return;
		}
		VIPTIME = left;
		if (VIPTIME <= 0)
		{
			fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("VIP福利", string.Empty, "SetTime", VIPTIME));
			_DisplayGround._LeftTopController.VipButtonEffecObj.SetActive(true);
		}
	}

	void ShowJoystic()
	{
		_GamePanelController.ChangJoystaic(true);
	}

	/// <summary>
	/// The arguments come method first; the update message takes the window first.
	/// </summary>
	FullShieldUpdateMsg ConstructFullSieldUpdateMsg(string method, string window, string tab, object param)
	{
		return new FullShieldUpdateMsg(window, tab, method, param);
	}

	void SendMessageToMenu(FullShieldUpdateMsg msg)
	{
		fullShiledMgr.UpdateUI(msg);
	}

	void UpdateAfWindow(string window, string tab, string method, object param)
	{
		SendMessageToMenu(new FullShieldUpdateMsg(window, tab, method, param));
	}

	void MsgUIToUI(int type, object param)
	{
		uiToui(new Msgparam(type, param));
	}

	/// <summary>
	/// Puts the panels of go at depth. Mode 1 (login screens) sets every panel of the tree to it;
	/// mode 0 keeps the panels' order above the first one.
	/// </summary>
	public void SetDepth(GameObject go, int depth, int mode)
	{
		if (go == null)
		{
			return;
		}
		UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
		if (panels.Length == 0)
		{
			return;
		}
		int first = panels[0].depth;
		foreach (UIPanel panel in panels)
		{
			panel.depth = mode == 1 ? depth : depth + (panel.depth - first);
		}
	}

	/// <summary>
	/// Shows the loading screen at depth, at that stage of the loading.
	/// </summary>
	void ShowLoadingBar(int stage, int depth)
	{
		if (loadingPanel == null || loadController == null)
		{
			return;
		}
		loadingPanel.SetActive(true);
		SetDepth(loadingPanel, depth, 1);
		loadController.StartLoadProcess(stage, loadController.Hide);
	}

	/// <summary>
	/// The trade window (交易) shows: its trade panel is loaded.
	/// </summary>
	public void LoadTransactionPanel()
	{
		loadAssetBundle("transactionpanel", new LoadCallback(loadTransaction), null);
	}

	void ShowLeftTaskPanel(bool show)
	{
		_GamePanelController.mLeftTaskPanel.SetActive(show);
	}

	/// <summary>
	/// The character's properties changed: a label shows its combat power for a moment.
	/// </summary>
	void ShowMainPower(object param)
	{
		if (PowerAnimationObj != null)
		{
			Destroy(PowerAnimationObj.gameObject);
		}
		GameObject power = Instantiate(Resources.Load("PowerAnimation/PowerAnimation")) as GameObject;
		power.transform.parent = Windows.transform;
		power.transform.localScale = Vector3.one;
		power.transform.localPosition = Vector3.zero;
		PowerAnimationObj = power.GetComponent<UILabel>();
		PowerAnimationObj.text = "战斗力 " + Global.mInterClient.mMainCharacter.mAllce;
		Destroy(power, 2f);
	}

	/// <summary>
	/// A skill that came with equipment goes to the first free quick-bar button.
	/// </summary>
	void UpdateRotary(object param)
	{
		Dictionary<string, object> dic = param as Dictionary<string, object>;
		if (dic == null)
		{
			return;
		}
		int skillId = (int)dic["SkillID"];
		int pos = Rotary.TryGetEmptyButton(skillId);
		if (pos == -1)
		{
			return;
		}
		Rotary.ButtonTrans[pos].SetButton(skillId, 1, 0, skillId);
		Rotary.SaveSet();
	}

	void processActivityLevelChange(object param)
	{
		littleMap.SetActivityParam();
		UpdateAfWindow("每日活动", null, "RefreshLevel", param);
	}

	/// <summary>
	/// An NPC dialog by the server's (or a local) dialog text.
	/// </summary>
	void NpcTalkWindow(Msgparam msg)
	{
		string dialog = msg.param as string;
		if (string.IsNullOrEmpty(dialog))
		{
			return;
		}
		// the dialog panel shows _xmlDataParse.mDialogHtml
		_xmlDataParse.mDialogHtml = dialog;
		MsgUIToUI(UIMsgEumn.Open_DialogPanel, dialog);
	}

	/// <summary>
	/// The session state torn down before reconnecting: as for the way back to login, but the
	/// reconnect (mIsAutoLogin) stays set and the client connects again at once.
	/// </summary>
	void CleanConnectAgainData()
	{
		ClearEventTrigger();
		if (mNewFunctionTipsSpecial != null)
		{
			mNewFunctionTipsSpecial.DestroyTheEnd();
		}
		GameMsgReceive.ClearAttackEffectList();
		_ChatMessage.ItemList.Clear();
		ChatMessage.isChangItem = false;
		OplayerS.OpenOtherPlayer(false, true);
		itemTipPanel.gameObject.SetActive(false);
		DisplayMap.mAutoFightState = 0;
		_LoginController.GameCon.SetActive(false);
		_gameMsgReceive.Buff.transform.parent = _GamePanelController.transform.parent;
		_gameMsgReceive.Buff.RemoveAllBuffItem();
		_LoginController.LittleMap.SetActive(false);
		_ChatMessage.gameObject.SetActive(false);
		AddMainPanelAlpha = false;
		mMainPanel.alpha = 0.001f;
		DisplayMap.ChangeMapLoading = false;
		DisplayMap.initflag = false;
		DisplayMap.mFlyToFight = false;
		if (DisplayMap.mTarget != null)
		{
			DisplayMap.mTarget.StopMove();
			DisplayMap.mTarget.AttackTarget = null;
		}
		DisplayMap.mUpdatePos = false;
		DisplayMap.mIsOutHookPoint = false;
		DisplayMap.mStartFindTarget = false;
		_DisplayGround.isingame = false;
		OplayerS.CloseAllPanel();
		lock (queue)
		{
			queue.Clear();
		}
		Global.mInterClient.DestroyTheEnd();
		if (DisplayMap.mTarget != null)
		{
			DisplayMap.mTarget.DestroyTheEnd(true);
			Object.Destroy(DisplayMap.mTarget.gameObject);
		}
		DisplayMap.CleanData(true);
		_xmlDataParse.CleanData();
		DisplayMap.DestroyTheEnd(true);
		_gameMsgReceive.MeetList.Clear();
		_gameMsgReceive.CleanPlayerItem();
		foreach (int item in TipsNum)
		{
			if (item != TSTIPS)
			{
				ClosePanel(item, true);
			}
		}
		TipsNum.Clear();
		for (int i = 0; i < mTSTIPSList.Count; i++)
		{
			Object.Destroy(mTSTIPSList[i]);
		}
		mTSTIPSList.Clear();
		mTSTIPSPositionList.Clear();
		_ChatMessage.Clear();
		_LoginController.ConnectServer();
	}

	/// <summary>
	/// The main character is in the world: its mount data is asked for.
	/// </summary>
	public void GetMountData()
	{
		Global.mInterClient.IconTalk("Mount", string.Empty, "GetMountData");
	}

	/// <summary>
	/// The login music fades out once the world is there; playing it again stops the fade.
	/// </summary>
	public void LoginMusicSlowDown()
	{
		if (ReduceDengLuMusic)
		{
			return;
		}
		ReduceDengLuMusic = true;
		StartCoroutine(FadeLoginMusic());
	}

	IEnumerator FadeLoginMusic()
	{
		AudioSource music = _DengLuSound.GetComponent<AudioSource>();
		while (ReduceDengLuMusic && music != null && music.volume > 0f)
		{
			music.volume = Mathf.Max(0f, music.volume - Time.deltaTime * 0.5f);
			yield return null;
		}
		if (ReduceDengLuMusic && music != null)
		{
			music.Stop();
		}
	}

	/// <summary>
	/// A name without its digits ("骷髅12" -> "骷髅").
	/// </summary>
	public string RemoveNumber(string name)
	{
		return Regex.Replace(name, "[0-9]", string.Empty);
	}
}
