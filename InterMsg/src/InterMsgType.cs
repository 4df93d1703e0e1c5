namespace InterMsg
{
	/// <summary>
	/// Message kinds that InterClient hands to the game's message bus (AFEngine.MsgDispatch) by number.
	/// </summary>
	public enum InterMsgType
	{
		//窗口事件,参数为字典{windowid, talkid, msg}
		GameEventMsg = InterMsgIds.NOTIFY_GAME_EVENT,
	}
}
