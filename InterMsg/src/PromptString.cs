/*
 * Holds the fixed texts of the item tips and a table from style keys to RRGGBB colour strings. The
 * table starts empty, so a lookup finds no colour until InitTipsColor runs; that method fills a
 * new dictionary and only then assigns it to mTipsColor. The two style key fields are keys in that
 * table, so their values decide where those two colours are stored.
 */
using System.Collections.Generic;

namespace InterMsg
{
	/// <summary>
	/// Texts and colours of the item tips. InitTipsColor fills the style key to colour table that
	/// the tip text is coloured from.
	/// </summary>
	public static class PromptString
	{
		//样式key,颜色在mTipsColor里
		public static string cColorValueAdv = "i_value_adv";
		public static string cColorValueBaseNew = "i_value_base_new";

		//物品提示的属性名
		public static string cItemTipDC = "物攻";
		public static string cItemTipMC = "魔攻";
		public static string cItemTipSC = "道攻";
		public static string cItemTipAC = "物理防御";
		public static string cItemTipMAC = "魔法防御";
		public static string cItemTipMaxDC = "最大物攻";
		public static string cItemTipMaxMC = "最大魔攻";
		public static string cItemTipMaxSC = "最大道攻";
		public static string cItemTipMaxAC = "最大物理防御";
		public static string cItemTipMaxMAC = "最大魔法防御";
		//强化提示按这两个值区分生命和魔法
		public static string cItemTipMaxHp = "生命上限";
		public static string cItemTipMaxMp = "魔法上限";
		public static string cItemTipLuck = "幸运";
		public static string cItemTipUnluck = "诅咒";
		public static string cItemTipAcc = "准确";
		public static string cItemTipDodge = "敏捷";
		public static string cItemCriteRate = "暴击";
		public static string cItemTipMDodge = "魔法躲避";
		public static string cItemTipPosionDodge = "中毒躲避";
		public static string cItemTipHpRecover = "生命恢复";
		public static string cItemTipMPRecover = "魔法恢复";
		public static string cItemTipPosionRecover = "中毒恢复";
		public static string cItemTipPower = "战斗力";
		public static string cItemTipAddProp = "极品属性";
		public static string cItemTipVampire = "吸血";
		public static string cItemTipVampireTrigger = "吸血几率";

		//死亡时本地图自动复活的提示
		public static string cRecverAutoRelive = "本地图死亡后将自动复活";

		//样式key -> 颜色(RRGGBB)
		public static Dictionary<string, string> mTipsColor = new Dictionary<string, string>();

		/// <summary>
		/// Each call builds the whole table anew. Keys that other code added to mTipsColor are
		/// lost, and calling it again gives the same table.
		/// </summary>
		public static void InitTipsColor()
		{
			Dictionary<string, string> colors = new Dictionary<string, string>();
			colors["i_name"] = "ffffff";
			colors["i_domain_adv"] = "c8b693";
			colors["i_domain_plus_fail"] = "7f7f7f";
			colors["i_domain_plus_succ"] = "3bd5f6";
			colors["i_title_jiping"] = "f29e0e";
			colors["i_title_plus_fail"] = "7f7f7f";
			colors["i_title_plus_succ"] = "3bd5f6";
			colors["i_value_add"] = "00ff00";
			colors["i_value_base"] = "ffffff";
			colors["i_value_jiping"] = "f29e0e";
			colors["i_value_plus_fail"] = "7f7f7f";
			colors["i_value_plus_succ"] = "3bd5f6";
			colors["i_value_upgrade"] = "ff66ff";
			colors["i_need_ok"] = "ffffff";
			colors["i_need_fail"] = "ff0000";
			colors["i_gray"] = "7f7f7f";
			// These two keys are read from the static fields when the method runs, so reassigning
			// a field beforehand stores the colour under the new key. If a field's value equals
			// one of the literal keys above, the indexer overwrites that entry.
			colors[cColorValueAdv] = "e8d8a8";
			colors[cColorValueBaseNew] = "ffffff";
			//整表替换,读的线程不会看到一半的表
			mTipsColor = colors;
		}
	}
}
