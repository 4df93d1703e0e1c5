namespace InterMsg
{
	/// <summary>
	/// 灵魂锁链激活条件: the soul-chain piece worn in equip position selfPos names, in needName, what
	/// activates it.
	/// </summary>
	public class LingHunSuoLianDef
	{
		public int selfPos;
		public string needName;
	}
}
