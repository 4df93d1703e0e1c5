/// <summary>
/// Types of the interface messages that UIMsgReceive.uiToui switches on. Where a message is the
/// one UIMsgType numbers (senders in the tree use those numbers as literals), its value is taken
/// from UIMsgType; the others have a free value in their group's range, as UIMsgType asks. Every
/// value is distinct, and none is 1 or 7 (the window messages) or a MSG_Types value.
/// </summary>
public class UIMsgEumn
{
	// 0x00 left top
	public const int Open_Main_Menu_Panel = UIMsgType.HIDELIFTTOP;
	public const int Close_Main_Menu_Panel = UIMsgType.UNHIDELIFTTOP;
	/// <summary>
	/// RebornlevelUp and the next constant take the free values 0x0010 (16) and 0x0011 (17) in the
	/// 0x00 group. Because uiToui switches on these constants, a new value equal to any other one
	/// here would be a duplicate case label and would not compile.
	/// </summary>
	public const int RebornlevelUp = 0x0010;
	public const int SetExpName_Or_SetChangName = 0x0011;

	// 0x01 team
	public const int Open_TeamPanel = UIMsgType.SHOWTEAMPANEL;
	public const int Open_TeamInvite = UIMsgType.INVITEJOINTEAM;
	public const int Open_TeamReq = UIMsgType.REQJOINTEAM;
	/// <summary>
	/// The invitation panel's Close sends Close_TeamInvite with a null param after either button.
	/// Close_TeamReq on the next line does the same for the join-request panel, so both windows are
	/// closed through the router.
	/// </summary>
	public const int Close_TeamInvite = 0x0106;
	public const int Close_TeamReq = 0x0107;
	/// <summary>
	/// Fast_Team through SendCreateTeam continue the team group one step at a time, from 0x0108 to
	/// 0x010A, after the two close messages.
	/// </summary>
	public const int Fast_Team = 0x0108;
	public const int Close_FastTeam = 0x0109;
	public const int SendCreateTeam = 0x010A;

	/// <summary>
	/// Constants taken from UIMsgType are constant expressions, so they hold whatever value
	/// UIMsgType has at compile time. Renumbering a UIMsgType entry therefore moves the matching
	/// case here as well, but not the literal numbers that senders use.
	/// </summary>
	public const int Add_FriendReq = UIMsgType.ADDFRIEND;
	public const int Refresh_ItemBag = UIMsgType.SELLREP;

	public const int Open_Panel_Option = UIMsgType.SHOWSETPANEL;
	// HIDEJOYSTICK (0x0A02) is the opposite message, so showing takes the next value.
	public const int Open_Joystic = 0x0A03;

	public const int Open_MallPanel = UIMsgType.SHOWMALLPANEL;
	public const int Close_MallPanel = UIMsgType.QUITMALLPANEL;

	// The opening value of the chat group, whose close is QUITCHATPANEL (0x0C01).
	public const int Open_Chat = 0x0C00;

	public const int Open_SkillEffect = UIMsgType.RIGHTROTARY_ADDEFFECT;
	public const int Skill_CD = UIMsgType.RIGHTROTARY_SKILLCD;
	public const int Open_Rotary = UIMsgType.RIGHTROTARY_ADD;

	public const int Open_OtherPlayerPanel = UIMsgType.OPEN_OTHER_PANEL;

	// 0x10 windows
	public const int Close_Panel = 0x1000;
	public const int Open_OpgradePanel = UIMsgType.SHOW_ZZHY_PANEL;
	public const int Open_HallOfFame = 0x1017;

	public const int Close_FBCOUNTTIME = UIMsgType.FBCOUNTSTOP;
	public const int Open_PkCountTimePanel = UIMsgType.PKCOUNTSTART;
	public const int Close_PkCountTimePanel = UIMsgType.PKCOUNTSTOP;

	// 0x13 tips
	public const int Open_Tips_Activate = UIMsgType.ADDACTIVATETIPS;
	public const int Close_Tips_Activate = UIMsgType.CLOSEACTIVATETIPS;
	public const int Open_Tips_Activity = UIMsgType.ADDACTIVITYTIPS;
	public const int Close_Tips_Activity = UIMsgType.CLOSEACTIVITYTIPS;
	public const int Open_Tips_ChangItem = UIMsgType.ADDCHANGITEMTIPS;
	public const int Close_Tips_ChangItem = UIMsgType.CLOSECHANGITEMTIPS;
	public const int Open_Tips_Equip = UIMsgType.ADDEQUIPTIPS;
	public const int Close_Tips_Equip = UIMsgType.CLOSEEQUIPTIPS;
	public const int Open_Tips_Tips = UIMsgType.ADDTASKTIPS;
	public const int Close_Tips_Tips = UIMsgType.CLOSETASKTIPS;
	public const int Open_Tips_VipAlert = UIMsgType.ADDVIPALERTTIPS;
	public const int Close_Tips_VipAlert = UIMsgType.CLOSEVIPALERTTIPS;
	public const int Close_Tips_ZhuangShengSucess = UIMsgType.CLOSEREBORNSUCCESSTIPS;
	public const int Open_Tips_HdTsMsg = UIMsgType.ADDHDTSTIPS;
	public const int Close_Tips_HdTsMsg = UIMsgType.CLOSEHDTSTIPS;
	/// <summary>
	/// Close_AllTipsPanel is the only tip message here that is not a UIMsgType value. It takes
	/// 0x1315 in the 0x13 tips range, beside the paired open and close values above.
	/// </summary>
	public const int Close_AllTipsPanel = 0x1315;

	// 0x14 login and loading
	public const int Open_ServerList = UIMsgType.LOGINPANEL;
	public const int Close_ServerList = UIMsgType.QUITLOGINPANEL;
	/// <summary>
	/// The router sends Open_SelectChar when the server answers Account_Login, and
	/// Open_CreateRoleName (two lines down) when it answers Account_Register. Neither carries a
	/// param.
	/// </summary>
	public const int Open_SelectChar = UIMsgType.SELECTCHARACTERPANEL;
	public const int Close_SelectChar = UIMsgType.QUITSELECTCHARACTERPANEL;
	public const int Open_CreateRoleName = UIMsgType.CREATECHARACTERPANEL;
	public const int Close_CreateRoleName = UIMsgType.QUITCREATECHARACTERPANEL;
	/// <summary>
	/// SDKLogin takes 0x1406 in the 0x14 login range, among the UIMsgType login values.
	/// </summary>
	public const int SDKLogin = 0x1406;
	public const int Open_SelectServerPanel = UIMsgType.SELECTSERVERPANEL;
	public const int Close_SelectServerPanel = UIMsgType.QUITSELECTSERVERPANEL;
	public const int Show_LoadingBG = UIMsgType.LOADINGPANEL;
	public const int Close_LoadingBG = UIMsgType.QUITLOADINGPANEL;
	public const int Show_StartInstantiate = UIMsgType.OPENMAPLOADING;
	public const int Show_EnterMap = UIMsgType.QUITMAPLOADING;
	public const int Broad_EnterGame = UIMsgType.BGPANEL;
	public const int Close_ChangingRoomBg = UIMsgType.QUITBGPANEL;
	public const int Close_BrivaniaLogin = UIMsgType.CLOSEAIFENGLOGIN;

	public const int Back_To_Login = UIMsgType.BACKLOGIN;
	public const int Back_To_SelectChar = UIMsgType.BACKSELECTCHAR;

	public const int Open_VipInfoPanel = UIMsgType.OPEN_VIP_PANEL;
	public const int Open_ChargePanel = UIMsgType.OPENCHONGZHIPANEL;

	// 0x19 task and dialog
	public const int Open_TaskPanel = UIMsgType.SHOWTASKPANEL;
	public const int Close_TaskPanel = UIMsgType.QUITTASKPANEL;
	public const int UpdateTaskData = UIMsgType.UPDATETASKDATA;
	public const int UpdateTask = UIMsgType.UPDATETASKUI;
	/// <summary>
	/// NpcTalkWindow sends Open_DialogPanel with the dialog text as its param. Before that, it
	/// stores the same text in _xmlDataParse.mDialogHtml, which the dialog panel reads.
	/// </summary>
	public const int Open_DialogPanel = UIMsgType.SHOWDIALOGPANEL;
	public const int Close_DialogPanel = UIMsgType.QUITDIALOGPANEL;
	public const int UpdateDialog = UIMsgType.UPDATEDIALOGUI;

	public const int Dead_Open_RevivalPanel = UIMsgType.SHOWRELIVEPANEL;
	/// <summary>
	/// Player_Reborn has the same value as QUITRELIVEPANEL, so uiToui cannot tell the relive apart
	/// from closing the revival panel; both land on one case.
	/// </summary>
	public const int Player_Reborn = UIMsgType.QUITRELIVEPANEL;

	// 0x20 network
	public const int Open_NoNetworkTips = UIMsgType.SHOWNONETWORKTIPS;
	public const int Close_NoNetworkTips = UIMsgType.QUITNONETWORKTIPS;
	public const int Open_ConnectAgainTips = UIMsgType.SHOWCONNECTAGAINTIPS;
	public const int Close_ConnectAgainTips = UIMsgType.QUITCONNECTAGAINTIPS;
	public const int ShowConnectAgainTips = UIMsgType.CONNECTAGAINTIPS;

	public const int Open_NewPlayerTips = UIMsgType.SHOWNEWPLAYERTIPS;
	public const int CloseNewPlayerTips_And_OpenUI = UIMsgType.QUITNEWPLAYERTIPS;

	public const int Show_Shake = UIMsgType.CANERASHAKE;

	// 0x35 welfare windows
	public const int Fun_SevenDayGiveGift = UIMsgType.SHOW_7DAY_PANEL;
	public const int Fun_ActivityList = UIMsgType.SHOW_EVERY_DAY_PANEL;
	/// <summary>
	/// Fun_Signin (0x3506) and Fun_SevenDayRecharge (0x3510) are free values in the 0x35 welfare
	/// range. The other welfare windows use UIMsgType's SHOW_ values.
	/// </summary>
	public const int Fun_Signin = 0x3506;
	public const int Fun_ProcessGife = UIMsgType.SHOW_FULI_PANEL;
	public const int Fun_SevenDayRecharge = 0x3510;
	public const int Fun_FirstChangeGift = UIMsgType.SHOW_CHAO_ZHI_PANEL;
	public const int Fun_GrowFund = UIMsgType.SHOW_JIJIN_PANEL;

	public const int Open_SceneToChangePanel = UIMsgType.SHOWTRANSFERPANEL;
	/// <summary>
	/// The MSG_EQUIP_EN_CHINA handler chooses between ShowChinaLimitTips and HideChinaLimitTips. A
	/// non-empty text sends ShowChinaLimitTips with that text; a null or empty one sends
	/// HideChinaLimitTips.
	/// </summary>
	public const int ShowChinaLimitTips = UIMsgType.SHOWFCM;
	public const int HideChinaLimitTips = UIMsgType.QUITFCM;

	public const int DirectAction = UIMsgType.TAB_TARGET;
	public const int NewFunctionTipsComponent = UIMsgType.SHOW_NEWFUNCTION_SPECIAL;
	public const int Open_FunPreNoticeComponent = UIMsgType.FUNPRETIP_INITIALIZE;
	// Mall's roll-back message (17411) reopens the shop list through this case.
	public const int Open_Ivc_List = UIMsgType.REQUEST_MALL;

	public const int Open_Panel_DisCount = UIMsgType.SHOW_DISCOUNT_SHOPPING_PANEL;
	public const int Close_Panel_DisCount = UIMsgType.QUIT_DISCOUNT_SHOPPING_PANEL;
	public const int Open_Panel_Dungeons = UIMsgType.SHOW_DUNGEONS_PANEL;
	public const int Close_Panel_Dungeons = UIMsgType.QUIT_DUNGEONS_PANEL;
	/// <summary>
	/// The four team dungeon constants run from 0x4602 to 0x4605 in open/close pairs, element first
	/// and then tower. They follow the dungeons panel's UIMsgType values.
	/// </summary>
	public const int Open_TeamDungeonsElement_Panel = 0x4602;
	public const int Close_TeamDungeonsElement_Panel = 0x4603;
	public const int Open_TeamDungeonsTower_Panel = 0x4604;
	public const int Close_TeamDungeonsTower_Panel = 0x4605;
	public const int Open_Panel_CountryGift = UIMsgType.SHOW_CHOUJIANG_PANEL;
	public const int Open_Panel_SmallAssistant = UIMsgType.SHOW_SMALL_ASSISTANT_PANEL;
	public const int Close_Panel_SmallAssistant = UIMsgType.QUIT_SMALL_ASSISTANT_PANEl;
	public const int Open_Panel_GoldRank = UIMsgType.SHOW_RMBRANKING_PANEL;
	public const int Open_Panel_FashionAct = UIMsgType.SHOW_NEWYEAREQUIP_PANEL;
	public const int Open_Panel_ItemRecommend = UIMsgType.SHOW_ITEM_RECOMMENDPANEL;
	public const int Close_Panel_ItemRecommend = UIMsgType.QUIT_ITEM_RECOMMENDPANEL;
	public const int Open_Panel_EquipQuickPush = UIMsgType.SHOW_EQUIP_QUICK_PUSH;
	public const int Close_Panel_EquipQuickPush = UIMsgType.QUIT_EQUIP_QUICK_PUSH;
	public const int Open_Panel_UltimateSkillTip = UIMsgType.SHOW_UTIMATE_SKILL_TIP_PANEL;
	public const int Close_Panel_UltimateSkillTip = UIMsgType.QUIT_UTIMATE_SKILL_TIP_PANEL;
	public const int Open_Panel_NewUnLock = UIMsgType.SHOW_NEW_UNLOCK_PANEL;
	public const int Close_Panel_NewUnLock = UIMsgType.QUIT_NEW_UNLOCK_PANEL;
}
