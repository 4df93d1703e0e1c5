/*
 * Builds the text of an item's tooltip. GetItemTip looks up the item's definition in mItemDesp2
 * under a lock. For an unworn equipment piece of the main character, it also picks the piece worn
 * in the same slot. It then appends one section after another through tip_add_section. Stat lines
 * are HTML font spans from makespan, one per stat, joined by "<br>"; the contrast variants colour
 * a value against the worn piece's value, while the LingHunSuoLian section uses bracket colour
 * tags and newlines. Until SetLingHunSuoLianDefList and SetLingHunSuoLianMaxDefList fill their
 * lists, that section prints an empty maximum bracket and no activation requirement.
 */
using System.Collections.Generic;

namespace InterMsg
{
    public partial class InterClient
    {

        /// <summary>
        /// Unlike tip_make_equip_base_adv, a total of zero still yields a line, so a weapon with no
        /// luck shows +0. When _add is zero or more, the number is the total in the i_value_add
        /// style. When _add is negative, only the bare _value is printed in useColor, though the
        /// total still decides whether the line appears. Example: _value 3, _add 0, plus 2 gives
        /// "domain: ", "+3" and "(+2)" as three spans.
        /// </summary>
        private string tip_make_equip_base_adv_for_luck_weapon(string useColor, string domain, int _value, int _add, string unit = "", int plus = 0, int washadd = 0)
        {
            string result = "";

            if (_value + _add >= 0)
            {
                result = makespan(useColor, domain + ": ");
                if (_add >= 0)
                {
                    result += makespan("i_value_add", "+" + (_value + _add) + unit);
                }
                else
                {
                    result += makespan(useColor, "+" + _value + unit);
                }
                // plus and washadd share one bracket, which appears when either is positive; plus
                // 2 and washadd 1 read (+3).
                if (plus > 0 || washadd > 0)
                {
                    result += makespan("i_value_add", "(+" + (plus + washadd) + unit + ")");
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one "domain: +value" line, or an empty string when _value + _add is zero or
        /// less, so zero stats drop out of the tip. A positive _add follows in its own bracket in
        /// the f29e0e colour; a zero or negative _add is not printed. Example: _value 50, _add 10,
        /// plus 5 gives domain: +50(+10)(+5), while _value 5 with _add -8 gives no line at all.
        /// </summary>
        private string tip_make_equip_base_adv(string useColor, string domain, int _value, int _add, string unit = "", int plus = 0, int washadd = 0)
        {
            string result = "";
            if (_value + _add > 0)
            {
                result = makespan(useColor, domain + ": ");
                if (_add > 0)
                {
                    result += makespan(useColor, "+" + _value + unit);
                    result += makespan("f29e0e", "(+" + _add + unit + ")");
                }
                else
                {
                    result += makespan(useColor, "+" + _value + unit);
                }
                // The plus/washadd bracket comes after the _add bracket, so a stat with both kinds
                // of extra shows two brackets.
                if (plus > 0 || washadd > 0)
                {
                    result += makespan("f29e0e", "(+" + (plus + washadd) + unit + ")");
                }
            }
            return result;
        }

        /// <summary>
        /// Builds "param1 value1 param2 value2 param3", with the labels in the i_domain_adv style
        /// and the numbers in i_value_base. A value of zero or below on either side drops the whole
        /// text, e.g. value1 5 with value2 0 gives an empty string.
        /// </summary>
        private string tip_make_euqip_base_adv_2_param(string param1, int value1, string param2, int value2, string param3)
        {
            string result = "";

            if (value1 > 0 && value2 > 0)
            {
                result = makespan("i_domain_adv", param1) + makespan("i_value_base", value1 + "") + makespan("i_domain_adv", param2) + makespan("i_value_base", value2 + "") + makespan("i_domain_adv", param3);
            }

            return result;
        }

        /// <summary>
        /// Returns plain "domain:total" text with no colour span and no space after the colon. With
        /// ChangeColor set, the line is returned even for a total of zero or below; otherwise only
        /// a positive total yields text.
        /// </summary>
        private string tip_make_equip_base_Effectiveness(string domain, int _value, int _add, int contrast_value, int contrast_add, bool ChangeColor)
        {
            string result = "";

            if (ChangeColor == true)
            {
                result = domain + ":" + (_value + _add);
                return result;
            }
            else if (_value + _add > 0)
            {
                result = domain + ":" + (_value + _add);
            }

            return result;
        }

        /// <summary>
        /// Returns at most one line: the item's mComat_effectiveness under the cItemTipPower label,
        /// passed as the _add part over a base of 0. The first branch runs only when comparing
        /// against a worn piece with a known definition, and it forwards ChangeColor as true, so
        /// the line shows even at zero. The second branch forwards the caller's flag, so without
        /// ChangeColor a zero or negative value gives an empty section.
        /// </summary>
        private string tip_make_equip_ComatEffectiveness(InterItem item, InterItemDef item_define, InterItem item_Icontrast, InterItemDef item_contrast, bool ChangeColor)
        {
            string value = "";

            string result = "";

            if (true == ChangeColor
                && item_Icontrast != null
                && item_contrast != null)
            {
                value = tip_make_equip_base_Effectiveness(PromptString.cItemTipPower, 0, item.mComat_effectiveness, item_Icontrast.mComat_effectiveness, 0, ChangeColor);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }
            }
            else
            {
                value = tip_make_equip_base_Effectiveness(PromptString.cItemTipPower, 0, item.mComat_effectiveness, 0, 0, ChangeColor);
                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the stat block, one line per non-empty stat, in a fixed order: the DC, MC and SC
        /// ranges, luck or curse, flat then percentage HP and MP, the AC and MAC ranges, accuracy,
        /// dodge, crit rate, magic and poison resistance, and HP, MP and poison recovery. Both
        /// branches below keep this order and read the same item fields. The first branch colours
        /// values against the worn piece. GetItemTip passes targetId as -1 for the main character.
        /// </summary>
        private string tip_make_equip_base(InterItem item, InterItemDef item_define, InterItem item_Icontrast, InterItemDef item_define_contrast, bool ChangeColor, int targetId)
        {
            string result = "";

            string value = "";

            int luck = 0;

            // Twelve bonus locals take the one wash bonus chosen below, and every other one stays
            // 0. Min-side values (dc_plus, mc_plus, sc_plus, ac_plus, mac_plus) become a range
            // line's lower add. Max-side values are added to the item's own mAdd field for the
            // upper add. maxhp_plus and maxmp_plus are passed as washadd.
            int dc_plus = 0;

            int dc_max_plus = 0;

            int mc_plus = 0;

            int mc_max_plus = 0;

            int sc_plus = 0;

            int sc_max_plus = 0;

            int ac_plus = 0;

            int ac_max_plus = 0;

            int mac_plus = 0;

            int mac_max_plus = 0;

            int maxhp_plus = 0;

            int maxmp_plus = 0;
            // The main character's wash bonus is read from mWashPrayflags/mWashPrayAdd, anyone
            // else's from washprayflags/washprayadd; both switches map the same flag to the same
            // stat.
            if (targetId == mMainCharacter.mID || targetId == -1)
            {
                // Flags 0 to 11 each send the add to exactly one stat; any other flag leaves all
                // twelve at 0. Example: flag 1 with add 3 puts 3 in dc_max_plus, which grows the
                // DC line's upper bracket by 3.
                switch (item.mWashPrayflags)
                {
                    case 0:
                        dc_plus = item.mWashPrayAdd;
                        break;
                    case 1:
                        dc_max_plus = item.mWashPrayAdd;
                        break;
                    case 2:
                        mc_plus = item.mWashPrayAdd;
                        break;
                    case 3:
                        mc_max_plus = item.mWashPrayAdd;
                        break;
                    case 4:
                        sc_plus = item.mWashPrayAdd;
                        break;
                    case 5:
                        sc_max_plus = item.mWashPrayAdd;
                        break;
                    case 6:
                        ac_plus = item.mWashPrayAdd;
                        break;
                    case 7:
                        ac_max_plus = item.mWashPrayAdd;
                        break;
                    case 8:
                        mac_plus = item.mWashPrayAdd;
                        break;
                    case 9:
                        mac_max_plus = item.mWashPrayAdd;
                        break;
                    case 10:
                        maxhp_plus = item.mWashPrayAdd;
                        break;
                    case 11:
                        maxmp_plus = item.mWashPrayAdd;
                        break;
                }
            }
            else
            {
                switch (item.washprayflags)
                {
                    case 0:
                        dc_plus = item.washprayadd;
                        break;
                    case 1:
                        dc_max_plus = item.washprayadd;
                        break;
                    case 2:
                        mc_plus = item.washprayadd;
                        break;
                    case 3:
                        mc_max_plus = item.washprayadd;
                        break;
                    case 4:
                        sc_plus = item.washprayadd;
                        break;
                    case 5:
                        sc_max_plus = item.washprayadd;
                        break;
                    case 6:
                        ac_plus = item.washprayadd;
                        break;
                    case 7:
                        ac_max_plus = item.washprayadd;
                        break;
                    case 8:
                        mac_plus = item.washprayadd;
                        break;
                    case 9:
                        mac_max_plus = item.washprayadd;
                        break;
                    case 10:
                        maxhp_plus = item.washprayadd;
                        break;
                    case 11:
                        maxmp_plus = item.washprayadd;
                        break;
                }
            }

            // The compare branch needs ChangeColor plus both the worn item and its definition,
            // because the calls below read fields of item_Icontrast and item_define_contrast
            // directly; if either is missing, the plain branch runs instead.
            if (true == ChangeColor
                && null != item_Icontrast
                && null != item_define_contrast)
            {
                // 物攻
                value = tip_make_equip_contrastColor(
                        PromptString.cItemTipDC,
                        item_define.mDC,
                        dc_plus,
                        item_define.mDCMax,
                        item.mAddDC + dc_max_plus,
                        item.mUpdDC + get_equip_plus_attr(item, item_define, "mDCMax"),
                        item_define_contrast.mDCMax,
                        PromptString.cColorValueBaseNew);

                // The DC range line just built colours only its upper bound, item_define.mDCMax,
                // against the worn definition's mDCMax; adds, wash bonus and upgrade are printed
                // but take no part in the colour. Example: mDC 2, mDCMax 5, mAddDC 1, wash flag 1
                // with add 3, mUpdDC 2 and no plus attribute give domain: 2-5(+4)(+2).
                if (value.Length > 0)
                {
                    // "<br>" goes only between lines, so the block never starts with a break and a
                    // skipped stat leaves no gap.
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // 魔术
                value = tip_make_equip_contrastColor(
                       PromptString.cItemTipMC,
                       item_define.mMC,
                       mc_plus,
                       item_define.mMCMax,
                       item.mAddMC + mc_max_plus,
                       item.mUpdMC + get_equip_plus_attr(item, item_define, "mMCMax"),
                       item_define_contrast.mMCMax,
                       PromptString.cColorValueBaseNew);

                // The MC line follows the same pattern: mc_plus is the lower add, mAddMC plus
                // mc_max_plus the upper add, and mUpdMC plus the mMCMax plus attribute the upgrade
                // bracket.
                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // 道术
                value = tip_make_equip_contrastColor(
                      PromptString.cItemTipSC,
                      item_define.mSC,
                      sc_plus,
                      item_define.mSCMax,
                      item.mAddSC + sc_max_plus,
                      item.mUpdSC + get_equip_plus_attr(item, item_define, "mSCMax"),
                      item_define_contrast.mSCMax,
                      PromptString.cColorValueBaseNew);

                // An SC line whose five parts add up to zero comes back empty and is skipped here,
                // so an item without SC adds no line.
                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // 幸运/诅咒
                if (true == InterItemDef.IsEquipment(item.mTypeID)
                    && false == InterItemDef.IsMagicEquipment(item.mTypeID)
                    && false == InterItemDef.IsGemStone(item.mTypeID)
                    && false == InterItemDef.IsYuanShenEquip(item.mTypeID))
                {
                    // Luck appears only for equipment that is not magic equipment, a gem stone or
                    // IsYuanShenEquip. The definition's luck, the item's own luck and the
                    // definition's curse fold into one signed number. For example, 2 + 1 - 4 = -1,
                    // which is shown as 1 under cItemTipUnluck.
                    luck = (item_define.mLuck + item.mLuck - item_define.mCurse);
                    // The worn piece's luck is built the same way from its own definition and
                    // item, so the colour compares like with like.
                    int luckContrast = (item_define_contrast.mLuck + item_Icontrast.mLuck - item_define_contrast.mCurse);

                    // A luck of exactly zero takes this branch, not the curse branch.
                    if (luck >= 0)
                    {
                        // Weapons use the for_luck_weapon variant, which lists a luck of 0; other
                        // equipment with 0 luck gets no line.
                        if (true == InterItemDef.IsWeapon(item.mTypeID))
                        {
                            value = tip_make_equip_base_adv_contrastColor_for_luck_weapon(
                                PromptString.cColorValueAdv,
                                PromptString.cItemTipLuck,
                                luck,
                                0,
                                luckContrast,
                                "",
                                get_equip_plus_attr(item, item_define, "mLuck"),
                                0);

                            if (value.Length > 0)
                            {
                                if (result.Length > 0)
                                {
                                    result += "<br>";
                                }

                                result += value;
                            }
                        }
                        else
                        {
                            value = tip_make_equip_base_adv_contrastColor(
                                PromptString.cColorValueAdv,
                                PromptString.cItemTipLuck,
                                luck,
                                0,
                                luckContrast,
                                "",
                                get_equip_plus_attr(item, item_define, "mLuck"),
                                0);

                            if (value.Length > 0)
                            {
                                if (result.Length > 0)
                                {
                                    result += "<br>";
                                }

                                result += value;
                            }
                        }
                    }
                    else if (luck < 0)
                    {
                        // Both this item's luck and the worn piece's luck are negated before the
                        // colour compares them. The mLuck plus attribute is still added as a
                        // bracket.
                        value = tip_make_equip_base_adv_contrastColor(
                            PromptString.cColorValueAdv,
                            PromptString.cItemTipUnluck,
                            -luck,
                            0,
                            -(luckContrast),
                            "",
                            get_equip_plus_attr(item, item_define, "mLuck"),
                            0);

                        if (value.Length > 0)
                        {
                            if (result.Length > 0)
                            {
                                result += "<br>";
                            }

                            result += value;
                        }
                    }
                }

                // For flat MaxHp, mAddHp is the item's own add, and maxhp_plus the wash bonus,
                // summed with the plus attribute into one bracket. The colour compares only
                // item_define.mMaxHp with the worn definition's mMaxHp, so a larger add alone
                // never turns it green.
                value = tip_make_equip_base_adv_contrastColor(
                            PromptString.cColorValueBaseNew,
                            PromptString.cItemTipMaxHp,
                            item_define.mMaxHp,
                            item.mAddHp,
                            item_define_contrast.mMaxHp,
                            "",
                            get_equip_plus_attr(item, item_define, "MaxHP"),
                            maxhp_plus);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // MaxMp mirrors MaxHp, using mAddMp and maxmp_plus.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMaxMp,
                        item_define.mMaxMp,
                        item.mAddMp,
                        item_define_contrast.mMaxMp,
                        "",
                        get_equip_plus_attr(item, item_define, "MaxMP"),
                        maxmp_plus);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }


                // Percentage HP reuses the cItemTipMaxHp label with a "%" unit and no item add or
                // wash bonus; mMaxHpPres 5 prints domain: +5%.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMaxHp,
                        item_define.mMaxHpPres,
                        0,
                        item_define_contrast.mMaxHpPres,
                        "%",
                        get_equip_plus_attr(item, item_define, "MaxHPPres"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // Percentage MP reuses the cItemTipMaxMp label of the flat line.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMaxMp,
                        item_define.mMaxMpPres,
                        0,
                        item_define_contrast.mMaxMpPres,
                        "%",
                        get_equip_plus_attr(item, item_define, "MaxMPPres"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // AC
                value = tip_make_equip_contrastColor(
                      PromptString.cItemTipAC,
                      item_define.mAC,
                      ac_plus,
                      item_define.mACMax,
                      item.mAddAC + ac_max_plus,
                      item.mUpdAC + get_equip_plus_attr(item, item_define, "mACMax"),
                      item_define_contrast.mACMax,
                      PromptString.cColorValueBaseNew);
                // AC colours its upper bound, mACMax, against the worn mACMax; ac_plus and
                // ac_max_plus come from wash flags 6 and 7.
                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // MAC
                value = tip_make_equip_contrastColor(
                      PromptString.cItemTipMAC,
                      item_define.mMAC,
                      mac_plus,
                      item_define.mMACMax,
                      item.mAddMAC + mac_max_plus,
                      item.mUpdMAC + get_equip_plus_attr(item, item_define, "mMACMax"),
                      item_define_contrast.mMACMax,
                      PromptString.cColorValueBaseNew);
                // MAC takes wash flags 8 and 9 and uses mUpdMAC plus the mMACMax plus attribute
                // for its upgrade bracket.
                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // Accuracy is the definition's value plus the item's mPAccuracy, and the worn
                // value is built the same way from the worn item.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueAdv,
                        PromptString.cItemTipAcc,
                        item_define.mAccuracy + item.mPAccuracy,
                        0,
                        item_define_contrast.mAccuracy + item_Icontrast.mPAccuracy,
                        "",
                        get_equip_plus_attr(item, item_define, "Accuracy"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // Dodge adds mDodge and mPDodge on both sides before comparing.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueAdv,
                        PromptString.cItemTipDodge,
                        item_define.mDodge + item.mPDodge,
                        0,
                        item_define_contrast.mDodge + item_Icontrast.mPDodge,
                        "",
                        get_equip_plus_attr(item, item_define, "Dodge"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // Crit rate comes only from the item, with no definition part or plus attribute,
                // and it is compared with the worn item's mCritRate.
                if (item.mCritRate > 0)
                {
                    value = tip_make_equip_base_adv_contrastColor(PromptString.cColorValueAdv, PromptString.cItemCriteRate, item.mCritRate, 0, item_Icontrast.mCritRate, "", 0, 0);
                    if (value.Length > 0)
                    {
                        if (result.Length > 0)
                        {
                            result += "<br>";
                        }

                        result += value;
                    }
                }

                // Magic resistance is turned into a percentage of mMaxMagicAnti with integer
                // division, so 3 gives 30%. The worn value and the plus attribute are scaled the
                // same way before being compared or printed.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMDodge,
                        item_define.mAntiMagic * 100 / mMaxMagicAnti,
                        0,
                        item_define_contrast.mAntiMagic * 100 / mMaxMagicAnti,
                        "%",
                        get_equip_plus_attr(item, item_define, "AntiMagic") * 100 / mMaxMagicAnti,
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // Poison resistance is multiplied by 10 for the percent line, so 4 shows as +40%;
                // the plus attribute is scaled by the same factor.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipPosionDodge,
                        item_define.mAntiPoison * 10,
                        0,
                        item_define_contrast.mAntiPoison * 10,
                        "%",
                        get_equip_plus_attr(item, item_define, "AntiPosion") * 10,
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // HP recovery prints its raw value with a "%" unit, with no scaling.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipHpRecover,
                        item_define.mHpRecover,
                        0,
                        item_define_contrast.mHpRecover,
                        "%",
                        get_equip_plus_attr(item, item_define, "HpRecover"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // MP recovery follows the HP recovery line.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMPRecover,
                        item_define.mMpRecover,
                        0,
                        item_define_contrast.mMpRecover,
                        "%",
                        get_equip_plus_attr(item, item_define, "MpRecover"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // Poison recovery closes the block in both branches.
                value = tip_make_equip_base_adv_contrastColor(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipPosionRecover,
                        item_define.mPoisonRecover,
                        0,
                        item_define_contrast.mPoisonRecover,
                        "%",
                        get_equip_plus_attr(item, item_define, "PosionRecover"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }
            }
            else
            {
                // 物攻
                value = tip_make_equip_base_base(
                        PromptString.cItemTipDC,
                        item_define.mDC,
                        dc_plus,
                        item_define.mDCMax,
                        item.mAddDC + dc_max_plus,
                        item.mUpdDC + get_equip_plus_attr(item, item_define, "mDCMax"),
                        PromptString.cColorValueBaseNew);

                // In the plain branch, tip_make_equip_base_base passes the upper bound as its own
                // contrast, so every range line stays in PromptString.cColorValueBaseNew.
                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // 魔术
                value = tip_make_equip_base_base(
                        PromptString.cItemTipMC,
                        item_define.mMC,
                        mc_plus,
                        item_define.mMCMax,
                        item.mAddMC + mc_max_plus,
                        item.mUpdMC + get_equip_plus_attr(item, item_define, "mMCMax"),
                        PromptString.cColorValueBaseNew);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // 道术
                value = tip_make_equip_base_base(
                        PromptString.cItemTipSC,
                        item_define.mSC,
                        sc_plus,
                        item_define.mSCMax,
                        item.mAddSC + sc_max_plus,
                        item.mUpdSC + get_equip_plus_attr(item, item_define, "mSCMax"),
                        PromptString.cColorValueBaseNew);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // 幸运/诅咒
                if (true == InterItemDef.IsEquipment(item.mTypeID)
                    && false == InterItemDef.IsMagicEquipment(item.mTypeID)
                    && false == InterItemDef.IsGemStone(item.mTypeID)
                    && false == InterItemDef.IsYuanShenEquip(item.mTypeID))
                {
                    // This is the same signed luck as in the compare branch, with no worn value to
                    // weigh it against.
                    luck = (item_define.mLuck + item.mLuck - item_define.mCurse);

                    if (luck >= 0)
                    {
                        if (true == InterItemDef.IsWeapon(item.mTypeID))
                        {
                            // A weapon luck of 0 still prints a line here, with the number in the
                            // i_value_add style.
                            value = tip_make_equip_base_adv_for_luck_weapon(
                                PromptString.cColorValueAdv,
                                PromptString.cItemTipLuck,
                                luck,
                                0,
                                "",
                                get_equip_plus_attr(item, item_define, "mLuck"),
                                0);

                            if (value.Length > 0)
                            {
                                if (result.Length > 0)
                                {
                                    result += "<br>";
                                }

                                result += value;
                            }
                        }
                        else
                        {
                            // For non-weapons, a luck of 0 makes tip_make_equip_base_adv return an
                            // empty string, so no line is added.
                            value = tip_make_equip_base_adv(
                                PromptString.cColorValueAdv,
                                PromptString.cItemTipLuck,
                                luck,
                                0,
                                "",
                                get_equip_plus_attr(item, item_define, "mLuck"),
                                0);

                            if (value.Length > 0)
                            {
                                if (result.Length > 0)
                                {
                                    result += "<br>";
                                }

                                result += value;
                            }
                        }
                    }
                    else if (luck < 0)
                    {
                        // Curse is shown as a positive number: luck -2 prints domain: +2 under
                        // cItemTipUnluck.
                        value = tip_make_equip_base_adv(PromptString.cColorValueAdv, PromptString.cItemTipUnluck, -luck, 0, "", get_equip_plus_attr(item, item_define, "mLuck"), 0);
                        if (value.Length > 0)
                        {
                            if (result.Length > 0)
                            {
                                result += "<br>";
                            }

                            result += value;
                        }
                    }
                }

                // Flat MaxHp shows mAddHp as its own bracket only when positive, then the plus
                // attribute and maxhp_plus together in a second bracket.
                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMaxHp,
                        item_define.mMaxHp,
                        item.mAddHp,
                        "",
                        get_equip_plus_attr(item, item_define, "MaxHP"),
                        maxhp_plus);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMaxMp,
                        item_define.mMaxMp,
                        item.mAddMp,
                        "",
                        get_equip_plus_attr(item, item_define, "MaxMP"),
                        maxmp_plus);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // The percentage lines carry no item add or wash bonus, only the definition value
                // and its plus attribute.
                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMaxHp,
                        item_define.mMaxHpPres,
                        0,
                        "%",
                        get_equip_plus_attr(item, item_define, "MaxHPPres"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMaxMp,
                        item_define.mMaxMpPres,
                        0,
                        "%",
                        get_equip_plus_attr(item, item_define, "MaxMPPres"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // AC
                value = tip_make_equip_base_base(
                      PromptString.cItemTipAC,
                      item_define.mAC,
                      ac_plus,
                      item_define.mACMax,
                      item.mAddAC + ac_max_plus,
                      item.mUpdAC + get_equip_plus_attr(item, item_define, "mACMax"),
                      PromptString.cColorValueBaseNew);
                // The AC range line takes wash flags 6 and 7, exactly as in the compare branch.
                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // MAC
                value = tip_make_equip_base_base(
                      PromptString.cItemTipMAC,
                      item_define.mMAC,
                      mac_plus,
                      item_define.mMACMax,
                      item.mAddMAC + mac_max_plus,
                      item.mUpdMAC + get_equip_plus_attr(item, item_define, "mMACMax"),
                      PromptString.cColorValueBaseNew);
                // The MAC range line takes wash flags 8 and 9.
                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // Accuracy and dodge each add the item's own value to the definition's.
                value = tip_make_equip_base_adv(
                        PromptString.cColorValueAdv,
                        PromptString.cItemTipAcc,
                        item_define.mAccuracy + item.mPAccuracy,
                        0,
                        "",
                        get_equip_plus_attr(item, item_define, "Accuracy"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                value = tip_make_equip_base_adv(
                        PromptString.cColorValueAdv,
                        PromptString.cItemTipDodge,
                        item_define.mDodge + item.mPDodge,
                        0,
                        "",
                        get_equip_plus_attr(item, item_define, "Dodge"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // Crit rate is taken from the item alone; the line is built only when it is
                // positive.
                if (item.mCritRate > 0)
                {
                    value = tip_make_equip_base_adv(PromptString.cColorValueAdv, PromptString.cItemCriteRate, item.mCritRate, 0, "", 0, 0);
                    if (value.Length > 0)
                    {
                        if (result.Length > 0)
                        {
                            result += "<br>";
                        }

                        result += value;
                    }
                }

                // This uses the same integer scaling as the compare branch: with mMaxMagicAnti at
                // 10, a value of 7 prints +70%.
                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMDodge,
                        item_define.mAntiMagic * 100 / mMaxMagicAnti,
                        0,
                        "%",
                        get_equip_plus_attr(item, item_define, "AntiMagic") * 100 / mMaxMagicAnti,
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // The stored poison resistance is multiplied by 10, as in the compare branch.
                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipPosionDodge,
                        item_define.mAntiPoison * 10,
                        0,
                        "%",
                        get_equip_plus_attr(item, item_define, "AntiPosion") * 10,
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipHpRecover,
                        item_define.mHpRecover,
                        0,
                        "%",
                        get_equip_plus_attr(item, item_define, "HpRecover"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipMPRecover,
                        item_define.mMpRecover,
                        0,
                        "%",
                        get_equip_plus_attr(item, item_define, "MpRecover"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }

                // The plain branch's last line is poison recovery, matching the compare branch.
                value = tip_make_equip_base_adv(
                        PromptString.cColorValueBaseNew,
                        PromptString.cItemTipPosionRecover,
                        item_define.mPoisonRecover,
                        0,
                        "%",
                        get_equip_plus_attr(item, item_define, "PosionRecover"),
                        0);

                if (value.Length > 0)
                {
                    if (result.Length > 0)
                    {
                        result += "<br>";
                    }

                    result += value;
                }
            }


            return result;
        }

        /// <summary>
        /// Returns the definition's mDesp2 text as a section of its own, for any item type. A null
        /// text becomes an empty string, which matters because tip_add_section calls StartsWith on
        /// every section.
        /// </summary>
        private string tip_make_equip_ShenQi(InterItemDef item_define)
        {
            string result = "";

            if (item_define.mDesp2 != null && item_define.mDesp2.Length > 0)
            {
                result = item_define.mDesp2;
            }

            return result;
        }

        /// <summary>
        /// Keeps the caller's list reference, not a copy. LingHunSuoLianBuildNeed enumerates it
        /// with foreach, so it must not be null.
        /// </summary>
        public void SetLingHunSuoLianDefList(List<LingHunSuoLianDef> list)
        {
            this.lingHunSuoLianDefList = list;
        }

        /// <summary>
        /// Keeps the maximum table read by LingHunSuoLianGetMax; like the other list, it must not
        /// be null.
        /// </summary>
        public void SetLingHunSuoLianMaxDefList(List<LingHunSuoLianMaxDef> list)
        {
            this.lingHunSuoLianMaxDefList = list;
        }

        /// <summary>
        /// Finds the maximum for the item's attribute and formats it like the current value.
        /// SubType picks the group (SubType 1000 is group 1, 1004 is group 5). The last three
        /// digits of rankAttrFlag pick the attribute, and the item's equip position picks the
        /// valueDic entry. The first definition matching all three wins. No match gives an empty
        /// string, so the caller prints an empty bracket.
        /// </summary>
        private string LingHunSuoLianGetMax(InterItem it, InterItemDef itemDef)
        {
            int group = itemDef.SubType - 1000 + 1;
            // For example, rankAttrFlag 2103 gives flag 103; the thousands part is the type prefix
            // handled by LingHunSuoLianGetPre.
            int flag = it.rankAttrFlag % 1000;

            int equipPos = InterItemDef.GetEquipPosition(itemDef.mTypeID);

            foreach (var def in lingHunSuoLianMaxDefList)
            {
                if (def.group == group
                    && def.flag == flag
                    && def.valueDic.ContainsKey(equipPos))
                {
                    // The full rankAttrFlag is passed on; LingHunSuoLianBuildValueStr drops the
                    // thousands itself.
                    return LingHunSuoLianBuildValueStr(it.rankAttrFlag, def.valueDic[equipPos]);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the activation requirement line from the first definition whose selfPos equals
        /// the item's equip position. The type label of rankAttrFlag comes first, then needName. No
        /// match, or an empty list, gives an empty string. The line has no trailing newline because
        /// it ends the section.
        /// </summary>
        private string LingHunSuoLianBuildNeed(InterItem it)
        {

            LingHunSuoLianDef def = null;

            int equipPos = InterItemDef.GetEquipPosition(it.mTypeID);

            foreach (var d in lingHunSuoLianDefList)
            {
                if (d.selfPos == equipPos)
                {
                    def = d;
                    break;
                }
            }

            if (def == null)
            {
                return string.Empty;
            }

            return "[fcebc6]" + "激活需要:" + LingHunSuoLianGetPre(it.rankAttrFlag) + def.needName + "[-]";
        }

        /// <summary>
        /// Maps the thousands part of rankAttrFlag to a coloured label. Quotients 1 to 5 each have
        /// one, and any other quotient, including 0 for flags below 1000, gives an empty string.
        /// Example: 3107 / 1000 = 3.
        /// </summary>
        private string LingHunSuoLianGetPre(int rankAttrFlag)
        {
            int type = rankAttrFlag / 1000;
            switch (type)
            {
                case 1:
                    return "[FFFF00]金属性[-]";
                case 2:
                    return "[00FF00]木属性[-]";
                case 3:
                    return "[0084FF]水属性[-]";
                case 4:
                    return "[FF0000]火属性[-]";
                case 5:
                    return "[844200]土属性[-]";
                default:
                    return string.Empty;
            }
        }

        // job 100 101 102
        private string LingHunSuoLianGetDesc(int rankAttrFlag, int job)
        {
            // Only the last three digits matter. Flags 101 and 102 have a label per job, so a job
            // outside 100 to 102, such as the -1 used for an unknown wearer, leaves the inner
            // switch through break and gets an empty label. Flags 103 to 116 ignore job, and any
            // other flag returns empty.
            rankAttrFlag %= 1000;
            switch (rankAttrFlag)
            {
                case 101:
                    switch (job)
                    {
                        case 100:
                            return "最大物攻增加:";
                        case 101:
                            return "最大魔攻增加:";
                        case 102:
                            return "最大道攻增加:";
                    }
                    break;
                case 102:
                    switch (job)
                    {
                        case 100:
                            return "物攻增加:";
                        case 101:
                            return "魔攻增加:";
                        case 102:
                            return "道攻增加:";
                    }
                    break;
                case 103:
                    return "生命增加:";
                case 104:
                    return "魔法增加:";
                case 105:
                    return "物理防御增加:";
                case 106:
                    return "魔法防御增加:";
                case 107:
                    return "忽视目标物防:";
                case 108:
                    return "忽视目标魔防:";
                case 109:
                    return "终极技能伤害增加:";
                case 110:
                    return "物攻伤害减免:";
                case 111:
                    return "魔攻伤害减免:";
                case 112:
                    return "反射伤害:";
                case 113:
                    return "暴击几率增加:";
                case 114:
                    return "暴击伤害:";
                case 115:
                    return "对怪物伤害增加:";
                case 116:
                    return "增加伤害:";
            }

            return string.Empty;
        }

        /// <summary>
        /// Formats rankValue for display. For attribute flags 101 to 116, the value is divided by
        /// 10 and given a "%": 120 prints 12% and 125 prints 12.50%, the short form only when the
        /// value divides by 10. Any other flag prints the raw integer. float.ToString uses the
        /// current culture, so the decimal separator follows it.
        /// </summary>
        private string LingHunSuoLianBuildValueStr(int rankAttriFlag, int rankValue)
        {
            rankAttriFlag %= 1000;
            switch (rankAttriFlag)
            {
                case 101: // max
                case 102:
                case 103:
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 111:
                case 112:
                case 113:
                case 114:
                case 115:
                case 116:

                    if (rankValue % 10 == 0)
                    {
                        return (rankValue / 10.0f).ToString("#0") + "%";
                    }

                    return (rankValue / 10.0f).ToString("#0.00") + "%";

                default:
                    return rankValue.ToString();
            }
        }

        /// <summary>
        /// Builds the section for an owned item: a header with its state, the attribute line with
        /// the current value and maximum in brackets, and the activation requirement, separated by
        /// newlines. An item of SubType 1000 to 1999 whose rankAttrFlag is still 0 gets only the
        /// header and a placeholder line. Any other item without a positive rankAttrFlag gets
        /// nothing.
        /// </summary>
        private string tip_make_ling_hun_suo_lian(InterItem it, InterItemDef itemDef, int targetId)
        {
            if (1000 <= itemDef.SubType && itemDef.SubType < 2000
                && it.rankAttrFlag == 0)
            {
                return "[fdf7dd][灵魂锁链][-]\n" + "[fcebc6]?????[-]";
            }

            int activeFlag = it.activeFlag;
            int rankAttrFlag = it.rankAttrFlag;
            int rankValue = it.rankValue;

            // This is reached with a zero flag only outside the 1000–1999 SubType range, or with a
            // negative flag in any range.
            if (rankAttrFlag <= 0)
            {
                return string.Empty;
            }

            string tip = "[fdf7dd][灵魂锁链";
            // Only activeFlag 1 counts as active; every other value shows the grey inactive
            // suffix.
            if (activeFlag == 1)
            {
                tip = tip + "[00ff00](已激活)[-]][-]\n";
            }
            else
            {
                tip = tip + "[666666](未激活)[-]][-]\n";
            }

            // mainplayer

            int job = -1;
            // The job decides the label for flags 101 and 102. It is the main character's own job,
            // or a listed mini-ghost's mGhostJob, or -1 for a target that is neither.
            if ((targetId == mMainCharacter.mID)
                || targetId == -1)
            {
                job = mMainCharacter.mJob;
            }
            else if (mMap.mMiniGhosts.ContainsKey((uint)targetId))
            {
                job = mMap.mMiniGhosts[(uint)targetId].mGhostJob;
            }

            // Example: rankAttrFlag 1113 with rankValue 55 and a stored maximum of 100 gives the
            // 113 label, then 5.50%(10%).
            string val = LingHunSuoLianGetDesc(rankAttrFlag, job) + LingHunSuoLianBuildValueStr(rankAttrFlag, rankValue);

            val = val + "(" + LingHunSuoLianGetMax(it, itemDef) + ")";

            // Active lines use the fcebc6 colour tag and inactive ones 666666, the same split as
            // the header suffix.
            if (activeFlag == 1)
            {
                val = "[fcebc6]" + val + "[-]\n";
            }
            else
            {
                val = "[666666]" + val + "[-]\n";
            }

            tip += val;

            // The requirement line follows the attribute line's newline, closing the section.
            tip += LingHunSuoLianBuildNeed(it);


            return tip;

        }

        // 道具定义
        private string tip_make_ling_hun_suo_lian_itemdef(InterItemDef itemDef)
        {
            // With no item there is no attribute to show, so any definition in the SubType
            // 1000–1999 range gets the placeholder. Here the placeholder line has no colour tag,
            // unlike the item version.
            if (1000 <= itemDef.SubType && itemDef.SubType < 2000)
            {

                return "[fdf7dd][灵魂锁链][-]\n" + "?????";
            }


            return string.Empty;
        }

        //魔法躲避满值,10点为100%
        private int mMaxMagicAnti = 10;
        //灵魂锁链激活条件和最大值,由SetLingHunSuoLianDefList/SetLingHunSuoLianMaxDefList给出
        private List<LingHunSuoLianDef> lingHunSuoLianDefList = new List<LingHunSuoLianDef>();
        /// <summary>
        /// Both lists start empty, so before the setters run every lookup finds nothing and returns
        /// empty text rather than failing.
        /// </summary>
        private List<LingHunSuoLianMaxDef> lingHunSuoLianMaxDefList = new List<LingHunSuoLianMaxDef>();

        /// <summary>
        /// The tooltip text of an item, or of a bare type id when it is null (a reward shown before
        /// it is owned). targetId -1 or 0 (or the main character's id) is the main character, any
        /// other value the id of the player who wears or carries the item. ChangeColor compares an
        /// item of the main character with the one worn in its slot. The sections are joined by
        /// "&lt;br&gt;"; the text is empty while the type's definition has not arrived.
        /// </summary>
        public string GetItemTip(InterItem it, int typeId, bool ChangeColor, int targetId)
        {
            string content = "";
            // mItemDesp2 is read only under a lock on the dictionary itself, so any code that
            // fills it must lock the same object for the lock to help. The early return below
            // leaves the lock normally.
            lock (mItemDesp2)
            {
                InterItem item = it;
                // With no item, a new InterItem is built with only the type id set, so the
                // builders can read item fields as usual; its other fields keep whatever
                // InterItem's constructor gives them.
                if (item == null)
                {
                    item = new InterItem();
                    item.mTypeID = typeId;
                }
                // An unknown type yields an empty tip, not a partial one.
                if (!mItemDesp2.ContainsKey(item.mTypeID))
                {
                    return content;
                }
                InterItemDef item_define = mItemDesp2[item.mTypeID];
                // 0 counts as the main character here, as do -1 and the character's own id;
                // tipTarget turns all three into -1, the value the section builders test for.
                bool isMain = (targetId == -1 || targetId == 0 || targetId == mMainCharacter.mID);
                int tipTarget = isMain ? -1 : targetId;

                if (InterItemDef.IsEquipment(item.mTypeID))
                {
                    // Only an item that is not worn is compared, with the one worn in its slot.
                    InterItem item_Icontrast = null;
                    InterItemDef item_define_contrast = null;
                    int pos = InterItemDef.GetEquipPosition(item.mTypeID);
                    // Comparison also needs the item to belong to the main character and a piece
                    // to be worn at that slot; an mPosition below 0 skips it.
                    if (ChangeColor && isMain && item.mPosition >= 0 && mMainCharacter.mItems.ContainsKey(pos))
                    {
                        item_Icontrast = (InterItem)mMainCharacter.mItems[pos];
                        // If the worn piece's type has no definition, item_Icontrast stays set but
                        // item_define_contrast stays null, and both builders fall back to their
                        // plain branches.
                        if (mItemDesp2.ContainsKey(item_Icontrast.mTypeID))
                        {
                            item_define_contrast = mItemDesp2[item_Icontrast.mTypeID];
                        }
                    }
                    content = tip_add_section(content, tip_make_equip_base(item, item_define, item_Icontrast, item_define_contrast, ChangeColor, tipTarget));
                    // Combat effectiveness is listed only for a real item passed in by the caller.
                    if (it != null)
                    {
                        content = tip_add_section(content, tip_make_equip_ComatEffectiveness(item, item_define, item_Icontrast, item_define_contrast, ChangeColor));
                    }
                    content = tip_add_section(content, tip_make_equip_jiping(item, item_define));
                    content = tip_add_section(content, tip_make_equip_plus_all(item, item_define));
                    // The strengthen block takes 0 for the main character and the job of another.
                    int jobTarget = 0;
                    if (!isMain)
                    {
                        jobTarget = mMap.mMiniGhosts.ContainsKey((uint)targetId) ? mMap.mMiniGhosts[(uint)targetId].mGhostJob : -1;
                    }
                    content = tip_add_section(content, tip_make_equip_plus_all_AF(item, item_define, item.mUpgradeCount, jobTarget));
                    content = tip_add_section(content, tip_make_equip_suit(item_define, tipTarget));
                }
                // The mDesp2 text and the LingHunSuoLian section are added for every type, not
                // only equipment.
                content = tip_add_section(content, tip_make_equip_ShenQi(item_define));
                // A real item shows its LingHunSuoLian state; a bare type id gets the
                // definition-only placeholder.
                if (it != null)
                {
                    content = tip_add_section(content, tip_make_ling_hun_suo_lian(item, item_define, tipTarget));
                }
                else
                {
                    content = tip_add_section(content, tip_make_ling_hun_suo_lian_itemdef(item_define));
                }
            }
            return content;
        }

        /// <summary>
        /// Appends one section. Bonus lines each begin with "&lt;br&gt;" already; at the top of the
        /// tip that first break is dropped.
        /// </summary>
        private string tip_add_section(string content, string section)
        {
            // Example: "<br>A" added to "" gives "A", and added to "X" gives "X<br>A". "B" added
            // to "X" gives "X<br>B". An empty section leaves content unchanged.
            if (section.StartsWith("<br>"))
            {
                if (content.Length == 0)
                {
                    // Substring(4) removes exactly the four characters of "<br>".
                    section = section.Substring(4);
                }
            }
            else if (content.Length > 0 && section.Length > 0)
            {
                content += "<br>";
            }
            return content + section;
        }

        /// <summary>
        /// A coloured span: a style key of PromptString.mTipsColor gives its colour, anything else is
        /// taken as the colour itself (RRGGBB).
        /// </summary>
        private string makespan(string style, string text)
        {
            string color;
            // The lookup runs first, so a style key wins over a literal colour with the same text.
            // The span is <font color='#…'>text</font>, with text inserted as given.
            if (!PromptString.mTipsColor.TryGetValue(style, out color))
            {
                color = style;
            }
            return "<font color='#" + color + "'>" + text + "</font>";
        }

        /// <summary>
        /// The colour of a compared value: green when it beats the worn one, red when it falls
        /// short, useColor when equal.
        /// </summary>
        private string tip_contrast_color(string useColor, int _value, int contrastValue)
        {
            // Only a strict difference changes the colour, so an equal value keeps the caller's
            // colour.
            if (_value > contrastValue)
            {
                return "00ff00";
            }
            if (_value < contrastValue)
            {
                return "ff0000";
            }
            return useColor;
        }

        /// <summary>
        /// tip_make_equip_base_adv with the base value coloured against the worn item's value.
        /// </summary>
        private string tip_make_equip_base_adv_contrastColor(string useColor, string domain, int _value, int _add, int contrastValue, string unit = "", int plus = 0, int washadd = 0)
        {
            // Unlike tip_make_equip_base_adv, the base value is always printed even when _add is
            // positive, and only _value, not _value + _add, is compared. Example: worn 40 against
            // _value 50 with _add 10 gives domain: +50 in green, then (+10). A total of zero gives
            // no line, even when the worn piece has more.
            string result = "";
            if (_value + _add > 0)
            {
                result = makespan(useColor, domain + ": ");
                result += makespan(tip_contrast_color(useColor, _value, contrastValue), "+" + _value + unit);
                if (_add > 0)
                {
                    result += makespan("f29e0e", "(+" + _add + unit + ")");
                }
                if (plus > 0 || washadd > 0)
                {
                    result += makespan("f29e0e", "(+" + (plus + washadd) + unit + ")");
                }
            }
            return result;
        }

        /// <summary>
        /// tip_make_equip_base_adv_for_luck_weapon with the total coloured against the worn
        /// weapon's luck (useColor when equal); zero luck is still listed.
        /// </summary>
        private string tip_make_equip_base_adv_contrastColor_for_luck_weapon(string useColor, string domain, int _value, int _add, int contrastValue, string unit = "", int plus = 0, int washadd = 0)
        {
            // Here the total _value + _add is both printed and compared. Example: luck 0 against a
            // worn luck of 2 prints +0 in red.
            string result = "";
            if (_value + _add >= 0)
            {
                result = makespan(useColor, domain + ": ");
                result += makespan(tip_contrast_color(useColor, _value + _add, contrastValue), "+" + (_value + _add) + unit);
                if (plus > 0 || washadd > 0)
                {
                    result += makespan("i_value_add", "(+" + (plus + washadd) + unit + ")");
                }
            }
            return result;
        }

        /// <summary>
        /// A range line "domain: min(+minAdd)-max(+maxAdd)(+upd)"; the brackets appear only for
        /// positive extras, and the line is empty when every part is zero.
        /// </summary>
        private string tip_make_equip_base_base(string domain, int min, int minAdd, int max, int maxAdd, int upd, string color)
        {
            // Passing max as contrastMax makes tip_contrast_color return color, so the plain line
            // keeps one colour throughout.
            return tip_make_equip_contrastColor(domain, min, minAdd, max, maxAdd, upd, max, color);
        }

        /// <summary>
        /// The range line of tip_make_equip_base_base with the upper bound coloured against the
        /// worn item's upper bound.
        /// </summary>
        private string tip_make_equip_contrastColor(string domain, int min, int minAdd, int max, int maxAdd, int upd, int contrastMax, string color)
        {
            string result = "";
            // The line appears when the five parts add up to a positive number. So a 0-0 range
            // with an upgrade of 2 still shows as domain: 0-0(+2), with the upgrade bracket in the
            // i_value_upgrade style.
            if (min + minAdd + max + maxAdd + upd > 0)
            {
                result = makespan(color, domain + ": ") + makespan(color, min + "");
                if (minAdd > 0)
                {
                    result += makespan("f29e0e", "(+" + minAdd + ")");
                }
                // Only the upper bound is coloured against contrastMax; the lower bound and the
                // dash keep color.
                result += makespan(color, "-") + makespan(tip_contrast_color(color, max, contrastMax), max + "");
                if (maxAdd > 0)
                {
                    result += makespan("f29e0e", "(+" + maxAdd + ")");
                }
                if (upd > 0)
                {
                    result += makespan("i_value_upgrade", "(+" + upd + ")");
                }
            }
            return result;
        }
    }
}
