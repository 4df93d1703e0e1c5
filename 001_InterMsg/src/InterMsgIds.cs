namespace InterMsg
{
	/// <summary>
	/// Command ids of the game protocol: the short that follows the length header of each message.
	/// </summary>
	public static class InterMsgIds
	{
		//客户端请求
		public const int AUTHENTICATE = 12288;
		public const int ENTER_GAME = 12352;
		public const int UPDATE_TICKET = 15136;
		public const int ADD_DEPOT_SLOT = 30720;
		public const int BAG_USE_ITEM = 30721;
		public const int CLOSE_TRADE = 30722;
		public const int DESTORY_ITEM = 30723;
		public const int DIVIDE_ITEM = 30724;
		public const int DROP_ITEM = 30725;
		public const int FAST_TEAM = 30726;
		public const int FRESH_VCOIN = 30727;
		public const int FRIEND_CHANGE = 30728;
		public const int GET_ITEM_DESP = 30729;
		public const int GET_VIP_INFO = 30730;
		public const int GUILD_BUY = 30731;
		public const int ICON_TALK = 30732;
		public const int ITEM_POSITION_EXCHANGE = 30733;
		public const int NPC_BUY = 30734;
		public const int NPC_REPAIR = 30735;
		public const int NPC_TALK = 30736;
		public const int OPEN_MAIL = 30737;
		public const int PICK_UP = 30738;
		public const int RELIVE = 30739;
		public const int REQ_ACH_GIFT = 30740;
		public const int REQ_GUILD_SHOP = 30741;
		public const int REQ_OPERATOR_TITLE = 30742;
		public const int REQ_TO_BUY_VIP = 30743;
		public const int SERVER_SCRIPT = 30744;
		public const int SORT_ITEM = 30745;
		public const int UNDRESS_ITEM = 30746;
		public const int UPDATE_CHINA_LIMIT = 30747;
		public const int VCOIN_SHOP_LIST = 30748;
		public const int WALK = 30749;
		public const int RUN = 30750;
		public const int TURN = 30751;
		public const int BREAK_DOWN_ITEM = 30752;
		public const int TRADE_REPLY = 30753;

		//服务器消息
		public const int NOTIFY_TITLE_USED = 6404;
		public const int NOTIFY_ACHIEVE_CHANGE = 6405;
		public const int RES_GET_CHART_INFO = 2050;
		public const int NOTIFY_MAP_ENTER = 32768;
		public const int NOTIFY_MAP_MEET = 32769;
		public const int NOTIFY_HP_CHANGE = 33031;
		public const int NOTIFY_ACH_SYS_ATTRIB = 28672;
		public const int NOTIFY_TITLE_CHANGE = 28673;
		public const int NOTIFY_TITLE_SYS_ATTRIBUTE_CHANGE = 28674;
		public const int NOTIFY_VIP_INFO = 28675;
		public const int NOTIFY_VIP_DRAW_STATUS = 28676;
		public const int NOTIFY_IF_VIP = 28677;
		public const int NOTIFY_HAVE_NO_VIP_PROPS = 28678;
		public const int NOTIFY_GOTO_END = 28679;
		public const int NOTIFY_FREE_DIRECT_FLY = 28680;
		public const int NOTIFY_LIST_TALK_LIST = 28681;
		public const int NOTIFY_LIST_TALK_CONTENT = 28682;
		public const int NOTIFY_LIST_TALK_TITLE = 28683;
		public const int NOTIFY_GUI_SHOW_MERGE_EQUIP = 28684;
		public const int NOTIFY_HIGH_FOCUS = 28685;
		public const int RES_PROTECT_ITEM = 28686;
		public const int NOTIFY_ITEM_PLUS_DESP = 28687;
		public const int NOTIFY_TREASURES_LIST = 28688;
		public const int NOTIFY_BLACK_BOARD = 28689;
		public const int NOTIFY_FRIEND_CHANGE = 28690;
		public const int NOTIFY_FRIEND_FRESH = 28691;
		public const int NOTIFY_GUI_OPEN_PANEL = 28692;
		public const int RES_MAP_CHAT = 28693;
		public const int RES_PRIVATE_CHAT = 28694;
		public const int RES_GROUP_CHAT = 28695;
		public const int RES_GUILD_CHAT = 28696;
		public const int RES_NORMAL_CHAT = 28697;
		public const int RES_UPGRADE_NO_GOLD = 28698;
		public const int RES_WORLD_CHAT = 28699;
		public const int RES_HORN_CHAT = 28700;
		public const int NOTIFY_PROSPERITY_CHANGE = 28701;
		public const int RES_INFO_ITEM_EXCHANGE = 28702;
		public const int RES_ITEM_EXCHANGE = 28703;
		//窗口事件(IconTalk的回应),也是InterMsgType.GameEventMsg的值
		public const int NOTIFY_GAME_EVENT = 28704;
		//队伍:队长和队员,队员的状态
		public const int NOTIFY_TEAM_INFO = 28705;
		public const int NOTIFY_TEAM_MEMBER_STATUS = 28706;
		//登录:认证的回应(角色列表),会话关闭,进入游戏的回应,主角
		public const int RES_AUTHENTICATE = 28707;
		public const int NOTIFY_SESSION_CLOSED = 28708;
		public const int RES_ENTER_GAME = 28709;
		public const int NOTIFY_MAIN_CHARACTER = 28710;
		//物品提示用的定义
		public const int RES_ITEM_DESP = 28737;
		public const int NOTIFY_SUIT_SET_DESP = 28738;
		public const int NOTIFY_EQUIP_WINDOW = 28739;
		public const int NOTIFY_TARGET_EQUIP_WINDOW = 28740;
		public const int NOTIFY_STRENGTHEN_DESP = 28741;
	}
}
