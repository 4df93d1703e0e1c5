using System.Collections.Generic;

namespace InterMsg
{
	/// <summary>
	/// An object on the map (player, monster, NPC) as the server describes it.
	/// </summary>
	public class InterGhost
	{
		public uint mID;
		public int mType;
		public string mName = "";
		public int mCloth;
		public int mWeapon;
		public int mHair;
		//翅膀和坐骑作为out参数使用,必须是字段
		public int mWing;
		public int mMount;
		public int mX;
		public int mY;
		public int mDir;
		public int mHp;
		public int mMaxHp;
		public int mShowFlags;
		public int mTeXiao;
		public int mEquipEffect;
		public int mNameHeight;
		//三个称号位
		public short[] mUsedTitles = new short[3];
		public bool mSpecialMonster;
		public int mGhostJob;
		public int mGhostGender;
		public int mZhanShenSpecial;
		public int mLevel;
		//穿戴的物品: 装备位 -> InterItem
		public Dictionary<object, object> mInfoItems = new Dictionary<object, object>();
		//称号id -> 称号数据
		public Dictionary<int, object> mTitleDic = new Dictionary<int, object>();
		//转生等级
		public int mRebornLevel;
		//大于0为死亡
		public int mDead;
		public int mNameColor;
		//Npc头顶标志: 1可接任务, 10可交任务
		public int mNpcShowFlags;
		public int mVip;
		public int mGameMoney;
		//行会贡献值
		public int MemberDonation;
		//状态id -> InterStatus
		public Dictionary<object, object> mStatus = new Dictionary<object, object>();
	}
}
