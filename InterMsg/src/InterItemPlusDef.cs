using System;
using System.Reflection;

namespace InterMsg
{
	/// <summary>
	/// One bonus (plus) attribute entry of an item type and the condition that opens it.
	/// </summary>
	public class InterItemPlusDef : IComparable<InterItemPlusDef>
	{
		public int mItemPlusDef;
		public int mItemTypeID;
		public int mNeedType;
		public int mNeedParam1;
		public int mNeedParam2;
		public int mNeedParam3;
		public int mNeedParam4;
		public int mNeedParam5;
		public int mAC;
		public int mACMax;
		public int mMAC;
		public int mMACMax;
		public int mDC;
		public int mDCMax;
		public int mMC;
		public int mMCMax;
		public int mSC;
		public int mSCMax;
		public int mLuck;
		public int mCurse;
		public int Accuracy;
		public int Dodge;
		public int mCriteRate;
		public int AntiMagic;
		public int AntiPosion;
		public int HpRecover;
		public int MpRecover;
		public int XixueProb;
		public int XixuePres;
		public int FantanProb;
		public int FantanPres;
		public int MaxHP;
		public int MaxMP;
		public int MaxHPPres;
		public int MaxMPPres;
		public int mComatEffectiveness;

		/// <summary>
		/// The value of the attribute field with this name; 0 for a name that is no field.
		/// </summary>
		public int GetAttr(string name)
		{
			FieldInfo field = typeof(InterItemPlusDef).GetField(name);
			if (field == null || field.FieldType != typeof(int))
			{
				return 0;
			}
			return (int)field.GetValue(this);
		}

		/// <summary>
		/// Tip order: by need type, then by the threshold it names, then by definition id.
		/// </summary>
		public int CompareTo(InterItemPlusDef other)
		{
			if (mNeedType != other.mNeedType)
			{
				return mNeedType.CompareTo(other.mNeedType);
			}
			if (mNeedParam1 != other.mNeedParam1)
			{
				return mNeedParam1.CompareTo(other.mNeedParam1);
			}
			return mItemPlusDef.CompareTo(other.mItemPlusDef);
		}
	}
}
