/*
 * Holds the definition of one item type: its base attribute ranges, wear needs and bonus entries.
 * It also sorts a type id into kinds, where the kind is the id divided by 10000 with integer
 * division. The static tests and GetEquipPosition need only the id. GetInterItemName joins this
 * definition's name with a held InterItem's strengthen level.
 */
using System.Collections.Generic;

namespace InterMsg
{
	/// <summary>
	/// The definition of an item type.
	/// </summary>
	public class InterItemDef
	{
		public int mResourceID;
		public int mTypeID;
		//套装为100000+套装id,灵魂锁链为1000-1999
		public int SubType;
		public string mName = "";
		public string mDesp2 = "";
		public int mDC;
		public int mDCMax;
		public int mMC;
		public int mMCMax;
		public int mSC;
		public int mSCMax;
		public int mAC;
		public int mACMax;
		public int mMAC;
		public int mMACMax;
		public int mLuck;
		public int mCurse;
		public int mMaxHp;
		public int mMaxMp;
		public int mMaxHpPres;
		public int mMaxMpPres;
		public int mAccuracy;
		public int mDodge;
		public int mAntiMagic;
		public int mAntiPoison;
		public int mHpRecover;
		public int mMpRecover;
		public int mPoisonRecover;
		//附加属性定义
		public List<InterItemPlusDef> mPlusA = new List<InterItemPlusDef>();
		public string mDesp = "";
		public int mIconID;
		//角色预览用的内观id
		public int mInnerID;
		public int mQuality;
		//地上物品名字颜色,0为默认
		public int mColor;
		//1可放快捷栏 2可批量使用 3两者都可
		public int mDoAction;
		public int mDurationMax;
		public int mPrice;
		//穿戴条件: 职业(0不限), 等级, 转生等级
		public int mNeedType;
		public int mNeedParam;
		public int mNeedParam2;

		//类型id的万位以上是种类: 2武器 3衣服 ... 11, 12和31, 19-24次元装备, 42时装武器 43时装衣服
		public static bool IsEquipment(int typeId)
		{
			// Kinds 2 through 11 inclusive pass, so 119999 is equipment but 120000 (kind 12) and
			// 19999 (kind 1) are not.
			return typeId / 10000 >= 2 && typeId / 10000 <= 11;
		}

		public static bool IsMagicEquipment(int typeId)
		{
			return typeId / 10000 == 12 || typeId / 10000 == 31;
		}

		public static bool IsGemStone(int typeId)
		{
			return typeId / 10000 == 13;
		}

		public static bool IsYuanShenEquip(int typeId)
		{
			return typeId / 10000 >= 19 && typeId / 10000 <= 24;
		}

		public static bool IsWeapon(int typeId)
		{
			return typeId / 10000 == 2;
		}

		public static bool IsfashionWeapon(int typeId)
		{
			return typeId / 10000 == 42;
		}

		public static bool IsfashionCloth(int typeId)
		{
			return typeId / 10000 == 43;
		}

		public static bool IsCloth(int typeId)
		{
			return typeId / 10000 == 3;
		}

		public static bool IsWingEquip(int typeId)
		{
			return typeId / 10000 == 64;
		}

		//药品的种类为0(类型id小于10000)
		public static bool IsDrug(int typeId)
		{
			// Integer division truncates toward zero, so 0 and ids from -9999 to -1 also give kind
			// 0; the typeId > 0 test leaves only 1 to 9999.
			return typeId > 0 && typeId / 10000 == 0;
		}

		//消耗品:药品和种类1的道具
		public static bool IsDissipative(int typeId)
		{
			// Any negative kind is also at most 1, so typeId > 0 is what shuts out every id at or
			// below 0; 1 to 19999 pass.
			return typeId > 0 && typeId / 10000 <= 1;
		}

		//物品的名字,强化过的装备带+强化等级
		public string GetInterItemName(InterItem it)
		{
			// A null item or a strengthen level of 0 or below gives the bare name; level 5 gives
			// the name followed by +5.
			if (it != null && it.mUpgradeCount > 0)
			{
				return mName + "+" + it.mUpgradeCount;
			}
			return mName;
		}

		/// <summary>
		/// The equip slot of a type: -(kind * 2), so 30012 goes to -6. Kinds 5 and 6 have two slots
		/// and this gives the first (-10, -12).
		/// </summary>
		public static int GetEquipPosition(int typeId)
		{
			// Ids below 10000 are kind 0 and give position 0.
			return -(typeId / 10000 * 2);
		}
	}
}
