using System.Collections.Generic;

namespace InterMsg
{
	/// <summary>
	/// The player's own character: a ghost with its achievements, friends, items and titles.
	/// </summary>
	public class InterCharacter : InterGhost
	{
		public Dictionary<object, object> mAchAttrib = new Dictionary<object, object>();
		public Dictionary<object, object> mAchList = new Dictionary<object, object>();
		public Dictionary<object, object> mFriends = new Dictionary<object, object>();
		//位置 -> InterItem
		public Dictionary<object, object> mItems = new Dictionary<object, object>();
		public Dictionary<object, object> mTitleAttributeDic = new Dictionary<object, object>();
		public int mMaxMp;
		//职业 100/101/102
		public int mJob;
		//性别 200/201
		public int mGender;
		//战斗力
		public int mAllce;
		//攻击模式,100起
		public int mAttackMode;
		//仓库扩充的格子数
		public int mDepotSlotAdd;
		public int mGameMoneyBind;
		public int mVCoin;
		public int mVCoinBind;
		//登录时服务器的时间(秒)
		public int mLoadtime;
		//交易对象,没有交易时为空串
		public string mTradeTarget = string.Empty;
		//队长的名字,没有队伍时为空串
		public string mTeamLeader = string.Empty;
		//队员,按队伍顺序: {name, job, level, online, hp, maxhp}
		public List<Dictionary<object, object>> mTeamMembers = new List<Dictionary<object, object>>();
	}
}
