/*
 * Builds the display object for a skill effect from its Eff record. BuildEffect picks a
 * DisplayEffect subclass by skill_type, hands the record to that subclass's setup method and then
 * calls TheInit, so the returned effect is already initialised. For a few skills whose record is
 * not local and whose owner ID equals DisplayMap.mTarget.mParam, it also posts a Skill_CD message
 * to the interface, which SendSkillCDMsg fills from the SkillParam table.
 */
using UnityEngine;
using InterSource;

public class DisplayEffectFactory{
	
	public static DisplayEffect BuildEffect(Eff param)
	{
		// A zero or negative resID falls back to the skill number, e.g. skill_type 409 with resID
		// 0 gets resID 409.
		if (param.resID <= 0)
		{
			param.resID = param.skill_type;
		}
		switch(param.skill_type)
		{
		        case 402 :
		        case 406:
		        case 410:
		        case 411:
                case 506:
		        case 103:
		        case 104:
		        case 106:
		        case 107:
		        case 901:
			        // Effects played around the owner. The cooldown check runs after TheInit and
			        // only fires for skills CheckSkillNeedToCD lists, which in this group are 106,
			        // 107 and 402.
			        DisplayEffectOwner owner = new DisplayEffectOwner();
			        owner.Display_EffectOwner(param);
			        owner.TheInit();
			        if (!param.local && CheckSkillNeedToCD(param.skill_type))
			        {
				        if (param.ownerID == DisplayMap.mTarget.mParam)
				        {
					        SendSkillCDMsg(param.skill_type);
				        }
			        }
			        return owner;
		        case 602:	//升级
			        // The level-up effect is set up with 1 as its second argument; the mount
			        // effect below is set up with 0.
			        DisplayEffectLevelUp levelUp = new DisplayEffectLevelUp();
			        levelUp.Display_EffectLevelUp(param, 1);
			        levelUp.TheInit();
			        return levelUp;
              case 10000:
			        DisplayEffectLaunchedMount launchedMount = new DisplayEffectLaunchedMount();
			        launchedMount.Display_EffectLaunchedMount(param, 0);
			        launchedMount.TheInit();
			        return launchedMount;
		case 412:
			DisplayEffectMoFaDun mfd = new DisplayEffectMoFaDun();
			mfd.Display_EffectMoFaDun(param, 1);
			mfd.TheInit();
			break;
		case 903:
			DisplayEffectJinZhongZhao jinzhongzhao = new DisplayEffectJinZhongZhao();
			jinzhongzhao.Display_EffectJinZhongZhao(param, 0);
			jinzhongzhao.TheInit();
			break;
		case 904:
			DisplayEffectKuangBao kuangbao = new DisplayEffectKuangBao();
			kuangbao.Display_EffectKuangBao(param, 0);
			kuangbao.TheInit();
			break;
                case 105:
                  DisplayEffectYeManChongZhuang yemanchongzhuang = new DisplayEffectYeManChongZhuang();
                    yemanchongzhuang.Display_EffectYeManChongZhuang(param);
                    yemanchongzhuang.TheInit();
                    // Same cooldown rule as the owner group; 105 is the only skill in this case.
                    if (!param.local && CheckSkillNeedToCD(param.skill_type))
                    {
                        if (param.ownerID == DisplayMap.mTarget.mParam)
                        {
                            SendSkillCDMsg(param.skill_type);
                        }
                    }
                    break;
                case 401:
                case 407:
                case 504:
			        DisplayEffectOwnerFlyTarget ownerFly = new DisplayEffectOwnerFlyTarget();
			        ownerFly.Display_EffectOwnerFlyTarget(param);
			        ownerFly.TheInit();
			        return ownerFly;
		        case 409:
			        DisplayEffectFireWall fireWall = new DisplayEffectFireWall();
			        fireWall.Display_EffectFireWall(param);
			        fireWall.TheInit();
			        return fireWall;
		        case 403:
		        case 414:
		        case 501:
                case 507:
                case 508:
                case 509:
                case 510:
                case 512:
                case 514:
			        DisplayEffectOwnerPosition ownerPosition = new DisplayEffectOwnerPosition();
			        ownerPosition.Display_EffectOwnerPosition(param);
			        ownerPosition.TheInit();
			        return ownerPosition;
		        case 405:
		        case 408:
			        DisplayEffectTarget target = new DisplayEffectTarget();
			        target.Display_EffectTarget(param);
			        target.TheInit();
			        return target;
		        case 503:
			        DisplayEffectOwnerTarget ownerTarget = new DisplayEffectOwnerTarget();
			        ownerTarget.Display_EffectOwnerTarget(param);
			        ownerTarget.TheInit();
			        return ownerTarget;
		        case 600:
			        // Skill 600 chooses by paramID: a positive paramID builds the WaitFlyT
			        // variant, zero or negative builds WaitFlyP.
			        if (param.paramID > 0)
			        {
				        DisplayEffectWaitFlyT waitFlyT = new DisplayEffectWaitFlyT();
                        waitFlyT.Display_EffectWaitFlyT(param);
                        waitFlyT.TheInit();
				        return waitFlyT;
			        }
			        else
			        {
				        DisplayEffectWaitFlyP waitFlyP = new DisplayEffectWaitFlyP();
                        waitFlyP.Display_EffectWaitFlyP(param);
                        waitFlyP.TheInit();
				        return waitFlyP;
			        }
		}
            // Any skill type without a case ends here and yields null, so callers must check the
            // result.
            return null;
        }

        /// <summary>
        /// Lists the skill types that start a cooldown: 105, 106, 107 and 402 return true, all
        /// others false.
        /// </summary>
        private static bool CheckSkillNeedToCD(int skillType)
        {
            switch (skillType) 
            {
                case 105:
                case 106:
                case 107:
                case 402:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Scans SkillParam.data row by row: column 0 holds the skill number and column 2 the value
        /// copied into msgDirection. Only the first matching row sends the message; with no match
        /// nothing is sent.
        /// </summary>
        public static void SendSkillCDMsg(int skillType)
        {
            Msgparam msg = new Msgparam();
            // Skill_CD is the interface message that starts a skill's cooldown; msg.param carries
            // the skill number.
            msg.msgType = UIMsgEumn.Skill_CD;

            msg.param = skillType;

            for (int i=0; i<SkillParam.data.GetLength(0); i++)
            {
                if (SkillParam.data[i, 0] != skillType)
                    continue;

                msg.msgDirection = SkillParam.data[i, 2];

                // Unity's SendMessage calls a method named uiToui on the components of the
                // receiving object; break stops the scan after the first match.
                Global.mUIReceive.SendMessage("uiToui", msg);
                break;
            }
        }
}
