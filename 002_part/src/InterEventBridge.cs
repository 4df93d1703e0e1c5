using System;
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
	/// The ids sent through MsgDispatch: title worn, achievement changed, title got.
	/// </summary>
	public static readonly int[] DispatchIds = new int[] { MSG_KIND.UPDATE_USED_TITLE, InterMsgIds.NOTIFY_ACHIEVE_CHANGE, MSG_KIND.GET_TITLE };

	static bool mAttached;

	public static void Attach()
	{
		if (mAttached)
		{
			return;
		}
		mAttached = true;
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
		InterClientEvent.RES_PRIVATE_CHAT += OnNormalChat;
		InterClientEvent.RES_GUILD_CHAT += OnGuildChat;
		InterClientEvent.RES_GROUP_CHAT += OnGroupChat;
		InterClientEvent.RES_WORLD_CHAT += OnWorldChat;
		InterClientEvent.RES_HORN_CHAT += OnWorldChat;
		InterClientEvent.MAP_MEET += OnMapMeet;
		InterClientEvent.HPMP_CHANGE += OnHpMpChange;
		InterClientEvent.NOTIFY_TITLE_USED += OnTitleUsed;
		InterClientEvent.NOTIFY_ACHIEVE_CHANGE += OnAchieveChange;
		InterClientEvent.NOTIFY_TITLE_CHANGE += OnTitleChange;
		InterClientEvent.NOTIFY_TEAM_INFO += OnTeamInfo;
		InterClientEvent.NOTIFY_TEAM_MEMBER_STATUS += OnTeamMemberStatus;
		InterClientEvent.ONLINE += OnOnline;
		InterClientEvent.SESSION_CLOSED += OnSessionClosed;
		InterClientEvent.ENTER_GAME_REPLY += OnEnterGameReply;
		InterClientEvent.MAP_ENTER += OnMapEnter;
	}

	public static void Detach()
	{
		if (!mAttached)
		{
			return;
		}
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
		InterClientEvent.NOTIFY_TEAM_INFO -= OnTeamInfo;
		InterClientEvent.NOTIFY_TEAM_MEMBER_STATUS -= OnTeamMemberStatus;
		InterClientEvent.ONLINE -= OnOnline;
		InterClientEvent.SESSION_CLOSED -= OnSessionClosed;
		InterClientEvent.ENTER_GAME_REPLY -= OnEnterGameReply;
		InterClientEvent.MAP_ENTER -= OnMapEnter;
	}

	static void ToUI(int msgType, object param)
	{
		UIMsgReceive receiver = Global.uiMsgReceive;
		if (receiver != null)
		{
			receiver.interToui(new Msgparam(msgType, 0, param));
		}
	}

	static void ToGame(int msgType, object param)
	{
		GameObject receiver = Global.mGameReceive;
		if (receiver != null)
		{
			receiver.GetComponent<GameMsgReceive>().interTogame(new Msgparam(msgType, 0, param));
		}
	}

	static void OnConnect(int result) { ToUI(InterRecEvent.CONNECTED, result); }
	static void OnDisconnect(object param) { ToUI(InterRecEvent.DISCONNECT, param); }
	static void OnVipDrawStatus(object param) { ToUI(ProtoConstants.VIP_DrawStatus, param); }
	static void OnIfVip(object param) { ToUI(ProtoConstants.VIP_InitTime, param); }
	static void OnVipInfo(object param) { ToUI(ProtoConstants.VIP_IsOpen, param); }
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
	static void OnHpMpChange(object param) { ToGame(InterMsgIds.NOTIFY_HP_CHANGE, param); }
	static void OnTitleUsed(uint charId) { ToUI(MSG_KIND.UPDATE_USED_TITLE, charId); }
	static void OnAchieveChange(object param) { ToUI(InterMsgIds.NOTIFY_ACHIEVE_CHANGE, param); }
	static void OnTitleChange(object param) { ToUI(MSG_KIND.GET_TITLE, param); }
	static void OnTeamInfo(object param) { ToUI(ProtoConstants.S2C_TEAM_INFO, param); }
	static void OnTeamMemberStatus(object param) { ToUI(ProtoConstants.S2C_TEAM_ALL_MEMBER_STATUS, param); }
	// the login: signed in with the character list, the session closed (its reason), entering the game (its result)
	static void OnOnline(object param) { ToUI(InterRecEvent.ONLINE, param); }
	static void OnSessionClosed(object param) { ToUI(ProtoConstants.SESSION_CLOSED, param); }
	static void OnEnterGameReply(object param) { ToUI(ProtoConstants.ENTER_GAME_REPLY, param); }
	// GameMsgReceive's map enter (its wire id)
	static void OnMapEnter(object param) { ToGame(InterMsgIds.NOTIFY_MAP_ENTER, param); }
}
