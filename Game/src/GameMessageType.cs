/// <summary>
/// Interface messages the game's panels send to UIMsgReceive.uiToui.
/// </summary>
public enum GameMessageType
{
	// The revival panel closing itself is the relive panel's quit message (UIMsgEumn.Player_Reborn).
	UIRevival = UIMsgType.QUITRELIVEPANEL,
}
