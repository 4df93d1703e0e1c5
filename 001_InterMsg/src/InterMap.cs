using System.Collections.Generic;

namespace InterMsg
{
	/// <summary>
	/// The map the player is on and the objects on it.
	/// </summary>
	public class InterMap
	{
		//key是id的十进制字符串
		public Dictionary<string, InterGhost> mGhosts = new Dictionary<string, InterGhost>();
		//查看过装备的其他玩家: id -> 玩家
		public Dictionary<uint, InterGhost> mMiniGhosts = new Dictionary<uint, InterGhost>();
	}
}
