namespace InterMsg
{
	/// <summary>
	/// One item a character holds or wears (a negative position is an equip slot), with what its
	/// own roll adds to its type's definition.
	/// </summary>
	public class InterItem
	{
		public int mTypeID;
		public int mPosition;
		//强化等级
		public int mUpgradeCount;
		public int mItemFlags;
		public int mLevel;
		public int mItemlevel;
		//洗炼,主角用mWashPray*,其他玩家用washpray*
		public int mWashPrayflags;
		public int mWashPrayAdd;
		public int washprayflags;
		public int washprayadd;
		//极品属性
		public int mAddDC;
		public int mAddMC;
		public int mAddSC;
		public int mAddAC;
		public int mAddMAC;
		public int mAddHp;
		public int mAddMp;
		//升级属性
		public int mUpdDC;
		public int mUpdMC;
		public int mUpdSC;
		public int mUpdAC;
		public int mUpdMAC;
		public int mLuck;
		public int mPAccuracy;
		public int mPDodge;
		public int mCritRate;
		public int mComat_effectiveness;
		//灵魂锁链
		public int rankAttrFlag;
		public int rankValue;
		public int activeFlag;
		//耐久
		public int mDuration;
		public int mDuraMax;
		//叠加数量
		public int mZipNum;
		public int mSubType;
	}
}
