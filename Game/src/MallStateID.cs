/// <summary>
/// Values of DisplayMap.mMallState. Mall keeps 0 for the shop NPC's mall, 1 for another NPC's shop
/// and 2 for the guild shop (Mall.MallState with no shop data).
/// </summary>
public class MallStateID
{
	public const int CommerceNpcMall = 2;
}
