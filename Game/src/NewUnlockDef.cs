/// <summary>
/// A function that opens at a level: the level, its name and its text.
/// </summary>
public class NewUnlockDef
{
	public int mLevel;
	public string mName;
	public string mDesp;
}
