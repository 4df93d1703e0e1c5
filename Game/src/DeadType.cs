/// <summary>
/// Values of InterGhost.mDead: 0 is alive, above 0 dead.
/// </summary>
public enum DeadType
{
	Alive = 0,
}
