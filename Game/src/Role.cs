/// <summary>
/// States used with the role's shops. In ZHAOSHANG (DisplayMap.mMallState 1, another NPC's shop)
/// the shop window takes the NPC's name.
/// </summary>
public class Role
{
	public enum HefuState
	{
		ZHAOSHANG = 1,
	}
}
