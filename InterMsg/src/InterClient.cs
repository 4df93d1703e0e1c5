/*
 * Runs the client side of a length-framed TCP game protocol. TheInit opens a socket, either to one
 * literal address or to resolved addresses tried one after another. Once connected,
 * connectCallback fills the byte tables, starts the receive thread and starts the ping timer.
 * Requests are built with BuildBA and the write helpers, then SendMsg length-prefixes and encodes
 * each frame under a lock. processRecv decodes incoming bytes, cuts them into frames and
 * dispatches each by command id through mHandlers, so handlers run one at a time on that thread,
 * update mMainCharacter, mMap and the lock-guarded properties, and raise InterClientEvent
 * callbacks. DestroyTheEnd stops the thread and timers, and a later TheInit restores what it
 * dropped through resetSession.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Timers;

namespace InterMsg
{
	public partial class InterClient
	{

		//部分服务器维护中提示,mCharListChinaLimit值
		public int mCharListChinaLimit;
		//部分服务器维护中提示，tick值
		public uint mCharListChinaLimitTick;
		//商城Npc
		public uint mVcoinShopNpcID;
		/// <summary>
		/// Raised by one in Walk and Run before the move is sent, and sent with it. netResRun
		/// compares the step the server echoes with this count to tell when the newest move is
		/// answered.
		/// </summary>
		public int mMoveStep;
		/// <summary>
		/// The last step the server acknowledged. netResRun sets it from the reply, and
		/// processMoveCheckTimer sets it equal to mMoveStep on timeout, so every pending move then
		/// counts as settled.
		/// </summary>
		public int mMoveStepRes;
		public int mFreeDirectFly;
		public int mWarState;
		public int mInpositionReliveLevel;
		public int mChinaLimitLv;
		public int mChinaLimitTime;
		public uint mChinaLimitTimeTick;
		public int mOfflineTime;
		public int mOfflineTimeValide;
		public int mOfflineTimeValideMax;
		public int mOfflineExp;
		public int mOfflinePrice1;
		public int mOfflinePrice2;
		public int mOfflinePrice4;
		public int mChartType;
		public int mChartPage;
		public int mChartMyRank;
		public int mConsignBuyType;
		public int mConsignBuyPage;
		public int mHuntType;
		public int mFreeHuntTimes;
		public int mHuntLifeTimes;
		public int mHuntBuyTimes;
		public int mLightHuntTimes;
		public int mProsperity;
		public int mProsperityNext;
		public int mInfoItemExchangeResult;
		public int mInfoItemExchangePos;
		public int mInfoItemExchangeTypeID;
		public int mBlackBoardFlags;
		public int mStatusQiseshendanAC;
		public int mStatusQiseshendanACMax;
		public int mStatusQiseshendanMAC;
		public int mStatusQiseshendanMACMax;
		public int mStatusQiseshendanDC;
		public int mStatusQiseshendanDCMax;
		public int mStatusQiseshendanMC;
		public int mStatusQiseshendanMCMax;
		public int mStatusQiseshendanSC;
		public int mStatusQiseshendanSCMax;
		public int mStatusQiseshendanHpmaxBase;
		public int mStatusQiseshendanHpmaxGap;
		public int mStatusQiseshendanMpmaxBase;
		public int mStatusQiseshendanMpmaxGap;
		public int mStatusYuanshenhutiAC;
		public int mStatusYuanshenhutiACMax;
		public int mStatusYuanshenhutiMAC;
		public int mStatusYuanshenhutiMACMax;
		public int mStatusYuanshenhutiDC;
		public int mStatusYuanshenhutiDCMax;
		public int mStatusYuanshenhutiMC;
		public int mStatusYuanshenhutiMCMax;
		public int mStatusYuanshenhutiSC;
		public int mStatusYuanshenhutiSCMax;
		public int mStatusVipAC;
		public int mStatusVipACMax;
		public int mStatusVipMAC;
		public int mStatusVipMACMax;
		public int mStatusVipDC;
		public int mStatusVipDCMax;
		public int mStatusVipMC;
		public int mStatusVipMCMax;
		public int mStatusVipSC;
		public int mStatusVipSCMax;
		public int mStatusVipHp;
		public int mStatusBaqihutiAC;
		public int mStatusBaqihutiACMax;
		public int mStatusBaqihutiMAC;
		public int mStatusBaqihutiMACMax;
		public int mStatusBaqihutiDC;
		public int mStatusBaqihutiDCMax;
		public int mStatusBaqihutiMC;
		public int mStatusBaqihutiMCMax;
		public int mStatusBaqihutiSC;
		public int mStatusBaqihutiSCMax;
		public int mDeleteExchangeUpdFromEquip;
		public int mDieDropBagProb;
		public int mDieDropLoadProb;
		//缺省的Ping发包时间
		public uint mPingTick;
		/// <summary>
		/// The getcurtime value of the last ping. connectCallback sets it to the connect time, so
		/// the first ping waits a full mPingTick, and processDelayTimerSafe resets it on each ping.
		/// </summary>
		public uint mPingTime;
		public uint mPingWatchDog;
		public int mUpstoneSuitSetMinLevel;
		public int mTradeLimitVcoinDay;
		public int mGemStoneFusionNum;
		public int mUpStoneMaxLevel;
		public int mGemStoneMaxLevel;
		public int mGemStoneDebrislType;
		public int mGemStoneTypeMax;
		public int mFusionPriorityBindFlag;
		public int mMaxWarEmailNum;
		public string mKingGuild;
		public int mRunTag;
		/// <summary>
		/// Each property below follows the same pattern. The getter reads the backing field under
		/// mPropertyLock and the setter swaps it, so the lock guards only the exchange of the
		/// reference. A caller that gets a collection holds the live object without any lock. The
		/// handlers here that change mCharList or mGuildList build a new collection and assign it
		/// rather than editing the one held, so a reader's older list is not changed under it by
		/// those handlers.
		/// </summary>
		public string mGuildCondition
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mGuildCondition;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mGuildCondition = value;
				}
			}
		}
		public string mRegURL
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mRegURL;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mRegURL = value;
				}
			}
		}
		public string mLoginURL
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mLoginURL;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mLoginURL = value;
				}
			}
		}
		public string mPayURL
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mPayURL;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mPayURL = value;
				}
			}
		}
		public string mWebhomeURL
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mWebhomeURL;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mWebhomeURL = value;
				}
			}
		}
		public string mBBSURL
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mBBSURL;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mBBSURL = value;
				}
			}
		}
		public string mDownloadURL
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mDownloadURL;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mDownloadURL = value;
				}
			}
		}
		public string mKefuURL
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mKefuURL;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mKefuURL = value;
				}
			}
		}
		public string mFangchmURL
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mFangchmURL;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mFangchmURL = value;
				}
			}
		}
		public string mInfoItemExchangeMsg
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mInfoItemExchangeMsg;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mInfoItemExchangeMsg = value;
				}
			}
		}
		public string mBlackBoardTitle
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mBlackBoardTitle;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mBlackBoardTitle = value;
				}
			}
		}
		public string mBlackBoardMsg
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mBlackBoardMsg;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mBlackBoardMsg = value;
				}
			}
		}
		public string mResPath
		{
			get
			{
				string result;
				lock (mPropertyLock)
				{
					result = _mResPath;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mResPath = value;
				}
			}
		}
		/// <summary>
		/// Replaced as a whole by the sign-in, create and delete handlers. Entries carry only a
		/// name.
		/// </summary>
		public List<InterChar> mCharList
		{
			get
			{
				List<InterChar> result;
				lock (mPropertyLock)
				{
					result = _mCharList;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mCharList = value;
				}
			}
		}
		/// <summary>
		/// DestroyTheEnd sets this to null and resetSession recreates it. Handlers change the
		/// object's fields in place rather than replacing it, and netNotifyMapEnter also stores
		/// this same object in the map's ghosts.
		/// </summary>
		public InterCharacter mMainCharacter
		{
			get
			{
				InterCharacter result;
				lock (mPropertyLock)
				{
					result = _mMainCharacter;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mMainCharacter = value;
				}
			}
		}
		public List<int> mStrongData
		{
			get
			{
				List<int> result;
				lock (mPropertyLock)
				{
					result = _mStrongData;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mStrongData = value;
				}
			}
		}
		public Dictionary<object, InterMountDef> mMountDesp
		{
			get
			{
				Dictionary<object, InterMountDef> result;
				lock (mPropertyLock)
				{
					result = _mMountDesp;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mMountDesp = value;
				}
			}
		}
		public Dictionary<string, object> mEnable_Window
		{
			get
			{
				Dictionary<string, object> result;
				lock (mPropertyLock)
				{
					result = _mEnable_Window;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mEnable_Window = value;
				}
			}
		}
		public Dictionary<object, object> mCountDownTime
		{
			get
			{
				Dictionary<object, object> result;
				lock (mPropertyLock)
				{
					result = _mCountDownTime;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mCountDownTime = value;
				}
			}
		}
		public Dictionary<object, object> mGemList
		{
			get
			{
				Dictionary<object, object> result;
				lock (mPropertyLock)
				{
					result = _mGemList;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mGemList = value;
				}
			}
		}
		public Dictionary<object, object> mEquipWindow
		{
			get
			{
				Dictionary<object, object> result;
				lock (mPropertyLock)
				{
					result = _mEquipWindow;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mEquipWindow = value;
				}
			}
		}

		public Dictionary<int, Dictionary<int, InterEquipWindow>> mTargetEquipWindow
		{
			get
			{
				Dictionary<int, Dictionary<int, InterEquipWindow>> result;
				lock (mPropertyLock)
				{
					result = _mTargetEquipWindow;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mTargetEquipWindow = value;
				}
			}
		}
		public Dictionary<object, object> mSkillDesp
		{
			get
			{
				Dictionary<object, object> result;
				lock (mPropertyLock)
				{
					result = _mSkillDesp;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mSkillDesp = value;
				}
			}
		}

		public Dictionary<int, object> mSuitSetDesp
		{
			get
			{
				Dictionary<int, object> result;
				lock (mPropertyLock)
				{
					result = _mSuitSetDesp;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mSuitSetDesp = value;
				}
			}
		}
		public Dictionary<object, object> mVcoinShopItemList
		{
			get
			{
				Dictionary<object, object> result;
				lock (mPropertyLock)
				{
					result = _mVcoinShopItemList;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mVcoinShopItemList = value;
				}
			}
		}
		public List<object> mTreasureList
		{
			get
			{
				List<object> result;
				lock (mPropertyLock)
				{
					result = _mTreasureList;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mTreasureList = value;
				}
			}
		}
		public List<object> mTreasureRecentList
		{
			get
			{
				List<object> result;
				lock (mPropertyLock)
				{
					result = _mTreasureRecentList;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mTreasureRecentList = value;
				}
			}
		}
		public List<object> mTreasureFindResult
		{
			get
			{
				List<object> result;
				lock (mPropertyLock)
				{
					result = _mTreasureFindResult;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mTreasureFindResult = value;
				}
			}
		}
		public List<object> mTreasureFindNews
		{
			get
			{
				List<object> result;
				lock (mPropertyLock)
				{
					result = _mTreasureFindNews;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mTreasureFindNews = value;
				}
			}
		}

		/// <summary>
		/// Keyed by guild name. netNotifyGuildList replaces the whole dictionary.
		/// </summary>
		public Dictionary<string, InterGuild> mGuildList
		{
			get
			{
				Dictionary<string, InterGuild> result;
				lock (mPropertyLock)
				{
					result = _mGuildList;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mGuildList = value;
				}
			}
		}
		public InterGhost mVcoinShopNpc
		{
			get
			{
				InterGhost result;
				lock (mPropertyLock)
				{
					result = _mVcoinShopNpc;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mVcoinShopNpc = value;
				}
			}
		}
		public Dictionary<string, List<string>> mMiniMapConn
		{
			get
			{
				Dictionary<string, List<string>> result;
				lock (mPropertyLock)
				{
					result = _mMiniMapConn;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mMiniMapConn = value;
				}
			}
		}
		public List<object> mChatHistroy
		{
			get
			{
				List<object> result;
				lock (mPropertyLock)
				{
					result = _mChatHistroy;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mChatHistroy = value;
				}
			}
		}
		public List<Dictionary<object, object>> mChartData
		{
			get
			{
				List<Dictionary<object, object>> result;
				lock (mPropertyLock)
				{
					result = _mChartData;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mChartData = value;
				}
			}
		}

		public List<object> mConsignBuyData
		{
			get
			{
				List<object> result;
				lock (mPropertyLock)
				{
					result = _mConsignBuyData;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mConsignBuyData = value;
				}
			}
		}
		public Dictionary<object, object> mHuntLifeDesp
		{
			get
			{
				Dictionary<object, object> result;
				lock (mPropertyLock)
				{
					result = _mHuntLifeDesp;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mHuntLifeDesp = value;
				}
			}
		}
		public List<object> mHuntData
		{
			get
			{
				List<object> result;
				lock (mPropertyLock)
				{
					result = _mHuntData;
				}
				return result;
			}
			set
			{
				lock (mPropertyLock)
				{
					_mHuntData = value;
				}
			}
		}
		/// <summary>
		/// Replaced on every connect attempt. processRecv keeps the socket it started with and
		/// stops once mSock points elsewhere, while Closed shuts down whatever mSock holds at the
		/// time it runs.
		/// </summary>
		private Socket mSock;
		private string mServer;
		private string mPort;
		private string mSessionID;
		private string mMainCharacterName;
		private System.Timers.Timer mBeautyTimer;
		/// <summary>
		/// Static, so one value is shared by every InterClient instance. 0 means no NPC is tracked,
		/// and SpringBeauty puts it back to 0 once that NPC is no longer on the map.
		/// </summary>
		private static uint mBeautySrcId = 0;
		private static uint mTempSrcId = 0;
		/// <summary>
		/// Framing state that survives between reads. Once the 4-byte length of the next message
		/// has been consumed, the length stays in mMsgLength with this flag set until the whole
		/// body has arrived, because those header bytes are no longer in mMsg.
		/// </summary>
		private bool mMsgLengthReaded = false;
		private int mMsgLength = -1;
		/// <summary>
		/// The command id of the message being dispatched, which the log lines name. resetSession
		/// puts it back to 0.
		/// </summary>
		private int mLastCommand = 0;
		private System.Threading.Thread thread;
		/// <summary>
		/// Set when the instance is constructed. getcurtime counts milliseconds from it.
		/// </summary>
		DateTime startdt;
		private System.Timers.Timer mDelayTimer;
		private System.Timers.Timer mRunResDelayTimer = null;
		public int StrengthenNum = 0;
		private IPAddress[] ipAddressArray;//由域名解析的IP地址数组
		/// <summary>
		/// The port ConnectNextIp uses for every address in ipAddressArray.
		/// </summary>
		private int port;
		/// <summary>
		/// True after the host-name overload of TheInit. A failed connect then moves on to the next
		/// address instead of reporting failure at once.
		/// </summary>
		private bool isDomainName = false;
		//属性的锁,属性的值可以是null,所以不锁值本身
		private readonly object mPropertyLock = new object();
		private string _mGuildCondition = "";
		private string _mRegURL = "";
		private string _mLoginURL = "";
		private string _mPayURL = "";
		private string _mWebhomeURL = "";
		private string _mBBSURL = "";
		private string _mDownloadURL = "";
		private string _mKefuURL = "";
		private string _mFangchmURL = "";
		private string _mInfoItemExchangeMsg = "";
		private string _mBlackBoardTitle = "";
		private string _mBlackBoardMsg = "";
		private string _mResPath = "";
		private List<InterChar> _mCharList = new List<InterChar>();
		private InterCharacter _mMainCharacter = new InterCharacter();
		private List<int> _mStrongData = new List<int>();
		private Dictionary<object, InterMountDef> _mMountDesp = new Dictionary<object, InterMountDef>();
		private Dictionary<string, object> _mEnable_Window = new Dictionary<string, object>();
		private Dictionary<object, object> _mCountDownTime = new Dictionary<object, object>();
		private Dictionary<object, object> _mGemList = new Dictionary<object, object>();
		private Dictionary<object, object> _mEquipWindow = new Dictionary<object, object>();
		private Dictionary<int, Dictionary<int, InterEquipWindow>> _mTargetEquipWindow = new Dictionary<int, Dictionary<int, InterEquipWindow>>();
		private Dictionary<object, object> _mSkillDesp = new Dictionary<object, object>();
		private Dictionary<int, object> _mSuitSetDesp = new Dictionary<int, object>();
		private Dictionary<object, object> _mVcoinShopItemList = new Dictionary<object, object>();
		private List<object> _mTreasureList = new List<object>();
		private List<object> _mTreasureRecentList = new List<object>();
		private List<object> _mTreasureFindResult = new List<object>();
		private List<object> _mTreasureFindNews = new List<object>();
		private Dictionary<string, InterGuild> _mGuildList = new Dictionary<string, InterGuild>();
		private InterGhost _mVcoinShopNpc = null;
		private Dictionary<string, List<string>> _mMiniMapConn = new Dictionary<string, List<string>>();
		private List<object> _mChatHistroy = new List<object>();
		private List<Dictionary<object, object>> _mChartData = new List<Dictionary<object, object>>();
		private List<object> _mConsignBuyData = new List<object>();
		private Dictionary<object, object> _mHuntLifeDesp = new Dictionary<object, object>();
		private List<object> _mHuntData = new List<object>();
		//当前地图,DestroyTheEnd后为null
		public InterMap mMap = new InterMap();
		//物品类型id -> 物品定义
		public Dictionary<int, InterItemDef> mItemDesp2 = new Dictionary<int, InterItemDef>();
		//成就id -> {name, achieve, item}
		public Dictionary<int, Dictionary<object, object>> mAchDesp = new Dictionary<int, Dictionary<object, object>>();
		//接收缓冲区,只存放还没处理完的字节
		private ByteArray mMsg = new ByteArray();
		//发送时每个字节经过mDict,接收时经过mDict2
		private int[] mDict = new int[256];
		private int[] mDict2 = new int[256];
		//接收线程运行标志,DestroyTheEnd清除
		private volatile bool threadRecflag = true;
		//当前尝试的域名解析地址下标
		private int ipIndex = -1;
		//命令id -> 处理函数
		private Dictionary<int, Action<ByteArray>> mHandlers = new Dictionary<int, Action<ByteArray>>();
		/// <summary>
		/// Held while a frame is encoded and written. Frames from different threads, such as UI
		/// calls and the ping timer, therefore reach the socket one after another and not mixed.
		/// </summary>
		private readonly object mSendLock = new object();
		/// <summary>
		/// processDelayTimerSafe only ever takes this with TryEnter and never waits for it.
		/// </summary>
		private readonly object mDelayLock = new object();

		//将毫秒作为唯一ID时钟
		private uint getcurtime()
		{
			// Milliseconds since startdt, truncated to uint. processDelayTimerSafe compares these
			// values with unsigned subtraction: for example, a now of 31000 minus an mPingTime of
			// 1000 gives 30000.
			return (uint)(DateTime.Now.ToLocalTime() - startdt).TotalMilliseconds;
		}

		/// <summary>
		/// IPAddress.Parse accepts only a literal address and throws for a host name, and nothing
		/// here catches that, so the exception reaches the caller. BeginConnect returns at once and
		/// the outcome arrives in connectCallback, where isDomainName being false means a failure
		/// is reported with NOTIFY_CONNECT(1) straight away.
		/// </summary>
		public void TheInit(string server, int port)
		{
			this.isDomainName = false;
			// A client torn down by DestroyTheEnd gets its buffer, map and receive flag back here.
			resetSession();
			// Set after resetSession, which may have put a fresh ByteArray in mMsg. The receive
			// buffer then reads the length headers little-endian, matching the frames SendMsg
			// writes.
			mMsg.endian = Endian.LITTLE_ENDIAN;
			IPAddress remoteIpAddress = IPAddress.Parse(server);
			IPEndPoint myEnd = new IPEndPoint(remoteIpAddress, port);
			mSock = new Socket(myEnd.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			mSock.BeginConnect(myEnd, new AsyncCallback(connectCallback), mSock);
			PromptString.InitTipsColor();
		}

		/// <summary>
		/// When candidateArray is null, the host name is resolved with a blocking DNS lookup. A
		/// failed lookup raises NOTIFY_CONNECT(1) and returns before InitTipsColor. An empty array,
		/// whether given or resolved, reaches ConnectNextIp, which finds no address and reports
		/// failure.
		/// </summary>
		public void TheInit(string server, int port, IPAddress[] candidateArray)
		{
			this.isDomainName = true;
			resetSession();
			mMsg.endian = Endian.LITTLE_ENDIAN;
			//域名解析
			try
			{
				this.ipAddressArray = candidateArray;
				if (this.ipAddressArray == null)
				{
					this.ipAddressArray = Dns.GetHostAddresses(server);
				}
				foreach (IPAddress ipAddress in this.ipAddressArray)
				{
					InterClientEvent.debug("!!! TheInit each = " + ipAddress.ToString());
				}
			}
			catch (Exception e)
			{
				//域名解析失败凉凉.
				InterClientEvent.Call_NOTIFY_CONNECT(1);
				return;
			}
			// Starts at -1 because ConnectNextIp increments before indexing, so the first attempt
			// uses index 0. The port is stored for every later attempt.
			this.ipIndex = -1;
			this.port = port;
			this.ConnectNextIp();
			PromptString.InitTipsColor();
		}

		/// <summary>
		/// Tries one address per call, and connectCallback calls it again whenever that attempt
		/// fails. With two addresses: the first call uses index 0; after a failure it uses index 1;
		/// after a second failure the index is 2, which is not below the length 2, so
		/// NOTIFY_CONNECT(1) is raised once.
		/// </summary>
		private void ConnectNextIp()
		{
			InterClientEvent.debug("!!! ipIndex = " + ipIndex + ", lenght = " + ipAddressArray.Length);
			ipIndex++;
			if (ipAddressArray.Length > ipIndex)
			{
				IPAddress remoteIpAddress = ipAddressArray[ipIndex];
				InterClientEvent.debug("!!! 使用" + remoteIpAddress.ToString() + "连接");
				IPEndPoint myEnd = new IPEndPoint(remoteIpAddress, this.port);
				mSock = new Socket(myEnd.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				mSock.BeginConnect(myEnd, new AsyncCallback(connectCallback), mSock);
				return;
			}
			InterClientEvent.Call_NOTIFY_CONNECT(1);
		}
		/// <summary>
		/// Acts only while the receive thread is alive. Clearing threadRecflag first lets the loop
		/// leave at its next check, which comes at least after every 100 ms poll. Join waits for
		/// that exit, so no handler is still running while the fields below are cleared. Because
		/// the flag is already false when Closed runs, Closed treats this as a requested close and
		/// raises no NOTIFY_DISCONNECT. resetSession recreates the map, buffer and main character
		/// in the next TheInit.
		/// </summary>
		public void DestroyTheEnd()
		{
			if (thread != null && thread.IsAlive)
			{
				threadRecflag = false;
				thread.Join();
				thread = null;
				this.Closed();

				mDelayTimer.Stop();
				mDelayTimer.Elapsed -= processDelayTimerSafe;
				mDelayTimer = null;

				mBeautyTimer.Stop();
				mBeautyTimer.Elapsed -= SpringBeauty;
				mBeautyTimer = null;

				// This timer exists only after a Walk or Run has called startMoveCheck, so it can
				// still be null here.
				if (mRunResDelayTimer != null)
				{
					mRunResDelayTimer.Stop();
					mRunResDelayTimer.Elapsed -= processMoveCheckTimer;
					mRunResDelayTimer = null;
				}

				mMainCharacter = null;

				mMap = null;

				mMsg = null;
			}
		}

		/// <summary>
		/// Runs on a timer thread when MOVE_CHECK_TIME ms pass after startMoveCheck without
		/// netResRun stopping the timer. For example, with mMoveStep at 7 and mMoveStepRes at 5, it
		/// sets mMoveStepRes to 7 and then raises MOVE_RES_TIME_OUT.
		/// </summary>
		public void processMoveCheckTimer(System.Object source, ElapsedEventArgs e)
		{
			if (this.mMoveStepRes != this.mMoveStep)
			{
				this.mMoveStepRes = this.mMoveStep;
			}
			InterClientEvent.Call_MOVE_RES_TIME_OUT(null);
		}

		/// <summary>
		/// Runs on a thread-pool thread when BeginConnect finishes. Any exception lands in the one
		/// catch below, whether EndConnect reports a failed connect or a later step throws. The
		/// catch then tries the next address for a host name, or raises NOTIFY_CONNECT(1).
		/// </summary>
		private void connectCallback(IAsyncResult asyncConnect)
		{
			try
			{
				// This is the socket passed as state to BeginConnect. The connect being completed is
				// always the one that started it.
				Socket sock = (Socket)asyncConnect.AsyncState;
				sock.EndConnect(asyncConnect);
				// The tables are filled before the receive thread starts, since it decodes with mDict2.
				// The two tables are built as a pair. mDict shifts each byte value up by 50,
				// wrapping at 256, and mDict2 is its inverse. For example, mDict[210] = (210 + 50)
				// % 256 = 4, so mDict2[4] = 210. The second loop depends on the first having
				// filled all 256 entries.
				for (int i = 0; i < 256; i++)
				{
					mDict[i] = (i + 50) % 256;
				}
				for (int i = 0; i < 256; i++)
				{
					mDict2[mDict[i]] = i;
				}
				thread = new System.Threading.Thread(new ThreadStart(processRecv));
				// A foreground thread keeps the process running until it ends. It ends when the
				// loop exits, either through DestroyTheEnd or a closed connection.
				thread.IsBackground = false;
				thread.Priority = ThreadPriority.Highest;
				thread.Start();

				// The 1000 ms timer for SpringBeauty. This method creates it but does not start
				// it.
				mBeautyTimer = new System.Timers.Timer(1000);
				mBeautyTimer.Elapsed += SpringBeauty;
				// A 20 ms tick for the ping check. mPingTime is set to now just before the start,
				// so the first ping comes a full mPingTick after connecting.
				mDelayTimer = new System.Timers.Timer(20);
				mDelayTimer.Elapsed += processDelayTimerSafe;
				mPingTime = getcurtime();
				mDelayTimer.Start();

				// Raised only after the receive thread and the ping timer are running. A listener
				// can therefore send at once, for example Authenticate, and the reply will be
				// read.
				InterClientEvent.Call_NOTIFY_CONNECT(0);
			}
			catch (Exception e)
			{
				if (this.isDomainName)
				{
					this.ConnectNextIp();
					return;
				}
				InterClientEvent.Call_NOTIFY_CONNECT(1);
			}
		}

		public string SessionID()
		{
			return mSessionID;
		}

		/// <summary>
		/// Builds the sign-in frame by hand, with the same little-endian command header as BuildBA.
		/// The fields follow in order: authType, the session id as a length-prefixed string,
		/// authseed, then authid. The session id is kept for SessionID().
		/// </summary>
		public void Authenticate(int authType, string session_id,int authseed,int authid)
		{
			mSessionID = session_id;
			ByteArray ba = new ByteArray();
			ba.endian = Endian.LITTLE_ENDIAN;
			ba.writeShort(InterMsgIds.AUTHENTICATE);
			ba.writeInt(authType);
			writeString(ba, mSessionID);
			ba.writeInt(authseed);
			//填上平台ID测试使用
			if (mSessionID == "qwer") { authid = 12; }
			if (mSessionID == "asdf") { authid = 11; }
			ba.writeInt(authid);
			SendMsg(ba);
		}

		//选择角色
		public void EnterGame(string character_name)
		{
			// The name is kept in mMainCharacterName. The result comes back to netResEnterGame as
			// SUCCESS or another code.
			mMainCharacterName = character_name;
			ByteArray ba = BuildBA(InterMsgIds.ENTER_GAME);
			this.writeString(ba, mMainCharacterName);
			SendMsg(ba);
		}

		//创建角色
		public void CreateCharacter(string character_name)
		{
			ByteArray ba = BuildBA(InterMsgIds.CREATE_CHARACTER);
			this.writeString(ba, character_name);
			SendMsg(ba);
		}

		//删除角色
		public void DeleteCharacter(string character_name)
		{
			ByteArray ba = BuildBA(InterMsgIds.DELETE_CHARACTER);
			this.writeString(ba, character_name);
			SendMsg(ba);
		}

		/// <summary>
		/// The frame carries only the command id. processDelayTimerSafe sends it every mPingTick
		/// ms, and callers can also send it directly.
		/// </summary>
		public void UpdateTicket()
		{
			SendMsg(BuildBA(InterMsgIds.UPDATE_TICKET));
		}

		public InterClient()
		{
			startdt = DateTime.Now.ToLocalTime();
			//缺省每30秒发一次Ping(刷新票据)
			mPingTick = 30000;
			// Runs once per instance, before any connection exists, so the receive thread only
			// ever reads mHandlers.
			registerHandlers();
		}

		/// <summary>
		/// Brings back what DestroyTheEnd drops (receive buffer, map, main character) and clears the
		/// framing state and the receive flag for a new connection.
		/// </summary>
		private void resetSession()
		{
			if (mMsg == null)
			{
				mMsg = new ByteArray();
			}
			// Drops the bytes of a message left unfinished when the previous connection ended.
			// With the two framing fields below reset, the first four bytes of the new stream are
			// read as a length.
			mMsg.Clear();
			if (mMap == null)
			{
				mMap = new InterMap();
			}
			if (mMainCharacter == null)
			{
				mMainCharacter = new InterCharacter();
			}
			mMsgLengthReaded = false;
			mMsgLength = -1;
			mLastCommand = 0;
			// Must be true before connectCallback starts the new receive thread, because the loop
			// tests it first and would otherwise exit at once. It also lets processDelayTimerSafe
			// send pings again.
			threadRecflag = true;
		}

		/// <summary>
		/// Every server message the client decodes, by command id (see InterMsgIds).
		/// </summary>
		private void registerHandlers()
		{
			// Assigning by index rather than with Add means a repeated command id keeps the later
			// handler instead of throwing. An id missing from this table reaches the fallback in
			// processRecv, which logs it and skips the message.
			mHandlers[InterMsgIds.NOTIFY_ACH_SYS_ATTRIB] = netNotifyAchSysAttrib;
			mHandlers[InterMsgIds.NOTIFY_ACHIEVE_CHANGE] = netNotifyAchieveChange;
			mHandlers[InterMsgIds.NOTIFY_TITLE_USED] = netNotifyTitleUsed;
			mHandlers[InterMsgIds.NOTIFY_TITLE_CHANGE] = netNotifyTitleChange;
			mHandlers[InterMsgIds.NOTIFY_TITLE_SYS_ATTRIBUTE_CHANGE] = netNotifyTitleSysAttributeChange;
			mHandlers[InterMsgIds.NOTIFY_HP_CHANGE] = netNotifyHPChange;
			mHandlers[InterMsgIds.NOTIFY_MAP_MEET] = netNotifyMapMeet;
			mHandlers[InterMsgIds.NOTIFY_VIP_INFO] = netNotifyVipInfo;
			mHandlers[InterMsgIds.NOTIFY_VIP_DRAW_STATUS] = netNotifyVipDrawStatus;
			mHandlers[InterMsgIds.NOTIFY_IF_VIP] = netNotifyIfVip;
			mHandlers[InterMsgIds.NOTIFY_HAVE_NO_VIP_PROPS] = netNotifyHaveNoVipProps;
			mHandlers[InterMsgIds.NOTIFY_GOTO_END] = netNotifyGotoEnd;
			mHandlers[InterMsgIds.NOTIFY_FREE_DIRECT_FLY] = netNotifyFreeDirectFly;
			mHandlers[InterMsgIds.NOTIFY_LIST_TALK_LIST] = netNotifyListTalkList;
			mHandlers[InterMsgIds.NOTIFY_LIST_TALK_CONTENT] = netNotifyListTalkContent;
			mHandlers[InterMsgIds.NOTIFY_LIST_TALK_TITLE] = netNotifyListTalkTitle;
			mHandlers[InterMsgIds.NOTIFY_GUI_SHOW_MERGE_EQUIP] = netNotifyGuiShowMergeEquip;
			mHandlers[InterMsgIds.NOTIFY_HIGH_FOCUS] = netNotifyHighFocus;
			mHandlers[InterMsgIds.RES_PROTECT_ITEM] = netResProtectItem;
			mHandlers[InterMsgIds.NOTIFY_ITEM_PLUS_DESP] = netNotifyItemPlusDesp;
			mHandlers[InterMsgIds.NOTIFY_TREASURES_LIST] = netNotifyTreasuresList;
			mHandlers[InterMsgIds.NOTIFY_BLACK_BOARD] = netNotifyBlackBoard;
			mHandlers[InterMsgIds.NOTIFY_FRIEND_CHANGE] = netNotifyFriendChange;
			mHandlers[InterMsgIds.NOTIFY_FRIEND_FRESH] = netNotifyFriendFresh;
			mHandlers[InterMsgIds.NOTIFY_GUI_OPEN_PANEL] = netNotifyGuiOpenPanel;
			mHandlers[InterMsgIds.RES_MAP_CHAT] = netResMapChat;
			mHandlers[InterMsgIds.RES_PRIVATE_CHAT] = netResPrivateChat;
			mHandlers[InterMsgIds.RES_GROUP_CHAT] = netResGroupChat;
			mHandlers[InterMsgIds.RES_GUILD_CHAT] = netResGuildChat;
			mHandlers[InterMsgIds.RES_NORMAL_CHAT] = netResNormalChat;
			mHandlers[InterMsgIds.RES_UPGRADE_NO_GOLD] = netResUpgradeNoGold;
			mHandlers[InterMsgIds.RES_WORLD_CHAT] = netResWorldChat;
			mHandlers[InterMsgIds.RES_HORN_CHAT] = netResHornChat;
			mHandlers[InterMsgIds.NOTIFY_PROSPERITY_CHANGE] = netNotifyProsperityChange;
			mHandlers[InterMsgIds.RES_INFO_ITEM_EXCHANGE] = netResInfoItemExchange;
			mHandlers[InterMsgIds.RES_ITEM_EXCHANGE] = netResItemExchange;
			mHandlers[InterMsgIds.RES_GET_CHART_INFO] = netResGetChartInfo;
			mHandlers[InterMsgIds.RES_ITEM_DESP] = netResItemDesp;
			mHandlers[InterMsgIds.NOTIFY_SUIT_SET_DESP] = netNotifySuitSetDesp;
			mHandlers[InterMsgIds.NOTIFY_EQUIP_WINDOW] = netNotifyEquipWindow;
			mHandlers[InterMsgIds.NOTIFY_TARGET_EQUIP_WINDOW] = netNotifyTargetEquipWindow;
			mHandlers[InterMsgIds.NOTIFY_STRENGTHEN_DESP] = netNotifyStrengthenDesp;
			mHandlers[InterMsgIds.NOTIFY_TEAM_INFO] = netNotifyTeamInfo;
			mHandlers[InterMsgIds.NOTIFY_TEAM_MEMBER_STATUS] = netNotifyTeamMemberStatus;
			mHandlers[InterMsgIds.RES_AUTHENTICATE] = netResAuthenticate;
			mHandlers[InterMsgIds.NOTIFY_SESSION_CLOSED] = netNotifySessionClosed;
			mHandlers[InterMsgIds.RES_ENTER_GAME] = netResEnterGame;
			mHandlers[InterMsgIds.RES_CREATE_CHARACTER] = netResCreateCharacter;
			mHandlers[InterMsgIds.RES_DELETE_CHARACTER] = netResDeleteCharacter;
			mHandlers[InterMsgIds.NOTIFY_MAIN_CHARACTER] = netNotifyMainCharacter;
			mHandlers[InterMsgIds.NOTIFY_LOGIN_TIME] = netNotifyLoginTime;
			mHandlers[InterMsgIds.NOTIFY_ACHIEVE_DESP] = netNotifyAchieveDesp;
			mHandlers[InterMsgIds.NOTIFY_NEW_FUNCTION] = netNotifyNewFunction;
			mHandlers[InterMsgIds.NOTIFY_MAP_ENTER] = netNotifyMapEnter;
			mHandlers[InterMsgIds.NOTIFY_FIND_ROAD_GOTO] = netNotifyFindRoadGoto;
			mHandlers[InterMsgIds.NOTIFY_ITEM_TALK] = netNotifyItemTalk;
			mHandlers[InterMsgIds.NOTIFY_MAIN_PLAYER_POSITION] = netNotifyMainPlayerPosition;
			mHandlers[InterMsgIds.NOTIFY_OPERATOR_MOUNT] = netNotifyOperatorMount;
			mHandlers[InterMsgIds.NOTIFY_MAP_CONN] = netNotifyMapConn;
			mHandlers[InterMsgIds.NOTIFY_MAP_BYE] = netNotifyMapBye;
			mHandlers[InterMsgIds.NOTIFY_MAP_LEAVE] = netNotifyMapLeave;
			mHandlers[InterMsgIds.NOTIFY_WALK] = netNotifyWalk;
			mHandlers[InterMsgIds.NOTIFY_PLAYER_WALK] = netNotifyPlayerWalk;
			mHandlers[InterMsgIds.NOTIFY_USE_SKILL] = netNotifyUseSkill;
			mHandlers[InterMsgIds.RES_RUN] = netResRun;
			mHandlers[InterMsgIds.NOTIFY_RUN] = netNotifyRun;
			mHandlers[InterMsgIds.NOTIFY_DIE] = netNotifyDie;
			mHandlers[InterMsgIds.NOTIFY_DEATH_INFO] = netNotifyDeathInfo;
			mHandlers[InterMsgIds.NOTIFY_TURN] = netNotifyTurn;
			mHandlers[InterMsgIds.NOTIFY_PLAY_EFFECT] = netNotifyPlayEffect;
			mHandlers[InterMsgIds.NOTIFY_ZHANSHEN_TITLE] = netNotifyZhanShenTitle;
			mHandlers[InterMsgIds.NOTIFY_INJURY] = netNotifyInjury;
			mHandlers[InterMsgIds.NOTIFY_STATUS_CHANGE] = netNotifyStatusChange;
			mHandlers[InterMsgIds.NOTIFY_RELIVE] = netNotifyRelive;
			mHandlers[InterMsgIds.NOTIFY_PLAYER_CHANGE] = netNotifyPlayerChange;
			mHandlers[InterMsgIds.NOTIFY_PK_STATE] = netNotifyPKState;
			mHandlers[InterMsgIds.RES_ATTACK_MODE] = netResAttackMode;
			mHandlers[InterMsgIds.RES_SKILL_UPGRADE] = netResSkillUpgrade;
			mHandlers[InterMsgIds.NOTIFY_NAME_CHANGE] = netNotifyNameChange;
			mHandlers[InterMsgIds.NOTIFY_FORCE_POSITION] = netNotifyForcePosition;
			mHandlers[InterMsgIds.NOTIFY_NPC_SHOW_FLAGS] = netNotifyNpcShowFlags;
			mHandlers[InterMsgIds.NOTIFY_CHINA_LIMIT] = netNotifyChinaLimit;
			mHandlers[InterMsgIds.NOTIFY_GAME_EVENT] = netNotifyGameEvent;
			mHandlers[InterMsgIds.RES_ICON_TALK] = netResIconTalk;
			mHandlers[InterMsgIds.RES_BREAK_DOWN_ITEM] = netResBreakDownItem;
			mHandlers[InterMsgIds.NOTIFY_LING_HUN_SUO_LIAN_DEF] = netNotifyLingHunSuoLianDef;
			mHandlers[InterMsgIds.NOTIFY_LING_HUN_SUO_LIAN_MAX_DEF] = netNotifyLingHunSuoLianMaxDef;
			mHandlers[InterMsgIds.RES_BUY_VIP_CARD] = netResBuyVipCard;
			mHandlers[InterMsgIds.NOTIFY_TEAM_INVITE] = netNotifyTeamInvite;
			mHandlers[InterMsgIds.NOTIFY_TEAM_REQUEST] = netNotifyTeamRequest;
			mHandlers[InterMsgIds.NOTIFY_TRADE_INVITE] = netNotifyTradeInvite;
			mHandlers[InterMsgIds.RES_TRADE_QUERY] = netResTradeQuery;
			mHandlers[InterMsgIds.NOTIFY_MAIL_LIST] = netNotifyMailList;
			mHandlers[InterMsgIds.NOTIFY_MAIL_NEW] = netNotifyMailNew;
			mHandlers[InterMsgIds.NOTIFY_NPC_TALK] = netNotifyNpcTalk;
			mHandlers[InterMsgIds.NOTIFY_NPC_DIALOG] = netNotifyNpcDialog;
			mHandlers[InterMsgIds.RES_SYSTEM_CHAT] = netResSystemChat;
			mHandlers[InterMsgIds.NOTIFY_SYSTEM_MAIN] = netNotifySystemMain;
			mHandlers[InterMsgIds.NOTIFY_GUILD_SHOP] = netNotifyGuildShop;
			mHandlers[InterMsgIds.NOTIFY_GUILD_SHOP_UPDATE] = netNotifyGuildShopUpdate;
			mHandlers[InterMsgIds.NOTIFY_GUILD_SHOP_CHANGE] = netNotifyGuildShopChange;
			mHandlers[InterMsgIds.NOTIFY_GUILD_LIST] = netNotifyGuildList;
			mHandlers[InterMsgIds.NOTIFY_GUILD_CONTEXT] = netNotifyGuildContext;
			mHandlers[InterMsgIds.NOTIFY_GUILD_MEMBER] = netNotifyGuildMember;
			mHandlers[InterMsgIds.NOTIFY_GUILD_ADD_LIST] = netNotifyGuildAddList;
			mHandlers[InterMsgIds.RES_BROADCAST_GUIDE] = netResBroadcastGuide;
			mHandlers[InterMsgIds.NOTIFY_EXP_CHANGE] = netNotifyExpChange;
			mHandlers[InterMsgIds.NOTIFY_MONEY_CHANGE] = netNotifyMoneyChange;
			mHandlers[InterMsgIds.NOTIFY_EQUIP_SKILL] = netNotifyEquipSkill;
			mHandlers[InterMsgIds.NOTIFY_USER_PROPERTY] = netNotifyUserProperty;
			mHandlers[InterMsgIds.NOTIFY_TASK] = netNotifyTask;
			mHandlers[InterMsgIds.NOTIFY_ITEM_CHANGE] = netNotifyItemChange;
			mHandlers[InterMsgIds.RES_VCOIN_SHOP_LIST] = netResVcoinShopList;
		}

		//新建一条消息,先写命令id
		private ByteArray BuildBA(int command)
		{
			ByteArray ba = new ByteArray();
			ba.endian = Endian.LITTLE_ENDIAN;
			// Written as two bytes, and processRecv reads it back with readUnsignedShort, so
			// command ids must fit in 0 to 65535.
			ba.writeShort(command);
			return ba;
		}

		/// <summary>
		/// Sends [int length][command and body], length being the byte count after the header, with
		/// every byte passed through mDict. Callers on any thread are serialised by the lock.
		/// </summary>
		private void SendMsg(ByteArray ba)
		{
			byte[] body = ba.ToArray();
			ByteArray frame = new ByteArray();
			frame.endian = Endian.LITTLE_ENDIAN;
			// The length counts the command and its fields, but not the four length bytes
			// themselves. For example, UpdateTicket's body is just the 2-byte command, so its
			// frame is 6 bytes: the length 2, then the command.
			frame.writeInt(body.Length);
			frame.writeBytes(body, 0, body.Length);
			byte[] data = frame.ToArray();
			lock (mSendLock)
			{
				// Encoding runs over the whole frame after the length header is in place, so the
				// header bytes are encoded too. This matches processRecv, which decodes every byte
				// before reading any length. The encoding sits inside the lock together with Send.
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = (byte)mDict[data[i]];
				}
				try
				{
					// A failed send is only logged, including the case where mSock is still null
					// before TheInit. The frame is lost, nothing is retried and no disconnect is
					// raised here; processRecv notices a dead connection on its own.
					mSock.Send(data);
				}
				catch (Exception e)
				{
					InterClientEvent.debug("SendMsg failed: " + e.Message);
				}
			}
		}

		//字符串: ushort字节数 + UTF-8字节
		private void writeString(ByteArray ba, string str)
		{
			// A null string is written as empty. The length is the UTF-8 byte count, not the
			// character count: "中" is one character but three bytes, so it is written as 3
			// followed by those three bytes.
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str == null ? "" : str);
			ba.writeShort(bytes.Length);
			ba.writeBytes(bytes, 0, bytes.Length);
		}

		private string readString(ByteArray ba)
		{
			// Mirrors writeString: an unsigned 2-byte byte count, then that many bytes read as
			// text, leaving the message positioned at the next field.
			int len = ba.readUnsignedShort();
			return ba.readUTFBytes(len);
		}

		/// <summary>
		/// Receive loop: waits at most 100 ms at a time so that DestroyTheEnd can stop it, decodes the
		/// bytes through mDict2 into mMsg and hands every complete message to its handler. When the
		/// server closes the connection the loop ends through Closed.
		/// </summary>
		private void processRecv()
		{
			// Reused for every read. A message longer than 8192 bytes, or one that TCP splits, is
			// assembled across reads in mMsg.
			byte[] buf = new byte[8192];
			// the socket of this connection: once a later TheInit puts another in mSock, that one's own
			// thread reads it, and this one closes its socket and ends
			Socket sock = mSock;
			while (threadRecflag && sock == mSock)
			{
				int n;
				try
				{
					// Poll takes microseconds, so 100000 is 100 ms. A false result just goes back
					// to recheck threadRecflag and mSock.
					if (!sock.Poll(100000, SelectMode.SelectRead))
					{
						continue;
					}
					// Receive returns 0 when the server closes the connection in an orderly way,
					// which the check below treats like an error.
					n = sock.Receive(buf);
				}
				catch (Exception e)
				{
					InterClientEvent.debug("processRecv: " + e.Message);
					n = 0;
				}
				if (n <= 0)
				{
					// Only the live connection, one that DestroyTheEnd has not stopped, reports
					// through Closed. An old socket replaced by a newer TheInit leaves quietly.
					if (threadRecflag && sock == mSock)
					{
						this.Closed();
					}
					break;
				}
				// Only the n bytes just read are decoded; the rest of buf still holds bytes from
				// earlier reads.
				for (int i = 0; i < n; i++)
				{
					buf[i] = (byte)mDict2[buf[i]];
				}
				// New bytes go after the unfinished ones kept from the last round, then reading
				// restarts from the front. For example, 3 leftover header bytes plus 10 new bytes
				// make 13 bytes, read from position 0.
				mMsg.position = mMsg.length;
				mMsg.writeBytes(buf, 0, n);
				mMsg.position = 0;
				while (true)
				{
					// A frame split across reads resumes here. Take a 6-byte frame with length 2
					// that arrives as 4 bytes and then 2. The first round reads the length 2,
					// finds 0 bytes available and breaks with the flag still set. The next round
					// skips the header, finds 2 bytes and takes the body.
					if (!mMsgLengthReaded)
					{
						// Fewer than four bytes means the header itself is split, so they stay in
						// the buffer for the next read.
						if (mMsg.bytesAvailable < 4)
						{
							break;
						}
						mMsgLength = mMsg.readInt();
						mMsgLengthReaded = true;
					}
					if (mMsg.bytesAvailable < mMsgLength)
					{
						break;
					}
					byte[] body = mMsg.readBytes(mMsgLength);
					mMsgLengthReaded = false;
					mMsgLength = -1;
					// A body of 0 or 1 bytes has no command id and is dropped. Its bytes are
					// already consumed, so the next frame still starts at the right place.
					if (body.Length < 2)
					{
						continue;
					}
					// Each handler reads from its own ByteArray over just this body, positioned at
					// the first field once the command is read. A handler that reads too few or
					// too many fields cannot shift where the next frame starts.
					ByteArray msg = new ByteArray(body);
					msg.endian = Endian.LITTLE_ENDIAN;
					mLastCommand = msg.readUnsignedShort();
					Action<ByteArray> handler;
					// The whole body is already consumed, so skipping an unknown command keeps the
					// stream aligned.
					if (!mHandlers.TryGetValue(mLastCommand, out handler))
					{
						InterClientEvent.debug("processRecv: no handler for command " + mLastCommand);
						continue;
					}
					try
					{
						// Handlers run here on the receive thread, one at a time and in arrival
						// order. The InterClientEvent callbacks they raise run on this thread as
						// well.
						handler(msg);
					}
					catch (Exception e)
					{
						// The exception is logged and the loop goes on with the next frame. Any
						// fields the handler set before it failed keep their new values.
						InterClientEvent.debug("processRecv: command " + mLastCommand + " failed: " + e);
					}
				}
				// Only the bytes of an unfinished message stay in the buffer.
				byte[] rest = mMsg.readBytes(mMsg.bytesAvailable);
				mMsg.Clear();
				mMsg.writeBytes(rest, 0, rest.Length);
			}
			if (sock != mSock)
			{
				// Closed acts on mSock, which now holds the newer connection, so this thread
				// closes its own old socket directly.
				sock.Close();
			}
		}

		/// <summary>
		/// Closes the socket. A close that DestroyTheEnd did not ask for (the receive flag still set)
		/// is a lost connection and is reported with NOTIFY_DISCONNECT.
		/// </summary>
		private void Closed()
		{
			// Read before clearing. A call from DestroyTheEnd finds the flag already false and
			// stays silent; one from processRecv finds it true and reports the lost connection.
			bool lost = threadRecflag;
			// Clearing the flag also stops the receive loop and the ping in processDelayTimerSafe.
			threadRecflag = false;
			Socket sock = mSock;
			if (sock != null)
			{
				try
				{
					// Shutdown throws when the socket is not connected. The exception is caught so
					// that Close still runs.
					sock.Shutdown(SocketShutdown.Both);
				}
				catch (Exception e)
				{
					InterClientEvent.debug("Closed: " + e.Message);
				}
				sock.Close();
			}
			if (lost)
			{
				InterClientEvent.Call_NOTIFY_DISCONNECT(null);
			}
		}

		/// <summary>
		/// 20 ms tick: sends the ping (a ticket refresh) every mPingTick ms. A tick that finds the
		/// previous one still running is skipped.
		/// </summary>
		private void processDelayTimerSafe(System.Object source, ElapsedEventArgs e)
		{
			// System.Timers.Timer raises Elapsed on pool threads and can start a new tick while
			// the previous one is still running. TryEnter drops such a tick rather than queuing
			// it.
			if (!Monitor.TryEnter(mDelayLock))
			{
				return;
			}
			try
			{
				uint now = getcurtime();
				// With mPingTick 30000 and mPingTime 1000, a tick at now 31000 finds 30000 >=
				// 30000, sends the ping and stores 31000. An mPingTick of 0 turns pings off, and a
				// cleared threadRecflag stops them after a close.
				if (threadRecflag && mPingTick > 0 && now - mPingTime >= mPingTick)
				{
					mPingTime = now;
					UpdateTicket();
				}
			}
			finally
			{
				Monitor.Exit(mDelayLock);
			}
		}

		/// <summary>
		/// 1 s tick: shows the beauty NPC (mBeautySrcId) again while it is on the map, and stops once
		/// it has left.
		/// </summary>
		private void SpringBeauty(System.Object source, ElapsedEventArgs e)
		{
			// mMap is read once into a local, because DestroyTheEnd and netNotifyMapEnter replace
			// the field from other threads.
			InterMap map = mMap;
			if (map == null || mBeautySrcId == 0)
			{
				return;
			}
			InterGhost ig;
			// Locks the same dictionary object that findGhost and netNotifyMapBye lock. Ghosts are
			// keyed by the decimal text of their id.
			lock (map.mGhosts)
			{
				map.mGhosts.TryGetValue(mBeautySrcId.ToString(), out ig);
			}
			if (ig == null)
			{
				mBeautySrcId = 0;
				return;
			}
			// Raised once per tick for as long as the NPC stays on the map.
			InterClientEvent.Call_MAP_MEET(ig);
		}

		//服务器返回结果:成功
		public const int SUCCESS = 0;
		//发出移动请求后等待服务器回应的毫秒数
		private const int MOVE_CHECK_TIME = 2000;

		//扩充仓库格子
		public void AddDepotSlot(int num)
		{
			ByteArray ba = BuildBA(InterMsgIds.ADD_DEPOT_SLOT);
			ba.writeInt(num);
			SendMsg(ba);
		}

		//使用背包物品
		public void BagUseItem(int pos, int type_id, int number)
		{
			ByteArray ba = BuildBA(InterMsgIds.BAG_USE_ITEM);
			ba.writeInt(pos);
			ba.writeInt(type_id);
			ba.writeInt(number);
			SendMsg(ba);
		}

		//分解装备: 物品所在的区域(0背包,1仓库,2和3宝藏)和它们在区域里的格子
		public void BreakDownItem(int area, int[] cells)
		{
			ByteArray ba = BuildBA(InterMsgIds.BREAK_DOWN_ITEM);
			ba.writeInt(area);
			// The count goes before the cells. A null cells array throws before anything is sent,
			// and an empty one sends a count of 0.
			ba.writeInt(cells.Length);
			foreach (int cell in cells)
			{
				ba.writeInt(cell);
			}
			SendMsg(ba);
		}

		//关闭交易
		public void CloseTrade()
		{
			SendMsg(BuildBA(InterMsgIds.CLOSE_TRADE));
		}

		//摧毁物品
		public void DestoryItem(int pos, int type_id)
		{
			ByteArray ba = BuildBA(InterMsgIds.DESTORY_ITEM);
			ba.writeInt(pos);
			ba.writeInt(type_id);
			SendMsg(ba);
		}

		//拆分物品
		public void DivideItem(int pos, int number)
		{
			ByteArray ba = BuildBA(InterMsgIds.DIVIDE_ITEM);
			ba.writeInt(pos);
			ba.writeInt(number);
			SendMsg(ba);
		}

		//丢弃物品
		public void DropItem(int pos, int type_id)
		{
			ByteArray ba = BuildBA(InterMsgIds.DROP_ITEM);
			ba.writeInt(pos);
			ba.writeInt(type_id);
			SendMsg(ba);
		}

		//快速组队
		public void FastTeam(string name)
		{
			ByteArray ba = BuildBA(InterMsgIds.FAST_TEAM);
			this.writeString(ba, name);
			SendMsg(ba);
		}

		//刷新元宝
		public void FreshVcoin()
		{
			SendMsg(BuildBA(InterMsgIds.FRESH_VCOIN));
		}

		//好友变更:名字,操作
		public void FriendChange(string name, int title)
		{
			ByteArray ba = BuildBA(InterMsgIds.FRIEND_CHANGE);
			this.writeString(ba, name);
			ba.writeInt(title);
			SendMsg(ba);
		}

		//请求物品定义,回应填入mItemDesp2
		public void GetItemDesp(int type_id, string param)
		{
			ByteArray ba = BuildBA(InterMsgIds.GET_ITEM_DESP);
			ba.writeInt(type_id);
			this.writeString(ba, param);
			SendMsg(ba);
		}

		//请求VIP信息
		public void GetVipinfo(int vip)
		{
			ByteArray ba = BuildBA(InterMsgIds.GET_VIP_INFO);
			ba.writeInt(vip);
			SendMsg(ba);
		}

		//行会商店购买
		public void GuildBuy(int shop, int pos, int number)
		{
			ByteArray ba = BuildBA(InterMsgIds.GUILD_BUY);
			ba.writeInt(shop);
			ba.writeInt(pos);
			ba.writeInt(number);
			SendMsg(ba);
		}

		//图标对话:窗口名,参数,消息
		public void IconTalk(string window, string param, string msg)
		{
			ByteArray ba = BuildBA(InterMsgIds.ICON_TALK);
			this.writeString(ba, window);
			this.writeString(ba, param);
			this.writeString(ba, msg);
			SendMsg(ba);
		}

		//交换物品位置
		public void ItemPositionExchange(int from, int to)
		{
			ByteArray ba = BuildBA(InterMsgIds.ITEM_POSITION_EXCHANGE);
			ba.writeInt(from);
			ba.writeInt(to);
			SendMsg(ba);
		}

		//Npc商店购买
		public void NpcBuy(uint shop_id, int page, int pos, int good_id, int type_id, int number)
		{
			ByteArray ba = BuildBA(InterMsgIds.NPC_BUY);
			// The shop id goes out as an unsigned 4-byte value; the remaining fields are signed
			// ints in the order given.
			ba.writeUnsignedInt(shop_id);
			ba.writeInt(page);
			ba.writeInt(pos);
			ba.writeInt(good_id);
			ba.writeInt(type_id);
			ba.writeInt(number);
			SendMsg(ba);
		}

		//Npc修理
		public void NpcRepair(uint shop_id, int pos, int type_id, int flags)
		{
			ByteArray ba = BuildBA(InterMsgIds.NPC_REPAIR);
			ba.writeUnsignedInt(shop_id);
			ba.writeInt(pos);
			ba.writeInt(type_id);
			ba.writeInt(flags);
			SendMsg(ba);
		}

		//卖给Npc
		public void NpcSell(uint shop_id, int pos, int type_id, int number)
		{
			ByteArray ba = BuildBA(InterMsgIds.NPC_SELL);
			ba.writeUnsignedInt(shop_id);
			ba.writeInt(pos);
			ba.writeInt(type_id);
			ba.writeInt(number);
			SendMsg(ba);
		}

		//Npc对话
		public void NpcTalk(int npc_id, string msg)
		{
			ByteArray ba = BuildBA(InterMsgIds.NPC_TALK);
			ba.writeInt(npc_id);
			this.writeString(ba, msg);
			SendMsg(ba);
		}

		//打开邮件
		public void OpenMail()
		{
			SendMsg(BuildBA(InterMsgIds.OPEN_MAIL));
		}

		//拾取地上的物品
		public void PickUp(uint id)
		{
			ByteArray ba = BuildBA(InterMsgIds.PICK_UP);
			ba.writeUnsignedInt(id);
			SendMsg(ba);
		}

		//复活:方式,使用的道具
		public void Relive(int relive_type, int item_type)
		{
			ByteArray ba = BuildBA(InterMsgIds.RELIVE);
			ba.writeInt(relive_type);
			ba.writeInt(item_type);
			SendMsg(ba);
		}

		//领取成就奖励
		public void ReqAchGift(int ach_id)
		{
			ByteArray ba = BuildBA(InterMsgIds.REQ_ACH_GIFT);
			ba.writeInt(ach_id);
			SendMsg(ba);
		}

		//请求行会商店
		public void ReqGuildShop(int page)
		{
			ByteArray ba = BuildBA(InterMsgIds.REQ_GUILD_SHOP);
			ba.writeInt(page);
			SendMsg(ba);
		}

		//称号操作:1穿戴,0卸下
		public void ReqOperatorTitle(int title_id, int op)
		{
			ByteArray ba = BuildBA(InterMsgIds.REQ_OPERATOR_TITLE);
			ba.writeInt(title_id);
			ba.writeInt(op);
			SendMsg(ba);
		}

		//购买VIP
		public void ReqToBuyVip(int type)
		{
			ByteArray ba = BuildBA(InterMsgIds.REQ_TO_BUY_VIP);
			ba.writeInt(type);
			SendMsg(ba);
		}

		//执行服务器脚本事件
		public void ServerScript(string script)
		{
			ByteArray ba = BuildBA(InterMsgIds.SERVER_SCRIPT);
			this.writeString(ba, script);
			SendMsg(ba);
		}

		//整理物品
		public void SortItem(int mode)
		{
			ByteArray ba = BuildBA(InterMsgIds.SORT_ITEM);
			ba.writeInt(mode);
			SendMsg(ba);
		}

		//回应别人的交易邀请: 邀请者的名字, 1同意 0拒绝
		public void TradeReply(string name, int agree)
		{
			ByteArray ba = BuildBA(InterMsgIds.TRADE_REPLY);
			writeString(ba, name);
			ba.writeInt(agree);
			SendMsg(ba);
		}

		//卸下装备
		public void UndressItem(int pos)
		{
			ByteArray ba = BuildBA(InterMsgIds.UNDRESS_ITEM);
			ba.writeInt(pos);
			SendMsg(ba);
		}

		//防沉迷:姓名,身份证号,是否未成年(1是,0否)
		public void UpdateChinaLimit(string name, string id_card, bool is_child)
		{
			ByteArray ba = BuildBA(InterMsgIds.UPDATE_CHINA_LIMIT);
			this.writeString(ba, name);
			this.writeString(ba, id_card);
			// The bool is sent as an int, 1 or 0.
			ba.writeInt(is_child ? 1 : 0);
			SendMsg(ba);
		}

		//元宝商城列表:类型,页
		public void VcoinShopList(int list_type, int page)
		{
			ByteArray ba = BuildBA(InterMsgIds.VCOIN_SHOP_LIST);
			ba.writeInt(list_type);
			ba.writeInt(page);
			SendMsg(ba);
		}

		/// <summary>
		/// Walk one cell from (x, y) in direction dir. The step count goes up with each move and is
		/// sent with it; the server echoes it in the run result, which GameMsgReceive compares with
		/// mMoveStep.
		/// </summary>
		public void Walk(int dir, int x, int y)
		{
			// Raised before sending, so the value sent is the new count that netResRun later
			// matches against the echoed step.
			this.mMoveStep++;
			ByteArray ba = BuildBA(InterMsgIds.WALK);
			ba.writeInt(dir);
			ba.writeInt(x);
			ba.writeInt(y);
			ba.writeInt(this.mMoveStep);
			SendMsg(ba);
			//主角在客户端的位置,跑步结果与它比较
			mMainCharacter.mX = x;
			mMainCharacter.mY = y;
			// Armed after the request is sent, so the 2000 ms wait covers the round trip of this
			// move.
			startMoveCheck();
		}

		//跑步,同Walk
		public void Run(int dir, int x, int y)
		{
			this.mMoveStep++;
			ByteArray ba = BuildBA(InterMsgIds.RUN);
			ba.writeInt(dir);
			ba.writeInt(x);
			ba.writeInt(y);
			ba.writeInt(this.mMoveStep);
			SendMsg(ba);
			mMainCharacter.mX = x;
			mMainCharacter.mY = y;
			startMoveCheck();
		}

		//原地转向
		public void Turn(int dir)
		{
			// Sends no step count and arms no move check; the server's NOTIFY_TURN updates the
			// ghost's direction.
			ByteArray ba = BuildBA(InterMsgIds.TURN);
			ba.writeInt(dir);
			SendMsg(ba);
		}

		//使用技能:技能类型,目标格子x,y,目标id(普通攻击也是技能)
		public void UseSkill(int skill_type, int x, int y, uint target_id)
		{
			ByteArray ba = BuildBA(InterMsgIds.USE_SKILL);
			ba.writeInt(skill_type);
			ba.writeInt(x);
			ba.writeInt(y);
			ba.writeUnsignedInt(target_id);
			SendMsg(ba);
		}

		//改变攻击模式(100-105)
		public void ChangeAttackMode(int mode)
		{
			ByteArray ba = BuildBA(InterMsgIds.CHANGE_ATTACK_MODE);
			ba.writeInt(mode);
			SendMsg(ba);
		}

		/// <summary>
		/// Arms the one-shot move check from the first move that is not yet answered; later moves do
		/// not push it back. The handler of the run result stops it once mMoveStepRes reaches mMoveStep,
		/// otherwise processMoveCheckTimer reports the timeout.
		/// </summary>
		private void startMoveCheck()
		{
			// Created on the first move and kept for later ones. DestroyTheEnd stops it, unhooks
			// it and drops it.
			if (mRunResDelayTimer == null)
			{
				mRunResDelayTimer = new System.Timers.Timer(MOVE_CHECK_TIME);
				// With AutoReset false, the timer fires once per Start.
				mRunResDelayTimer.AutoReset = false;
				mRunResDelayTimer.Elapsed += processMoveCheckTimer;
			}
			// A Walk at 0 ms starts the timer. A Run at 500 ms finds it enabled and leaves it
			// alone, so the timeout still comes at 2000 ms, 1500 ms after the second move, unless
			// netResRun stops it first.
			if (!mRunResDelayTimer.Enabled)
			{
				mRunResDelayTimer.Start();
			}
		}

		/// <summary>
		/// The team: the leader (empty when the player has none) and its members in order, which
		/// replace the ones held; their status comes with the next status message.
		/// </summary>
		private void netNotifyTeamInfo(ByteArray msg)
		{
			string _leader = readString(msg);
			int _count = msg.readInt();
			List<Dictionary<object, object>> members = mMainCharacter.mTeamMembers;
			// Locks the same list object that netNotifyTeamMemberStatus locks, so a status message
			// is never applied to a half-rebuilt list. The leader is set inside the lock as well.
			lock (members)
			{
				mMainCharacter.mTeamLeader = _leader;
				members.Clear();
				for (int i = 0; i < _count; i++)
				{
					Dictionary<object, object> member = new Dictionary<object, object>();
					member.Add("name", readString(msg));
					member.Add("job", msg.readInt());
					member.Add("level", msg.readInt());
					// Placeholder status until the next NOTIFY_TEAM_MEMBER_STATUS fills in the
					// real values.
					member.Add("online", 0);
					member.Add("hp", 0);
					member.Add("maxhp", 0);
					members.Add(member);
				}
			}
			InterClientEvent.Call_NOTIFY_TEAM_INFO(_leader);
		} //end netNotifyTeamInfo

		/// <summary>
		/// The status of the team's members, by name; a name not in the team is passed over.
		/// </summary>
		private void netNotifyTeamMemberStatus(ByteArray msg)
		{
			int _count = msg.readInt();
			List<Dictionary<object, object>> members = mMainCharacter.mTeamMembers;
			lock (members)
			{
				for (int i = 0; i < _count; i++)
				{
					string _name = readString(msg);
					// All four fields are read before the member is looked up, so an unknown name
					// still leaves the message positioned at the next entry. If several members
					// share a name, every one of them is updated.
					int _online = msg.readInt();
					int _hp = msg.readInt();
					int _maxhp = msg.readInt();
					foreach (Dictionary<object, object> member in members)
					{
						if ((string)member["name"] == _name)
						{
							member["online"] = _online;
							member["hp"] = _hp;
							member["maxhp"] = _maxhp;
						}
					}
				}
			}
			// The event carries the number of entries in the message, not the number that matched
			// a member.
			InterClientEvent.Call_NOTIFY_TEAM_MEMBER_STATUS(_count);
		} //end netNotifyTeamMemberStatus

		/// <summary>
		/// Signed in: the account's characters, which replace the list held. The session is then
		/// online (a refused sign-in comes as a session close instead).
		/// </summary>
		private void netResAuthenticate(ByteArray msg)
		{
			int _count = msg.readInt();
			List<InterChar> chars = new List<InterChar>();
			for (int i = 0; i < _count; i++)
			{
				// Only the names are filled in; an account with no characters yields an empty list
				// and raises ONLINE with 0.
				InterChar ic = new InterChar();
				ic.mName = readString(msg);
				chars.Add(ic);
			}
			// A new list is assigned rather than the old one being cleared, so a reader still
			// holding the previous list keeps it unchanged.
			mCharList = chars;
			InterClientEvent.Call_ONLINE(_count);
		} //end netResAuthenticate

		//服务器关闭了会话:原因
		private void netNotifySessionClosed(ByteArray msg)
		{
			string _reason = readString(msg);
			InterClientEvent.Call_SESSION_CLOSED(_reason);
		} //end netNotifySessionClosed

		//进入游戏的结果,SUCCESS为成功
		private void netResEnterGame(ByteArray msg)
		{
			int _result = msg.readInt();
			InterClientEvent.Call_ENTER_GAME_REPLY(_result);
		} //end netResEnterGame

		/// <summary>
		/// A character created (SUCCESS) joins the account's list; any other result is a refusal.
		/// </summary>
		private void netResCreateCharacter(ByteArray msg)
		{
			int _result = msg.readInt();
			string _name = readString(msg);
			if (_result == SUCCESS)
			{
				InterChar ic = new InterChar();
				ic.mName = _name;
				// Copies the current list, adds to the copy and assigns it, for the same reason as
				// in netResAuthenticate.
				List<InterChar> chars = new List<InterChar>(mCharList);
				chars.Add(ic);
				mCharList = chars;
			}
			Dictionary<string, object> reply = new Dictionary<string, object>();
			reply["result"] = _result;
			reply["resname"] = _name;
			InterClientEvent.Call_CREATE_CHARACTER_REPLY(reply);
		} //end netResCreateCharacter

		/// <summary>
		/// A character deleted (SUCCESS) leaves the account's list.
		/// </summary>
		private void netResDeleteCharacter(ByteArray msg)
		{
			int _result = msg.readInt();
			string _name = readString(msg);
			if (_result == SUCCESS)
			{
				// FindAll builds a new list without every entry of that name, so duplicates go
				// too. A name not in the list leaves an equal new list.
				mCharList = mCharList.FindAll(c => c.mName != _name);
			}
			InterClientEvent.Call_DELETE_CHARACTER_REPLY(_result);
		} //end netResDeleteCharacter

		/// <summary>
		/// The player's own character as it enters the world; its place on the map comes with the
		/// map enter.
		/// </summary>
		private void netNotifyMainCharacter(ByteArray msg)
		{
			// The fields are updated in place on the existing object, so the entry that
			// netNotifyMapEnter stored in the ghosts, being this same object, shows them too. The
			// reads follow the fixed field order of the message.
			InterCharacter me = mMainCharacter;
			me.mID = msg.readUnsignedInt();
			me.mName = readString(msg);
			me.mJob = msg.readInt();
			me.mGender = msg.readInt();
			me.mLevel = msg.readInt();
			me.mRebornLevel = msg.readInt();
			me.mCloth = msg.readInt();
			me.mWeapon = msg.readInt();
			me.mHair = msg.readInt();
			me.mWing = msg.readInt();
			me.mMount = msg.readInt();
			me.mHp = msg.readInt();
			me.mMaxHp = msg.readInt();
			me.mMaxMp = msg.readInt();
			me.mTeXiao = msg.readInt();
			me.mEquipEffect = msg.readInt();
			me.mVip = msg.readInt();
		} //end netNotifyMainCharacter

		//登录时服务器的时间(秒):活动提示的时钟和VIP的剩余时间由它算起
		private void netNotifyLoginTime(ByteArray msg)
		{
			mMainCharacter.mLoadtime = msg.readInt();
		} //end netNotifyLoginTime

		//主角的属性变了:战斗力
		private void netNotifyUserProperty(ByteArray msg)
		{
			mMainCharacter.mAllce = msg.readInt();
			InterClientEvent.Call_USER_PROPERTY(null);
		} //end netNotifyUserProperty

		//任务:id,名字,状态,简短描述,四个参数
		private void netNotifyTask(ByteArray msg)
		{
			InterTask task = new InterTask();
			task.mTaskID = msg.readInt();
			task.mName = readString(msg);
			task.mState = msg.readInt();
			task.mShortDesp = readString(msg);
			task.mParam_1 = msg.readInt();
			task.mParam_2 = msg.readInt();
			task.mParam_3 = msg.readInt();
			task.mParam_4 = msg.readInt();
			InterClientEvent.Call_TASK(task);
		} //end netNotifyTask

		//成就的说明:id,名字,达成的文字,奖励
		private void netNotifyAchieveDesp(ByteArray msg)
		{
			int id = msg.readInt();
			Dictionary<object, object> desp = new Dictionary<object, object>();
			desp["name"] = readString(msg);
			desp["achieve"] = readString(msg);
			desp["item"] = readString(msg);
			// The dictionary object itself serves as the lock. A repeated id replaces the earlier
			// description.
			lock (mAchDesp)
			{
				mAchDesp[id] = desp;
			}
		} //end netNotifyAchieveDesp

		//新功能开启:标志,功能名,提示
		private void netNotifyNewFunction(ByteArray msg)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			d["flag"] = msg.readInt();
			d["Icon"] = readString(msg);
			d["notice"] = readString(msg);
			InterClientEvent.Call_NEW_FUNCTION(d);
		} //end netNotifyNewFunction

		/// <summary>
		/// The player enters a map (the first one or another): a new map holding only the player, the
		/// player's place on it, then its safe areas (centre x, centre y, range in cells).
		/// </summary>
		private void netNotifyMapEnter(ByteArray msg)
		{
			// The map is built completely before mMap is set, so other threads keep seeing the
			// previous map until the swap. The previous map's ghosts are dropped with it.
			InterMap map = new InterMap();
			map.mMap_ID = readString(msg);
			map.mName = readString(msg);
			map.mMapFile = readString(msg);
			map.mWeather = msg.readInt();
			map.mNotmount = msg.readInt();
			map.mOptionAutoAlive = msg.readInt();
			InterCharacter me = mMainCharacter;
			me.mX = msg.readInt();
			me.mY = msg.readInt();
			me.mDir = msg.readInt();
			int _count = msg.readInt();
			for (int i = 0; i < _count; i++)
			{
				// C# evaluates an array initializer left to right, so the three reads take x, y
				// and range in their order on the wire.
				map.mSafeArea.Add(new int[] { msg.readInt(), msg.readInt(), msg.readInt() });
			}
			// The player is one of the map's objects: the messages about objects by id (titles worn,
			// meet) reach the main character too.
			map.mGhosts[me.mID.ToString()] = me;
			// After this assignment, findGhost and SpringBeauty look only at the new map's ghosts,
			// which at this point hold just the main character.
			mMap = map;
			InterClientEvent.Call_MAP_ENTER(map);
		} //end netNotifyMapEnter

		//防沉迷提示:文字,空串为隐藏
		private void netNotifyChinaLimit(ByteArray msg)
		{
			string _text = readString(msg);
			InterClientEvent.Call_CHINA_LIMIT(_text);
		} //end netNotifyChinaLimit

		//窗口事件(IconTalk的回应):窗口id,对话id,消息
		private void netNotifyGameEvent(ByteArray msg)
		{
			Dictionary<object, object> _event = new Dictionary<object, object>();
			_event["windowid"] = msg.readInt();
			_event["talkid"] = msg.readInt();
			_event["msg"] = readString(msg);
			InterClientEvent.Call_GAME_EVENT(_event);
		} //end netNotifyGameEvent

		//图标对话的回应:IconTalk的名字,消息
		private void netResIconTalk(ByteArray msg)
		{
			Dictionary<object, object> _talk = new Dictionary<object, object>();
			_talk["name"] = readString(msg);
			_talk["msg"] = readString(msg);
			InterClientEvent.Call_ICON_TALK(_talk);
		} //end netResIconTalk

		//分解的结果:"花费#名字_数量;名字_数量;..."
		private void netResBreakDownItem(ByteArray msg)
		{
			InterClientEvent.Call_BREAK_DOWN_RESULT(readString(msg));
		} //end netResBreakDownItem

		//灵魂锁链的激活条件:数量n,n x (装备位置,需要的名字)
		private void netNotifyLingHunSuoLianDef(ByteArray msg)
		{
			List<LingHunSuoLianDef> list = new List<LingHunSuoLianDef>();
			int n = msg.readInt();
			for (int i = 0; i < n; i++)
			{
				LingHunSuoLianDef def = new LingHunSuoLianDef();
				def.selfPos = msg.readInt();
				def.needName = readString(msg);
				list.Add(def);
			}
			SetLingHunSuoLianDefList(list);
		} //end netNotifyLingHunSuoLianDef

		//灵魂锁链的最大值:数量n,n x (组,属性,数量m,m x (装备位置,最大值))
		private void netNotifyLingHunSuoLianMaxDef(ByteArray msg)
		{
			List<LingHunSuoLianMaxDef> list = new List<LingHunSuoLianMaxDef>();
			int n = msg.readInt();
			for (int i = 0; i < n; i++)
			{
				LingHunSuoLianMaxDef def = new LingHunSuoLianMaxDef();
				def.group = msg.readInt();
				def.flag = msg.readInt();
				int m = msg.readInt();
				for (int j = 0; j < m; j++)
				{
					int pos = msg.readInt();
					def.valueDic[pos] = msg.readInt();
				}
				list.Add(def);
			}
			SetLingHunSuoLianMaxDefList(list);
		} //end netNotifyLingHunSuoLianMaxDef

		//购买VIP卡的回应:VIP的时限(秒)
		private void netResBuyVipCard(ByteArray msg)
		{
			Dictionary<object, object> d_vip = new Dictionary<object, object>();
			d_vip.Add("level", msg.readInt());
			InterClientEvent.Call_VIP_BUY_CARD(d_vip);
		} //end netResBuyVipCard

		//队长邀请入队:队长的名字
		private void netNotifyTeamInvite(ByteArray msg)
		{
			Dictionary<object, object> d_invite = new Dictionary<object, object>();
			d_invite.Add("leader_name", readString(msg));
			InterClientEvent.Call_TEAM_INVITE(d_invite);
		} //end netNotifyTeamInvite

		//入队申请:申请者的名字
		private void netNotifyTeamRequest(ByteArray msg)
		{
			string _name = readString(msg);
			InterClientEvent.Call_TEAM_REQUEST(_name);
		} //end netNotifyTeamRequest

		//交易邀请:邀请者的名字
		private void netNotifyTradeInvite(ByteArray msg)
		{
			string _name = readString(msg);
			InterClientEvent.Call_TRADE_INVITE(_name);
		} //end netNotifyTradeInvite

		//交易查询的回应:交易对象的名字(空串为没有)
		private void netResTradeQuery(ByteArray msg)
		{
			string _target = readString(msg);
			mMainCharacter.mTradeTarget = _target;
			InterClientEvent.Call_TRADE_QUERY(_target);
		} //end netResTradeQuery

		//邮件列表:数量,每封的状态
		private void netNotifyMailList(ByteArray msg)
		{
			int _count = msg.readInt();
			List<Dictionary<string, int>> mails = new List<Dictionary<string, int>>();
			for (int i = 0; i < _count; i++)
			{
				Dictionary<string, int> mail = new Dictionary<string, int>();
				mail.Add("istate", msg.readInt());
				mails.Add(mail);
			}
			InterClientEvent.Call_MAIL_LIST(mails);
		} //end netNotifyMailList

		//新邮件到达
		private void netNotifyMailNew(ByteArray msg)
		{
			InterClientEvent.Call_MAIL_NEW(null);
		} //end netNotifyMailNew

		//NPC对话:NPC的id,标题,对话的内容
		private void netNotifyNpcTalk(ByteArray msg)
		{
			Dictionary<object, object> d_talk = new Dictionary<object, object>();
			d_talk.Add("srcid", msg.readUnsignedInt());
			d_talk.Add("title", readString(msg));
			d_talk.Add("msg", readString(msg));
			InterClientEvent.Call_NPC_TALK(d_talk);
		} //end netNotifyNpcTalk

		//NPC对话框:对话的内容
		private void netNotifyNpcDialog(ByteArray msg)
		{
			string _dialog = readString(msg);
			InterClientEvent.Call_NPC_DIALOG(_dialog);
		} //end netNotifyNpcDialog

		//系统频道的消息
		private void netResSystemChat(ByteArray msg)
		{
			string _msg = readString(msg);
			InterClientEvent.Call_RES_SYSTEM_CHAT(_msg);
		} //end netResSystemChat

		//系统主消息(<HDTS>开头的为活动提示)
		private void netNotifySystemMain(ByteArray msg)
		{
			Dictionary<object, object> d_msg = new Dictionary<object, object>();
			d_msg.Add("msg", readString(msg));
			InterClientEvent.Call_SYSTEM_MAIN(d_msg);
		} //end netNotifySystemMain

		//公会商店的商品:数量,每件(位置,商品id,物品id,价格,价格类型,限购,数量),按位置
		private Dictionary<object, InterGoods> readGuildGoods(ByteArray msg)
		{
			int _count = msg.readInt();
			Dictionary<object, InterGoods> goods = new Dictionary<object, InterGoods>();
			for (int i = 0; i < _count; i++)
			{
				InterGoods g = new InterGoods();
				g.pos = msg.readInt();
				g.good_id = msg.readInt();
				g.type_id = msg.readInt();
				g.price = msg.readInt();
				g.price_type = msg.readInt();
				g.limit_param = msg.readInt();
				g.number = msg.readInt();
				// Keyed by position, so a repeated position keeps only the last item.
				// netResVcoinShopList reads its items through this method too.
				goods[g.pos] = g;
			}
			return goods;
		}

		//公会商店(ReqGuildShop的回应)
		private void netNotifyGuildShop(ByteArray msg)
		{
			InterClientEvent.Call_GUILD_SHOP(readGuildGoods(msg));
		} //end netNotifyGuildShop

		//公会商店的商品更新:位置,剩余数量
		private void netNotifyGuildShopUpdate(ByteArray msg)
		{
			Dictionary<string, int> d = new Dictionary<string, int>();
			d.Add("index", msg.readInt());
			d.Add("num", msg.readInt());
			InterClientEvent.Call_GUILD_SHOP_UPDATE(d);
		} //end netNotifyGuildShopUpdate

		//公会商店变动了(再请求)
		private void netNotifyGuildShopChange(ByteArray msg)
		{
			InterClientEvent.Call_GUILD_SHOP_CHANGE(null);
		} //end netNotifyGuildShopChange

		//公会列表更新:数量,每个(公会名)
		private void netNotifyGuildList(ByteArray msg)
		{
			Dictionary<string, InterGuild> guilds = new Dictionary<string, InterGuild>();
			int count = msg.readInt();
			for (int i = 0; i < count; i++)
			{
				// Keyed by name, so a repeated name collapses into one entry. Each value is an
				// empty InterGuild.
				guilds[readString(msg)] = new InterGuild();
			}
			mGuildList = guilds;
			InterClientEvent.Call_GUILD_LIST(null);
		} //end netNotifyGuildList

		//本公会的信息更新
		private void netNotifyGuildContext(ByteArray msg)
		{
			InterClientEvent.Call_GUILD_CONTEXT(null);
		} //end netNotifyGuildContext

		//公会成员的信息更新
		private void netNotifyGuildMember(ByteArray msg)
		{
			InterClientEvent.Call_GUILD_MEMBER(null);
		} //end netNotifyGuildMember

		//公会成员与申请列表更新
		private void netNotifyGuildAddList(ByteArray msg)
		{
			InterClientEvent.Call_GUILD_ADD_LIST(null);
		} //end netNotifyGuildAddList

		//强制指引公告
		private void netResBroadcastGuide(ByteArray msg)
		{
			string _msg = readString(msg);
			InterClientEvent.Call_BROADCAST_GUIDE(_msg);
		} //end netResBroadcastGuide

		//经验变化:提示,经验,升级所需经验
		private void netNotifyExpChange(ByteArray msg)
		{
			string _msg = readString(msg);
			int _exp = msg.readInt();
			int _expmax = msg.readInt();
			// Locks the status dictionary object itself while both values are written, so no one
			// taking that lock sees exp from one message and expmax from another.
			lock (mMainCharacter.mStatus)
			{
				mMainCharacter.mStatus["exp"] = _exp;
				mMainCharacter.mStatus["expmax"] = _expmax;
			}
			InterClientEvent.Call_EXP_CHANGE(_msg);
		} //end netNotifyExpChange

		//金钱变化:提示,元宝,金币
		private void netNotifyMoneyChange(ByteArray msg)
		{
			string _msg = readString(msg);
			mMainCharacter.mVCoin = msg.readInt();
			mMainCharacter.mGameMoney = msg.readInt();
			InterClientEvent.Call_MONEY_CHANGE(_msg);
		} //end netNotifyMoneyChange

		//装备带来的技能:技能id,提示
		private void netNotifyEquipSkill(ByteArray msg)
		{
			Dictionary<string, object> d_skill = new Dictionary<string, object>();
			d_skill.Add("SkillID", msg.readInt());
			d_skill.Add("msg", readString(msg));
			InterClientEvent.Call_EQUIP_SKILL(d_skill);
		} //end netNotifyEquipSkill

		/// <summary>
		/// The ghost of an id on the map (the hero's too, from its meet), or null. The main
		/// character is a separate object that the decoders below update as well.
		/// </summary>
		private InterGhost findGhost(uint id)
		{
			// Returns null when there is no map, for example after DestroyTheEnd, or when the id
			// is absent.
			if (mMap == null)
			{
				return null;
			}
			lock (mMap.mGhosts)
			{
				InterGhost ig;
				// Keys are the decimal text of the id: id 1001 is looked up as "1001".
				mMap.mGhosts.TryGetValue(id.ToString(), out ig);
				return ig;
			}
		}

		//寻路到某地图的某点:地图,x,y,目标名,走(1)或跑
		private void netNotifyFindRoadGoto(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d.Add("map", readString(msg));
			d.Add("x", msg.readInt());
			d.Add("y", msg.readInt());
			d.Add("target", readString(msg));
			d.Add("walk", msg.readInt());
			InterClientEvent.Call_FIND_ROAD_GOTO(d);
		} //end netNotifyFindRoadGoto

		//物品的对话:内容,物品id,seed
		private void netNotifyItemTalk(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d.Add("msg", readString(msg));
			d.Add("item_id", msg.readInt());
			d.Add("seed", msg.readInt());
			InterClientEvent.Call_ITEM_TALK(d);
		} //end netNotifyItemTalk

		/// <summary>
		/// The server's check of the hero's place: where the client said it stood (cpos, cdir) and
		/// where the server has it (spos, sdir).
		/// </summary>
		private void netNotifyMainPlayerPosition(ByteArray msg)
		{
			Dictionary<string, int> d = new Dictionary<string, int>();
			d.Add("cpos_x", msg.readInt());
			d.Add("cpos_y", msg.readInt());
			d.Add("cdir", msg.readInt());
			d.Add("spos_x", msg.readInt());
			d.Add("spos_y", msg.readInt());
			d.Add("sdir", msg.readInt());
			InterClientEvent.Call_MAIN_PLAYER_POSITION(d);
		} //end netNotifyMainPlayerPosition

		//坐骑显示或隐藏:id,flags(0显示)
		private void netNotifyOperatorMount(ByteArray msg)
		{
			Dictionary<string, int> d = new Dictionary<string, int>();
			d.Add("id", (int)msg.readUnsignedInt());
			d.Add("flags", msg.readInt());
			InterClientEvent.Call_OPERATOR_MOUNT(d);
		} //end netNotifyOperatorMount

		//地图的传送点:目标地图,所在的x,y
		private void netNotifyMapConn(ByteArray msg)
		{
			InterMapConn conn = new InterMapConn();
			conn.mDesMapName = readString(msg);
			conn.mFromX = msg.readInt();
			conn.mFromY = msg.readInt();
			InterClientEvent.Call_MAP_CONN(conn);
		} //end netNotifyMapConn

		//对象离开视野:从mGhosts去掉
		private void netNotifyMapBye(ByteArray msg)
		{
			uint _id = msg.readUnsignedInt();
			if (mMap != null)
			{
				lock (mMap.mGhosts)
				{
					// The hero's own id would remove the main-character entry that
					// netNotifyMapEnter stored.
					mMap.mGhosts.Remove(_id.ToString());
				}
			}
			InterClientEvent.Call_MAP_BYE(_id);
		} //end netNotifyMapBye

		//离开地图(下一张地图的进入随后到来)
		private void netNotifyMapLeave(ByteArray msg)
		{
			InterClientEvent.Call_MAP_LEAVE(null);
		} //end netNotifyMapLeave

		/// <summary>
		/// A move of an object: id, direction, the cell it goes to; the ghost's place is kept.
		/// </summary>
		private Dictionary<object, object> readMove(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			uint _id = msg.readUnsignedInt();
			int _dir = msg.readInt();
			int _x = msg.readInt();
			int _y = msg.readInt();
			// The ghost's direction and cell are updated in place. For an unknown id only the
			// event is raised. Walk, player walk and run messages share this layout.
			InterGhost ig = findGhost(_id);
			if (ig != null)
			{
				ig.mDir = _dir;
				ig.mX = _x;
				ig.mY = _y;
			}
			d.Add("srcid", _id);
			d.Add("dir", _dir);
			d.Add("newx", _x);
			d.Add("newy", _y);
			return d;
		}

		private void netNotifyWalk(ByteArray msg)
		{
			InterClientEvent.Call_WALK(readMove(msg));
		}

		private void netNotifyPlayerWalk(ByteArray msg)
		{
			InterClientEvent.Call_PLAYER_WALK(readMove(msg));
		}

		private void netNotifyRun(ByteArray msg)
		{
			InterClientEvent.Call_RUN(readMove(msg));
		}

		//使用技能:施法者,技能类型,技能名,目标格x,y,目标id,资源id
		private void netNotifyUseSkill(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d.Add("srcid", msg.readUnsignedInt());
			d.Add("skill_type", msg.readInt());
			d.Add("skill_name", readString(msg));
			d.Add("paramX", msg.readInt());
			d.Add("paramY", msg.readInt());
			d.Add("paramID", msg.readUnsignedInt());
			d.Add("resID", msg.readInt());
			InterClientEvent.Call_USE_SKILL(d);
		} //end netNotifyUseSkill

		/// <summary>
		/// The answer to a walk or run of the hero: the step it answers (the count sent with it) is
		/// acknowledged, and the move check stops once the last step sent is answered.
		/// </summary>
		private void netResRun(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d.Add("dir", msg.readInt());
			d.Add("newx", msg.readInt());
			d.Add("newy", msg.readInt());
			int _moveStep = msg.readInt();
			d.Add("moveStep", _moveStep);
			// Stores whichever step this reply answers. With mMoveStep 5, a reply echoing 4 leaves
			// the timer running and one echoing 5 stops it.
			this.mMoveStepRes = _moveStep;
			// The timer exists only after a move, so it is null when no Walk or Run has been sent.
			if (_moveStep == this.mMoveStep && mRunResDelayTimer != null)
			{
				mRunResDelayTimer.Stop();
			}
			InterClientEvent.Call_RUN_RES(d);
		} //end netResRun

		//死亡:死者,攻击者(int),最后的伤害
		private void netNotifyDie(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			uint _id = msg.readUnsignedInt();
			d.Add("srcid", _id);
			d.Add("attacker", msg.readInt());
			d.Add("change", msg.readInt());
			// Marks the object dead with 0 hp, both in the ghosts and on the main character if the
			// id is the hero's.
			setDead(_id, 1, 0);
			InterClientEvent.Call_DIE(d);
		} //end netNotifyDie

		//主角死亡的信息:击杀者与掉落,死亡补偿
		private void netNotifyDeathInfo(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d["killer"] = readString(msg);
			d["gift"] = readString(msg);
			InterClientEvent.Call_DEATH_INFO(d);
		} //end netNotifyDeathInfo

		//死亡或复活:对象(和主角自己)的mDead与mHp
		private void setDead(uint id, int dead, int hp)
		{
			InterGhost ig = findGhost(id);
			if (ig != null)
			{
				ig.mDead = dead;
				ig.mHp = hp;
			}
			// When the hero is on the map, the ghost found above is this same object, so the
			// second write repeats the first.
			if (id == mMainCharacter.mID)
			{
				mMainCharacter.mDead = dead;
				mMainCharacter.mHp = hp;
			}
		}

		//原地转向:id,方向
		private void netNotifyTurn(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			uint _id = msg.readUnsignedInt();
			int _dir = msg.readInt();
			InterGhost ig = findGhost(_id);
			if (ig != null)
			{
				ig.mDir = _dir;
			}
			d.Add("srcid", _id);
			d.Add("dir", _dir);
			InterClientEvent.Call_TURN(d);
		} //end netNotifyTurn

		//播放技能特效:施法者,技能类型,技能名,目标id,目标格x,y,资源id
		private void netNotifyPlayEffect(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d.Add("ownerID", msg.readUnsignedInt());
			d.Add("skill_type", msg.readInt());
			d.Add("skill_name", readString(msg));
			d.Add("paramID", msg.readUnsignedInt());
			d.Add("paramX", msg.readInt());
			d.Add("paramY", msg.readInt());
			d.Add("resID", msg.readInt());
			InterClientEvent.Call_PLAY_EFFECT(d);
		} //end netNotifyPlayEffect

		//战神称号:拥有者的名字
		private void netNotifyZhanShenTitle(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d.Add("name", readString(msg));
			InterClientEvent.Call_ZHANSHEN_TITLE(d);
		} //end netNotifyZhanShenTitle

		/// <summary>
		/// A hit: the one hit, its attacker (int), its hp after the hit (below zero as 0), the damage
		/// and its flags (critical and so on).
		/// </summary>
		private void netNotifyInjury(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			uint _id = msg.readUnsignedInt();
			int _attacker = msg.readInt();
			int _hp = msg.readInt();
			// A negative hp becomes 0 both on the object and in the event: for example, -30 is
			// stored and reported as 0.
			if (_hp < 0) _hp = 0;
			InterGhost ig = findGhost(_id);
			if (ig != null)
			{
				ig.mHp = _hp;
			}
			if (_id == mMainCharacter.mID)
			{
				mMainCharacter.mHp = _hp;
			}
			d.Add("srcid", _id);
			d.Add("attacker", _attacker);
			d.Add("newhp", _hp);
			// The damage and flags come after the hp on the wire, so they are read after the ghost
			// update.
			d.Add("change", msg.readInt());
			d.Add("flags", msg.readInt());
			InterClientEvent.Call_INJURY(d);
		} //end netNotifyInjury

		/// <summary>
		/// A status (buff) of an object begins, changes or ends (time left 0); it is kept in the
		/// ghost's mStatus by its id, an ended one too (the game reads its end there).
		/// </summary>
		private void netNotifyStatusChange(ByteArray msg)
		{
			uint _id = msg.readUnsignedInt();
			InterStatus st = new InterStatus();
			st.id = msg.readInt();
			st.dura = msg.readInt();
			InterGhost ig = findGhost(_id);
			if (ig != null)
			{
				lock (ig.mStatus)
				{
					// A status id already present is replaced, and an ended one is stored the same
					// way. The event carries this same InterStatus object.
					ig.mStatus[st.id] = st;
				}
			}
			Dictionary<string, object> d = new Dictionary<string, object>();
			d.Add("ID", _id);
			d.Add("status", st);
			InterClientEvent.Call_STATUS_CHANGE(d);
		} //end netNotifyStatusChange

		//复活:id,复活后的hp
		private void netNotifyRelive(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			uint _id = msg.readUnsignedInt();
			// The hp after revival is read as the call's argument, right after the id, and setDead
			// clears the dead flag.
			setDead(_id, 0, msg.readInt());
			d.Add("srcid", _id);
			InterClientEvent.Call_RELIVE(d);
		} //end netNotifyRelive

		//外观变化:id,衣服,武器,翅膀,坐骑,特效,装备特效;对象和主角自己都更新
		private void netNotifyPlayerChange(ByteArray msg)
		{
			uint _id = msg.readUnsignedInt();
			int _cloth = msg.readInt();
			int _weapon = msg.readInt();
			int _wing = msg.readInt();
			int _mount = msg.readInt();
			int _texiao = msg.readInt();
			int _equipEffect = msg.readInt();
			// Holds the ghost and, for the hero's own id, the main character. When the hero is on
			// the map, both slots are the same object and it is written twice.
			InterGhost[] owners = { findGhost(_id), _id == mMainCharacter.mID ? mMainCharacter : null };
			foreach (InterGhost ig in owners)
			{
				if (ig != null)
				{
					ig.mCloth = _cloth;
					ig.mWeapon = _weapon;
					ig.mWing = _wing;
					ig.mMount = _mount;
					ig.mTeXiao = _texiao;
					ig.mEquipEffect = _equipEffect;
				}
			}
			InterClientEvent.Call_PLAYER_CHANGE(_id);
		} //end netNotifyPlayerChange

		//PK状态:id,名字的颜色
		private void netNotifyPKState(ByteArray msg)
		{
			uint _id = msg.readUnsignedInt();
			int _color = msg.readInt();
			InterGhost ig = findGhost(_id);
			if (ig != null)
			{
				ig.mNameColor = _color;
			}
			InterClientEvent.Call_PK_STATE(_id);
		} //end netNotifyPKState

		//攻击模式(100起)
		private void netResAttackMode(ByteArray msg)
		{
			mMainCharacter.mAttackMode = msg.readInt();
			InterClientEvent.Call_ATTACK_MODE_RES(mMainCharacter.mAttackMode);
		} //end netResAttackMode

		//技能升级的结果:技能类型,结果(0成功)
		private void netResSkillUpgrade(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d.Add("skill_type", msg.readInt());
			d.Add("skill_param", msg.readInt());
			InterClientEvent.Call_SKILL_UPGRADE_RES(d);
		} //end netResSkillUpgrade

		//头顶名变化:id,名字,颜色(对象不在时不通知)
		private void netNotifyNameChange(ByteArray msg)
		{
			uint _id = msg.readUnsignedInt();
			string _name = readString(msg);
			int _color = msg.readInt();
			InterGhost ig = findGhost(_id);
			// The event is raised only when the object is found. The main character is renamed
			// only through its ghost entry.
			if (ig != null)
			{
				ig.mName = _name;
				ig.mNameColor = _color;
				InterClientEvent.Call_NAME_CHANGE(_id);
			}
		} //end netNotifyNameChange

		//强制位置(传送):id,x,y
		private void netNotifyForcePosition(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			uint _id = msg.readUnsignedInt();
			int _x = msg.readInt();
			int _y = msg.readInt();
			InterGhost ig = findGhost(_id);
			if (ig != null)
			{
				ig.mX = _x;
				ig.mY = _y;
			}
			// The hero is updated even when no map is held, so its place stays right across a
			// DestroyTheEnd or before the first map enter.
			if (_id == mMainCharacter.mID)
			{
				mMainCharacter.mX = _x;
				mMainCharacter.mY = _y;
			}
			d.Add("srcid", _id);
			d.Add("newx", _x);
			d.Add("newy", _y);
			InterClientEvent.Call_FORCE_POSITION(d);
		} //end netNotifyForcePosition

		//NPC头顶的任务标志:id,标志(1可接,10可交);对象不在时不通知
		private void netNotifyNpcShowFlags(ByteArray msg)
		{
			uint _id = msg.readUnsignedInt();
			int _flags = msg.readInt();
			InterGhost ig = findGhost(_id);
			if (ig != null)
			{
				// The flags and the event apply only to an object present on the current map.
				ig.mNpcShowFlags = _flags;
				InterClientEvent.Call_NPC_SHOW_FLAGS(ig);
			}
		} //end netNotifyNpcShowFlags

		//物品放入或变动:数量n,n x (位置,类型(0为取走),叠加数量,标志,强化等级,子类型,耐久,最大耐久,战斗力,
		//灵魂锁链的属性,数值,激活,等级,物品等级,洗炼标志,洗炼值,极品(物攻,魔攻,道攻,物防,魔防,生命,魔法),
		//升级(物攻,魔攻,道攻,物防,魔防),幸运,准确,敏捷,暴击);每个位置通知一次
		private void netNotifyItemChange(ByteArray msg)
		{
			int n = msg.readInt();
			for (int i = 0; i < n; i++)
			{
				// Each entry is 32 ints, 128 bytes, read in a fixed order. Every field must be
				// read even for a removal so that the next entry stays aligned.
				InterItem it = new InterItem();
				it.mPosition = msg.readInt();
				it.mTypeID = msg.readInt();
				it.mZipNum = msg.readInt();
				it.mItemFlags = msg.readInt();
				it.mUpgradeCount = msg.readInt();
				it.mSubType = msg.readInt();
				it.mDuration = msg.readInt();
				it.mDuraMax = msg.readInt();
				it.mComat_effectiveness = msg.readInt();
				it.rankAttrFlag = msg.readInt();
				it.rankValue = msg.readInt();
				it.activeFlag = msg.readInt();
				it.mLevel = msg.readInt();
				it.mItemlevel = msg.readInt();
				it.mWashPrayflags = msg.readInt();
				it.mWashPrayAdd = msg.readInt();
				it.mAddDC = msg.readInt();
				it.mAddMC = msg.readInt();
				it.mAddSC = msg.readInt();
				it.mAddAC = msg.readInt();
				it.mAddMAC = msg.readInt();
				it.mAddHp = msg.readInt();
				it.mAddMp = msg.readInt();
				it.mUpdDC = msg.readInt();
				it.mUpdMC = msg.readInt();
				it.mUpdSC = msg.readInt();
				it.mUpdAC = msg.readInt();
				it.mUpdMAC = msg.readInt();
				it.mLuck = msg.readInt();
				it.mPAccuracy = msg.readInt();
				it.mPDodge = msg.readInt();
				it.mCritRate = msg.readInt();
				lock (mMainCharacter.mItems)
				{
					// Type 0 removes whatever sits at that position; any other type replaces it.
					if (it.mTypeID == 0)
					{
						mMainCharacter.mItems.Remove(it.mPosition);
					}
					else
					{
						mMainCharacter.mItems[it.mPosition] = it;
					}
				}
				Dictionary<string, int> d = new Dictionary<string, int>();
				d.Add("position", it.mPosition);
				// One event per entry, raised after the lock is released, so a listener may read
				// mItems without waiting on this handler.
				InterClientEvent.Call_ITEM_CHANGE(d);
			}
		} //end netNotifyItemChange

		//商店的商品(VcoinShopList的回应):商店id,页,消息,数量,每件(位置,商品id,物品id,价格,价格类型,限购,数量)
		private void netResVcoinShopList(ByteArray msg)
		{
			Dictionary<object, object> d = new Dictionary<object, object>();
			d.Add("srcid", msg.readUnsignedInt());
			d.Add("page", msg.readInt());
			d.Add("msg", readString(msg));
			List<InterGoods> goods = new List<InterGoods>();
			// The items use the guild shop layout and pass through its position-keyed dictionary,
			// so repeated positions collapse. The list follows that dictionary's enumeration,
			// which a Dictionary does not promise to keep in wire order.
			foreach (InterGoods g in readGuildGoods(msg).Values)
			{
				goods.Add(g);
			}
			d.Add("data", goods);
			InterClientEvent.Call_VCOIN_SHOP_LIST(d);
		} //end netResVcoinShopList
	}
}
