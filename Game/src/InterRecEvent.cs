/// <summary>
/// Types of the connection and client-state events that the game queues for UIMsgReceive
/// (interToui). They share Update's switch with ProtoConstants, so the values sit in a range of
/// their own. LOGIN_NOT_LOCK, LOGIN_UNLOCK and REF_ACTIVITY_STATE are sent to uiToui instead, so
/// they also stay clear of UIMsgEumn.
/// </summary>
public class InterRecEvent
{
	// connection: CONNECTED carries 0 when connected, any other value when it failed
	public const int DISCONNECT = 0x6001;
	public const int CONNECTED = 0x6002;
	public const int ONLINE = 0x6003;

	public const int LOGIN_NOT_LOCK = 0x6004;
	public const int LOGIN_UNLOCK = 0x6005;
	public const int REF_ACTIVITY_STATE = 0x6006;

	public const int DB_LOAD_COMPLETE = 0x6007;
	public const int DB_OPERATION_OK = 0x6008;

	// items and tasks: CHANGEPLAYER carries the changed item position, PICKITEM an InterTask
	public const int PICKITEM = 0x6009;
	public const int CHANGEPLAYER = 0x600A;
	public const int ALLGOODSFROMPACKAGE = 0x600B;
	public const int ALLGOODSFROMGUILDSTORE = 0x600C;
	public const int CHANGEGOODSFROMPACKAGE = 0x600D;
	public const int CHANGEGOODSFROMGUILDSTORE = 0x600E;
	public const int GET_NPCCOLLECT = 0x600F;
}
