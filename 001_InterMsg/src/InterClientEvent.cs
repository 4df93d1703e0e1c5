using System;

namespace InterMsg
{
	/// <summary>
	/// Events of the game protocol client. InterClient calls the Call_* methods (mostly on its receive
	/// thread); each raises the public static event of the same name without the Call_ prefix, so
	/// the game subscribes with, for example, InterClientEvent.MAP_MEET += OnMapMeet. Handlers run on
	/// the calling thread.
	/// </summary>
	public static class InterClientEvent
	{
		public static event Action<string> DEBUG;
		//0连接成功,1连接失败
		public static event Action<int> NOTIFY_CONNECT;
		public static event Action<object> NOTIFY_ACHIEVE_CHANGE;
		public static event Action<uint> NOTIFY_TITLE_USED;
		public static event Action<object> NOTIFY_TITLE_CHANGE;
		public static event Action<object> NOTIFY_DISCONNECT;
		public static event Action<object> MOVE_RES_TIME_OUT;
		public static event Action<object> HPMP_CHANGE;
		public static event Action<object> MAP_MEET;
		public static event Action<object> NOTIFY_VIP_INFO;
		public static event Action<object> NOTIFY_VIPDRAW_STATUS;
		public static event Action<object> NOTIFY_IF_VIP;
		public static event Action<object> NOTIFY_HAVE_VIP_PROPS;
		public static event Action<object> NOTIFY_LIST_TALK_LIST;
		public static event Action<object> NOTIFY_LIST_TALK_CONTENT;
		public static event Action<object> NOTIFY_LIST_TALK_TITLE;
		public static event Action<object> GUI_SHOW_MERGE_EQUIP;
		public static event Action<object> NOTIFY_HIGH_FOCUS;
		public static event Action<object> RES_PROTECT_ITEM;
		public static event Action<object> NOTIFY_TREASURE_FIND_NEWS;
		public static event Action<object> NOTIFY_TREASURE_DEPOT_UPDATE;
		public static event Action<object> BLACK_BOARD_NOTIFY;
		public static event Action<object> RES_FRIEND_FRESH;
		public static event Action<object> NOTIFY_GUI_OPEN_PANEL;
		public static event Action<object> RES_MAP_CHAT;
		public static event Action<object> RES_PRIVATE_CHAT;
		public static event Action<object> RES_GROUP_CHAT;
		public static event Action<object> RES_GUILD_CHAT;
		public static event Action<object> RES_NORMAL_CHAT;
		public static event Action<object> RES_WORLD_CHAT;
		public static event Action<object> RES_HORN_CHAT;
		public static event Action<object> RES_UPGRADE_NOGOLD;
		public static event Action<object> PROSPERITY_CHANGE;
		public static event Action<object> RES_INFO_ITEM_EXCHANGE;
		public static event Action<object> RES_ITEM_EXCHANGE;
		public static event Action<object> CHART_INFO;
		public static event Action<object> PLAYER_GOTO_END;
		public static event Action<object> NOTIFY_TEAM_INFO;
		public static event Action<object> NOTIFY_TEAM_MEMBER_STATUS;
		//登录:在线(角色列表已到),会话关闭(原因),进入游戏的结果;进入地图(InterMap)
		public static event Action<object> ONLINE;
		public static event Action<object> SESSION_CLOSED;
		public static event Action<object> ENTER_GAME_REPLY;
		public static event Action<object> MAP_ENTER;

		public static void debug(string msg)
		{
			Action<string> h = DEBUG;
			if (h != null) h(msg);
		}

		public static void Call_NOTIFY_CONNECT(int result)
		{
			Action<int> h = NOTIFY_CONNECT;
			if (h != null) h(result);
		}

		public static void CALL_NOTIFY_ACHIEVE_CHANGE(object param)
		{
			Raise(NOTIFY_ACHIEVE_CHANGE, param);
		}

		public static void CALL_NOTIFY_TITLE_USED(uint charID)
		{
			Action<uint> h = NOTIFY_TITLE_USED;
			if (h != null) h(charID);
		}

		public static void CALL_NOTIFY_TITLE_CHANGE(object param)
		{
			Raise(NOTIFY_TITLE_CHANGE, param);
		}

		public static void Call_NOTIFY_DISCONNECT(object param)
		{
			Raise(NOTIFY_DISCONNECT, param);
		}

		public static void Call_MOVE_RES_TIME_OUT(object param)
		{
			Raise(MOVE_RES_TIME_OUT, param);
		}

		public static void Call_HPMP_CHANGE(object param)
		{
			Raise(HPMP_CHANGE, param);
		}

		public static void Call_MAP_MEET(object param)
		{
			Raise(MAP_MEET, param);
		}

		public static void Call_NOTIFY_VIP_INFO(object param)
		{
			Raise(NOTIFY_VIP_INFO, param);
		}

		public static void Call_NOTIFY_VIPDRAW_STATUS(object param)
		{
			Raise(NOTIFY_VIPDRAW_STATUS, param);
		}

		public static void Call_NOTIFY_IF_VIP(object param)
		{
			Raise(NOTIFY_IF_VIP, param);
		}

		public static void Call_NOTIFY_HAVE_VIP_PROPS(object param)
		{
			Raise(NOTIFY_HAVE_VIP_PROPS, param);
		}

		public static void Call_NOTIFY_LIST_TALK_LIST(object param)
		{
			Raise(NOTIFY_LIST_TALK_LIST, param);
		}

		public static void Call_NOTIFY_LIST_TALK_CONTENT(object param)
		{
			Raise(NOTIFY_LIST_TALK_CONTENT, param);
		}

		public static void Call_NOTIFY_LIST_TALK_TITLE(object param)
		{
			Raise(NOTIFY_LIST_TALK_TITLE, param);
		}

		public static void Call_GUI_SHOW_MERGE_EQUIP(object param)
		{
			Raise(GUI_SHOW_MERGE_EQUIP, param);
		}

		public static void Call_NOTIFY_HIGH_FOCUS(object param)
		{
			Raise(NOTIFY_HIGH_FOCUS, param);
		}

		public static void Call_RES_PROTECT_ITEM(object param)
		{
			Raise(RES_PROTECT_ITEM, param);
		}

		public static void Call_NOTIFY_TREASURE_FIND_NEWS(object param)
		{
			Raise(NOTIFY_TREASURE_FIND_NEWS, param);
		}

		public static void Call_NOTIFY_TREASURE_DEPOT_UPDATE(object param)
		{
			Raise(NOTIFY_TREASURE_DEPOT_UPDATE, param);
		}

		public static void Call_BLACK_BOARD_NOTIFY(object param)
		{
			Raise(BLACK_BOARD_NOTIFY, param);
		}

		public static void Call_RES_FRIEND_FRESH(object param)
		{
			Raise(RES_FRIEND_FRESH, param);
		}

		public static void Call_NOTIFY_GUI_OPEN_PANEL(object param)
		{
			Raise(NOTIFY_GUI_OPEN_PANEL, param);
		}

		public static void Call_RES_MAP_CHAT(object param)
		{
			Raise(RES_MAP_CHAT, param);
		}

		public static void Call_RES_PRIVATE_CHAT(object param)
		{
			Raise(RES_PRIVATE_CHAT, param);
		}

		public static void Call_RES_GROUP_CHAT(object param)
		{
			Raise(RES_GROUP_CHAT, param);
		}

		public static void Call_RES_GUILD_CHAT(object param)
		{
			Raise(RES_GUILD_CHAT, param);
		}

		public static void Call_RES_NORMAL_CHAT(object param)
		{
			Raise(RES_NORMAL_CHAT, param);
		}

		public static void Call_RES_WORLD_CHAT(object param)
		{
			Raise(RES_WORLD_CHAT, param);
		}

		public static void Call_RES_HORN_CHAT(object param)
		{
			Raise(RES_HORN_CHAT, param);
		}

		public static void Call_RES_UPGRADE_NOGOLD(object param)
		{
			Raise(RES_UPGRADE_NOGOLD, param);
		}

		public static void Call_PROSPERITY_CHANGE(object param)
		{
			Raise(PROSPERITY_CHANGE, param);
		}

		public static void Call_RES_INFO_ITEM_EXCHANGE(object param)
		{
			Raise(RES_INFO_ITEM_EXCHANGE, param);
		}

		public static void Call_RES_ITEM_EXCHANGE(object param)
		{
			Raise(RES_ITEM_EXCHANGE, param);
		}

		public static void Call_CHART_INFO(object param)
		{
			Raise(CHART_INFO, param);
		}

		public static void Call_PLAYER_GOTO_END(object param)
		{
			Raise(PLAYER_GOTO_END, param);
		}

		public static void Call_NOTIFY_TEAM_INFO(object param)
		{
			Raise(NOTIFY_TEAM_INFO, param);
		}

		public static void Call_NOTIFY_TEAM_MEMBER_STATUS(object param)
		{
			Raise(NOTIFY_TEAM_MEMBER_STATUS, param);
		}

		public static void Call_ONLINE(object param)
		{
			Raise(ONLINE, param);
		}

		public static void Call_SESSION_CLOSED(object param)
		{
			Raise(SESSION_CLOSED, param);
		}

		public static void Call_ENTER_GAME_REPLY(object param)
		{
			Raise(ENTER_GAME_REPLY, param);
		}

		public static void Call_MAP_ENTER(object param)
		{
			Raise(MAP_ENTER, param);
		}

		private static void Raise(Action<object> h, object param)
		{
			if (h != null) h(param);
		}
	}
}
