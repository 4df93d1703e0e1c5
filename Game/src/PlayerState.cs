/// <summary>
/// The states of a map object as DisplayPixesObject.mState holds them.
/// </summary>
public static class PlayerState
{
	public const int idle = (int)Motion.STATE.IDLE;
	public const int ghost = (int)Motion.STATE.DIE;
}
