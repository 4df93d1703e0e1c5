/*
 * Turns protocol notifications into static C# events. A caller passes a decoded payload to a Call_
 * method (or CALL_, or debug). That method reads the event's current delegate and, if any handler
 * is subscribed, invokes it synchronously with the payload. Almost every event carries an untyped
 * object whose shape is set by the sender, so handlers must cast it; NOTIFY_CONNECT,
 * NOTIFY_TITLE_USED and DEBUG carry int, uint and string instead. No state is kept beyond the
 * subscriber lists and nothing is queued: a raise with no subscriber is dropped, and an exception
 * thrown by a handler returns to the raising caller and skips the handlers after it.
 */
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
		/// <summary>
		/// Diagnostic text channel raised by debug. Because the class is static, every handler
		/// added here or to any other event stays referenced, together with its target object,
		/// until it is removed with -=.
		/// </summary>
		public static event Action<string> DEBUG;
		//0连接成功,1连接失败
		public static event Action<int> NOTIFY_CONNECT;
		/// <summary>
		/// Its raiser is spelt CALL_NOTIFY_ACHIEVE_CHANGE, with an upper-case prefix like
		/// CALL_NOTIFY_TITLE_USED and CALL_NOTIFY_TITLE_CHANGE, so a search for Call_ alone misses
		/// these three.
		/// </summary>
		public static event Action<object> NOTIFY_ACHIEVE_CHANGE;
		/// <summary>
		/// One of the few typed payloads: a uint character id, so handlers need no cast.
		/// </summary>
		public static event Action<uint> NOTIFY_TITLE_USED;
		public static event Action<object> NOTIFY_TITLE_CHANGE;
		public static event Action<object> NOTIFY_DISCONNECT;
		public static event Action<object> MOVE_RES_TIME_OUT;
		public static event Action<object> HPMP_CHANGE;
		/// <summary>
		/// The += and -= of a field-like event replace the delegate atomically, so the game may add
		/// or remove handlers on its own thread while another thread raises.
		/// </summary>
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
		//角色创建的结果({result, resname}),删除的结果(结果)
		public static event Action<object> CREATE_CHARACTER_REPLY;
		public static event Action<object> DELETE_CHARACTER_REPLY;
		public static event Action<object> MAP_ENTER;
		//界面:防沉迷提示,VIP卡,组队邀请/申请,交易邀请/查询,邮件列表/新邮件,NPC对话/对话框,系统消息
		public static event Action<object> CHINA_LIMIT;
		//窗口事件(IconTalk的回应):{windowid, talkid, msg}
		public static event Action<object> GAME_EVENT;
		//图标对话的回应:{name, msg}
		public static event Action<object> ICON_TALK;
		//分解的结果:"花费#名字_数量;..."
		public static event Action<object> BREAK_DOWN_RESULT;
		//主角死亡的信息:{killer, gift}
		public static event Action<object> DEATH_INFO;
		//新功能开启:{flag, Icon, notice}
		public static event Action<object> NEW_FUNCTION;
		//物品放入或变动:{position}
		public static event Action<object> ITEM_CHANGE;
		public static event Action<object> VIP_BUY_CARD;
		public static event Action<object> TEAM_INVITE;
		public static event Action<object> TEAM_REQUEST;
		public static event Action<object> TRADE_INVITE;
		public static event Action<object> TRADE_QUERY;
		public static event Action<object> MAIL_LIST;
		public static event Action<object> MAIL_NEW;
		public static event Action<object> NPC_TALK;
		public static event Action<object> NPC_DIALOG;
		public static event Action<object> RES_SYSTEM_CHAT;
		public static event Action<object> SYSTEM_MAIN;
		//公会:商店的商品,商店更新,商店变动,公会列表,本公会,成员,申请列表
		public static event Action<object> GUILD_SHOP;
		//商城或NPC商店的商品
		public static event Action<object> VCOIN_SHOP_LIST;
		public static event Action<object> GUILD_SHOP_UPDATE;
		public static event Action<object> GUILD_SHOP_CHANGE;
		public static event Action<object> GUILD_LIST;
		public static event Action<object> GUILD_CONTEXT;
		public static event Action<object> GUILD_MEMBER;
		public static event Action<object> GUILD_ADD_LIST;
		//系统:强制指引公告,经验,金钱,装备技能
		public static event Action<object> BROADCAST_GUIDE;
		public static event Action<object> EXP_CHANGE;
		public static event Action<object> MONEY_CHANGE;
		public static event Action<object> EQUIP_SKILL;
		public static event Action<object> USER_PROPERTY;
		public static event Action<object> TASK;
		//世界和战斗:GameMsgReceive的消息(参数即它读取的形状)
		public static event Action<object> FIND_ROAD_GOTO;
		public static event Action<object> ITEM_TALK;
		public static event Action<object> MAIN_PLAYER_POSITION;
		public static event Action<object> OPERATOR_MOUNT;
		public static event Action<object> MAP_CONN;
		public static event Action<object> MAP_BYE;
		public static event Action<object> MAP_LEAVE;
		public static event Action<object> WALK;
		public static event Action<object> PLAYER_WALK;
		public static event Action<object> USE_SKILL;
		public static event Action<object> RUN_RES;
		public static event Action<object> RUN;
		public static event Action<object> DIE;
		public static event Action<object> TURN;
		public static event Action<object> PLAY_EFFECT;
		public static event Action<object> ZHANSHEN_TITLE;
		public static event Action<object> INJURY;
		public static event Action<object> STATUS_CHANGE;
		public static event Action<object> RELIVE;
		public static event Action<object> PLAYER_CHANGE;
		public static event Action<object> PK_STATE;
		public static event Action<object> ATTACK_MODE_RES;
		public static event Action<object> SKILL_UPGRADE_RES;
		public static event Action<object> NAME_CHANGE;
		public static event Action<object> FORCE_POSITION;
		public static event Action<object> NPC_SHOW_FLAGS;

		/// <summary>
		/// Lower-case and without the Call_ prefix, but it raises DEBUG the same way the other
		/// raisers do. With no subscriber the message is simply dropped.
		/// </summary>
		public static void debug(string msg)
		{
			// The event is read once into a local. If another thread removes the last handler, the
			// field can become null between a check and a call; the local keeps the delegate that
			// was checked. A handler removed after this read is still invoked for this raise.
			Action<string> h = DEBUG;
			if (h != null) h(msg);
		}

		/// <summary>
		/// Has its own copy-and-check because Raise only accepts Action&lt;object&gt;. The int
		/// result is forwarded as given, with no mapping or range check, so any value the caller
		/// passes reaches handlers.
		/// </summary>
		public static void Call_NOTIFY_CONNECT(int result)
		{
			Action<int> h = NOTIFY_CONNECT;
			if (h != null) h(result);
		}

		/// <summary>
		/// Goes through the shared Raise helper; the payload object is handed on unchanged,
		/// including null.
		/// </summary>
		public static void CALL_NOTIFY_ACHIEVE_CHANGE(object param)
		{
			Raise(NOTIFY_ACHIEVE_CHANGE, param);
		}

		/// <summary>
		/// Has its own copy-and-check for the uint payload. The id is forwarded as given, with no
		/// lookup or validation.
		/// </summary>
		public static void CALL_NOTIFY_TITLE_USED(uint charID)
		{
			Action<uint> h = NOTIFY_TITLE_USED;
			if (h != null) h(charID);
		}

		public static void CALL_NOTIFY_TITLE_CHANGE(object param)
		{
			Raise(NOTIFY_TITLE_CHANGE, param);
		}

		/// <summary>
		/// Runs synchronously like every raiser, so a disconnect handler that blocks or reconnects
		/// holds up the thread that reported the disconnect until it returns.
		/// </summary>
		public static void Call_NOTIFY_DISCONNECT(object param)
		{
			Raise(NOTIFY_DISCONNECT, param);
		}

		/// <summary>
		/// Each Call_ method from here to the end differs only in the event it passes to Raise. To
		/// add a notification, declare an Action&lt;object&gt; event and a raiser that passes that
		/// event's field to Raise.
		/// </summary>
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

		public static void Call_CREATE_CHARACTER_REPLY(object param)
		{
			Raise(CREATE_CHARACTER_REPLY, param);
		}

		public static void Call_DELETE_CHARACTER_REPLY(object param)
		{
			Raise(DELETE_CHARACTER_REPLY, param);
		}

		public static void Call_MAP_ENTER(object param)
		{
			Raise(MAP_ENTER, param);
		}

		public static void Call_CHINA_LIMIT(object param)
		{
			Raise(CHINA_LIMIT, param);
		}

		public static void Call_VIP_BUY_CARD(object param)
		{
			Raise(VIP_BUY_CARD, param);
		}

		public static void Call_TEAM_INVITE(object param)
		{
			Raise(TEAM_INVITE, param);
		}

		public static void Call_TEAM_REQUEST(object param)
		{
			Raise(TEAM_REQUEST, param);
		}

		public static void Call_TRADE_INVITE(object param)
		{
			Raise(TRADE_INVITE, param);
		}

		public static void Call_TRADE_QUERY(object param)
		{
			Raise(TRADE_QUERY, param);
		}

		public static void Call_MAIL_LIST(object param)
		{
			Raise(MAIL_LIST, param);
		}

		public static void Call_MAIL_NEW(object param)
		{
			Raise(MAIL_NEW, param);
		}

		public static void Call_NPC_TALK(object param)
		{
			Raise(NPC_TALK, param);
		}

		public static void Call_NPC_DIALOG(object param)
		{
			Raise(NPC_DIALOG, param);
		}

		public static void Call_RES_SYSTEM_CHAT(object param)
		{
			Raise(RES_SYSTEM_CHAT, param);
		}

		public static void Call_SYSTEM_MAIN(object param)
		{
			Raise(SYSTEM_MAIN, param);
		}

		public static void Call_VCOIN_SHOP_LIST(object param)
		{
			Raise(VCOIN_SHOP_LIST, param);
		}

		public static void Call_GUILD_SHOP(object param)
		{
			Raise(GUILD_SHOP, param);
		}

		public static void Call_GUILD_SHOP_UPDATE(object param)
		{
			Raise(GUILD_SHOP_UPDATE, param);
		}

		public static void Call_GUILD_SHOP_CHANGE(object param)
		{
			Raise(GUILD_SHOP_CHANGE, param);
		}

		public static void Call_GUILD_LIST(object param)
		{
			Raise(GUILD_LIST, param);
		}

		public static void Call_GUILD_CONTEXT(object param)
		{
			Raise(GUILD_CONTEXT, param);
		}

		public static void Call_GUILD_MEMBER(object param)
		{
			Raise(GUILD_MEMBER, param);
		}

		public static void Call_GUILD_ADD_LIST(object param)
		{
			Raise(GUILD_ADD_LIST, param);
		}

		public static void Call_BROADCAST_GUIDE(object param)
		{
			Raise(BROADCAST_GUIDE, param);
		}

		public static void Call_EXP_CHANGE(object param)
		{
			Raise(EXP_CHANGE, param);
		}

		public static void Call_MONEY_CHANGE(object param)
		{
			Raise(MONEY_CHANGE, param);
		}

		public static void Call_EQUIP_SKILL(object param)
		{
			Raise(EQUIP_SKILL, param);
		}

		public static void Call_USER_PROPERTY(object param)
		{
			Raise(USER_PROPERTY, param);
		}

		public static void Call_TASK(object param)
		{
			Raise(TASK, param);
		}

		public static void Call_FIND_ROAD_GOTO(object param)
		{
			Raise(FIND_ROAD_GOTO, param);
		}

		public static void Call_ITEM_TALK(object param)
		{
			Raise(ITEM_TALK, param);
		}

		public static void Call_MAIN_PLAYER_POSITION(object param)
		{
			Raise(MAIN_PLAYER_POSITION, param);
		}

		public static void Call_OPERATOR_MOUNT(object param)
		{
			Raise(OPERATOR_MOUNT, param);
		}

		public static void Call_MAP_CONN(object param)
		{
			Raise(MAP_CONN, param);
		}

		public static void Call_MAP_BYE(object param)
		{
			Raise(MAP_BYE, param);
		}

		public static void Call_MAP_LEAVE(object param)
		{
			Raise(MAP_LEAVE, param);
		}

		public static void Call_WALK(object param)
		{
			Raise(WALK, param);
		}

		public static void Call_PLAYER_WALK(object param)
		{
			Raise(PLAYER_WALK, param);
		}

		public static void Call_USE_SKILL(object param)
		{
			Raise(USE_SKILL, param);
		}

		public static void Call_RUN_RES(object param)
		{
			Raise(RUN_RES, param);
		}

		public static void Call_RUN(object param)
		{
			Raise(RUN, param);
		}

		public static void Call_DIE(object param)
		{
			Raise(DIE, param);
		}

		public static void Call_TURN(object param)
		{
			Raise(TURN, param);
		}

		public static void Call_PLAY_EFFECT(object param)
		{
			Raise(PLAY_EFFECT, param);
		}

		public static void Call_ZHANSHEN_TITLE(object param)
		{
			Raise(ZHANSHEN_TITLE, param);
		}

		public static void Call_INJURY(object param)
		{
			Raise(INJURY, param);
		}

		public static void Call_STATUS_CHANGE(object param)
		{
			Raise(STATUS_CHANGE, param);
		}

		public static void Call_RELIVE(object param)
		{
			Raise(RELIVE, param);
		}

		public static void Call_PLAYER_CHANGE(object param)
		{
			Raise(PLAYER_CHANGE, param);
		}

		public static void Call_PK_STATE(object param)
		{
			Raise(PK_STATE, param);
		}

		public static void Call_ATTACK_MODE_RES(object param)
		{
			Raise(ATTACK_MODE_RES, param);
		}

		public static void Call_SKILL_UPGRADE_RES(object param)
		{
			Raise(SKILL_UPGRADE_RES, param);
		}

		public static void Call_NAME_CHANGE(object param)
		{
			Raise(NAME_CHANGE, param);
		}

		public static void Call_FORCE_POSITION(object param)
		{
			Raise(FORCE_POSITION, param);
		}

		public static void Call_NPC_SHOW_FLAGS(object param)
		{
			Raise(NPC_SHOW_FLAGS, param);
		}

		/// <summary>
		/// The shape noted on GAME_EVENT and on the events that follow is not checked here. A wrong
		/// cast fails only inside the handler, on the raising thread, and the exception propagates
		/// out through this method.
		/// </summary>
		public static void Call_GAME_EVENT(object param)
		{
			Raise(GAME_EVENT, param);
		}

		public static void Call_ICON_TALK(object param)
		{
			Raise(ICON_TALK, param);
		}

		public static void Call_BREAK_DOWN_RESULT(object param)
		{
			Raise(BREAK_DOWN_RESULT, param);
		}

		public static void Call_DEATH_INFO(object param)
		{
			Raise(DEATH_INFO, param);
		}

		public static void Call_NEW_FUNCTION(object param)
		{
			Raise(NEW_FUNCTION, param);
		}

		public static void Call_ITEM_CHANGE(object param)
		{
			Raise(ITEM_CHANGE, param);
		}

		/// <summary>
		/// Receives the event's delegate as an argument, so the field is read once at the call site
		/// and the parameter is that snapshot. This gives every Action&lt;object&gt; raiser the
		/// same protection as the local copy in debug without repeating it.
		/// </summary>
		private static void Raise(Action<object> h, object param)
		{
			// A null delegate means no subscriber, so the raise does nothing and returns; raisers
			// may be called before the game has subscribed. When several handlers are subscribed,
			// they run in the order they were added.
			if (h != null) h(param);
		}
	}
}
