/*
 * Holds the numeric command ids that tell protocol messages apart, as compile-time int constants:
 * requests the client sends in the first block, messages the server sends in the second. Constants
 * are grouped by feature rather than sorted, so numeric neighbours can sit far apart; for example,
 * RES_BREAK_DOWN_ITEM 28742 is declared after RES_ICON_TALK 28770. Because they are const, their
 * values are copied at build time into every assembly that uses them, so a changed value takes
 * effect there only after that code is rebuilt.
 */
namespace InterMsg
{
	/// <summary>
	/// Command ids of the game protocol: the short that follows the length header of each message.
	/// </summary>
	public static class InterMsgIds
	{
		//客户端请求
		public const int AUTHENTICATE = 12288;
		/// <summary>
		/// ENTER_GAME and UPDATE_TICKET, with AUTHENTICATE above, lie outside the 30720 to 30791
		/// range that holds the other requests.
		/// </summary>
		public const int ENTER_GAME = 12352;
		public const int UPDATE_TICKET = 15136;
		/// <summary>
		/// Values 30720 through 30749 follow the alphabetical order of their names, one apart. From
		/// 30750 on they do not, so a name's position in the list is no guide to its value.
		/// </summary>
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
		/// <summary>
		/// Per the comments on those ids, its answers arrive as RES_ICON_TALK (28770) and, for
		/// window events, NOTIFY_GAME_EVENT (28704).
		/// </summary>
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
		/// <summary>
		/// The movement requests WALK, RUN and TURN are 30749 to 30751. The server's movement
		/// messages use separate ids in the 33024 range (NOTIFY_WALK, RES_RUN, NOTIFY_RUN,
		/// NOTIFY_TURN).
		/// </summary>
		public const int WALK = 30749;
		public const int RUN = 30750;
		public const int TURN = 30751;
		public const int BREAK_DOWN_ITEM = 30752;
		public const int TRADE_REPLY = 30753;
		//角色:创建(名字),删除(名字)
		public const int CREATE_CHARACTER = 30760;
		public const int DELETE_CHARACTER = 30761;
		//卖给NPC:NPC的id,位置,类型,数量
		public const int NPC_SELL = 30770;
		/// <summary>
		/// The server's skill message is NOTIFY_USE_SKILL at 33026, not this value.
		/// </summary>
		public const int USE_SKILL = 30790;
		public const int CHANGE_ATTACK_MODE = 30791;

		//服务器消息
		public const int NOTIFY_TITLE_USED = 6404;
		/// <summary>
		/// 6404 and 6405 sit far below the 28672 block that holds most server notifications, as do
		/// RES_GET_CHART_INFO (2050) and the world ids from 2048.
		/// </summary>
		public const int NOTIFY_ACHIEVE_CHANGE = 6405;
		public const int RES_GET_CHART_INFO = 2050;
		/// <summary>
		/// 32768 is one past short.MaxValue (0x8000), as is every id in the 32768 and 33024 ranges
		/// and 33282 and 33283. Read as a signed 16-bit value these come out negative (32768 gives
		/// -32768), so they equal these int constants only when the command is read as unsigned or
		/// masked with 0xFFFF.
		/// </summary>
		public const int NOTIFY_MAP_ENTER = 32768;
		public const int NOTIFY_MAP_MEET = 32769;
		/// <summary>
		/// Declared here but valued between NOTIFY_DIE (33030) and NOTIFY_TURN (33032) in the world
		/// block.
		/// </summary>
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
		/// <summary>
		/// 28698 falls between RES_NORMAL_CHAT (28697) and RES_WORLD_CHAT (28699), so the chat ids
		/// are not one unbroken run.
		/// </summary>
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
		//角色:创建的结果(结果,名字),删除的结果(结果,名字)
		public const int RES_CREATE_CHARACTER = 28711;
		public const int RES_DELETE_CHARACTER = 28712;
		//图标对话(IconTalk)的回应:名字,消息
		public const int RES_ICON_TALK = 28770;
		//分解(BreakDownItem)的结果:"花费#名字_数量;名字_数量;..."
		public const int RES_BREAK_DOWN_ITEM = 28742;
		//灵魂锁链的激活条件(装备位置,需要的名字)和最大值(组,属性,装备位置的最大值)
		public const int NOTIFY_LING_HUN_SUO_LIAN_DEF = 28743;
		public const int NOTIFY_LING_HUN_SUO_LIAN_MAX_DEF = 28744;
		//登录时服务器的时间(秒)
		public const int NOTIFY_LOGIN_TIME = 28771;
		//主角死亡的信息:击杀者与掉落("击杀者?掉落_gid"),死亡补偿("文字:物品x数量,..."),空串为无
		public const int NOTIFY_DEATH_INFO = 28772;
		//成就的说明(成就提示用):id,名字,达成的文字,奖励("物品idx数量,...")
		public const int NOTIFY_ACHIEVE_DESP = 28773;
		//新功能开启:标志(1为新开启),功能名,提示("<NewFunction>...",空串为不提示)
		public const int NOTIFY_NEW_FUNCTION = 28774;
		//主角的属性变了:战斗力
		public const int NOTIFY_USER_PROPERTY = 28775;
		//任务(新的或有变化):id,名字,状态,简短描述(第一个链接的文字是寻路的目标),四个参数
		public const int NOTIFY_TASK = 28750;
		//物品提示用的定义
		public const int RES_ITEM_DESP = 28737;
		public const int NOTIFY_SUIT_SET_DESP = 28738;
		public const int NOTIFY_EQUIP_WINDOW = 28739;
		public const int NOTIFY_TARGET_EQUIP_WINDOW = 28740;
		public const int NOTIFY_STRENGTHEN_DESP = 28741;
		//界面的网络消息:防沉迷,VIP卡,组队邀请与申请,交易,邮件,NPC对话,系统消息
		public const int NOTIFY_CHINA_LIMIT = 28800;
		public const int RES_BUY_VIP_CARD = 28801;
		public const int NOTIFY_TEAM_INVITE = 28802;
		public const int NOTIFY_TEAM_REQUEST = 28803;
		public const int NOTIFY_TRADE_INVITE = 28804;
		public const int RES_TRADE_QUERY = 28805;
		public const int NOTIFY_MAIL_LIST = 28806;
		public const int NOTIFY_MAIL_NEW = 28807;
		public const int NOTIFY_NPC_TALK = 28808;
		public const int NOTIFY_NPC_DIALOG = 28809;
		public const int RES_SYSTEM_CHAT = 28810;
		public const int NOTIFY_SYSTEM_MAIN = 28811;
		//公会:商店的商品,商店更新,商店变动,公会列表,本公会,成员,申请列表
		public const int NOTIFY_GUILD_SHOP = 28812;
		public const int NOTIFY_GUILD_SHOP_UPDATE = 28813;
		public const int NOTIFY_GUILD_SHOP_CHANGE = 28814;
		public const int NOTIFY_GUILD_LIST = 28815;
		public const int NOTIFY_GUILD_CONTEXT = 28816;
		public const int NOTIFY_GUILD_MEMBER = 28817;
		public const int NOTIFY_GUILD_ADD_LIST = 28818;
		//系统:强制指引公告,经验,金钱,装备技能
		public const int RES_BROADCAST_GUIDE = 28819;
		public const int NOTIFY_EXP_CHANGE = 28820;
		public const int NOTIFY_MONEY_CHANGE = 28821;
		public const int NOTIFY_EQUIP_SKILL = 28822;
		//商店的商品(VcoinShopList的回应;商城的srcid是mVcoinShopNpcID,其他是NPC商店)
		public const int RES_VCOIN_SHOP_LIST = 28900;
		//背包,仓库,身上的物品:放入或变动(类型0为取走)
		public const int NOTIFY_ITEM_CHANGE = 28950;
		//世界:寻路,物品对话,主角位置校验,坐骑显示,地图连接/离开视野/离开地图,行走,技能,跑步结果,死亡,转向,特效,战神称号,受伤,状态,复活,外观,PK状态,攻击模式,技能升级,头顶名,强制位置,NPC任务标志(号码即GameMsgReceive的case)
		public const int NOTIFY_FIND_ROAD_GOTO = 2048;
		public const int NOTIFY_ITEM_TALK = 3329;
		public const int NOTIFY_MAIN_PLAYER_POSITION = 5120;
		public const int NOTIFY_OPERATOR_MOUNT = 5888;
		public const int NOTIFY_MAP_CONN = 32771;
		public const int NOTIFY_MAP_BYE = 32772;
		public const int NOTIFY_MAP_LEAVE = 32773;
		public const int NOTIFY_WALK = 33024;
		public const int NOTIFY_PLAYER_WALK = 33025;
		public const int NOTIFY_USE_SKILL = 33026;
		public const int RES_RUN = 33027;
		public const int NOTIFY_RUN = 33028;
		public const int NOTIFY_DIE = 33030;
		public const int NOTIFY_TURN = 33032;
		public const int NOTIFY_PLAY_EFFECT = 33033;
		public const int NOTIFY_ZHANSHEN_TITLE = 33040;
		public const int NOTIFY_INJURY = 33041;
		public const int NOTIFY_STATUS_CHANGE = 33042;
		public const int NOTIFY_RELIVE = 33043;
		public const int NOTIFY_PLAYER_CHANGE = 33044;
		public const int NOTIFY_PK_STATE = 33045;
		public const int RES_ATTACK_MODE = 33046;
		public const int RES_SKILL_UPGRADE = 33048;
		public const int NOTIFY_NAME_CHANGE = 33050;
		/// <summary>
		/// The last two world ids, 33282 and 33283, lie above the 33024 to 33050 run and are also
		/// past short.MaxValue.
		/// </summary>
		public const int NOTIFY_FORCE_POSITION = 33282;
		public const int NOTIFY_NPC_SHOW_FLAGS = 33283;
	}
}
