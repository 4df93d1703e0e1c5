using System.Collections.Generic;

namespace InterMsg
{
	/// <summary>
	/// 灵魂锁链最大值: for a soul-chain group and attribute code, the highest value per equip position.
	/// </summary>
	public class LingHunSuoLianMaxDef
	{
		public int group;
		public int flag;
		public Dictionary<int, int> valueDic = new Dictionary<int, int>();
	}
}
