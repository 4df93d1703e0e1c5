using System;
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
		public string mMap_ID = "";
		public string mName = "";
		//地图资源文件
		public string mMapFile = "";
		public int mWeather;
		//1为禁止骑乘
		public int mNotmount;
		//非0为本地图自动复活
		public int mOptionAutoAlive;
		//安全区: 中心x, 中心y, 范围(格)
		public List<int[]> mSafeArea = new List<int[]>();

		public bool IsInSafeArea(int x, int y)
		{
			lock (mSafeArea)
			{
				foreach (int[] area in mSafeArea)
				{
					if (Math.Abs(x - area[0]) <= area[2] && Math.Abs(y - area[1]) <= area[2])
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
