/*
 * Builds the markup text of equipment tooltips (set bonuses, extra stat lines, conditional bonus
 * entries and per-level strengthen gains) and parses the server messages that fill the tables
 * those builders read. The net* handlers store item definitions, set descriptions, equip-window
 * gains and strengthen tables under locks, and the tip_make_* methods later read them, so a
 * tooltip built before its data has arrived comes out empty or partial. Each fragment is wrapped
 * by makespan with a style name, and lines are joined with "<br>". For the set tooltip, a target
 * id equal to the main character's id or -1 means the player's own gear, and any other value is
 * looked up in mMap.mMiniGhosts. tip_make_equip_plus_all_AF instead takes its target as a job id.
 */
using System;
using System.Collections.Generic;

namespace InterMsg
{
    public partial class InterClient
    {
        /// <summary>
        /// Builds the set block of a tooltip. It counts how many pieces of this item's set the
        /// inspected character wears, then writes a header, an optional piece list for fashion
        /// items, and one line per attribute of every tier, styled by whether that tier's piece
        /// count is reached.
        /// </summary>
        private string tip_make_equip_suit(InterItemDef itemDef, int targetId)
        {
            // Empty is the result whenever the set or the inspected player is unknown, so callers
            // can append it without checking.
            string content = "";

            Dictionary<String, Object> suitSetInfo;
            Dictionary<String, Object> suitParam;
            List<int> iValue;
            // Marks attributes whose stored value is shown as a percentage after division by 10;
            // it is reset for every attribute.
            bool bHavePresAttrib = false;

            int iEquipCount = 0;
            // Equipment position keys scanned when counting set pieces. Its first fourteen entries
            // are the same keys HasDressEquip scans; the rest extend the count to further
            // positions.
            int[] suit_equip_pos_list = { -4, -6, -8, -10, -11, -12, -13, -14, -18, -20, -22, -24, -84, -86, -38, -39, -40, -41, -42, -44, -46, -48, -122, -124, -126, -128 };
            string lineStyle = "";
            String attribLabel = "";

            // Set ids are the item's SubType offset by 100000, e.g. SubType 100012 gives set 12,
            // which is the key netNotifySuitSetDesp stored.
            int i_suit_id = itemDef.SubType - 100000;

            if (!mSuitSetDesp.ContainsKey(i_suit_id))
                return content;

            suitSetInfo = (Dictionary<String, Object>)mSuitSetDesp[i_suit_id];
            int main_ghost_sex = -1;
            if (targetId == mMainCharacter.mID || targetId == -1)
            {
                //说明1：
                //targetId = -1的情况是客户端打开的是正在使用的装备
                //targetId为正数的情况的时候是打开的其它玩家身上的装备（比如组队的时候打开其它玩家身上穿的装备）
                main_ghost_sex = mMainCharacter.mGhostGender;
                // A piece counts when the definition of the worn item has the same SubType as the
                // shown item, so any item of the same set counts, not only this exact type.
                for (int pos = 0; pos < suit_equip_pos_list.Length; pos++)
                {
                    if (!mMainCharacter.mItems.ContainsKey(suit_equip_pos_list[pos]))
                        continue;
                    InterItem itemSuit = (InterItem)mMainCharacter.mItems[suit_equip_pos_list[pos]];
                    if (mItemDesp2[itemSuit.mTypeID].SubType == itemDef.SubType)
                        iEquipCount++;
                }
            }
            else
            {
                // Keys of mMiniGhosts are uint, so the int target id is cast before lookup.
                if (!mMap.mMiniGhosts.ContainsKey((uint)targetId))
                {
                    return content;
                }
                main_ghost_sex = mMap.mMiniGhosts[(uint)targetId].mGhostGender;
                for (int pos = 0; pos < suit_equip_pos_list.Length; pos++)
                {
                    if (!mMap.mMiniGhosts[(uint)targetId].mInfoItems.ContainsKey(suit_equip_pos_list[pos]))
                        continue;
                    InterItem itemSuit = (InterItem)mMap.mMiniGhosts[(uint)targetId].mInfoItems[suit_equip_pos_list[pos]];
                    if (mItemDesp2[itemSuit.mTypeID].SubType == itemDef.SubType)
                        iEquipCount++;
                }
            }

            // Fashion clothes and weapons get a counter in the header, e.g. set name "X" with 2
            // pieces worn and iAllSetNum 5 gives "[X 2/5]<br>"; other items show only the name.
            if (InterItemDef.IsfashionCloth(itemDef.mTypeID) == true || InterItemDef.IsfashionWeapon(itemDef.mTypeID) == true)
            {
                content = content + "[" + suitSetInfo["name"] + " " + iEquipCount + "/" + suitSetInfo["iAllSetNum"] +"]<br>";
            }
            else
                content = content + suitSetInfo["name"] + "<br>";

            int iequipSize = (int)suitSetInfo["equipSize"];
            // Type ids of every piece of the set, in the order they arrived from the server.
            List<int> equipIDList = (List<int>)suitSetInfo["equipIDList"];

            if (InterItemDef.IsfashionCloth(itemDef.mTypeID) == true || InterItemDef.IsfashionWeapon(itemDef.mTypeID) == true)
            {
                // Each piece goes through build_suit_equip_item, which may drop pieces of the
                // other sex and styles the rest by whether the target wears that exact type.
                foreach (int id in equipIDList)
                {
                    content += build_suit_equip_item(targetId, id, main_ghost_sex);
                }
            }

            // Each tier is one entry of paramlist; a tier is active when its suitNum is at most
            // iEquipCount, e.g. suitNum 3 with 2 pieces worn is shown gray.
            for (int i = 0; i < (int)suitSetInfo["iSize"]; i++)
            {
                suitParam = ((List<Dictionary<string, object>>)suitSetInfo["paramlist"])[i];
                iValue = (List<int>)suitParam["iValue"];
                // strAttribs is a colon-separated key list whose j-th key pairs with iValue[j];
                // empty entries are dropped, so "dc::mc" yields two keys. The list must hold at
                // least "size" keys or attribKeys[j] throws IndexOutOfRangeException.
                String[] attribKeys = ((string)suitParam["strAttribs"]).Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (InterItemDef.IsfashionCloth(itemDef.mTypeID) == true || InterItemDef.IsfashionWeapon(itemDef.mTypeID) == true)
                {
                    lineStyle = ((int)suitParam["suitNum"] <= iEquipCount) ? "i_need_fail" : "i_gray";
                }
                else
                {
                    lineStyle = ((int)suitParam["suitNum"] <= iEquipCount) ? "i_need_ok" : "i_gray";

                }
                for (int j = 0; j < (int)suitParam["size"]; j++)
                {
                    bHavePresAttrib = false;
                    // Each known key picks its display label; keys that set bHavePresAttrib have
                    // their value divided by 10 and shown with "%".
                    switch (attribKeys[j])
                    {
                        case "dc":
                            attribLabel = PromptString.cItemTipDC;
                            break;
                        case "mdc":
                            attribLabel = PromptString.cItemTipMaxDC;
                            break;
                        case "mc":
                            attribLabel = PromptString.cItemTipMC;
                            break;
                        case "mmc":
                            attribLabel = PromptString.cItemTipMaxMC;
                            break;
                        case "sc":
                            attribLabel = PromptString.cItemTipSC;
                            break;
                        case "msc":
                            attribLabel = PromptString.cItemTipMaxSC;
                            break;
                        case "hp":
                            attribLabel = PromptString.cItemTipMaxHp;
                            break;
                        case "mp":
                            attribLabel = PromptString.cItemTipMaxMp;
                            break;
                        case "ac":
                            attribLabel = PromptString.cItemTipAC;
                            break;
                        case "acm":
                            attribLabel = PromptString.cItemTipMaxAC;
                            break;
                        case "mac":
                            attribLabel = PromptString.cItemTipMAC;
                            break;
                        case "macm":
                            attribLabel = PromptString.cItemTipMaxMAC;
                            break;
                        case "luck":
                            attribLabel = PromptString.cItemTipLuck;
                            break;
                        case "cr":
                            attribLabel = PromptString.cItemCriteRate;
                            bHavePresAttrib = true;
                            break;
                        case "acc":
                            attribLabel = PromptString.cItemTipAcc;
                            break;
                        case "dod":
                            attribLabel = PromptString.cItemTipDodge;
                            break;
                        case "xxb":
                            attribLabel = PromptString.cItemTipVampireTrigger;
                            bHavePresAttrib = true;
                            break;
                        case "xxs":
                            attribLabel = PromptString.cItemTipVampire;
                            bHavePresAttrib = true;
                            break;
                        case "MDC_pres":
                            attribLabel = "最大物攻";
                            bHavePresAttrib = true;
                            break;
                        case "MMC_pres":
                            attribLabel = "最大魔攻";
                            bHavePresAttrib = true;
                            break;
                        case "MSC_pres":
                            attribLabel = "最大道攻";
                            bHavePresAttrib = true;
                            break;
                    }
                    
                    // Activated or not activated tag closing the fashion line; the non-fashion
                    // lines carry the state only through lineStyle.
                    String post = ((int)suitParam["suitNum"] <= iEquipCount) ? "已激活)" : "未激活)";

                    if (InterItemDef.IsfashionCloth(itemDef.mTypeID) == true || InterItemDef.IsfashionWeapon(itemDef.mTypeID) == true)
                    {
                        // Integer division truncates, e.g. a stored 55 shows as "+5%".
                        if (bHavePresAttrib)
                            content = content + makespan(lineStyle, "(套装属性:" + attribLabel + "+" + iValue[j] / 10 + "%" + post);
                        else
                            content = content + makespan(lineStyle, "(套装属性:" + attribLabel + "+" + iValue[j] + post);
                    }
                    else 
                    {
                        // Non-fashion lines lead with the tier's piece count, e.g. suitNum 3,
                        // label L and value 12 give "(3件) L +12".
                        if (bHavePresAttrib)
                            content = content + makespan(lineStyle, "(" + suitParam["suitNum"] + "件) " + attribLabel + " +" + iValue[j] / 10 + "%");
                        else
                            content = content + makespan(lineStyle, "(" + suitParam["suitNum"] + "件) " + attribLabel + " +" + iValue[j]);

                    }
                    content = content + "<br>";
                }

            }
            // Drops the separator after the last line, which is four characters long, so the block
            // does not end in an empty line.
            if (content.EndsWith("<br>"))
            {
                content = content.Substring(0, content.Length - 4);
            }

            return content;
        }

        /// <summary>
        /// Returns one piece line for the set list, or an empty string when
        /// CheckNeedToBuildSuitEquip rejects the piece for the given sex.
        /// </summary>
        private string build_suit_equip_item(int targetId, int equipTypeID, int sex)
        {
            string line = "";

            if (CheckNeedToBuildSuitEquip(equipTypeID, sex))
            {
                InterItemDef itemDef = mItemDesp2[equipTypeID];
                // The style depends on HasDressEquip, which matches the exact type id, not the
                // set's SubType.
                String rule = HasDressEquip(targetId, itemDef) ? "i_need_fail" : "i_gray";

                line = makespan(rule, itemDef.mName) + "<br>";
            }

            return line;
        }

        /// <summary>
        /// Tells whether the target wears an item of exactly this type id, scanning fourteen
        /// position keys. An unknown other player gives false.
        /// </summary>
        private Boolean HasDressEquip(int targetId, InterItemDef itemDef)
        {
            int[] equip_pos_list = { -4, -6, -8, -10, -11, -12, -13, -14, -18, -20, -22, -24, -84, -86 };
            if (targetId == mMainCharacter.mID || targetId == -1)
            {
                for (int i = 0; i < equip_pos_list.Length; i++)
                {
                    int equip_pos = equip_pos_list[i];
                    if (mMainCharacter.mItems.ContainsKey(equip_pos))
                    {
                        InterItem item = (InterItem)mMainCharacter.mItems[equip_pos];
                        if (item.mTypeID == itemDef.mTypeID)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                if (!mMap.mMiniGhosts.ContainsKey((uint)targetId))
                {
                    return false;
                }

                for (int i = 0; i < equip_pos_list.Length; i++)
                {
                    int equip_pos = equip_pos_list[i];
                    if (mMap.mMiniGhosts[(uint)targetId].mInfoItems.ContainsKey(equip_pos))
                    {
                        InterItem item = (InterItem)mMap.mMiniGhosts[(uint)targetId].mInfoItems[equip_pos];
                        if (item.mTypeID == itemDef.mTypeID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Type ids in the two ranges tested here are shown only when CheckIsSexCloth accepts them
        /// for the given sex; every id outside those ranges is always shown.
        /// </summary>
        private Boolean CheckNeedToBuildSuitEquip(int equipTypeID, int sex)
        {
            //人衣服或武器
            if (30000 <= equipTypeID && equipTypeID <= 39999 || 430000 <= equipTypeID && equipTypeID <= 439999)
            {
                if (CheckIsSexCloth(equipTypeID, sex))
                {
                    return true;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sex 200 accepts the lower half of each range (30000–34999, 430000–434999) and sex 201
        /// the upper half (35000–39999, 435000–439999). Any other sex value returns false, so such
        /// a character sees no piece from those ranges. For example, type 36000 with sex 200 gives
        /// false.
        /// </summary>
        private Boolean CheckIsSexCloth(int typeID, int sex)
        {
            //男
            if (sex == 200)
            {
                //衣服
                if (30000 <= typeID && typeID <= 34999 || 430000 <= typeID && typeID <= 434999)
                {
                    return true;
                }
            }

            //女
            if (sex == 201)
            {
                //衣服
                if (35000 <= typeID && typeID <= 39999 || 435000 <= typeID && typeID <= 439999)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// One extra-stat line, e.g. value 3 and label L give "+3 L"; zero or negative values give
        /// an empty string, which the caller treats as no line.
        /// </summary>
        private string tip_make_equip_jiping_base(string domain,int _value)
        {
            string context = "";
            if (_value > 0)
                context = makespan("i_value_jiping", "+" + _value + " " + domain);
            return context;
        }

        /// <summary>
        /// Collects the item's extra stats (max AC, MAC, DC, MC, SC, HP, MP in that order). A
        /// separator is added only between non-empty lines, and the title is prepended only when at
        /// least one line exists, so an item without extras yields an empty string.
        /// </summary>
        private string tip_make_equip_jiping(InterItem item, InterItemDef item_define)
        {
            string content = "";
            string tip = "";
            tip = tip_make_equip_jiping_base(PromptString.cItemTipMaxAC, item.mAddAC);
            if (tip.Length > 0)
            {
                if (content.Length > 0)
                    content += "<br>";
                content += tip;
            }
            tip = tip_make_equip_jiping_base(PromptString.cItemTipMaxMAC, item.mAddMAC);
            if (tip.Length > 0)
            {
                if (content.Length > 0)
                    content += "<br>";
                content += tip;
            }
            tip = tip_make_equip_jiping_base(PromptString.cItemTipMaxDC, item.mAddDC);
            if (tip.Length > 0)
            {
                if (content.Length > 0)
                    content += "<br>";
                content += tip;
            }
            tip = tip_make_equip_jiping_base(PromptString.cItemTipMaxMC, item.mAddMC);
            if (tip.Length > 0)
            {
                if (content.Length > 0)
                    content += "<br>";
                content += tip;
            }
            tip = tip_make_equip_jiping_base(PromptString.cItemTipMaxSC, item.mAddSC);
            if (tip.Length > 0)
            {
                if (content.Length > 0)
                    content += "<br>";
                content += tip;
            }
            // HP and MP use literal labels rather than PromptString entries.
            tip = tip_make_equip_jiping_base("最大生命值", item.mAddHp);
            if (tip.Length > 0)
            {
                if (content.Length > 0)
                    content += "<br>";
                content += tip;
            }
            tip = tip_make_equip_jiping_base("最大魔法值", item.mAddMp);
            if (tip.Length > 0)
            {
                if (content.Length > 0)
                    content += "<br>";
                content += tip;
            }
            if (content.Length > 0)
            {
                content = makespan("i_title_jiping", PromptString.cItemTipAddProp) + "<br>" + content;
            }
            return content;
        }

        /// <summary>
        /// Same shape as the extra-stat line but in the upgrade style; used by
        /// tip_make_upgrade_activate for each upgraded maximum.
        /// </summary>
        private string tip_make_equip_upgrade_base(string domain, int _value)
        {
            string context = "";
            if (_value > 0)
                context = makespan("i_value_upgrade", "+" + _value + " " + domain);
            return context;
        }

        /// <summary>
        /// One single-value bonus line: "domain:" followed by the value and unit, in success styles
        /// when need_ok is 1 and fail styles otherwise. Values of zero or less give an empty
        /// string.
        /// </summary>
        private string tip_make_equip_plus_attr(string domain, int _value, int need_ok, string unit = "")
        {
            string context = "";
            if (_value > 0)
            {
                if (1 == need_ok)
                {
                    context = makespan("i_domain_plus_succ", domain + ":") + makespan("i_value_plus_succ", _value + unit);
                }
                else
                {
                    context = makespan("i_domain_plus_fail", domain + ":") + makespan("i_value_plus_fail", _value + unit);
                }
            }

            return context;
        }

        /// <summary>
        /// A range bonus "domain" then "value1-value2 unit", e.g. 2 and 5 give "2-5". Any non-zero
        /// value1, negative included, is shown; value1 of 0 hides the row even when value2 is
        /// positive. Unlike the single-value form, no colon is added after the domain.
        /// </summary>
        public string tip_make_equip_plus_attr2(string domain, int value1, int value2, int need_ok, string unit = "")
        {
            string context = "";
            if ((value1 > 0) || (value1 < 0))
            {
                if (1 == need_ok)
                {
                    context = makespan("i_domain_plus_succ", domain) + makespan("i_value_plus_succ", value1 + "-" + value2 + unit);
                }
                else
                {
                    context = makespan("i_domain_plus_fail", domain) + makespan("i_value_plus_fail", value1 + "-" + value2 + unit);
                }
            }

            return context;
        }

        /// <summary>
        /// Builds the lines of one conditional bonus entry. The condition label and its met state
        /// are computed once from mNeedType and prefixed to every attribute line. Each line starts
        /// with "&lt;br&gt;", so the result begins with a separator and the caller concatenates
        /// entries directly. A need type other than 201, 202 or 203 leaves need_ok at 0 and no
        /// label, so lines show in the fail style without a prefix.
        /// </summary>
        private string tip_make_equip_plus_one(InterItem item, InterItemDef item_define, InterItemPlusDef ipd)
        {
            string context = "";

            int need_ok = 0;
            string need1 = "";

            string need_text = "";

            switch (ipd.mNeedType)
            {
                case 201:
                    {
                        // The condition is the bit with value 8 in mItemFlags.
                        if ((item.mItemFlags & 8) != 0)
                        {
                            need_ok = 1;
                            need1 = "( 鉴定 ) ";
                            need_text += makespan("i_title_plus_succ", need1);
                        }
                        else
                        {
                            need1 = "(未鉴定) ";
                            need_text += makespan("i_title_plus_fail", need1);
                        }
                    }
                    break;
                case 202:
                    {
                        need1 = "(极品+" + ipd.mNeedParam1 + ") ";
                        // Only the five extra attack and defence stats are summed, HP and MP are
                        // not; e.g. 2+1+0+3+0 = 6 meets a threshold of 5.
                        if (item.mAddAC + item.mAddMAC + item.mAddDC + item.mAddMC + item.mAddSC >= ipd.mNeedParam1)
                        {
                            need_ok = 1;
                            need_text += makespan("i_title_plus_succ", need1);
                        }
                        else
                        {
                            need_text += makespan("i_title_plus_fail", need1);
                        }
                    }
                    break;
                case 203:
                    {
                        need1 = "(等级 " + ipd.mNeedParam1 + ") ";
                        // The level tested is the main character's, also when the item belongs to
                        // someone else.
                        if (mMainCharacter.mLevel >= ipd.mNeedParam1)
                        {
                            need_ok = 1;
                            need_text += makespan("i_title_plus_succ", need1);
                        }
                        else
                        {
                            need_text += makespan("i_title_plus_fail", need1);
                        }
                    }
                    break;
            }

            string tip = "";

            tip = tip_make_equip_plus_attr2(PromptString.cItemTipAC, ipd.mAC, ipd.mACMax, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr2(PromptString.cItemTipMAC, ipd.mMAC, ipd.mMACMax, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr2(PromptString.cItemTipDC, ipd.mDC, ipd.mDCMax, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr2(PromptString.cItemTipMC, ipd.mMC, ipd.mMCMax, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr2(PromptString.cItemTipSC, ipd.mSC, ipd.mSCMax, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr(PromptString.cItemTipLuck, ipd.mLuck, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr(PromptString.cItemTipUnluck, ipd.mCurse, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr(PromptString.cItemTipAcc, ipd.Accuracy, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr(PromptString.cItemTipDodge, ipd.Dodge, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            // Anti-magic is shown as a percentage of mMaxMagicAnti, computed in double and
            // truncated, e.g. 3 against 10 gives 30%.
            tip = tip_make_equip_plus_attr(PromptString.cItemTipMDodge, ((int)((double)ipd.AntiMagic / mMaxMagicAnti * 100)), need_ok, "%");
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            // Poison resistance is shown as ten percent per point, e.g. 2 gives 20%.
            tip = tip_make_equip_plus_attr(PromptString.cItemTipPosionDodge, ipd.AntiPosion * 10, need_ok, "%");
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr(PromptString.cItemTipMaxHp, ipd.MaxHP, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr(PromptString.cItemTipMaxMp, ipd.MaxMP, need_ok);
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            // The percentage HP and MP bonuses reuse the flat labels; only the "%" unit tells them
            // apart.
            tip = tip_make_equip_plus_attr(PromptString.cItemTipMaxHp, ipd.MaxHPPres, need_ok, "%");
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;
            tip = tip_make_equip_plus_attr(PromptString.cItemTipMaxMp, ipd.MaxMPPres, need_ok, "%");
            if (tip.Length > 0)
                context = context + "<br>" + need_text + tip;

            return context;
        }

        /// <summary>
        /// Decides whether a bonus entry currently applies. Type 200 compares the item's mLevel,
        /// 201 requires mItemlevel to equal the parameter exactly, 202 sums the five extra stats,
        /// 203 uses the main character's level; any other type is closed.
        /// </summary>
        private bool is_equip_plus_attr_open(InterItem item, InterItemDef item_define, InterItemPlusDef ipd)
        {
            switch (ipd.mNeedType)
            {
                case 200:
                    if (item.mLevel >= ipd.mNeedParam1)
                    {
                        return true;
                    }
                    return false;
                case 201:
                    if (item.mItemlevel == ipd.mNeedParam1)
                    {
                        return true;
                    }
                    return false;
                case 202:
                    if (item.mAddAC + item.mAddMAC + item.mAddDC + item.mAddMC + item.mAddSC >= ipd.mNeedParam1)
                    {
                        return true;
                    }
                    return false;
                case 203:
                    if (mMainCharacter.mLevel >= ipd.mNeedParam1)
                    {
                        return true;
                    }
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Sums one attribute over the entries that are open now, e.g. two open entries giving 4
        /// and 6 return 10; with none open the result is 0.
        /// </summary>
        private int get_equip_plus_attr(InterItem item, InterItemDef item_define, string att)
        {
            int value = 0;
            foreach (InterItemPlusDef ipd in item_define.mPlusA)
            {
                if (is_equip_plus_attr_open(item, item_define, ipd))
                {
                    value += ipd.GetAttr(att);
                }
            }
            return value;
        }

        /// <summary>
        /// Only worn items (negative position) get the per-level gain block. target == 0 uses the
        /// main character's job and equip window; otherwise target is taken as the job id and
        /// mTargetEquipWindow[target] is read.
        /// </summary>
        private string tip_make_equip_plus_all_AF(InterItem item, InterItemDef item_define, int Strengthenlevel, int target)
        {
            // Items not in a worn position (position zero or above) get no strengthen block.
            if (item.mPosition < 0)
            {
                int index = 0;
                int job_base = 0;
                int job = 100;
                if (target == 0)
                {
                    job = mMainCharacter.mJob;
                }
                else 
                {
                    job = target;
                }
                // Job 100, 101 and 102 map to base 100, 200 and 300. Any other job keeps base 0
                // and is rejected later by the table switch.
                if (job == 100)
                    job_base = 100;
                else if (job == 101)
                    job_base = 200;
                else if (job == 102)
                    job_base = 300;
                // The slot offset is added to the job base, e.g. job 101 with position -10 gives
                // index 203, the key netNotifyEquipWindow and netNotifyStrengthenDesp use. A worn
                // position absent from this chain keeps index equal to job_base.
                if (item.mPosition == -4)
                    index = job_base;
                else if (item.mPosition == -14)
                    index = job_base + 1;
                else if (item.mPosition == -6)
                    index = job_base + 2;
                else if (item.mPosition == -10)
                    index = job_base + 3;
                else if (item.mPosition == -11)
                    index = job_base + 4;
                else if (item.mPosition == -12)
                    index = job_base + 5;
                else if (item.mPosition == -13)
                    index = job_base + 6;
                else if (item.mPosition == -16)
                    index = job_base + 7;
                else if (item.mPosition == -18)
                    index = job_base + 8;
                else if (item.mPosition == -20)
                    index = job_base + 9;
                else if (item.mPosition == -22)
                    index = job_base + 10;
                else if (item.mPosition == -8)
                    index = job_base + 12;

                // Copies the one needed entry into a local dictionary, so the reads below do not
                // touch the shared map again.
                Dictionary<object, object> plusEquipWindow = new Dictionary<object, object>();
                if (target == 0)
                {
                    if (!mEquipWindow.ContainsKey(index))
                        return "";
                    lock (mEquipWindow)
                    {
                        plusEquipWindow[index] = mEquipWindow[index];
                    }
                }
                else
                {
                    // Target windows are keyed by job and then index, as
                    // netNotifyTargetEquipWindow stores them.
                    if (mTargetEquipWindow == null)
                        return "";
                    if (!mTargetEquipWindow.ContainsKey(target) || !mTargetEquipWindow[target].ContainsKey(index))
                    {
                        return "";
                    }
                    plusEquipWindow[index] = mTargetEquipWindow[target][index];
                }
                // The strengthen table is indexed directly, so netNotifyStrengthenDesp must
                // already have delivered this index, or the Dictionary indexer throws
                // KeyNotFoundException.
                Dictionary<int, int> strengthen_level;
                switch (job)
                {
                    case 100:
                        strengthen_level = SoldiersStrengthen[index];
                        break;
                    case 101:
                        strengthen_level = MasterStrengthen[index];
                        break;
                    case 102:
                        strengthen_level = PriestsStrengthen[index];
                        break;
                    default:
                        return "";
                }
                string tip;
                string content = "";
                tip = tip_make_equip_plus_LevelTip(PromptString.cItemTipAC, ((InterEquipWindow)plusEquipWindow[index]).mAddAC, ((InterEquipWindow)plusEquipWindow[index]).mAddACMax, Strengthenlevel, strengthen_level);
                if (tip.Length > 0)
                {
                    if (content.Length > 0)
                        content += "<br>";
                    content += tip;
                }
                tip = tip_make_equip_plus_LevelTip(PromptString.cItemTipMAC, ((InterEquipWindow)plusEquipWindow[index]).mAddMAC, ((InterEquipWindow)plusEquipWindow[index]).mAddMACMax, Strengthenlevel, strengthen_level);
                if (tip.Length > 0)
                {
                    if (content.Length > 0)
                        content += "<br>";
                    content += tip;
                }
                tip = tip_make_equip_plus_LevelTip(PromptString.cItemTipDC, ((InterEquipWindow)plusEquipWindow[index]).mAddDC, ((InterEquipWindow)plusEquipWindow[index]).mAddDCMax, Strengthenlevel, strengthen_level);
                if (tip.Length > 0)
                {
                    if (content.Length > 0)
                        content += "<br>";
                    content += tip;
                }
                tip = tip_make_equip_plus_LevelTip(PromptString.cItemTipMC, ((InterEquipWindow)plusEquipWindow[index]).mAddMC, ((InterEquipWindow)plusEquipWindow[index]).mAddMCMax, Strengthenlevel, strengthen_level);
                if (tip.Length > 0)
                {
                    if (content.Length > 0)
                        content += "<br>";
                    content += tip;
                }
                tip = tip_make_equip_plus_LevelTip(PromptString.cItemTipSC, ((InterEquipWindow)plusEquipWindow[index]).mAddSC, ((InterEquipWindow)plusEquipWindow[index]).mAddSCMax, Strengthenlevel, strengthen_level);
                if (tip.Length > 0)
                {
                    if (content.Length > 0)
                        content += "<br>";
                    content += tip;
                }
                // HP and MP pass -1 as max, which tip_make_equip_plus_LevelTip takes as the
                // single-value form.
                tip = tip_make_equip_plus_LevelTip(PromptString.cItemTipMaxHp, ((InterEquipWindow)plusEquipWindow[index]).mAddHp, -1, Strengthenlevel, strengthen_level);
                if (tip.Length > 0)
                {
                    if (content.Length > 0)
                        content += "<br>";
                    content += tip;
                }
                tip = tip_make_equip_plus_LevelTip(PromptString.cItemTipMaxMp, ((InterEquipWindow)plusEquipWindow[index]).mAddMp, -1, Strengthenlevel, strengthen_level);
                if (tip.Length > 0)
                {
                    if (content.Length > 0)
                        content += "<br>";
                    content += tip;
                }
                return content;
            }
            return "";
        }

        /// <summary>
        /// Builds one strengthen line for a stat. Nothing is returned unless min or max is
        /// positive. Then each key of param is a strengthen threshold: when Strengthenlevel reaches
        /// it the label uses the "i_name" style, otherwise the whole line uses the fail style. Each
        /// pass replaces need_text, so the returned line is the one built for the last key
        /// enumerated.
        /// </summary>
        private string tip_make_equip_plus_LevelTip(string domain, int min, int max, int Strengthenlevel, Dictionary<int, int> param)
        {
            string need_text = "";
            string rangeText = "";
            if (min > 0 || max > 0)
            {
                rangeText += makespan("i_value_base", min + "-");
                rangeText += makespan("i_value_base", max + "");
            }
            if (rangeText.Length == 0)
            {
                return rangeText;
            }
            // The HP and MP cap keys are single values and keep their own label. Otherwise min
            // == 0 selects the "max" wording.
            switch (domain)
            {
                case "生命上限":
                case "魔法上限":
                    domain = domain + "：";
                    break;
                default:
                    if (min == 0)
                    {
                        domain = "最大" + domain + "：";
                    }
                    else
                    {
                        domain = "最小" + domain + "：";
                    }
                    break;
            }
            // For example, param {5: 10, 10: 20}, Strengthenlevel 7, min 0, max 30: if 10 is
            // enumerated last, the result is the fail-styled "[强化+10] " label followed by "0+20".
            foreach (int i in param.Keys)
            {
                if (Strengthenlevel >= i)
                {
                    // The HP and MP form shows only the bonus followed by "&". Otherwise, with min
                    // 0 the bonus follows min, and with a non-zero min it precedes max.
                    if (max == -1)
                    {
                        need_text = makespan("i_name", "[强化+" + i.ToString() + "] " + domain)
                                    + param[i] + "&";

                    }
                    else if (min == 0)
                    {
                        need_text = makespan("i_name", "[强化+" + i.ToString() + "] " + domain)
                                    + min + "+" + param[i];
                    }
                    else
                    {
                        need_text = makespan("i_name", "[强化+" + i.ToString() + "] " + domain)
                                    + param[i] + "+" + max;
                    }
                }
                else if (max == -1)
                {
                    need_text = makespan("i_title_plus_fail", "[强化+" + i.ToString() + "] " + domain)
                                + param[i] + "&";
                }
                else if (min == 0)
                {
                    need_text = makespan("i_title_plus_fail", "[强化+" + i.ToString() + "] " + domain + min + "+" + param[i]);
                }
                else
                {
                    need_text = makespan("i_title_plus_fail", "[强化+" + i.ToString() + "] " + domain + param[i] + "+" + max);
                }
            }
            return need_text;
        }

        /// <summary>
        /// Renders every bonus entry of the definition: type 200 entries go through
        /// tip_make_upgrade_activate, all others through tip_make_equip_plus_one. Sort reorders the
        /// definition's own list in place, so later readers such as get_equip_plus_attr see the
        /// same order.
        /// </summary>
        private string tip_make_equip_plus_all(InterItem item, InterItemDef item_define)
        {
            string content = "";
            string tip;
            item_define.mPlusA.Sort();
            foreach (InterItemPlusDef ipd in item_define.mPlusA)
            {
                // Activate Value
                if (200 == ipd.mNeedType)
                {
                    tip = tip_make_upgrade_activate(item, item_define, ipd);
                }
                else
                {
                    tip = tip_make_equip_plus_one(item, item_define, ipd);
                }
                if (tip.Length > 0)
                {
                    content += tip;
                }
            }

            return content;
        }

        //强化加成表: 职业块(100/200/300)+装备位 -> 强化等级 -> 加成
        private Dictionary<int, Dictionary<int, int>> SoldiersStrengthen = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>
        /// Filled by netNotifyStrengthenDesp for indexes whose hundreds digit is 2.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> MasterStrengthen = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>
        /// Filled by netNotifyStrengthenDesp for indexes whose hundreds digit is 3.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> PriestsStrengthen = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// A bonus entry opened by upgrading (need type 200): the condition label, met once the
        /// item's level reaches mNeedParam1, then one line per upgraded maximum.
        /// </summary>
        private string tip_make_upgrade_activate(InterItem item, InterItemDef item_define, InterItemPlusDef ipd)
        {
            string context = "";
            string need1 = "(升级+" + ipd.mNeedParam1 + ") ";
            // The condition is evaluated by is_equip_plus_attr_open, which for type 200 compares
            // the item's mLevel with mNeedParam1.
            string need_text = is_equip_plus_attr_open(item, item_define, ipd) ? makespan("i_title_plus_succ", need1) : makespan("i_title_plus_fail", need1);
            string[] domains = { PromptString.cItemTipMaxAC, PromptString.cItemTipMaxMAC, PromptString.cItemTipMaxDC, PromptString.cItemTipMaxMC, PromptString.cItemTipMaxSC, PromptString.cItemTipMaxHp, PromptString.cItemTipMaxMp };
            // Values pair with domains by position, so both arrays must keep the same order and
            // length.
            int[] values = { ipd.mACMax, ipd.mMACMax, ipd.mDCMax, ipd.mMCMax, ipd.mSCMax, ipd.MaxHP, ipd.MaxMP };
            for (int i = 0; i < domains.Length; i++)
            {
                // Zero or negative maxima give no line, so an entry with no positive maximum
                // contributes an empty string.
                string tip = tip_make_equip_upgrade_base(domains[i], values[i]);
                if (tip.Length > 0)
                    context = context + "<br>" + need_text + tip;
            }
            return context;
        }

        /// <summary>
        /// An item type's definition: int typeid, int SubType, string name, string desp2, int
        /// resourceID, 23 ints of stats, then int iconID, innerID, quality, colour, doAction,
        /// durationMax, price, needType, needParam, needParam2 and string desp. It replaces any
        /// earlier definition of the type.
        /// </summary>
        private void netResItemDesp(ByteArray msg)
        {
            // Fields are read in wire order; reading one out of order shifts every later field.
            InterItemDef def = new InterItemDef();
            def.mTypeID = msg.readInt();
            def.SubType = msg.readInt();
            def.mName = readString(msg);
            def.mDesp2 = readString(msg);
            def.mResourceID = msg.readInt();
            def.mDC = msg.readInt();
            def.mDCMax = msg.readInt();
            def.mMC = msg.readInt();
            def.mMCMax = msg.readInt();
            def.mSC = msg.readInt();
            def.mSCMax = msg.readInt();
            def.mAC = msg.readInt();
            def.mACMax = msg.readInt();
            def.mMAC = msg.readInt();
            def.mMACMax = msg.readInt();
            def.mLuck = msg.readInt();
            def.mCurse = msg.readInt();
            def.mMaxHp = msg.readInt();
            def.mMaxMp = msg.readInt();
            def.mMaxHpPres = msg.readInt();
            def.mMaxMpPres = msg.readInt();
            def.mAccuracy = msg.readInt();
            def.mDodge = msg.readInt();
            def.mAntiMagic = msg.readInt();
            def.mAntiPoison = msg.readInt();
            def.mHpRecover = msg.readInt();
            def.mMpRecover = msg.readInt();
            def.mPoisonRecover = msg.readInt();
            def.mIconID = msg.readInt();
            def.mInnerID = msg.readInt();
            def.mQuality = msg.readInt();
            def.mColor = msg.readInt();
            def.mDoAction = msg.readInt();
            def.mDurationMax = msg.readInt();
            def.mPrice = msg.readInt();
            def.mNeedType = msg.readInt();
            def.mNeedParam = msg.readInt();
            def.mNeedParam2 = msg.readInt();
            def.mDesp = readString(msg);
            // Parsing happens on a local object, so only the final store is done under the lock.
            lock (mItemDesp2)
            {
                mItemDesp2[def.mTypeID] = def;
            }
        }

        /// <summary>
        /// A set: int setId, string name, int iAllSetNum, int equipSize, equipSize piece type ids,
        /// int iSize, then iSize tiers of (int suitNum, int size, string strAttribs, size values).
        /// Stored in mSuitSetDesp under setId, in the shape tip_make_equip_suit reads.
        /// </summary>
        private void netNotifySuitSetDesp(ByteArray msg)
        {
            // The keys and value shapes here are exactly those tip_make_equip_suit reads and
            // casts: boxed ints, a List<int> of piece ids, and a list of tier dictionaries.
            Dictionary<string, object> suitSetInfo = new Dictionary<string, object>();
            // tip_make_equip_suit looks this id up as an item's SubType minus 100000.
            int setId = msg.readInt();
            suitSetInfo["name"] = readString(msg);
            suitSetInfo["iAllSetNum"] = msg.readInt();
            int equipSize = msg.readInt();
            suitSetInfo["equipSize"] = equipSize;
            List<int> equipIDList = new List<int>();
            for (int i = 0; i < equipSize; i++)
            {
                equipIDList.Add(msg.readInt());
            }
            suitSetInfo["equipIDList"] = equipIDList;
            int iSize = msg.readInt();
            suitSetInfo["iSize"] = iSize;
            List<Dictionary<string, object>> paramlist = new List<Dictionary<string, object>>();
            for (int i = 0; i < iSize; i++)
            {
                Dictionary<string, object> suitParam = new Dictionary<string, object>();
                suitParam["suitNum"] = msg.readInt();
                // The number of values in this tier; the tier's strAttribs must hold at least this
                // many keys for the tooltip to read them.
                int size = msg.readInt();
                suitParam["size"] = size;
                suitParam["strAttribs"] = readString(msg);
                List<int> iValue = new List<int>();
                for (int j = 0; j < size; j++)
                {
                    iValue.Add(msg.readInt());
                }
                suitParam["iValue"] = iValue;
                paramlist.Add(suitParam);
            }
            suitSetInfo["paramlist"] = paramlist;
            lock (mSuitSetDesp)
            {
                // A later message with the same id replaces the whole set.
                mSuitSetDesp[setId] = suitSetInfo;
            }
        }

        //装备栏强化加成: 12个int
        private InterEquipWindow readEquipWindow(ByteArray msg)
        {
            // Reads twelve ints in a fixed order; InterEquipWindow's min and max pairs are
            // interleaved per stat, with single HP and MP values last.
            InterEquipWindow w = new InterEquipWindow();
            w.mAddAC = msg.readInt();
            w.mAddACMax = msg.readInt();
            w.mAddMAC = msg.readInt();
            w.mAddMACMax = msg.readInt();
            w.mAddDC = msg.readInt();
            w.mAddDCMax = msg.readInt();
            w.mAddMC = msg.readInt();
            w.mAddMCMax = msg.readInt();
            w.mAddSC = msg.readInt();
            w.mAddSCMax = msg.readInt();
            w.mAddHp = msg.readInt();
            w.mAddMp = msg.readInt();
            return w;
        }

        /// <summary>
        /// The main character's strengthen gains of one slot: int index (job block plus slot
        /// offset), then the 12 ints of InterEquipWindow.
        /// </summary>
        private void netNotifyEquipWindow(ByteArray msg)
        {
            // The index has the job-base-plus-slot form that tip_make_equip_plus_all_AF computes.
            int index = msg.readInt();
            InterEquipWindow w = readEquipWindow(msg);
            lock (mEquipWindow)
            {
                mEquipWindow[index] = w;
            }
        }

        /// <summary>
        /// Another player's strengthen gains of one slot: int job, int index, then the 12 ints of
        /// InterEquipWindow, kept under mTargetEquipWindow[job][index].
        /// </summary>
        private void netNotifyTargetEquipWindow(ByteArray msg)
        {
            int job = msg.readInt();
            int index = msg.readInt();
            InterEquipWindow w = readEquipWindow(msg);
            lock (mTargetEquipWindow)
            {
                // The inner map of a job is created on its first message, then each index is
                // overwritten by later ones.
                if (!mTargetEquipWindow.ContainsKey(job))
                {
                    mTargetEquipWindow[job] = new Dictionary<int, InterEquipWindow>();
                }
                mTargetEquipWindow[job][index] = w;
            }
        }

        /// <summary>
        /// The strengthen bonuses of one slot: int index, int n, then n (int level, int bonus). The
        /// job block of index (100 warrior, 200 mage, 300 priest) picks the table.
        /// </summary>
        private void netNotifyStrengthenDesp(ByteArray msg)
        {
            // The whole payload is read before the table is chosen, so an index that is rejected
            // still leaves the stream aligned for the next message.
            int index = msg.readInt();
            int n = msg.readInt();
            Dictionary<int, int> levels = new Dictionary<int, int>();
            for (int i = 0; i < n; i++)
            {
                int level = msg.readInt();
                // A repeated level in the same message keeps the bonus read last.
                levels[level] = msg.readInt();
            }
            Dictionary<int, Dictionary<int, int>> table;
            // The hundreds digit picks the table, e.g. index 205 goes to MasterStrengthen; indexes
            // below 100 or from 400 up are dropped.
            switch (index / 100)
            {
                case 1:
                    table = SoldiersStrengthen;
                    break;
                case 2:
                    table = MasterStrengthen;
                    break;
                case 3:
                    table = PriestsStrengthen;
                    break;
                default:
                    return;
            }
            lock (table)
            {
                // The level map for this index is replaced whole, not merged with earlier data.
                table[index] = levels;
            }
        }
    }
}
