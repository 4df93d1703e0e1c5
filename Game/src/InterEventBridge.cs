/*
 * Every InterClientEvent the game uses is subscribed here to one static handler, and each handler
 * turns its event into a queued message without handling it. Attach adds the whole set of handlers
 * and Detach removes that same set. The mAttached flag makes a repeated call to either one do
 * nothing. Each handler is one line: ToUI or ToGame with a fixed message type and the event's
 * argument passed on as the param. An event raised before Attach or after Detach reaches none of
 * these handlers. An event raised while the target receiver is not yet set is dropped, not held
 * back for later.
 */
using System;
using System.Collections.Generic;
using InterMsg;
using InterSource;
using UnityEngine;

/// <summary>
/// Carries the protocol client's events (InterClientEvent, raised on its receive thread) to the
/// game: each one is queued, as a Msgparam of the type its consumer switches on, into
/// UIMsgReceive.interToui or GameMsgReceive.interTogame, which handle their queues in Update on
/// the main thread. Events with MsgDispatch listeners are queued to UIMsgReceive under their
/// dispatch id (DispatchIds), and its inter2UIMap sends them on from the main thread.
/// </summary>
public static class InterEventBridge
{
	/// <summary>
	/// The MsgDispatch id of an item put in or changed ({position}): the bag and the break-down
	/// window listen for it.
	/// </summary>
	public const int ITEM_CHANGE = 1024;

	/// <summary>
	/// The ids sent through MsgDispatch: title worn, achievement changed, title got, item changed.
	/// </summary>
	public static readonly int[] DispatchIds = new int[] { MSG_KIND.UPDATE_USED_TITLE, InterMsgIds.NOTIFY_ACHIEVE_CHANGE, MSG_KIND.GET_TITLE, ITEM_CHANGE };

	/// <summary>
	/// This is true from Attach until Detach. C# multicast events would call a handler twice if it
	/// were added twice, so this flag is what keeps a second Attach from queuing every event twice.
	/// </summary>
	static bool mAttached;

	/// <summary>
	/// Subscribes each handler to the static events of InterClientEvent. Because the events are
	/// static, one Attach covers every client, and it must run before the first event the game
	/// needs, such as NOTIFY_CONNECT.
	/// </summary>
	public static void Attach()
	{
		if (mAttached)
		{
			return;
		}
		// The flag is set before any subscription, so a second call returns at the check above
		// even if it comes while this list is still running.
		mAttached = true;
		// This list and the one in Detach must stay pair for pair. A += added here without its -=
		// there leaves that handler live after Detach.
		InterClientEvent.NOTIFY_CONNECT += OnConnect;
		InterClientEvent.NOTIFY_DISCONNECT += OnDisconnect;
		InterClientEvent.NOTIFY_VIPDRAW_STATUS += OnVipDrawStatus;
		InterClientEvent.NOTIFY_IF_VIP += OnIfVip;
		InterClientEvent.NOTIFY_VIP_INFO += OnVipInfo;
		InterClientEvent.NOTIFY_GUI_OPEN_PANEL += OnGuiOpenPanel;
		InterClientEvent.NOTIFY_HIGH_FOCUS += OnHighFocus;
		InterClientEvent.CHART_INFO += OnChartInfo;
		InterClientEvent.RES_FRIEND_FRESH += OnFriendFresh;
		InterClientEvent.BLACK_BOARD_NOTIFY += OnBlackBoard;
		InterClientEvent.RES_MAP_CHAT += OnMapChat;
		InterClientEvent.RES_NORMAL_CHAT += OnNormalChat;
		// Private chat shares OnNormalChat, so it is queued as MESSAGE_COMMON, like normal chat.
		// The message type alone does not tell the two apart.
		InterClientEvent.RES_PRIVATE_CHAT += OnNormalChat;
		InterClientEvent.RES_GUILD_CHAT += OnGuildChat;
		InterClientEvent.RES_GROUP_CHAT += OnGroupChat;
		InterClientEvent.RES_WORLD_CHAT += OnWorldChat;
		// Horn chat shares OnWorldChat, so it arrives as MESSAGE_WORLD, like world chat.
		InterClientEvent.RES_HORN_CHAT += OnWorldChat;
		InterClientEvent.MAP_MEET += OnMapMeet;
		InterClientEvent.HPMP_CHANGE += OnHpMpChange;
		InterClientEvent.NOTIFY_TITLE_USED += OnTitleUsed;
		InterClientEvent.NOTIFY_ACHIEVE_CHANGE += OnAchieveChange;
		InterClientEvent.NOTIFY_TITLE_CHANGE += OnTitleChange;
		// A single GAME_EVENT queues two messages to the interface, as OnGameEvent shows.
		InterClientEvent.GAME_EVENT += OnGameEvent;
		InterClientEvent.ICON_TALK += OnIconTalk;
		InterClientEvent.BREAK_DOWN_RESULT += OnBreakDownResult;
		InterClientEvent.NOTIFY_TEAM_INFO += OnTeamInfo;
		InterClientEvent.NOTIFY_TEAM_MEMBER_STATUS += OnTeamMemberStatus;
		InterClientEvent.ONLINE += OnOnline;
		InterClientEvent.SESSION_CLOSED += OnSessionClosed;
		InterClientEvent.ENTER_GAME_REPLY += OnEnterGameReply;
		InterClientEvent.CREATE_CHARACTER_REPLY += OnCreateCharacterReply;
		InterClientEvent.DELETE_CHARACTER_REPLY += OnDeleteCharacterReply;
		InterClientEvent.MAP_ENTER += OnMapEnter;
		InterClientEvent.FIND_ROAD_GOTO += OnFindRoadGoto;
		InterClientEvent.ITEM_TALK += OnItemTalk;
		InterClientEvent.MAIN_PLAYER_POSITION += OnMainPlayerPosition;
		InterClientEvent.OPERATOR_MOUNT += OnOperatorMount;
		InterClientEvent.MAP_CONN += OnMapConn;
		InterClientEvent.MAP_BYE += OnMapBye;
		InterClientEvent.MAP_LEAVE += OnMapLeave;
		InterClientEvent.WALK += OnWalk;
		InterClientEvent.PLAYER_WALK += OnPlayerWalk;
		InterClientEvent.USE_SKILL += OnUseSkill;
		InterClientEvent.RUN_RES += OnRunRes;
		InterClientEvent.RUN += OnRun;
		InterClientEvent.DIE += OnDie;
		InterClientEvent.DEATH_INFO += OnDeathInfo;
		InterClientEvent.NEW_FUNCTION += OnNewFunction;
		InterClientEvent.NOTIFY_LIST_TALK_TITLE += OnListTalkTitle;
		InterClientEvent.TURN += OnTurn;
		InterClientEvent.PLAY_EFFECT += OnPlayEffect;
		InterClientEvent.ZHANSHEN_TITLE += OnZhanshenTitle;
		InterClientEvent.INJURY += OnInjury;
		InterClientEvent.STATUS_CHANGE += OnStatusChange;
		InterClientEvent.RELIVE += OnRelive;
		InterClientEvent.PLAYER_CHANGE += OnPlayerChange;
		InterClientEvent.PK_STATE += OnPkState;
		InterClientEvent.ATTACK_MODE_RES += OnAttackModeRes;
		InterClientEvent.SKILL_UPGRADE_RES += OnSkillUpgradeRes;
		InterClientEvent.NAME_CHANGE += OnNameChange;
		InterClientEvent.FORCE_POSITION += OnForcePosition;
		InterClientEvent.NPC_SHOW_FLAGS += OnNpcShowFlags;
		InterClientEvent.PLAYER_GOTO_END += OnPlayerGotoEnd;
		InterClientEvent.CHINA_LIMIT += OnChinaLimit;
		InterClientEvent.VIP_BUY_CARD += OnVipBuyCard;
		InterClientEvent.TEAM_INVITE += OnTeamInvite;
		InterClientEvent.TEAM_REQUEST += OnTeamRequest;
		InterClientEvent.TRADE_INVITE += OnTradeInvite;
		InterClientEvent.TRADE_QUERY += OnTradeQuery;
		InterClientEvent.MAIL_LIST += OnMailList;
		InterClientEvent.MAIL_NEW += OnMailNew;
		InterClientEvent.NPC_TALK += OnNpcTalk;
		InterClientEvent.NPC_DIALOG += OnNpcDialog;
		InterClientEvent.RES_SYSTEM_CHAT += OnSystemChat;
		InterClientEvent.SYSTEM_MAIN += OnSystemMain;
		InterClientEvent.GUILD_SHOP += OnGuildShop;
		InterClientEvent.VCOIN_SHOP_LIST += OnVcoinShopList;
		InterClientEvent.GUILD_SHOP_UPDATE += OnGuildShopUpdate;
		InterClientEvent.GUILD_SHOP_CHANGE += OnGuildShopChange;
		InterClientEvent.GUILD_LIST += OnGuildList;
		InterClientEvent.GUILD_CONTEXT += OnGuildContext;
		InterClientEvent.GUILD_MEMBER += OnGuildMember;
		InterClientEvent.GUILD_ADD_LIST += OnGuildAddList;
		InterClientEvent.BROADCAST_GUIDE += OnBroadcastGuide;
		InterClientEvent.EXP_CHANGE += OnExpChange;
		InterClientEvent.MONEY_CHANGE += OnMoneyChange;
		InterClientEvent.EQUIP_SKILL += OnEquipSkill;
		InterClientEvent.USER_PROPERTY += OnUserProperty;
		InterClientEvent.TASK += OnTask;
		// A single ITEM_CHANGE also queues two messages, one under the dispatch id and one under
		// CHANGEPLAYER.
		InterClientEvent.ITEM_CHANGE += OnItemChange;
	}

	/// <summary>
	/// Removes the handlers Attach added. Each -= names the same static method as its +=, and
	/// delegates to the same static method compare equal, so it takes away exactly that
	/// subscription. Removing one that was never added does nothing.
	/// </summary>
	public static void Detach()
	{
		// A Detach with no Attach before it, or a second Detach, returns here at once.
		if (!mAttached)
		{
			return;
		}
		// The flag is cleared before the removals, so a later Attach subscribes the whole set
		// again.
		mAttached = false;
		InterClientEvent.NOTIFY_CONNECT -= OnConnect;
		InterClientEvent.NOTIFY_DISCONNECT -= OnDisconnect;
		InterClientEvent.NOTIFY_VIPDRAW_STATUS -= OnVipDrawStatus;
		InterClientEvent.NOTIFY_IF_VIP -= OnIfVip;
		InterClientEvent.NOTIFY_VIP_INFO -= OnVipInfo;
		InterClientEvent.NOTIFY_GUI_OPEN_PANEL -= OnGuiOpenPanel;
		InterClientEvent.NOTIFY_HIGH_FOCUS -= OnHighFocus;
		InterClientEvent.CHART_INFO -= OnChartInfo;
		InterClientEvent.RES_FRIEND_FRESH -= OnFriendFresh;
		InterClientEvent.BLACK_BOARD_NOTIFY -= OnBlackBoard;
		InterClientEvent.RES_MAP_CHAT -= OnMapChat;
		InterClientEvent.RES_NORMAL_CHAT -= OnNormalChat;
		InterClientEvent.RES_PRIVATE_CHAT -= OnNormalChat;
		InterClientEvent.RES_GUILD_CHAT -= OnGuildChat;
		InterClientEvent.RES_GROUP_CHAT -= OnGroupChat;
		InterClientEvent.RES_WORLD_CHAT -= OnWorldChat;
		InterClientEvent.RES_HORN_CHAT -= OnWorldChat;
		InterClientEvent.MAP_MEET -= OnMapMeet;
		InterClientEvent.HPMP_CHANGE -= OnHpMpChange;
		InterClientEvent.NOTIFY_TITLE_USED -= OnTitleUsed;
		InterClientEvent.NOTIFY_ACHIEVE_CHANGE -= OnAchieveChange;
		InterClientEvent.NOTIFY_TITLE_CHANGE -= OnTitleChange;
		InterClientEvent.GAME_EVENT -= OnGameEvent;
		InterClientEvent.ICON_TALK -= OnIconTalk;
		InterClientEvent.BREAK_DOWN_RESULT -= OnBreakDownResult;
		InterClientEvent.NOTIFY_TEAM_INFO -= OnTeamInfo;
		InterClientEvent.NOTIFY_TEAM_MEMBER_STATUS -= OnTeamMemberStatus;
		InterClientEvent.ONLINE -= OnOnline;
		InterClientEvent.SESSION_CLOSED -= OnSessionClosed;
		InterClientEvent.ENTER_GAME_REPLY -= OnEnterGameReply;
		InterClientEvent.CREATE_CHARACTER_REPLY -= OnCreateCharacterReply;
		InterClientEvent.DELETE_CHARACTER_REPLY -= OnDeleteCharacterReply;
		InterClientEvent.MAP_ENTER -= OnMapEnter;
		InterClientEvent.FIND_ROAD_GOTO -= OnFindRoadGoto;
		InterClientEvent.ITEM_TALK -= OnItemTalk;
		InterClientEvent.MAIN_PLAYER_POSITION -= OnMainPlayerPosition;
		InterClientEvent.OPERATOR_MOUNT -= OnOperatorMount;
		InterClientEvent.MAP_CONN -= OnMapConn;
		InterClientEvent.MAP_BYE -= OnMapBye;
		InterClientEvent.MAP_LEAVE -= OnMapLeave;
		InterClientEvent.WALK -= OnWalk;
		InterClientEvent.PLAYER_WALK -= OnPlayerWalk;
		InterClientEvent.USE_SKILL -= OnUseSkill;
		InterClientEvent.RUN_RES -= OnRunRes;
		InterClientEvent.RUN -= OnRun;
		InterClientEvent.DIE -= OnDie;
		InterClientEvent.DEATH_INFO -= OnDeathInfo;
		InterClientEvent.NEW_FUNCTION -= OnNewFunction;
		InterClientEvent.NOTIFY_LIST_TALK_TITLE -= OnListTalkTitle;
		InterClientEvent.TURN -= OnTurn;
		InterClientEvent.PLAY_EFFECT -= OnPlayEffect;
		InterClientEvent.ZHANSHEN_TITLE -= OnZhanshenTitle;
		InterClientEvent.INJURY -= OnInjury;
		InterClientEvent.STATUS_CHANGE -= OnStatusChange;
		InterClientEvent.RELIVE -= OnRelive;
		InterClientEvent.PLAYER_CHANGE -= OnPlayerChange;
		InterClientEvent.PK_STATE -= OnPkState;
		InterClientEvent.ATTACK_MODE_RES -= OnAttackModeRes;
		InterClientEvent.SKILL_UPGRADE_RES -= OnSkillUpgradeRes;
		InterClientEvent.NAME_CHANGE -= OnNameChange;
		InterClientEvent.FORCE_POSITION -= OnForcePosition;
		InterClientEvent.NPC_SHOW_FLAGS -= OnNpcShowFlags;
		InterClientEvent.PLAYER_GOTO_END -= OnPlayerGotoEnd;
		InterClientEvent.CHINA_LIMIT -= OnChinaLimit;
		InterClientEvent.VIP_BUY_CARD -= OnVipBuyCard;
		InterClientEvent.TEAM_INVITE -= OnTeamInvite;
		InterClientEvent.TEAM_REQUEST -= OnTeamRequest;
		InterClientEvent.TRADE_INVITE -= OnTradeInvite;
		InterClientEvent.TRADE_QUERY -= OnTradeQuery;
		InterClientEvent.MAIL_LIST -= OnMailList;
		InterClientEvent.MAIL_NEW -= OnMailNew;
		InterClientEvent.NPC_TALK -= OnNpcTalk;
		InterClientEvent.NPC_DIALOG -= OnNpcDialog;
		InterClientEvent.RES_SYSTEM_CHAT -= OnSystemChat;
		InterClientEvent.SYSTEM_MAIN -= OnSystemMain;
		InterClientEvent.GUILD_SHOP -= OnGuildShop;
		InterClientEvent.VCOIN_SHOP_LIST -= OnVcoinShopList;
		InterClientEvent.GUILD_SHOP_UPDATE -= OnGuildShopUpdate;
		InterClientEvent.GUILD_SHOP_CHANGE -= OnGuildShopChange;
		InterClientEvent.GUILD_LIST -= OnGuildList;
		InterClientEvent.GUILD_CONTEXT -= OnGuildContext;
		InterClientEvent.GUILD_MEMBER -= OnGuildMember;
		InterClientEvent.GUILD_ADD_LIST -= OnGuildAddList;
		InterClientEvent.BROADCAST_GUIDE -= OnBroadcastGuide;
		InterClientEvent.EXP_CHANGE -= OnExpChange;
		InterClientEvent.MONEY_CHANGE -= OnMoneyChange;
		InterClientEvent.EQUIP_SKILL -= OnEquipSkill;
		InterClientEvent.USER_PROPERTY -= OnUserProperty;
		InterClientEvent.TASK -= OnTask;
		InterClientEvent.ITEM_CHANGE -= OnItemChange;
	}

	/// <summary>
	/// Wraps the event in a new Msgparam with the given type and hands it to UIMsgReceive's queue.
	/// The param is the event's own object, passed by reference without any copy.
	/// </summary>
	static void ToUI(int msgType, object param)
	{
		// The static field is read once into a local. That way the null check and the call below
		// both use the same receiver.
		UIMsgReceive receiver = Global.uiMsgReceive;
		// Before UIMsgReceive's Awake has set the field, the event is dropped here and is not
		// queued later.
		if (receiver != null)
		{
			receiver.interToui(new Msgparam(msgType, 0, param));
		}
	}

	/// <summary>
	/// Does the same as ToUI for the world and combat messages. It goes through the GameObject that
	/// Global.mGameReceive holds, not through a typed field.
	/// </summary>
	static void ToGame(int msgType, object param)
	{
		// This field is null before GameMsgReceive's Awake has run, and events arriving then are
		// dropped.
		GameObject receiver = Global.mGameReceive;
		if (receiver != null)
		{
			// The component is looked up again on every event. The object must carry
			// GameMsgReceive, or GetComponent returns null and the call throws.
			receiver.GetComponent<GameMsgReceive>().interTogame(new Msgparam(msgType, 0, param));
		}
	}

	/// <summary>
	/// NOTIFY_CONNECT gives an int, and it is boxed as it passes into the object param. The
	/// consumer must unbox it as int.
	/// </summary>
	static void OnConnect(int result) { ToUI(InterRecEvent.CONNECTED, result); }
	static void OnDisconnect(object param) { ToUI(InterRecEvent.DISCONNECT, param); }
	static void OnVipDrawStatus(object param) { ToUI(ProtoConstants.VIP_DrawStatus, param); }
	static void OnIfVip(object param) { ToUI(ProtoConstants.VIP_InitTime, param); }
	static void OnVipInfo(object param) { ToUI(ProtoConstants.VIP_IsOpen, param); }
	/// <summary>
	/// The event's name and its message type differ: NOTIFY_GUI_OPEN_PANEL is queued as
	/// RefreshPlayerState, and NOTIFY_HIGH_FOCUS as CS_CLIENT_MESSAGE.
	/// </summary>
	static void OnGuiOpenPanel(object param) { ToUI(ProtoConstants.RefreshPlayerState, param); }
	static void OnHighFocus(object param) { ToUI(ProtoConstants.CS_CLIENT_MESSAGE, param); }
	// the charts window's update (UIMsgReceive's case 2050)
	static void OnChartInfo(object param) { ToUI(2050, param); }
	static void OnFriendFresh(object param) { ToUI(ProtoConstants.SB_FRIEND_ALL_INFO, param); }
	static void OnBlackBoard(object param) { ToUI(ProtoConstants.FORS_SCENE_BOARDCAST, param); }
	static void OnMapChat(object param) { ToUI(ProtoConstants.MESSAGE_CURRENT, param); }
	static void OnNormalChat(object param) { ToUI(ProtoConstants.MESSAGE_COMMON, param); }
	static void OnGuildChat(object param) { ToUI(ProtoConstants.MESSAGE_ORGANISATION, param); }
	static void OnGroupChat(object param) { ToUI(ProtoConstants.MESSAGE_TEAM, param); }
	static void OnWorldChat(object param) { ToUI(ProtoConstants.MESSAGE_WORLD, param); }
	// the map-meet and HP-change messages of GameMsgReceive (their wire ids)
	static void OnMapMeet(object param) { ToGame(InterMsgIds.NOTIFY_MAP_MEET, param); }
	/// <summary>
	/// HP and MP changes go to GameMsgReceive, not to the interface. An interface element that
	/// needs the new HP learns it from GameMsgReceive's side.
	/// </summary>
	static void OnHpMpChange(object param) { ToGame(InterMsgIds.NOTIFY_HP_CHANGE, param); }
	/// <summary>
	/// The character id is a uint, so it is boxed as uint. C# unboxing needs the exact type:
	/// (uint)param works, but (int)param throws InvalidCastException.
	/// </summary>
	static void OnTitleUsed(uint charId) { ToUI(MSG_KIND.UPDATE_USED_TITLE, charId); }
	static void OnAchieveChange(object param) { ToUI(InterMsgIds.NOTIFY_ACHIEVE_CHANGE, param); }
	static void OnTitleChange(object param) { ToUI(MSG_KIND.GET_TITLE, param); }
	// window events: their window id shows its window (the royal-city rewards, ...) first, then the event goes to
	// MsgDispatch and to the open window it updates (UIMsgReceive.RegisterInterMsg)
	static void OnGameEvent(object param)
	{
		// The param must be a Dictionary<object, object> that holds "windowid". Otherwise the cast
		// or the lookup throws in this handler, before either message is queued. Only the window
		// id goes into this first message, and it is queued ahead of the full event.
		ToUI(ProtoConstants.GUILDMEEKCOLLECTION_SHOW, ((Dictionary<object, object>)param)["windowid"]);
		// The whole dictionary goes under GameEventMsg. The cast to int is needed because
		// InterMsgType is an enum and ToUI takes an int type.
		ToUI((int)InterMsgType.GameEventMsg, param);
	}
	// an icon talk's reply ({name, msg}): to the window or table of that name (UIMsgReceive.RegisterInterMsg)
	static void OnIconTalk(object param) { ToUI(InterMsgIds.RES_ICON_TALK, param); }
	// the break-down's result ("cost#name_n;..."): for the result panel
	static void OnBreakDownResult(object param) { ToUI(InterMsgIds.RES_BREAK_DOWN_ITEM, param); }
	// who killed the hero with the drops, and the dead gift: for the revival panel and the relive
	static void OnDeathInfo(object param) { ToUI(InterMsgIds.NOTIFY_DEATH_INFO, param); }
	// a feature unlocked ({flag, Icon, notice}): UIMsgReceive's case NewFunction
	static void OnNewFunction(object param) { ToUI(ProtoConstants.NewFunction, param); }
	// a talk to the player with its seed ({msg, seed}): UIMsgReceive's case CS_SHOW_PLAYER_TALK
	static void OnListTalkTitle(object param) { ToUI(ProtoConstants.CS_SHOW_PLAYER_TALK, param); }
	/// <summary>
	/// The team's information and its members' status are two separate message types, so the team
	/// panel can update each of them on its own.
	/// </summary>
	static void OnTeamInfo(object param) { ToUI(ProtoConstants.S2C_TEAM_INFO, param); }
	static void OnTeamMemberStatus(object param) { ToUI(ProtoConstants.S2C_TEAM_ALL_MEMBER_STATUS, param); }
	// the login: signed in with the character list, the session closed (its reason), entering the game (its result)
	static void OnOnline(object param) { ToUI(InterRecEvent.ONLINE, param); }
	static void OnSessionClosed(object param) { ToUI(ProtoConstants.SESSION_CLOSED, param); }
	static void OnEnterGameReply(object param) { ToUI(ProtoConstants.ENTER_GAME_REPLY, param); }
	/// <summary>
	/// The replies to creating and deleting a character are queued under the account types
	/// Account_Reg and Account_Del_Role.
	/// </summary>
	static void OnCreateCharacterReply(object param) { ToUI(ProtoConstants.Account_Reg, param); }
	static void OnDeleteCharacterReply(object param) { ToUI(ProtoConstants.Account_Del_Role, param); }
	// GameMsgReceive's map enter (its wire id)
	static void OnMapEnter(object param) { ToGame(InterMsgIds.NOTIFY_MAP_ENTER, param); }
	// the anti-addiction tip, the VIP card bought, team invite and request, trade, mail, NPC talk, system messages
	static void OnChinaLimit(object param) { ToUI(ProtoConstants.ChinaLimit, param); }
	static void OnVipBuyCard(object param) { ToUI(ProtoConstants.VIP_BuyCard, param); }
	static void OnTeamInvite(object param) { ToUI(ProtoConstants.S2C_TEAM_INVITE, param); }
	static void OnTeamRequest(object param) { ToUI(ProtoConstants.S2C_TEAM_REQUEST, param); }
	/// <summary>
	/// A trade invitation and the reply to a trade query get different types, so the interface can
	/// tell an incoming invite from an answer.
	/// </summary>
	static void OnTradeInvite(object param) { ToUI(ProtoConstants.GetPlayerTrade, param); }
	static void OnTradeQuery(object param) { ToUI(ProtoConstants.REP_TRADE_QUERY, param); }
	static void OnMailList(object param) { ToUI(ProtoConstants.CS_REFRESH_EMAIL, param); }
	static void OnMailNew(object param) { ToUI(ProtoConstants.CS_EMAIL_NEW, param); }
	static void OnNpcTalk(object param) { ToUI(ProtoConstants.RefNpcTalk, param); }
	static void OnNpcDialog(object param) { ToUI(ProtoConstants.RECV_NPC_DIALOG_ID, param); }
	static void OnSystemChat(object param) { ToUI(ProtoConstants.MESSAGE_SYSTEM, param); }
	static void OnSystemMain(object param) { ToUI(ProtoConstants.MESSAGE_SYSTEM_MAIN, param); }
	// the guild: its shop (opened, updated, changed), the guild list, the own guild, its members, its join requests
	static void OnGuildShop(object param) { ToUI(ProtoConstants.Guild_Detail, param); }
	// the mall's or an NPC shop's goods (VcoinShopList's reply)
	static void OnVcoinShopList(object param) { ToUI(ProtoConstants.CASH_MALL, param); }
	static void OnGuildShopUpdate(object param) { ToUI(ProtoConstants.Ref1GuildShop, param); }
	static void OnGuildShopChange(object param) { ToUI(ProtoConstants.Ref1GuildShopExtra, param); }
	/// <summary>
	/// The guild list goes to Update_GuildGroupInfo. GuildPanel reads its names from
	/// Global.mInterClient.mGuildList when SetGuildList is called, not from this param.
	/// </summary>
	static void OnGuildList(object param) { ToUI(ProtoConstants.Update_GuildGroupInfo, param); }
	static void OnGuildContext(object param) { ToUI(ProtoConstants.Update_GuildContext, param); }
	static void OnGuildMember(object param) { ToUI(ProtoConstants.Update_Member_Info, param); }
	static void OnGuildAddList(object param) { ToUI(ProtoConstants.GuildAddList_Init, param); }
	// the guide broadcast, experience and money changes, a skill that came with equipment
	static void OnBroadcastGuide(object param) { ToUI(ProtoConstants.MESSAGE_SYSTEM_BRAODCAST_GUIDE, param); }
	/// <summary>
	/// Changes of experience and of money each have their own system-message type. ExperiencePanel
	/// reads exp and expmax from the hero's status when ExpSizeChange is called.
	/// </summary>
	static void OnExpChange(object param) { ToUI(ProtoConstants.MESSAGE_EXP_SYSTEM, param); }
	static void OnMoneyChange(object param) { ToUI(ProtoConstants.MESSAGE_MONEY_NOTIFY, param); }
	static void OnEquipSkill(object param) { ToUI(ProtoConstants.GetEquipSkill, param); }
	// the hero's combat power changed: shown for a moment
	static void OnUserProperty(object param) { ToUI(ProtoConstants.MESSAGE_USERPROPETRY_NOTIFY, param); }
	// a task new or changed (an InterTask): for the task panel and the task's find-road target
	static void OnTask(object param) { ToUI(InterRecEvent.PICKITEM, param); }
	// an item put in or changed: to the MsgDispatch listeners, and to UIMsgReceive's case (the sell window, ...)
	static void OnItemChange(object param) { ToUI(ITEM_CHANGE, param); ToUI(InterRecEvent.CHANGEPLAYER, param); }
	// GameMsgReceive's world and combat messages (their wire ids); the hero's arrival at the end of a goto is its case 33029
	static void OnFindRoadGoto(object param) { ToGame(InterMsgIds.NOTIFY_FIND_ROAD_GOTO, param); }
	/// <summary>
	/// Each ToGame handler from here down, except the last, sends the InterMsgIds value that bears
	/// the event's name. GameMsgReceive therefore switches on wire ids, while most ToUI handlers
	/// use ProtoConstants.
	/// </summary>
	static void OnItemTalk(object param) { ToGame(InterMsgIds.NOTIFY_ITEM_TALK, param); }
	static void OnMainPlayerPosition(object param) { ToGame(InterMsgIds.NOTIFY_MAIN_PLAYER_POSITION, param); }
	static void OnOperatorMount(object param) { ToGame(InterMsgIds.NOTIFY_OPERATOR_MOUNT, param); }
	static void OnMapConn(object param) { ToGame(InterMsgIds.NOTIFY_MAP_CONN, param); }
	static void OnMapBye(object param) { ToGame(InterMsgIds.NOTIFY_MAP_BYE, param); }
	static void OnMapLeave(object param) { ToGame(InterMsgIds.NOTIFY_MAP_LEAVE, param); }
	static void OnWalk(object param) { ToGame(InterMsgIds.NOTIFY_WALK, param); }
	static void OnPlayerWalk(object param) { ToGame(InterMsgIds.NOTIFY_PLAYER_WALK, param); }
	static void OnUseSkill(object param) { ToGame(InterMsgIds.NOTIFY_USE_SKILL, param); }
	/// <summary>
	/// The reply to the hero's own run (RES_RUN) and the notice of a run (NOTIFY_RUN) are separate
	/// events, and they keep separate types here.
	/// </summary>
	static void OnRunRes(object param) { ToGame(InterMsgIds.RES_RUN, param); }
	static void OnRun(object param) { ToGame(InterMsgIds.NOTIFY_RUN, param); }
	static void OnDie(object param) { ToGame(InterMsgIds.NOTIFY_DIE, param); }
	static void OnTurn(object param) { ToGame(InterMsgIds.NOTIFY_TURN, param); }
	static void OnPlayEffect(object param) { ToGame(InterMsgIds.NOTIFY_PLAY_EFFECT, param); }
	static void OnZhanshenTitle(object param) { ToGame(InterMsgIds.NOTIFY_ZHANSHEN_TITLE, param); }
	static void OnInjury(object param) { ToGame(InterMsgIds.NOTIFY_INJURY, param); }
	static void OnStatusChange(object param) { ToGame(InterMsgIds.NOTIFY_STATUS_CHANGE, param); }
	/// <summary>
	/// A relive goes to GameMsgReceive, while the death information for the revival panel goes to
	/// the interface through OnDeathInfo.
	/// </summary>
	static void OnRelive(object param) { ToGame(InterMsgIds.NOTIFY_RELIVE, param); }
	static void OnPlayerChange(object param) { ToGame(InterMsgIds.NOTIFY_PLAYER_CHANGE, param); }
	static void OnPkState(object param) { ToGame(InterMsgIds.NOTIFY_PK_STATE, param); }
	static void OnAttackModeRes(object param) { ToGame(InterMsgIds.RES_ATTACK_MODE, param); }
	static void OnSkillUpgradeRes(object param) { ToGame(InterMsgIds.RES_SKILL_UPGRADE, param); }
	static void OnNameChange(object param) { ToGame(InterMsgIds.NOTIFY_NAME_CHANGE, param); }
	static void OnForcePosition(object param) { ToGame(InterMsgIds.NOTIFY_FORCE_POSITION, param); }
	static void OnNpcShowFlags(object param) { ToGame(InterMsgIds.NOTIFY_NPC_SHOW_FLAGS, param); }
	/// <summary>
	/// This is one of the two message types written as a bare number, the other being OnChartInfo's
	/// 2050. No named constant ties it to GameMsgReceive's case, so the two must be kept equal by
	/// hand.
	/// </summary>
	static void OnPlayerGotoEnd(object param) { ToGame(33029, param); }
}
