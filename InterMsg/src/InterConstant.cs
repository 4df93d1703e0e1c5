namespace InterMsg
{
	/// <summary>
	/// Fixed values of the protocol that the game compares with.
	/// </summary>
	public static class InterConstant
	{
		//系统消息"<HDTS>图片id#..."中表示Boss提醒的图片id
		public const int ChatBossPicId = 1;
	}
}
