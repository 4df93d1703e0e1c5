/// <summary>
/// Types of the network messages that the game queues for UIMsgReceive (interToui): the bridge
/// wraps each server event in an InterSource.Msgparam of one of these types, and Update switches on
/// it. They share that switch with InterRecEvent and the literal types 1540 and 2050, so all of them
/// are distinct; they sit in a range of their own, apart from UIMsgType and InterRecEvent.
/// </summary>
public class ProtoConstants
{
	// Account_Login and Account_Register are also sent to uiToui after ONLINE, so their values stay
	// clear of UIMsgEumn.
	public const int Account_Login = 0x6101;
	public const int Account_Register = 0x6102;
	public const int Account_Line_Agent = 0x6103;
	public const int Account_Del_Role = 0x6104;
	public const int Account_Reg = 0x6105;
	public const int SESSION_CLOSED = 0x6106;
	public const int ENTER_GAME_REPLY = 0x6107;

	public const int ChinaLimit = 0x6108;
	public const int VIP_IsOpen = 0x6109;
	public const int VIP_InitTime = 0x610A;
	public const int VIP_DrawStatus = 0x610B;
	public const int VIP_BuyCard = 0x610C;
	public const int VIP_PutSpirit = 0x610D;

	public const int SB_FRIEND_ALL_INFO = 0x610E;
	public const int S2C_TEAM_INFO = 0x610F;
	public const int S2C_TEAM_ALL_MEMBER_STATUS = 0x6110;
	public const int S2C_TEAM_REQUEST = 0x6111;
	public const int S2C_TEAM_INVITE = 0x6112;

	public const int Update_GuildGroupInfo = 0x6113;
	public const int Update_GuildContext = 0x6114;
	public const int Update_Member_Info = 0x6115;
	public const int GuildAddList_Init = 0x6116;
	public const int Guild_Detail = 0x6117;
	public const int Ref1GuildShop = 0x6118;
	public const int Ref1GuildShopExtra = 0x6119;

	public const int MESSAGE_COMMON = 0x611A;
	public const int MESSAGE_CURRENT = 0x611B;
	public const int MESSAGE_ORGANISATION = 0x611C;
	public const int MESSAGE_WORLD = 0x611D;
	public const int MESSAGE_TEAM = 0x611E;
	public const int MESSAGE_SYSTEM = 0x611F;
	public const int MESSAGE_SYSTEM_MAIN = 0x6120;
	public const int MESSAGE_SYSTEM_BRAODCAST_GUIDE = 0x6121;
	public const int MESSAGE_EXP_SYSTEM = 0x6122;
	public const int GetEquipSkill = 0x6123;
	public const int MESSAGE_MONEY_NOTIFY = 0x6124;

	public const int CS_REMIND_WINDOWID = 0x6125;
	public const int CS_REMIND_ONCE = 0x6126;
	public const int CS_REMIND_REGISTER = 0x6127;
	public const int CS_REMIND_IGNORE = 0x6128;
	public const int CS_CLIENT_MESSAGE = 0x6129;

	public const int MESSAGE_USERPROPETRY_NOTIFY = 0x612A;
	public const int CHANGEPLAYERID = 0x612B;
	public const int SmeltSucceed = 0x612C;
	public const int GetPlayerTrade = 0x612D;
	public const int REP_TRADE_QUERY = 0x612E;

	public const int CASH_MALL = 0x612F;
	public const int CS_NPCSHOP = 0x6130;
	public const int CS_OTHER_MALL = 0x6131;
	public const int CS_SHOW_PLAYER_STATUS = 0x6132;
	public const int RefNpcTalk = 0x6133;
	public const int CS_SHOW_PLAYER_TALK = 0x6134;
	public const int RECV_NPC_DIALOG_ID = 0x6135;
	public const int REQ_NPC_TALK = 0x6136;

	public const int ShowSevenDayActivityCash = 0x6137;
	public const int FORS_ACTIVITY_MESSAGE = 0x6138;
	public const int FORS_SCENE_BOARDCAST = 0x6139;
	public const int ShowSevenDayActivityCashComsumed = 0x613A;
	public const int RefreshPlayerState = 0x613B;
	public const int CS_PLAYERADDEVENT = 0x613C;
	public const int REF_FORS_ACTIVITY_LEVEL = 0x613D;
	public const int NewFunction = 0x613E;
	public const int GUILDMEEKCOLLECTION_SHOW = 0x613F;

	public const int CS_REFRESH_EMAIL = 0x6140;
	public const int CS_EMAIL_CONTEXT = 0x6141;
	public const int CS_EMAIL_CONTEXT_MSG = 0x6142;
	public const int CS_EMAIL_NEW = 0x6143;
	public const int CS_EMAIL_DEL = 0x6144;
	public const int CS_EMAIL_KEEP = 0x6145;
	public const int CS_MALL_ALL_ATTACH = 0x6146;

	public const int OtherPlayerLevelUp = 0x6147;
	public const int EIncreasedLingshi_droptable = 0x6148;
	public const int ALLSKILLLIST = 0x6149;
	public const int CS_ACTI_BOOS_INSPIRE_RANK = 0x614A;

	// A result of ENTER_GAME_REPLY, not a message type: the server could not enter the game now, so
	// the client offers to reconnect (InterClient.SUCCESS enters; any other result goes back to
	// login). It must differ from InterClient.SUCCESS.
	public const int ENTER_GAME_ERROR = 1;

	// The chat reminder is the same message HDTSController sends: open the activity reminder tip
	// (UIMsgEumn.Open_Tips_HdTsMsg). It goes through uiToui, not the network queue.
	public const int HuoDongTiShi = UIMsgType.ADDHDTSTIPS;
}
