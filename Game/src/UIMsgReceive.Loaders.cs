/*
 * Opens UI panels that ship as asset bundles. loadAssetBundle turns a panel name into UIPanelState
 * or TipsPanelState values and open flags, builds the bundle path, asks Loader for the asset, and
 * hands the result to the callback it was given. The load* callbacks instantiate the prefab,
 * reparent it under Windows, Login, _BGController or an anchor, reset its scale and position, set
 * depth and pass param to the panel's component. Most callbacks first check that the state and
 * flag set by loadAssetBundle still hold and that the panel field is still null, so each panel is
 * created once and a late callback does nothing once the state has moved on. The login-flow
 * callbacks coordinate the background, login, character, server-select and loading panels through
 * mBgState and mBackState.
 */
using AFEngine;
using System;
using System.Collections.Generic;
using UnityEngine;
using InterMsg;
using InterSource;
using miniJSON;
using ClientSystem;
using AFUI;
using Object = UnityEngine.Object;

public partial class UIMsgReceive : MonoBehaviour
{

	//完成载入ASSETBUNDLE
    public void loadAssetBundle(string objname, LoadCallback cbfunc, object param = null)
    {
        // Before a new panel opens, an open secondary panel is pushed out, except when the request
        // is for BrivaniaCenterPanel.
        if (UIPanelState != 0 && SecPanel && objname != "BrivaniaCenterPanel")
        {
            PanelOut(true);
        }

        // The message is used only by the toastpanel case, where it goes to uiToui before the
        // toast state is set.
        Msgparam msg = new Msgparam(1, 1, null);
        string ManageTag = null;
        
        switch (objname)
        {
            // The sell screen reuses the EquipPanel bundle, so objname is rewritten before the
            // path is built: "sellpanel" loads Global.ASSERT_PATH + "EquipPanel.assetbundle", and
            // loadSell later puts the Equip component into Sell mode.
            case "sellpanel":
                UIPanelState = SELL;
                objname = "EquipPanel";
                SellFlag = true;
                DisplayMap.HidePlayer(true);
                break;
            case "transactionpanel":
                UIPanelState = TRANSACTION;
                TransactionFlag = true;
                break;
            case "toastpanel":
                uiToui(msg);
                UIPanelState = TOAST;
                ToastopenFlag = true;
                break;
            case "taskpanel":
                UIPanelState = TASKPANEL;
                break;
            case "newplayertips":
                UIPanelState = NEWPLAYERTIPS;
                break;
            // This case changes no state, and loadActivityTips checks only that its panel field is
            // null.
            case "activitytipspanel":
                break;
            case "activatetipspanel":
                // The tips cases set TipsPanelState, not UIPanelState, so a tip does not replace
                // the main panel state that the other load callbacks compare against.
                TipsPanelState = AVATIPS;
                AcvaTipsopenFlag = true;
                break;
            case "changitemtipspanel":
                TipsPanelState = CITIPS;
                ChangTipsopenFlag = true;
                break;
            case "equiptipspanel":
                TipsPanelState = EQTIPS;
                EquipTipsopenFlag = true;
                break;
            case "tasktipspanel":
                TipsPanelState = TSTIPS;
                TaskTipsopenFlag = true;
                // Of all the cases, only task tips get a manage tag, which is copied onto the
                // LoadInfo below.
                ManageTag = "tasktipspanel";
                break;
            case "vipalertpanel":
                TipsPanelState = VIPALERT;
                VipAlertFlag = true;
                break;
            case "hdtspanel":
                TipsPanelState = HDTSMSG;
                HdtsFlag = true;
                break;
            // The counters, ZYZ and team panels set only their open flags and leave both state
            // fields unchanged.
            case "fbcounttime":
                fbcountopenFlag = true;
                break;
            case "pkcounttime":
                pkcountopenFlag = true;
                break;
            case "zyzpanel":
                zyzopenFlag = true;
                break;
            case "teaminvitepanel":
                TeamInviteopenFlag = true;
                break;
            case "teamreqpanel":
                TeamReqopenFlag = true;
                break;
            case "zhuanshengsuccessprefab":
                UIPanelState = ZHUANSHENSUCESS;
                ZhuanShengSuccessFlag = true;
                break;
            case "onekeyaddfriendspanel":
                UIPanelState = ONEKEYADD;
                break;
            case "discountshopping":
                UIPanelState = DISCOUNTSHOPPING;
                DiscountShoppingOpenFlag = true;
                break;
            case "dungeonspanel":
                UIPanelState = DUNGEONSPANEL;
                DungeonsPanelOpenFlag = true;
                break;
            case "smallassistantpanel":
                UIPanelState = SMALLASSISTANT;
                SmallAssistantOpenFlag = true;
                break;
            case "equipquickpush":
                UIPanelState = EQUIPQUICKPUSH;
                EquipQuickPushOpenFlag = true;
                break;
            case "itemrecommendpanel":
                UIPanelState = ITEMRECOMMENDPANEL;
                ItemRecommendPanelOpenFlag = true;
                break;
            case "utimateskilltippanel":
                UIPanelState = UTIMATESKILLTIP;
                UtimateSkillTipPanelOpenFlag = true;
                break;
            case "newunlockpanel":
                UIPanelState = NEWUNLOCKPANEL;
                NewUnlockPanelOpenFlag = true;
                break;

        }

        // Unlisted names fall through with no state change and load a bundle of the same name,
        // e.g. "loading" becomes Global.ASSERT_PATH + "loading.assetbundle".
        string pathurl = Global.ASSERT_PATH + objname + ".assetbundle";
        LoadInfo info = new LoadInfo(
            pathurl, WWWEnum.AssetBundleEnum, 2);
        info.Callback = cbfunc;
        info.NeedDecode = true;
        info.Param = param;
        if (ManageTag != null)
        {
            info.ManageTag = ManageTag;
        }

        // A non-null return is treated as an asset that is already available, and the callback
        // runs at once on this call stack. With a null return, nothing is called here, and
        // info.Callback is left with the loader.
        object retVal = Loader.Instance.Load(info);
        if (retVal != null && cbfunc != null)
        {
            cbfunc(retVal, param);
        }
    }

    /// <summary>
    /// Records the bundle path for a UI state. States in _ignoreList are skipped. A repeated state
    /// overwrites its earlier path, so the last call wins.
    /// </summary>
    void AddStateToUrlMap(int state, string path)
    {
        if (_ignoreList.Contains(state))
            return;

        if (stateUrlMap.ContainsKey(state))
            stateUrlMap[state] = path;
        else
            stateUrlMap.Add(state, path);
    }

    /// <summary>
    /// Callback for "sellpanel". param must be a boxed uint NPC id, because the cast at the end
    /// throws on any other type. The Equip component gets the item tip panel, this receiver, the
    /// rotary and other-player controllers, and the Sell mode before NpcID is set.
    /// </summary>
    void loadSell(object retVal, System.Object param)
    {

        if (UIPanelState == SELL && SellFlag && SellPanel == null)
        {
            // Setting transform.parent keeps the world transform, so localScale and localPosition
            // are reset right after it. The same step follows every reparent in this file.
            SellPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            SellPanel.transform.parent = _BGController.transform;
            SellPanel.transform.localScale = Vector3.one;
            SellPanel.transform.localPosition = Vector3.zero;
            JiaZai.SetActive(false);
            mSellPanel = SellPanel.GetComponent<Equip>();
            mSellPanel.mItemTipPanel = itemTipPanel;
            mSellPanel._UIMsgReceive = this;
            mSellPanel._RotaryContrillers = Rotary;
            mSellPanel._OtherPlayerStatus = OplayerS;
            mSellPanel.mMode = Equip.EquipMode.Sell;
            mSellPanel.NpcID = (uint)param;

        }
    }

    void loadTransaction(object retVal, System.Object param)
    {
        // Both the component field and the GameObject field must be null, so a transaction panel
        // that still has either reference is not opened again.
        if (UIPanelState == TRANSACTION && TransactionFlag && TransactionObj == null && TransactionPanel == null)
        {
            TransactionPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            TransactionPanel.transform.parent = _BGController.transform;
            TransactionPanel.transform.localScale = Vector3.one;
            TransactionPanel.transform.localPosition = Vector3.zero;
            JiaZai.SetActive(false);
            TransactionObj = TransactionPanel.GetComponent<Transaction>();
            TransactionObj._UIMsgReceive = this;
            TransactionObj.mItemTipPanel = itemTipPanel;
            TransactionObj.OpenTransactionPanel();
        }
    }

    void loadFBCOUNT(object retVal, System.Object param)
    {
        // Unlike the guarded panels, an existing counter is reused: only the first load
        // instantiates, and every load calls setData again with the new param.
        if (fbcountopenFlag)
        {
            if (fbcounttimePanel == null)
            {
                fbcounttimePanel = (Instantiate(retVal as Object)) as GameObject;
                fbcounttimePanel.transform.parent = _GamePanelController.rotaryAnchor.transform;
                fbcounttimePanel.transform.localScale = Vector3.one;
                // The counter sits at a fixed offset inside rotaryAnchor instead of under Windows.
                fbcounttimePanel.transform.localPosition = new Vector3(-75f, 474f, 0f);
                SetDepth(fbcounttimePanel, 0, 0);
            }

            FBCOUNTTIME m_FbCountTime = fbcounttimePanel.GetComponent<FBCOUNTTIME>();
            m_FbCountTime.setData(param);
        }
    }

    void loadPKCOUNT(object retVal, System.Object param)
    {
        if (pkcountopenFlag)
        {
            if (pkcounttimePanel == null)
            {
                pkcounttimePanel = (Instantiate(retVal as Object)) as GameObject;
                pkcounttimePanel.transform.parent = Windows.transform;
                pkcounttimePanel.transform.localScale = Vector3.one;
                // The x position follows the left anchor, e.g. an anchor at x = -480 puts the
                // counter at -580.
                pkcounttimePanel.transform.localPosition = new Vector3(leftAnchor.transform.localPosition.x - 100f, 0f, 0f);
            }
            PKCOUNTTIME m_PkCountTime = pkcounttimePanel.GetComponent<PKCOUNTTIME>();
            m_PkCountTime.rightAnchor = rightAnchor;
            // param is not read here, and setData always receives the same fixed value.
            m_PkCountTime.setData(6);
        }
    }

    void loadZYZ(object retVal, System.Object param)
    {
        if (zyzopenFlag)
        {
            if (zyzPanel == null)
            {
                zyzPanel = (Instantiate(retVal as Object)) as GameObject;
                zyzPanel.transform.parent = Windows.transform;
                zyzPanel.transform.localScale = Vector3.one;
                zyzPanel.transform.localPosition = Vector3.zero;
            }
            ZYZ m_ZYZ = zyzPanel.GetComponent<ZYZ>();
            // The data comes from the inter-client blackboard message, not from param.
            m_ZYZ.setData(Global.mInterClient.mBlackBoardMsg);
        }
    }
    void LoadBrivaniaCenterPanel(object retVal, System.Object param)
    {

    }
    /// <summary>
    /// This and the next few callbacks share one pattern: a state, flag and null check, then
    /// instantiate under Windows at the origin, play the open sound, and pass param to the
    /// component's init where there is one.
    /// </summary>
    void loadDiscountShopping(object retVal, System.Object param)
    {
        if (UIPanelState == DISCOUNTSHOPPING && DiscountShoppingOpenFlag && discountShoppingPanel == null)
        {
            discountShoppingPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            discountShoppingPanel.transform.parent = Windows.transform;
            discountShoppingPanel.transform.localScale = Vector3.one;
            discountShoppingPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
    void loadSmallAssistant(object retVal, System.Object param)
    {
        if (UIPanelState == SMALLASSISTANT && SmallAssistantOpenFlag && smallAssistantPanel == null)
        {
            smallAssistantPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            smallAssistantPanel.transform.parent = Windows.transform;
            smallAssistantPanel.transform.localScale = Vector3.one;
            smallAssistantPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }
    void loadItemRecommendPanel(object retVal, System.Object param)
    {
        if (UIPanelState == ITEMRECOMMENDPANEL && ItemRecommendPanelOpenFlag && itemRecommendPanel == null)
        {
            itemRecommendPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            itemRecommendPanel.transform.parent = Windows.transform;
            itemRecommendPanel.transform.localScale = Vector3.one;
            itemRecommendPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            itemRecommendPanel.GetComponent<ItemRecommendPanel>().AFUIInit(param);
        }
    }
    void loadNewUnlockPanel(object retVal, System.Object param)
    {
        if (UIPanelState == NEWUNLOCKPANEL && NewUnlockPanelOpenFlag && newUnlockPanel == null)
        {
            newUnlockPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            newUnlockPanel.transform.parent = Windows.transform;
            newUnlockPanel.transform.localScale = Vector3.one;
            newUnlockPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            newUnlockPanel.GetComponent<NewUnlockPanel>().Init(param);
        }
    }
    void loadUtimateSkillTipPanel(object retVal, System.Object param)
    {
        if (UIPanelState == UTIMATESKILLTIP && UtimateSkillTipPanelOpenFlag && utimateSkillTipPanel == null)
        {
            utimateSkillTipPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            utimateSkillTipPanel.transform.parent = Windows.transform;
            utimateSkillTipPanel.transform.localScale = Vector3.one;
            utimateSkillTipPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            utimateSkillTipPanel.GetComponent<UtimateSkillTipPanel>().Init(param);
        }
    }
    void loadEquipQuickPush(object retVal, System.Object param)
    {
        if (UIPanelState == EQUIPQUICKPUSH && EquipQuickPushOpenFlag && equipQuickPushPanel == null)
        {
            equipQuickPushPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            equipQuickPushPanel.transform.parent = Windows.transform;
            equipQuickPushPanel.transform.localScale = Vector3.one;
            equipQuickPushPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            equipQuickPushPanel.GetComponent<EquipQuickPush>().AFUIInit(param);
        }
    }
    void loadDungeonsPanel(object retVal, System.Object param)
    {
        if (UIPanelState == DUNGEONSPANEL && DungeonsPanelOpenFlag && dungeonsPanel == null)
        {
            dungeonsPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            dungeonsPanel.transform.parent = Windows.transform;
            dungeonsPanel.transform.localScale = Vector3.one;
            dungeonsPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            DungeonsPanel m_DungeonsPanel = dungeonsPanel.GetComponent<DungeonsPanel>();
            m_DungeonsPanel.Init(param);
        }
    }
	
	/// <summary>
	/// 通用副本Tips加载
	/// </summary>	
	void loadUniversalFBTip(object retVal, System.Object param)
	{		
		// param must be a LoadUniversalFBTipParam, which carries the parent transform in tran and
		// the component's data in param.
		LoadUniversalFBTipParam cParam = (LoadUniversalFBTipParam)param;
		GameObject tipObj;
		// No guard and no field hold this tip, so every call adds another instance that only its
		// parent keeps track of.
		tipObj = (Instantiate(retVal as Object)) as GameObject;
		Global.UIOpenSound();
		tipObj.transform.parent = cParam.tran;
		tipObj.transform.localScale = Vector3.one;
		tipObj.transform.localPosition = new Vector3(0f, 0f, 0f);
		UniversalFBTip cUniversalFBTipComponent = tipObj.GetComponent<UniversalFBTip>();
		cUniversalFBTipComponent.Init (cParam.param);
	}

    void loadTEAMINVITE(object retVal, System.Object param)
    {
        // The invite and request panels have no state check, only their flag and field. They are
        // drawn at depth 220 and hide JiaZai.
        if (TeamInviteopenFlag && teaminvitePanel == null)
        {
            teaminvitePanel = (Instantiate(retVal as Object)) as GameObject;
            teaminvitePanel.transform.parent = Windows.transform;
            teaminvitePanel.transform.localScale = Vector3.one;
            teaminvitePanel.transform.localPosition = Vector3.zero;
            JiaZai.SetActive(false);
            SetDepth(teaminvitePanel, 220, 0);
            TeamInvite m_TeamInvite = teaminvitePanel.GetComponent<TeamInvite>();
            m_TeamInvite.setData(param);
        }
    }
    void loadTEAMREQ(object retVal, System.Object param)
    {
        if (TeamReqopenFlag && teamreqPanel == null)
        {
            teamreqPanel = (Instantiate(retVal as Object)) as GameObject;
            teamreqPanel.transform.parent = Windows.transform;
            teamreqPanel.transform.localScale = Vector3.one;
            teamreqPanel.transform.localPosition = Vector3.zero;
            JiaZai.SetActive(false);
            SetDepth(teamreqPanel, 220, 0);
            TeamReq m_TeamReq = teamreqPanel.GetComponent<TeamReq>();
            m_TeamReq.setData(param);
        }
    }

    void loadTOAST(object retVal, System.Object param)
    {
        if (UIPanelState == TOAST && ToastopenFlag && toastPanel == null)
        {
            toastPanel = (Instantiate(retVal as Object)) as GameObject;
            Global.UIOpenSound();
            toastPanel.transform.parent = Windows.transform;
            toastPanel.transform.localScale = Vector3.one;
            JiaZai.SetActive(false);
            SetDepth(toastPanel, 11, 0);
            // param must be a Dictionary<object, object>, or the cast throws.
            Dictionary<object, object> data = (Dictionary<object, object>)param;
            NewToast toast = toastPanel.GetComponent<NewToast>();
            toast.SetData(data);
        }
    }

    void loadActivityTips(object retVal, System.Object param)
    {
        // Only a null field guards this callback. While activityTipsPanel exists, later loads do
        // nothing, and their string is not added.
        if (activityTipsPanel == null)
        {
            activityTipsPanel = (Instantiate(retVal as Object)) as GameObject;
            activityTipsPanel.SetActive(true);
            activityTipsPanel.transform.parent = Windows.transform;
            activityTipsPanel.transform.localScale = Vector3.one;
            SetDepth(activityTipsPanel, 250, 0);
            ActivityTips m_ActivityTips = activityTipsPanel.GetComponent<ActivityTips>();
            // param must be a string.
            m_ActivityTips.AddAcitivityTips((string)param, true);
        }
    }


    void loadActivateTips(object retVal, System.Object param)
    {
        if (AcvaTipsopenFlag && activateTipsPanel == null)
        {
            activateTipsPanel = (Instantiate(retVal as Object)) as GameObject;
            activateTipsPanel.transform.parent = Windows.transform;
            activateTipsPanel.transform.localScale = Vector3.one;
            // The tip is placed relative to the right and bottom anchors, e.g. right x = 640 and
            // bottom y = -360 give (375, 90).
            activateTipsPanel.transform.localPosition = new Vector3(rightAnchor.transform.localPosition.x - 265f,
                                                                DownAnchor.transform.localPosition.y + 450f,
                                                                0f);
            ActivateTips m_uiActivateTips = activateTipsPanel.GetComponent<ActivateTips>();
            m_uiActivateTips._ChatMessage = _ChatMessage;
            m_uiActivateTips.GetSkillActive(param);
        }
    }
    void loadEquipTips(object retVal, System.Object param)
    {
        if (EquipTipsopenFlag && equipTipsPanel == null)
        {
            equipTipsPanel = (Instantiate(retVal as Object)) as GameObject;
            equipTipsPanel.transform.parent = Windows.transform;
            equipTipsPanel.transform.localScale = Vector3.one;
            equipTipsPanel.transform.localPosition = new Vector3(0f, -175f, 0f);
            EquipTips m_uiEquipTips = equipTipsPanel.GetComponent<EquipTips>();
            m_uiEquipTips.ShowEquipTips(param);
        }
    }

    void loadChangItemTips(object retVal, System.Object param)
    {
        if (ChangTipsopenFlag && changItemTipsPanel == null)
        {
            changItemTipsPanel = (Instantiate(retVal as Object)) as GameObject;
            changItemTipsPanel.transform.parent = Windows.transform;
            // Depth is set before scale and position, and nothing here depends on that order.
            SetDepth(changItemTipsPanel, 280, 0);
            changItemTipsPanel.transform.localScale = Vector3.one;
            // The offsets are 300 left of the right anchor and 160 above the bottom anchor.
            changItemTipsPanel.transform.localPosition =new Vector3(rightAnchor.transform.localPosition.x - 300f,
                                                                DownAnchor.transform.localPosition.y + 160f,
                                                                0f);
            ChangItemTips m_uiChangItemTips = changItemTipsPanel.GetComponent<ChangItemTips>();
            m_uiChangItemTips._UIMsgReceive = this;
            m_uiChangItemTips.AddChangItemTip(param);
        }
    }

    void loadVipAlertTips(object retVal, System.Object param)
    {
        if (VipAlertFlag && vipalertPanel == null)
        {
            vipalertPanel = (Instantiate(retVal as Object)) as GameObject;
            vipalertPanel.transform.parent = Windows.transform;
            SetDepth(vipalertPanel, 220, 0);
            // The alert starts at 1% scale, and the tween below grows it to full size over 0.3
            // seconds with linear easing in local space. param is not used.
            vipalertPanel.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            vipalertPanel.transform.localPosition = new Vector3(rightAnchor.transform.localPosition.x - 395f,
                                                                DownAnchor.transform.localPosition.y + 160f,
                                                                0f);
            iTween.ScaleTo(vipalertPanel, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f,
                                                            "easeType", iTween.EaseType.linear, "islocal", true));
        }
    }

    void loadHDTSTips(object retVal, System.Object param)
    {
        if (HdtsFlag && hdtsPanel == null)
        {
            hdtsPanel = (Instantiate(retVal as Object)) as GameObject;
            // This panel is parented to the parent of Windows, not to Windows itself. It starts at
            // 0.001 scale, and no scaling is done in this file.
            hdtsPanel.transform.parent = Windows.transform.parent;
            hdtsPanel.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
            hdtsPanel.transform.localPosition = Vector3.zero;
            HDTS m_uiHdts = hdtsPanel.GetComponent<HDTS>();
            // param must be a string and is passed together with HDTSSeed.
            m_uiHdts.SetDate((string)param,HDTSSeed);
        }
    }

    void loadZhuangShengSuccessTip(object retVal, System.Object param)
    {
        if (ZhuanShengSuccessFlag && ZhuanshengSuccessTip == null)
        {
			// When this fullShiledMgr check passes, the same uiToui message used for toasts is
			// sent through SendMessage before the tip is built.
			if(fullShiledMgr.isOpen("转生使者")){
			SendMessage("uiToui", new Msgparam(1, 1, null));
			}
            ZhuanshengSuccessTip = (Instantiate(retVal as Object)) as GameObject;
            // The prefab's own local position is read before reparenting and written back
            // afterwards, because the parent setter would otherwise change it to keep the world
            // position.
            Vector3 prefabPosition = ZhuanshengSuccessTip.transform.localPosition;
            ZhuanshengSuccessTip.transform.parent = Windows.transform;
            ZhuanshengSuccessTip.transform.localScale = Vector3.one;
            ZhuanshengSuccessTip.transform.localPosition = prefabPosition;
        }
    }

    void loadTaskTips(object retVal, System.Object param)
    {
        // The tips form a stack of at most two: the oldest is dropped when two already exist, the
        // survivor slides up, and the new tip takes the bottom slot. mTSTIPSList and
        // mTSTIPSPositionList are kept in step, so index 0 is the oldest in both.
        if (TaskTipsopenFlag)
        {
            // The bottom slot is 186 above the bottom anchor, e.g. an anchor at y = -320 puts new
            // tips at y = -134.
            Vector3 originPos = new Vector3(0f, DownAnchor.transform.localPosition.y + 186f, 0f);
            if (mTSTIPSList.Count > 1)//先判断是否有两个，有两个就删除最下面的
            {
                Destroy(mTSTIPSList[0]);
                mTSTIPSList.RemoveAt(0);
                mTSTIPSPositionList.RemoveAt(0);
            }
            //对第一个如果再加一个就把两个提示往上移动
            if (mTSTIPSList.Count > 0)
            {
                // The older tip moves 73 units above the bottom slot (y = -61 in the example) over
                // 0.6 seconds. Its entry in mTSTIPSPositionList keeps the position it was added
                // with.
                iTween.MoveTo(mTSTIPSList[0].gameObject, iTween.Hash("position", new Vector3(originPos.x, originPos.y + 73f, originPos.z)
                                                                                            , "time", 0.6f
                                                                                            , "EaseType", iTween.EaseType.easeOutQuart
                                                                                            , "islocal", true));
            }

            GameObject taskTip = (Instantiate(retVal as Object)) as GameObject;
            if (IsDie)//死亡不销毁
            {
                taskTip.layer = 12;
            }
            // Task tips go under mPopupParent, not Windows, and the flag stays set after this
            // call.
            taskTip.transform.parent = mPopupParent.transform;
            taskTip.transform.localPosition = originPos;
            taskTip.transform.localScale = Vector3.one;
            TaskTips m_uiTaskTips = taskTip.GetComponent<TaskTips>();
            m_uiTaskTips.AddTaskTips(param);

            mTSTIPSPositionList.Add(taskTip.transform.localPosition);
            mTSTIPSList.Add(taskTip);
        }
    }

    //播放登陆界面背景音乐
    void PlayDengLuSound()
    {
        // The audio clip is loaded from Resources only on the first call and then cached on
        // _DengLuSound. Volume is set to full each time, but playback starts only if nothing is
        // already playing, so repeated calls don't restart the music.
        ReduceDengLuMusic = false;
        if (_DengLuSound._10300 == null)
        {
            _DengLuSound._10300 = Resources.Load("Audio/10300", typeof(AudioClip)) as AudioClip;
        }
        AudioSource audioSource = _DengLuSound.GetComponent<AudioSource>();
        if (audioSource != null)
        {
            audioSource.volume = 1f;
            if (!audioSource.isPlaying)
            {
                _DengLuSound.PlaySound(10300);
            }
        }
    }
    //加载平台登陆界面
    void AiFengloginPanel(object retVal, System.Object param)
    {
        // Built once under Login at depth 51, with this receiver passed to its component.
        if (aifengloginPanel == null)
        {
            aifengloginPanel = (Instantiate(retVal as Object)) as GameObject;
            aifengloginPanel.transform.parent = Login.transform;
            aifengloginPanel.transform.localScale = Vector3.one;
            aifengloginPanel.transform.localPosition = Vector3.zero;
            SetDepth(aifengloginPanel, 51, 0);
            aifengloginPanel.GetComponent<aifengloginPanel>()._UIMsgReceive = this;
        }
    }

    void loadBgPanel(object retVal, System.Object param)
    {
        if (bgPanel == null)
        {
            // The background is created and then hidden at once, and mBgState decides what happens
            // next. With 1, the login UI opens if it doesn't exist yet and mBgState becomes -1.
            // With 2 the background stays hidden, and with 3 it is shown. Any other value leaves
            // it hidden.
            bgPanel = (Instantiate(retVal as Object)) as GameObject;
            bgPanel.transform.parent = Login.transform;
            bgPanel.transform.localScale = Vector3.one;
            bgPanel.transform.localPosition = Vector3.zero;
            _tenLoopSound.GetComponent<AudioSource>().Stop();
            SetDepth(bgPanel, 20, 1);

            //如果等进来的时候背景已经加载完，就直接开启登陆界面，在等待背景界面的情况下，关闭背景界面。
            bgPanel.SetActive(false);//亮屏时间推迟。
            switch (mBgState)
            {
                case 1:
                    if (loginPanel == null)
                    {
                        OpenLoginUI(LOGINPANEL);
                        mBgState = -1;
                    }
                    break;
                case 2:
                    break;
                case 3:
                    bgPanel.SetActive(true);
                    break;
            }
        }
    }

    void loadLogin(object retVal, System.Object param)
    {
        if (loginPanel == null)
        {
            // Any character, reconnect, no-network or server-select panel is closed and the
            // background is hidden before the login screen is built.
            if (mCharacterPanel != null) ClosePanel(CHAR, true);
            if (connectAgainTipsPanel != null) ClosePanel(CONNECTAGAINTIPS, true);
            if (noNetworkTipsPanel != null) ClosePanel(NONETWORKTIPS, true);
            if (selectServerPanel != null) ClosePanel(SELECTSERV, true);
            if (bgPanel != null) bgPanel.SetActive(false);
            //如果选好角色回到登陆，而此时LoadingBar还没隐藏，需要显示Loading。
            if (loadingPanel == null)
            {
                // The loading bundle is requested before loadController is checked. If the loader
                // returns it at once, loadLoading and LoadingComplete run inside this call and
                // assign loadController first.
                loadAssetBundle("loading", loadLoading, null);
            }
            // This check applies when coming back from the game with mBackState 1 and no character
            // panel open. In that case the loading controller is hidden and ShowLoadingBar(1, 55)
            // is called.
            if (mCharacterPanel == null && mIsGameBack && mBackState == 1)
            {
                if (loadController != null)
                {
                    loadController.Hide = true;
                    ShowLoadingBar(1, 55);
                }
            }

            loginPanel = (Instantiate(retVal as Object)) as GameObject;
            loginPanel.transform.parent = Login.transform;
            loginPanel.transform.localScale = Vector3.one;
            loginPanel.transform.localPosition = Vector3.zero;
            SetDepth(loginPanel, 40, 1);
            _tenLoopSound.GetComponent<AudioSource>().Stop();
            PlayDengLuSound();

        	float displayTime;
			// If the loading panel is still showing, the bulletin waits for LoginLoadingTime plus
			// one second (e.g. 2 becomes 3 seconds). Otherwise it waits 0.25 seconds.
			if ( loadingPanel != null && loadingPanel.activeSelf == true )
			{
				displayTime = LoginLoadingTime + 1f;
			}
			else
			{
				displayTime = 0.25f;
			}
			// Invoke finds the method by its name string, so renaming ShowBullentin without
			// updating this string stops the bulletin from appearing, and no compile error reports
			// it.
			Invoke("ShowBullentin", displayTime);
        }
    }

	void ShowBullentin()
	{
		// The bulletin is skipped when DisplayMap already has a target.
		if(DisplayMap.mTarget != null)
			return;
		
		_LoginController.GetBullentin(true);
    }

    /// <summary>
    /// Unlike loadLogin, this has no null guard, so each call builds another character panel and
    /// replaces mCharacterPanel. loadController must already be assigned by LoadingComplete,
    /// because it is used without a check.
    /// </summary>
    void loadChar(object retVal, System.Object param)
    {
        //清空登录界面动画动态数据
        if (loginPanel != null) ClosePanel(LOGINPANEL, true);
        if (connectAgainTipsPanel != null) ClosePanel(CONNECTAGAINTIPS, true);
        if (noNetworkTipsPanel != null) ClosePanel(NONETWORKTIPS, true);
        if (selectServerPanel != null) ClosePanel(SELECTSERV, true);
        if (bgPanel != null) bgPanel.SetActive(false);
        loadController.Hide = true;
        ShowLoadingBar(1, 55);
        GameObject CharPanel = (Instantiate(retVal as Object)) as GameObject;
        CharPanel.transform.parent = Login.transform;
        CharPanel.transform.localScale = Vector3.one;
        CharPanel.transform.localPosition = Vector3.zero;
        SetDepth(CharPanel, 40, 1);
        _tenLoopSound.GetComponent<AudioSource>().Stop();
        PlayDengLuSound();

         //assign object
        mCharacterPanel = CharPanel.GetComponent<mCharacter.CharacterPanel>();

        // param must be a boxed int. 0 sets Create mode and 1 sets Select mode, and any other
        // value leaves InitType uncalled.
        switch ((int)param)
        {
            case 0:
                mCharacterPanel.InitType(mCharacter.CharPanelType.Create);
                break;
            case 1:
                mCharacterPanel.InitType(mCharacter.CharPanelType.Select);
                break;
        }
    }

    void loadRegister(object retVal, System.Object param)
    {

    }

    void loadSelectServ(object retVal, System.Object param)
    {
        //Open Select Server UI
        if (selectServerPanel == null)
        {
            // Built once under Login at depth 60, the highest depth used by the login-flow panels
            // in this file.
            selectServerPanel = (Instantiate(retVal as Object)) as GameObject;
            selectServerPanel.transform.parent = Login.transform;
            selectServerPanel.transform.localScale = Vector3.one;
            selectServerPanel.transform.localPosition = Vector3.zero;
            SetDepth(selectServerPanel, 60, 1);
        }
    }

    void loadLoading(object retVal, System.Object param)
    {
        if (loadingPanel == null)
        {
            loadingPanel = (Instantiate(retVal as Object)) as GameObject;
            // The loading panel is given the fixed name "Loading".
            loadingPanel.name = "Loading";
            loadingPanel.transform.parent = Login.transform;
            loadingPanel.transform.localScale = Vector3.one;
            loadingPanel.transform.localPosition = Vector3.zero;
            // Depth 50 is above the login and character panels (40) and below the reconnect tip (55).
            SetDepth(loadingPanel, 50, 1);
        }
        // LoadingComplete runs even when the panel already existed, so the cleanup for mBackState
        // is repeated on each load.
        LoadingComplete();
    }

	void LoadingComplete()
	{
		// loadController is taken from loadingPanel only the first time, so loadingPanel must be
		// non-null then, or GetComponent throws.
		_tenLoopSound.GetComponent<AudioSource>().Stop();
		//初始化 loadController
		if(loadController == null){
			loadController = loadingPanel.GetComponent<LoadingPanel>();
			loadController.mType = LoadingPanel.MyType.LoadingPanel;
			loadController._uiMsgRce = this;
		}
		
		// mBackState 1 clears login data and 2 clears character-selection data. With 3 or any
		// other value nothing is cleared.
		switch (mBackState)
		{
			case 1:
				CleanLoginData();
				break;

			case 2:
				CleanSelectCharData();
				break;

		    case 3:
				break;
		}
	}
}
