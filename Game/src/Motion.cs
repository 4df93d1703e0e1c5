/// <summary>
/// How a map object moves and looks: the action it plays (Action), the way it faces (Direction,
/// 0 up, then clockwise to 7 up-left) and the states its owner passes through.
/// </summary>
public class Motion
{
	public enum STATE
	{
		IDLE = 0,
		WALK = 1,
		RUN = 2,
		ATTACK = 3,
		MAGIC = 4,
		INJURY = 5,
		DIE = 6,
		WINKING = 7,
	}

	// Actions: 0 stand, 1 walk, 2 run, 3 attack, 4 magic, 5 hit, 7 dead, 8 stand mounted, 9 move mounted.
	public const int ACTION_IDLE = 0;
	public const int ACTION_WALK = 1;
	public const int ACTION_RUN = 2;
	public const int ACTION_ATTACK = 3;
	public const int ACTION_MAGIC = 4;
	public const int ACTION_INJURY = 5;
	public const int ACTION_DEAD = 7;
	public const int ACTION_MOUNT_IDLE = 8;
	public const int ACTION_MOUNT_MOVE = 9;

	public int Action;
	public int mCurrentDir;

	public int Direction
	{
		get { return mCurrentDir; }
		set { mCurrentDir = value & 7; }
	}
}
