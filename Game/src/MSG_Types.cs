namespace InterSource
{
	/// <summary>
	/// Message types of the window family that UIMsgReceive.uiToui receives without a case of its
	/// own (they go to the handlers registered in uiMsgFunMap). 1 is the full-screen window itself
	/// (open or close); 7 updates an open window. The values stay clear of UIMsgEumn.
	/// </summary>
	public enum MSG_Types
	{
		// OneKeyBreakDownPanel sends the literal 7 with the same FullShieldUpdateMsg payload.
		MSG_UPDATE_WINDOW = 7,
		MSG_ARANA_EXCEL = 8,
		MSG_EuipConnonPannel_EXCEL = 9,
		MSG_TaoZhuangPannel_EXCEL = 10,
		MSG_EQUIP_EN_CHINA = 11,
	}
}
