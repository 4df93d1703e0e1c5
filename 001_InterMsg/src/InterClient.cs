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
		public int mMoveStep;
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
		public string mGuildCondition
		{
			get
			{
				string result;
				lock (_mGuildCondition)
				{
					result = _mGuildCondition;
				}
				return result;
			}
			set
			{
				lock (_mGuildCondition)
				{
					_mGuildCondition = mGuildCondition;
				}
			}
		}
		public string mRegURL
		{
			get
			{
				string result;
				lock (_mRegURL)
				{
					result = _mRegURL;
				}
				return result;
			}
			set
			{
				lock (_mRegURL)
				{
					_mRegURL = mRegURL;
				}
			}
		}
		public string mLoginURL
		{
			get
			{
				string result;
				lock (_mLoginURL)
				{
					result = _mLoginURL;
				}
				return result;
			}
			set
			{
				lock (_mLoginURL)
				{
					_mLoginURL = mLoginURL;
				}
			}
		}
		public string mPayURL
		{
			get
			{
				string result;
				lock (_mPayURL)
				{
					result = _mPayURL;
				}
				return result;
			}
			set
			{
				lock (_mPayURL)
				{
					_mPayURL = mPayURL;
				}
			}
		}
		public string mWebhomeURL
		{
			get
			{
				string result;
				lock (_mWebhomeURL)
				{
					result = _mWebhomeURL;
				}
				return result;
			}
			set
			{
				lock (_mWebhomeURL)
				{
					_mWebhomeURL = mWebhomeURL;
				}
			}
		}
		public string mBBSURL
		{
			get
			{
				string result;
				lock (_mBBSURL)
				{
					result = _mBBSURL;
				}
				return result;
			}
			set
			{
				lock (_mBBSURL)
				{
					_mBBSURL = mBBSURL;
				}
			}
		}
		public string mDownloadURL
		{
			get
			{
				string result;
				lock (_mDownloadURL)
				{
					result = _mDownloadURL;
				}
				return result;
			}
			set
			{
				lock (_mDownloadURL)
				{
					_mDownloadURL = mDownloadURL;
				}
			}
		}
		public string mKefuURL
		{
			get
			{
				string result;
				lock (_mKefuURL)
				{
					result = _mKefuURL;
				}
				return result;
			}
			set
			{
				lock (_mKefuURL)
				{
					_mKefuURL = mKefuURL;
				}
			}
		}
		public string mFangchmURL
		{
			get
			{
				string result;
				lock (_mFangchmURL)
				{
					result = _mFangchmURL;
				}
				return result;
			}
			set
			{
				lock (_mFangchmURL)
				{
					_mFangchmURL = mFangchmURL;
				}
			}
		}
		public string mInfoItemExchangeMsg
		{
			get
			{
				string result;
				lock (_mInfoItemExchangeMsg)
				{
					result = _mInfoItemExchangeMsg;
				}
				return result;
			}
			set
			{
				lock (_mInfoItemExchangeMsg)
				{
					_mInfoItemExchangeMsg = mInfoItemExchangeMsg;
				}
			}
		}
		public string mBlackBoardTitle
		{
			get
			{
				string result;
				lock (_mBlackBoardTitle)
				{
					result = _mBlackBoardTitle;
				}
				return result;
			}
			set
			{
				lock (_mBlackBoardTitle)
				{
					_mBlackBoardTitle = mBlackBoardTitle;
				}
			}
		}
		public string mBlackBoardMsg
		{
			get
			{
				string result;
				lock (_mBlackBoardMsg)
				{
					result = _mBlackBoardMsg;
				}
				return result;
			}
			set
			{
				lock (_mBlackBoardMsg)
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
				lock (_mResPath)
				{
					result = _mResPath;
				}
				return result;
			}
			set
			{
				lock (_mResPath)
				{
					_mResPath = mResPath;
				}
			}
		}
		public List<InterChar> mCharList
		{
			get
			{
				List<InterChar> result;
				lock (_mCharList)
				{
					result = _mCharList;
				}
				return result;
			}
			set
			{
				lock (_mCharList)
				{
					_mCharList = mCharList;
				}
			}
		}
		public InterCharacter mMainCharacter
		{
			get
			{
				InterCharacter result;
				lock (_mMainCharacter)
				{
					result = _mMainCharacter;
				}
				return result;
			}
			set
			{
				lock (_mMainCharacter)
				{
					_mMainCharacter = mMainCharacter;
				}
			}
		}
		public List<int> mStrongData
		{
			get
			{
				List<int> result;
				lock (_mStrongData)
				{
					result = _mStrongData;
				}
				return result;
			}
			set
			{
				lock (_mStrongData)
				{
					_mStrongData = mStrongData;
				}
			}
		}
		public Dictionary<object, InterMountDef> mMountDesp
		{
			get
			{
				Dictionary<object, InterMountDef> result;
				lock (_mMountDesp)
				{
					result = _mMountDesp;
				}
				return result;
			}
			set
			{
				lock (_mMountDesp)
				{
					_mMountDesp = mMountDesp;
				}
			}
		}
		public Dictionary<string, object> mEnable_Window
		{
			get
			{
				Dictionary<string, object> result;
				lock (_mEnable_Window)
				{
					result = _mEnable_Window;
				}
				return result;
			}
			set
			{
				lock (_mEnable_Window)
				{
					_mEnable_Window = mEnable_Window;
				}
			}
		}
		public Dictionary<object, object> mCountDownTime
		{
			get
			{
				Dictionary<object, object> result;
				lock (_mCountDownTime)
				{
					result = _mCountDownTime;
				}
				return result;
			}
			set
			{
				lock (_mCountDownTime)
				{
					_mCountDownTime = mCountDownTime;
				}
			}
		}
		public Dictionary<object, object> mGemList
		{
			get
			{
				Dictionary<object, object> result;
				lock (_mGemList)
				{
					result = _mGemList;
				}
				return result;
			}
			set
			{
				lock (_mGemList)
				{
					_mGemList = mGemList;
				}
			}
		}
		public Dictionary<object, object> mEquipWindow
		{
			get
			{
				Dictionary<object, object> result;
				lock (_mEquipWindow)
				{
					result = _mEquipWindow;
				}
				return result;
			}
			set
			{
				lock (_mEquipWindow)
				{
					_mEquipWindow = mEquipWindow;
				}
			}
		}

		public Dictionary<int, Dictionary<int, InterEquipWindow>> mTargetEquipWindow
		{
			get
			{
				Dictionary<int, Dictionary<int, InterEquipWindow>> result;
				lock (_mTargetEquipWindow)
				{
					result = _mTargetEquipWindow;
				}
				return result;
			}
			set
			{
				lock (_mTargetEquipWindow)
				{
					_mTargetEquipWindow = mTargetEquipWindow;
				}
			}
		}
		public Dictionary<object, object> mSkillDesp
		{
			get
			{
				Dictionary<object, object> result;
				lock (_mSkillDesp)
				{
					result = _mSkillDesp;
				}
				return result;
			}
			set
			{
				lock (_mSkillDesp)
				{
					_mSkillDesp = mSkillDesp;
				}
			}
		}

		public Dictionary<int, object> mSuitSetDesp
		{
			get
			{
				Dictionary<int, object> result;
				lock (_mSuitSetDesp)
				{
					result = _mSuitSetDesp;
				}
				return result;
			}
			set
			{
				lock (_mSuitSetDesp)
				{
					_mSuitSetDesp = mSuitSetDesp;
				}
			}
		}
		public Dictionary<object, object> mVcoinShopItemList
		{
			get
			{
				Dictionary<object, object> result;
				lock (_mVcoinShopItemList)
				{
					result = _mVcoinShopItemList;
				}
				return result;
			}
			set
			{
				lock (_mVcoinShopItemList)
				{
					_mVcoinShopItemList = mVcoinShopItemList;
				}
			}
		}
		public List<object> mTreasureList
		{
			get
			{
				List<object> result;
				lock (_mTreasureList)
				{
					result = _mTreasureList;
				}
				return result;
			}
			set
			{
				lock (_mTreasureList)
				{
					_mTreasureList = mTreasureList;
				}
			}
		}
		public List<object> mTreasureRecentList
		{
			get
			{
				List<object> result;
				lock (_mTreasureRecentList)
				{
					result = _mTreasureRecentList;
				}
				return result;
			}
			set
			{
				lock (_mTreasureRecentList)
				{
					_mTreasureRecentList = mTreasureRecentList;
				}
			}
		}
		public List<object> mTreasureFindResult
		{
			get
			{
				List<object> result;
				lock (_mTreasureFindResult)
				{
					result = _mTreasureFindResult;
				}
				return result;
			}
			set
			{
				lock (_mTreasureFindResult)
				{
					_mTreasureFindResult = mTreasureFindResult;
				}
			}
		}
		public List<object> mTreasureFindNews
		{
			get
			{
				List<object> result;
				lock (_mTreasureFindNews)
				{
					result = _mTreasureFindNews;
				}
				return result;
			}
			set
			{
				lock (_mTreasureFindNews)
				{
					_mTreasureFindNews = mTreasureFindNews;
				}
			}
		}

		public Dictionary<string, InterGuild> mGuildList
		{
			get
			{
				Dictionary<string, InterGuild> result;
				lock (_mGuildList)
				{
					result = _mGuildList;
				}
				return result;
			}
			set
			{
				lock (_mGuildList)
				{
					_mGuildList = mGuildList;
				}
			}
		}
		public InterGhost mVcoinShopNpc
		{
			get
			{
				InterGhost result;
				lock (_mVcoinShopNpc)
				{
					result = _mVcoinShopNpc;
				}
				return result;
			}
			set
			{
				lock (_mVcoinShopNpc)
				{
					_mVcoinShopNpc = mVcoinShopNpc;
				}
			}
		}
		public Dictionary<string, List<string>> mMiniMapConn
		{
			get
			{
				Dictionary<string, List<string>> result;
				lock (_mMiniMapConn)
				{
					result = _mMiniMapConn;
				}
				return result;
			}
			set
			{
				lock (_mMiniMapConn)
				{
					_mMiniMapConn = mMiniMapConn;
				}
			}
		}
		public List<object> mChatHistroy
		{
			get
			{
				List<object> result;
				lock (_mChatHistroy)
				{
					result = _mChatHistroy;
				}
				return result;
			}
			set
			{
				lock (_mChatHistroy)
				{
					_mChatHistroy = mChatHistroy;
				}
			}
		}
		public List<Dictionary<object, object>> mChartData
		{
			get
			{
				List<Dictionary<object, object>> result;
				lock (_mChartData)
				{
					result = _mChartData;
				}
				return result;
			}
			set
			{
				lock (_mChartData)
				{
					_mChartData = mChartData;
				}
			}
		}

		public List<object> mConsignBuyData
		{
			get
			{
				List<object> result;
				lock (_mConsignBuyData)
				{
					result = _mConsignBuyData;
				}
				return result;
			}
			set
			{
				lock (_mConsignBuyData)
				{
					_mConsignBuyData = mConsignBuyData;
				}
			}
		}
		public Dictionary<object, object> mHuntLifeDesp
		{
			get
			{
				Dictionary<object, object> result;
				lock (_mHuntLifeDesp)
				{
					result = _mHuntLifeDesp;
				}
				return result;
			}
			set
			{
				lock (_mHuntLifeDesp)
				{
					_mHuntLifeDesp = mHuntLifeDesp;
				}
			}
		}
		public List<object> mHuntData
		{
			get
			{
				List<object> result;
				lock (_mHuntData)
				{
					result = _mHuntData;
				}
				return result;
			}
			set
			{
				lock (_mHuntData)
				{
					_mHuntData = mHuntData;
				}
			}
		}
		private Socket mSock;
		private string mServer;
		private string mPort;
		private string mSessionID;
		private string mMainCharacterName;
		private System.Timers.Timer mBeautyTimer;
		private static uint mBeautySrcId = 0;
		private static uint mTempSrcId = 0;
		private bool mMsgLengthReaded = false;
		private int mMsgLength = -1;
		private int mLastCommand = 0;
		private System.Threading.Thread thread;
		DateTime startdt;
		private System.Timers.Timer mDelayTimer;
		private System.Timers.Timer mRunResDelayTimer = null;
		public int StrengthenNum = 0;
		private IPAddress[] ipAddressArray;//由域名解析的IP地址数组
		private int port;
		private bool isDomainName = false;

		//将毫秒作为唯一ID时钟
		private uint getcurtime()
		{
			// The value is milliseconds since startdt. A uint holds at most about 49.7 days of
			// milliseconds (4294967295 ms).
			return (uint)(DateTime.Now.ToLocalTime() - startdt).TotalMilliseconds;
		}

		/// <summary>
		/// Direct-address connect. server must be a literal IP, because IPAddress.Parse throws on a
		/// host name, and that exception is not caught here. Failures after this point are reported
		/// through connectCallback without any retry.
		/// </summary>
		public void TheInit(string server, int port)
		{
			this.isDomainName = false;
			// The message buffer uses little-endian order, matching the ByteArray built in
			// Authenticate.
			mMsg.endian = Endian.LITTLE_ENDIAN;
			IPAddress remoteIpAddress = IPAddress.Parse(server);
			IPEndPoint myEnd = new IPEndPoint(remoteIpAddress, port);
			mSock = new Socket(myEnd.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			mSock.BeginConnect(myEnd, new AsyncCallback(connectCallback), mSock);
			PromptString.InitTipsColor();
		}

		/// <summary>
		/// Host-name connect. When candidateArray is null, the name is resolved here with DNS. A
		/// resolution failure is reported with 1, and nothing further is attempted.
		/// </summary>
		public void TheInit(string server, int port, IPAddress[] candidateArray)
		{
			this.isDomainName = true;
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
			// Reset so that ConnectNextIp begins with the first address.
			this.ipIndex = -1;
			this.port = port;
			this.ConnectNextIp();
			PromptString.InitTipsColor();
		}

		/// <summary>
		/// Tries the resolved addresses one at a time, starting after ipIndex. Each failed connect
		/// comes back here through connectCallback. Once every address has been tried, the caller
		/// is notified with 1, so an empty array reports failure at once.
		/// </summary>
		private void ConnectNextIp()
		{
			InterClientEvent.debug("!!! ipIndex = " + ipIndex + ", lenght = " + ipAddressArray.Length);
			// ipIndex starts at -1 in TheInit, so the first call uses index 0.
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
		/// Teardown runs only while the receive thread is alive. Otherwise nothing, including the
		/// timers, is stopped or cleared.
		/// </summary>
		public void DestroyTheEnd()
		{
			if (thread != null && thread.IsAlive)
			{
				// The flag must be cleared before Join. Otherwise the receive loop has no signal
				// to exit and Join would wait for it.
				threadRecflag = false;
				thread.Join();
				thread = null;
				// The socket is closed only after the receive thread has finished, so that thread
				// never reads from a closed socket.
				this.Closed();

				mDelayTimer.Stop();
				// Handlers are detached before the timers are dropped, so a tick that is already
				// queued does not run against the cleared fields below.
				mDelayTimer.Elapsed -= processDelayTimerSafe;
				mDelayTimer = null;

				mBeautyTimer.Stop();
				mBeautyTimer.Elapsed -= SpringBeauty;
				mBeautyTimer = null;

				mMainCharacter = null;

				mMap = null;

				mMsg = null;
			}
		}

		/// <summary>
		/// The acknowledged step count is brought level with the sent step count before the timeout
		/// event fires, so handlers of that event see them equal.
		/// </summary>
		public void processMoveCheckTimer(System.Object source, ElapsedEventArgs e)
		{
			if (this.mMoveStepRes != this.mMoveStep)
			{
				this.mMoveStepRes = this.mMoveStep;
			}
			InterClientEvent.Call_MOVE_RES_TIME_OUT(null);
		}

		private void connectCallback(IAsyncResult asyncConnect)
		{
			try
			{
				// This is the socket passed as state to BeginConnect, which shadows the field. The
				// connect being completed is always the one that started it.
				Socket mSock = (Socket)asyncConnect.AsyncState;
				mSock.EndConnect(asyncConnect);
				// The receive thread and the timers are created only after EndConnect succeeds. If
				// EndConnect throws, none of them exist.
				thread = new System.Threading.Thread(new ThreadStart(processRecv));
				thread.IsBackground = false;
				thread.Priority = ThreadPriority.Highest;
				thread.Start();

				// This timer is created but not started here. mDelayTimer, at 20 ms, is started
				// immediately.
				mBeautyTimer = new System.Timers.Timer(1000);
				mBeautyTimer.Elapsed += SpringBeauty;
				mDelayTimer = new System.Timers.Timer(20);
				mDelayTimer.Elapsed += processDelayTimerSafe;
				mDelayTimer.Start();

				// The two tables are built as a pair. mDict shifts each byte value up by 50,
				// wrapping at 256, and mDict2 is its inverse. For example, mDict[210] = (210 + 50)
				// % 256 = 4, so mDict2[4] = 210. The second loop depends on the first having
				// filled all 256 entries.
				for (int i = 0; i < 256; i++)
				{
					mDict[i] = (int)((i + 50) % 256);
				}
				for (int i = 0; i < 256; i++)
				{
					mDict2[mDict[i]] = i;
				}
				// Connect success is reported with 0 only after the receive thread, the timers and
				// the byte tables are all in place.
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
		/// The message is laid out as the short command 12288, then authType, the session string,
		/// authseed and authid, all little-endian. The session id is stored first, so SessionID()
		/// returns it even before the server replies.
		/// </summary>
		public void Authenticate(int authType, string session_id,int authseed,int authid)
		{
			mSessionID = session_id;
			ByteArray ba = new ByteArray();
			ba.endian = Endian.LITTLE_ENDIAN;
			ba.writeShort(12288);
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
			// The name is stored before sending, so it is available while the server's reply is
			// being handled.
			mMainCharacterName = character_name;
			ByteArray ba = BuildBA(12352);
			this.writeString(ba, mMainCharacterName);
			SendMsg(ba);
		}

		public void UpdateTicket()
		{
			ByteArray ba = BuildBA(15136);
			SendMsg(ba);
		}

	}
}
