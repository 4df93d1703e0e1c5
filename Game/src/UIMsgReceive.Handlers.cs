/*
 * Routes UI messages into the matching UI action on one partial MonoBehaviour. Each handler takes
 * a loosely typed param, usually a dictionary, and casts fields out of it by key. It then feeds
 * the quick bar, the talk and task parser, shops, trade, tips panels or the login screens. Panels
 * are spawned by loadAssetBundle with a callback that stores the instance in a field. ClosePanel
 * (by ID) or PanelOut (by UIPanelState) later destroys the instance, clears the field and resets
 * the matching open flag. Ghost lookups in several handlers lock the shared mGhosts map.
 */
using UnityEngine;
using InterMsg;
using AFEngine;
using System.Collections.Generic;

public partial class UIMsgReceive : MonoBehaviour {

    /// <summary>
    /// 加载到快捷栏
    /// </summary>
    /// <param name="param"></param>
    void AddRotary(object param)
    {
        // Every one of the six keys read below must be present; the Dictionary indexer throws
        // KeyNotFoundException for a missing one.
        Dictionary<string, int> dic = param as Dictionary<string, int>;
        if (null != dic)
        {
            int Type_Id = dic["Type_Id"];
            int Item_Pos = dic["Item_Pos"];
            int Button_Type = dic["Button_Type"];
            int IconID = dic["IconID"];
            int Button_Pos = dic["Button_Pos"];
            int Cover = dic["Cover"];

            // With Cover 1 the slot is overwritten whatever it holds. Otherwise the item is placed
            // only when the slot's ButtonID is 0, so an occupied slot keeps its content. Both
            // paths call SaveSet right after SetButton, so the stored layout follows each change.
            if (Cover == 1)
            {
                Rotary.ButtonTrans[Button_Pos].SetButton(Type_Id, Button_Type, Item_Pos, IconID);
                Rotary.SaveSet();
            }
            else if (Rotary.ButtonTrans[Button_Pos].ButtonID == 0)
            {
                Rotary.ButtonTrans[Button_Pos].SetButton(Type_Id, Button_Type, Item_Pos, IconID);
                Rotary.SaveSet();
            }
        }
    }

    /// <summary>
    /// Plays the add-to-bar effect for a gained skill, starting at the Vector3 in dic["Pos"].
    /// Nothing happens when the param is not a string-to-object dictionary, when SkillUtil reports
    /// the skill as a first-time gain, or when no slot is found (pos -1). The slot is looked up
    /// before the first-gain check.
    /// </summary>
    void AddSkillEffect(object param)
    {
        Dictionary<string, object> dic = param as Dictionary<string, object>;
        if (dic == null)
        {
            return;
        }

        // A direct unboxing cast, so the stored value must be a boxed int; any other boxed type
        // throws InvalidCastException.
        int skill_id = (int)dic["SkillID"];
        int pos = Rotary.TryGetEmptyButton(skill_id);
        //自动加载技能为首次
        if (SkillUtil.IsFirstGetZhudongjineng(skill_id))
        {
            return;
        }
        if (pos == -1)
        {
            return;
        }
        Rotary.ShowAddSkillEffect(pos, skill_id, (Vector3)dic["Pos"]);
    }

        /// <summary>
    /// 快捷栏控制
    /// </summary>
    /// <param name="_num"></param>
    void ShortcutBar(int _num)
    {
    }

    void CheckPLAYERTalk(object msg)
    {
        // First pass: every value containing far_npc is parsed into a talk request. Second pass,
        // only with RecPKHDTS set: the msg entry is checked for a PK prompt or a confirm_game
        // message.
        Dictionary<object, object> mContent = msg as Dictionary<object, object>;
        foreach (KeyValuePair<object, object> item in mContent)
        {
            string valueStr = item.Value.ToString();
            if (valueStr.Contains("far_npc"))
            {
                // The value must contain <window>. Trace for "{a:Guard_42}<window>Hi": windowText
                // is "<window>Hi" and talkData is "{a:Guard_42}". Dropping the first and last
                // character gives "a:Guard_42". The part after ':' is "Guard_42", which splits
                // into "Guard" and "42". This calls GetTalkData("Guard", "<window>Hi", 42).
                int index = valueStr.IndexOf("<window>");
                string windowText = valueStr.Substring(index);
                string talkData = valueStr.Substring(0, index);
                talkData = talkData.Substring(1, talkData.Length - 2);
                string[] talk = talkData.Split(':');
                talk = talk[1].Split('_');
                int srcid;
                // If the id text is not a number, TryParse leaves srcid at 0, so dialog id 0 is
                // passed on.
                int.TryParse(talk[1], out srcid);
                uint dialogid = (uint)srcid;
                _xmlDataParse.GetTalkData(talk[0], windowText, dialogid);
            }
        }

        //PK红点提示
        if (RecPKHDTS)
        {
            // mContent must hold a string under msg. Characters at level 1 get neither prompt,
            // even with RecPKHDTS on.
            string mData = (string)mContent["msg"];
            int level = Global.mInterClient.mMainCharacter.mLevel;
            if (level > 1)
            {
                if (mData.Contains("<HDTS>"))
                {
                    mData = mData.Replace("<HDTS>", string.Empty);
                    // PKSeed and PkLeftEvent are kept in fields because OnPKConfirmResult runs
                    // later, when the player answers, and reads them there.
                    PKSeed = (int)mContent["seed"];

                    // The payload is '#'-separated, with empty fields dropped. The first five
                    // fields are, in order: title, info, enter-button text, left-button event
                    // and cancel-button text. For example "a##b#c#d#e" still yields five fields
                    // because the empty one is removed.
                    string[] fields = mData.Split(new char[] { '#' }, System.StringSplitOptions.RemoveEmptyEntries);
                    string title = fields[0];
                    string info = fields[1];
                    string enterText = fields[2];
                    PkLeftEvent = fields[3];
                    string cancelText = fields[4];
                    // Closes the current subsidiary panel (with asset unload and GC, but not in
                    // map-leave mode) and sends message (1, 1) before the confirm window opens.
                    PanelOut(true, false);
                    this.uiToui(new InterSource.Msgparam(1, 1, null));
                    // OnPKConfirmResult is the answer callback. The second callback is null, and
                    // the two trailing texts are empty.
                    confirmWindow.Init(info, OnPKConfirmResult,null, title, enterText, cancelText,"","");
                }
                else if (mData.Contains("<confirm_game>"))
                {
                    mData = mData.Replace("<confirm_game>", string.Empty);
                    
                    // The tag-free text and the message seed become one JYL entry.
                    LoadJYLPanelParam jylParam = MakeJYLPanelParam(mContent, mData);
                    if (jylPanel != null)
                    {
                        // If the JYL panel is already loaded, the entry goes straight to it.
                        // Otherwise it is queued on JYLPanel's static store and the JYL icon is
                        // shown.
                        this.jylPanel.AddMsg(jylParam);
                    }
                    else
                    {
                        JYLPanel.AddParam(jylParam);
                        this._GamePanelController.ShowJYLIcon();
                    }
                    
                }
            }
        }
    }

    private void OnPKConfirmResult(bool result)
    {
        if (result)
        {
            // Only a confirm acts: the stored left-button event text is parsed as a link along
            // with the seed saved with it. A cancel does nothing.
            _xmlDataParse.ParseLinkText(PkLeftEvent, string.Empty, false,PKSeed);
        }
    }

    private UIMsgReceive.LoadJYLPanelParam MakeJYLPanelParam(Dictionary<object, object> MSG, string data)
    {
        // The seed must be stored as a boxed int; the text passed in becomes the entry's content
        // unchanged.
        int seed = (int)MSG["seed"];

        return new UIMsgReceive.LoadJYLPanelParam()
        {
            content = data,
            seed = seed,
        };
    }
    public void LoadJYL()
    {
        // loadJYLPanel receives the bundle's asset once it is loaded.
        loadAssetBundle("jylpanel", loadJYLPanel);
    }
    private void loadJYLPanel(object retVal, object param)
    {
        // The instance is kept in jylPanel, which CheckPLAYERTalk tests to choose between direct
        // delivery and queuing.
        GameObject mClone = Object.Instantiate(retVal as Object) as GameObject;
        jylPanel = mClone.GetComponent<JYLPanel>();

        // The panel is parented beside Windows. Scale is reset to 1 and position to the parent's
        // origin, so the prefab's own transform values do not offset it.
        jylPanel.transform.parent = Windows.transform.parent;
        jylPanel.transform.localScale = new Vector3(1, 1, 1);
        jylPanel.transform.localPosition = Vector3.zero;
    }
    void processNPCTalk(object param)
    {
        Dictionary<object, object> mContent = param as Dictionary<object, object>;
        if (null != mContent)
        {
            // srcid must be a boxed uint and title and msg strings, or the casts throw.
            uint dialogid = (uint)mContent["srcid"];
            string title = (string)mContent["title"];
            string msg = (string)mContent["msg"];
            _xmlDataParse.GetTalkData(title, msg, dialogid);
        }
    }

    void InsertTask(object param)
    {
        //解析任务的数据 
        InterMsg.InterTask task = param as InterMsg.InterTask;
        // The task name is cut at its first space, e.g. "Kill 10 wolves" becomes "Kill". A name
        // with no space is kept whole.
        string taskContent = task.mName;
        if (taskContent.Contains(" "))
        {
            taskContent = taskContent.Substring(0, taskContent.IndexOf(" "));
        }

        // Only task 150 in state 1793 switches AutoDoTask on. Every task, including that one, is
        // then forwarded to GetTaskData with its description, state and four params.
        if (task.mTaskID == 150 && task.mState == 1793)
        {
            _DisplayGround.AutoDoTask = true;
        }
        _xmlDataParse.GetTaskData(task.mShortDesp, taskContent, task.mTaskID, task.mState, task.mParam_1, task.mParam_2, task.mParam_3, task.mParam_4);
    }

    public void LeaveFBGuide()
    {
        // The leave-dungeon guide runs only while the map's leave button exists and is active;
        // otherwise the call does nothing.
        if (null != littleMap.mLeaveButton && littleMap.mLeaveButton.activeSelf)
        {
            uiToui(new InterSource.Msgparam(1, 1));
			PanelOut();
			littleMap.LeaveGuide = true;
            XmlDataParse.BeginPickUp = true;
			// The GuideTips prefab is created once and kept in GuidePanel, so later calls reuse
			// it. It is parented under fullShiledMgr and given the shared XmlDataParse.
			if(Global.uiMsgReceive.GuidePanel == null)
			{
				GameObject Prefab = Resources.Load ("GuideTips/GuideTips", typeof(GameObject)) as GameObject;
				GameObject guide = GameObject.Instantiate (Prefab);
                guide.transform.parent = Global.uiMsgReceive.fullShiledMgr.transform;
                // x and y scale follow the UI camera's orthographic size, and z stays 1.
                guide.transform.localScale = new Vector3(UICamera.mainCamera.orthographicSize, UICamera.mainCamera.orthographicSize, 1f);
				guide.transform.localPosition = Vector3.zero;
				Global.uiMsgReceive.GuidePanel = guide.GetComponent<GuideTip>();
				Global.uiMsgReceive.GuidePanel._XmlDataParse = Global.uiMsgReceive._xmlDataParse;
			}
			// Points the guide at the leave button. The other arguments (shape, sizes, callback
			// object and method name, text, last value) are passed to ShowGuide as they stand.
			Global.uiMsgReceive.GuidePanel.ShowGuide(littleMap.mLeaveButton.transform,"yuan",90,90,2,littleMap.gameObject,"ClickLeaveButton",null,"点击离开副本",10);
        }
    }

    void processNameAdd(object param)
    {
        // The param must be a boxed uint entity id. The ghost map is keyed by that id's decimal
        // text, e.g. 42 becomes "42".
        uint mID = (uint)param;
        // Locks the same mGhosts object as Info_Player and ChangeByStateAndNpcID, so these checks
        // and reads run one at a time.
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (DisplayMap.mLayerMid != null && Global.mInterClient != null &&
                Global.mInterClient.mMap.mGhosts.ContainsKey(mID.ToString()) &&
                DisplayMap.mLayerMid.find_object(mID) != null)
            {
                // Runs only when both the ghost entry and the display object exist. The object is
                // cast to DisplayObjectPlayer, so an object of another type throws.
                DisplayMap.SetGhostName(Global.mInterClient.mMap.mGhosts[mID.ToString()], (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(mID));
            }
        }
    }

    void processNewFunction(object param)
    {
        Dictionary<string, object> newFunction = param as Dictionary<string, object>;
        // flag must be a boxed int and Icon a string. A flag other than 0, 1 or 2 is ignored.
        int flag = (int)newFunction["flag"];
        string content = (string)newFunction["Icon"];

        switch (flag)
        {
            case 0:
                break;
            case 1:
                switch (content)
                {
                    case "翅膀系统":
                    case "坐骑系统":
                    case "勋章系统":
                        // The tip shows the name with the system suffix removed, e.g. "坐骑系统"
                        // becomes "坐骑".
                        MsgUIToUI(UIMsgEumn.NewFunctionTipsComponent, content.Replace("系统", ""));
                        break;
                    case "小飞鞋":
                        DisplayMap.CouldUseFeiXie = true;
                        break;
                }
                break;
            case 2:
                // Under flag 2, only "小飞鞋" changes state; the other names listed reach break with
                // no effect.
                switch (content)
                {
                    case "技能系统":
                    case "翅膀系统":
                    case "装备强化":
                    case "元神系统":
                    case "VIP":
                    case "坐骑系统":
					case "勋章系统":
                        break;
					case "小飞鞋":
                        DisplayMap.CouldUseFeiXie = true;
                        break;
                }
                break;
        }
    }
	
	void processSevenDayWindown(object param)
    {
        // The param must be a boxed int window id. Unlisted ids fall to default and do nothing.
        // Ids 100 and 80 act directly, while 220, 53, 64 and 68 send mOutParam through uiToui.
        int windowId = (int)param;
        InterSource.Msgparam mOutParam=new InterSource.Msgparam();
        switch (windowId)
        {
               case  100:
                ShowJHM = true;
                break;
               case 220:
                mOutParam.msgType=(int)InterSource.MSG_Types.MSG_ARANA_EXCEL;
                uiToui(mOutParam);
                 break;
               case 53:
                mOutParam.msgType = 1;
                // Message type 1 in direction 0 carries a window-open request with the
                // "menu_others" argument.
                mOutParam.param = new FullShieldWindowMsg("皇城争霸", null, null,"menu_others");
                mOutParam.msgDirection = 0;
                uiToui(mOutParam);
                 break;
               case 64:
                 mOutParam.msgType = (int)InterSource.MSG_Types.MSG_EuipConnonPannel_EXCEL;
                 uiToui(mOutParam);
                 break;
               case 68:
                 mOutParam.msgType = (int)InterSource.MSG_Types.MSG_TaoZhuangPannel_EXCEL;
                 uiToui(mOutParam);
                 break;
            case 80:
                 // Opens the quick equip push with its panelName set.
                 EquipQuickPush.Open(new EquipQuickPush.InitParam(){panelName="祝福油"});
                 break;
            default:
                 break;
        }
    }

    void processOpenGUIPanel(object param)
    {
        int panelID = (int)param;
        // Only the item recommend panel is handled; it opens the bag view of the character window,
        // in depot mode.
        switch ((UIPanelManager.PanelName)panelID)
        {
        case UIPanelManager.PanelName.ItemRecommendPanel:
            {
                Dictionary<string, string> mode = new Dictionary<string, string>();
                mode["mode"] = "仓库";
                // Goes through Unity's SendMessage, which calls a method named uiToui on each
                // component of this GameObject, with type 1, direction 0.
                this.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("角色", "背包", mode)));
            }
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// 加载卖出面板
    /// </summary>
    void LoadSell(int pos)
    {
        // mSellPanel must be set. PanelOut clears it when the sell panel closes, so this is valid
        // only while that panel exists.
        mSellPanel.ChangeItem(pos);
    }
	void openOtherPlayerPanel(object param)
	{
		// The param must be a boxed uint player id.
		OplayerS.loadMsg((uint)param);
	}

    /// <summary>
    /// 玩家光效
    /// </summary>
    /// <param name="param"></param>
    void Info_Player(object param)
    {
        Dictionary<object, object> mContent = param as Dictionary<object, object>;
		if (null != mContent)
		{
            // player_id must be a boxed uint. A missing display object is allowed here, and the
            // type must be 501 before player state is used.
            DisplayObjectPlayer player = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object((uint)mContent["player_id"]);
            //调整程序会送来这个PARAM，但PA为空，故加限制
            if (player != null && player.mObjectType == 501)
            {		
                _gameMsgReceive.CheckParalysis(player);
                _gameMsgReceive.CheckRingBuff();

                lock (Global.mInterClient.mMap.mGhosts)
                {
                    if (Global.mInterClient.mMap.mGhosts.ContainsKey(player.mParam.ToString()))
                    {
                        InterGhost ghost = Global.mInterClient.mMap.mGhosts[player.mParam.ToString()];
                        DisplayMap.SetGhostName(ghost, player);
                    }
                }
            }
			// Runs whether or not the player was found, so name and player_id must always be
			// present.
			PlayerUpdateMsg playerUpdate = new PlayerUpdateMsg();
			playerUpdate.targetName =(string)mContent["name"];
			playerUpdate.targetId = (uint)mContent["player_id"];
			UpdateAfWindow("皇城争霸", null, "UpdatePlayerShow2", playerUpdate);
		}
    }

    void SetOtherPlayerTradeInviteButton(object param)
    {
        // The invite is stored first and the trade icon is shown. The confirm panel opens later,
        // through OtherPlayerTradeInvite.
        OplayerS.SaveTransactionLis((string)param);
        _GamePanelController.ShowTransactionIcon();
    }

    public void OtherPlayerTradeInvite()
    {
        // Shows the confirm panel for the invite that SetOtherPlayerTradeInviteButton stored.
        OplayerS.ShowConfirmPanel();
    }

    void OtherPlayerTradeInfo()
    {
        // The trade window loads only when no trade object exists and a trade target is set. An
        // existing object reopens its panel. With no object and no target, nothing happens.
        if (TransactionObj == null && Global.mInterClient.mMainCharacter.mTradeTarget != string.Empty)
        {
            uiToui(new InterSource.Msgparam((int)UIFullShieldWindow.UIFullShieldWindowMSG_Types.LOAD, 0, new FullShieldWindowMsg("交易", null, null)));
        }
        else if (TransactionObj != null)
        {
            TransactionObj.OpenTransactionPanel();
        }

    }
    void ProcessChinaLimit(object param)
    {
        // The param is forwarded untouched inside an MSG_EQUIP_EN_CHINA message.
        InterSource.Msgparam mOutParam = new InterSource.Msgparam();
        mOutParam.msgType = (int)InterSource.MSG_Types.MSG_EQUIP_EN_CHINA;
        mOutParam.param = param;
        uiToui(mOutParam);
    }

    void OpenNpcShop(object param,string name,bool open = true)
    {
        // Steps run in order. First a null check, then pages 20 and 21 go to the buy plugin. Next
        // the mall state is updated, and sell mode and the bag shop are handled. Only then is the
        // name adjusted and the shop window updated or loaded.
        if (param == null)
        {
            return;
        }
        Dictionary<object, object> shopDic = param as Dictionary<object, object>;
        if (null != shopDic)
        {
            if (shopDic.ContainsKey("page"))
            {
                var page = (int)shopDic["page"];
                // Pages 20 and 21 end here even when mBuyPlugs is null, so those pages never reach
                // the mall window.
                if (page == 20 || page == 21)
                {
                    if (mBuyPlugs != null)
                        mBuyPlugs.SetData(param);
                    return;
                }
            }
        }
        // Mall state is set before the sell and bag-shop checks, so it is updated even when those
        // cases return early.
        Mall.MallState(shopDic);
        // isSell is checked first; a sell-mode click never reaches the bag-shop test.
        if (isSell(shopDic) || isPortable(shopDic))
        {
            return;
        }
        
        name = ChangeByStateAndNpcID(name, shopDic);

        // If the mall window is already showing, it gets an update message with the shop data.
        // Otherwise a full-shield window load is requested under the chosen name.
        if (Mall.isShow())
        {
            this.SendMessageToMenu(ConstructFullSieldUpdateMsg("RecieveCommmessage", name, string.Empty, param));
        }
        else
        {
           
            Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam((int)UIFullShieldWindow.UIFullShieldWindowMSG_Types.LOAD, 0, new FullShieldWindowMsg(name, null, param)));
        }
    }
    public string ChangeByStateAndNpcID(string name, Dictionary<object, object> shopDic)
    {
        // The name changes only in ZHAOSHANG state. There, srcid (a boxed uint) selects the NPC
        // ghost's name, or the fixed fallback text when no ghost has that id.
        if (DisplayMap.mMallState == (int)Role.HefuState.ZHAOSHANG)
        {
            uint npcID = (uint)shopDic["srcid"];
            lock (Global.mInterClient.mMap.mGhosts)
            {
                if (Global.mInterClient.mMap.mGhosts.ContainsKey(npcID.ToString()))
                    return Global.mInterClient.mMap.mGhosts[npcID.ToString()].mName;
                else
                    return "npc商店";
            }
        }
        // In any other state, the caller's name is returned unchanged.
        return name;

    }
    bool isPortable(Dictionary<object, object> shopDic)
    {
        // A null dictionary is not a bag shop. Otherwise msg must hold a string.
        if (shopDic == null)
        {
            return false;
        }
        // A bag-shop message asks the portable shop window to run InitBuy and reports the message
        // as handled.
        if ((string)shopDic["msg"] == "bagshop")
        {
            Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam((int)InterSource.MSG_Types.MSG_UPDATE_WINDOW, new FullShieldUpdateMsg("随身商店", null, "InitBuy", null)));
            return true;
        }
        return false;
    }
    //点击商店
    bool isSell(Dictionary<object, object> ShopDic)
    {
        // In sell mode this returns true whether or not the panel is loaded, so OpenNpcShop stops
        // before opening a shop window. When the sell panel is absent, it lays out the background
        // and starts loading the panel for srcid.
        if (_xmlDataParse.mIsSell)
        {
            if (null == SellPanel)
            {
                PanelOut();
                _BGController.center_x = 0;
                _BGController.center_y = -7;
                _BGController.width = 1113;
                _BGController.height = 680;
                _BGController.innerToTop = 10;
                // Integer division puts the inner background's left edge half its width left of
                // centre: -1063 / 2 is -531, truncated toward zero.
                _BGController.innerBGLeftX = -1063 / 2;
                _BGController.innerBGTopY = 269;
                _BGController.innerBGWidth = 1063;
                _BGController.innerBGHeight = 608;
                _BGController.ShowBG(false, false, false);
                _BGController.ChangeInnerBG("1-8-BG_0");
                JiaZai.SetActive(true);
                SecPanel = true;
                // srcid must be a boxed uint; loadSell receives it as the load param.
                loadAssetBundle("sellpanel", loadSell, (uint)ShopDic["srcid"]);
            }
            return true;
        }


        return false;
    }
    void SetTipsPanel(object param)
    {
        // The tips panel to build is chosen from TipsPanelState, not from the param. The param is
        // passed to the load callback, and unknown states load nothing.
        SecPanel = false;
        switch (TipsPanelState)
        {
            //公告
            case (int)UIPanelManager.PanelName.ActivityTipsPanel:
                // Activity tips are built from the held prefab at once; the other cases go through
                // an asset bundle load.
                loadActivityTips(activityTipPrefab, param);
                break;
            case (int)UIPanelManager.PanelName.ActivateTipsPanel:
                loadAssetBundle("activatetipspanel", loadActivateTips, param);
                break;
            case (int)UIPanelManager.PanelName.ChangItemTipsPanel:
                loadAssetBundle("changitemtipspanel", loadChangItemTips, param);
                break;
            case (int)UIPanelManager.PanelName.EquipTipsPanel:
                loadAssetBundle("equiptipspanel", loadEquipTips, param);
                break;
            case (int)UIPanelManager.PanelName.TaskTipsPanel:
                loadAssetBundle("tasktipspanel", loadTaskTips, param);
                break;
            //VIP升级提示
            case (int)UIPanelManager.PanelName.VipAlertPanel:
                loadAssetBundle("vipalertpanel", loadVipAlertTips, param);
                break;
            case (int)UIPanelManager.PanelName.HDTSPanel:
                loadAssetBundle("hdtspanel", loadHDTSTips, param);
                break;
            case (int)UIPanelManager.PanelName.ZhuanShengSuccessTip:
                loadAssetBundle("zhuanshengsuccessprefab", loadZhuangShengSuccessTip, param);
                break;
            default:
                break;
        }
    }

    #region 桌面登录界面
    void OpenLoginUI(int id, object param = null)
    {
        // Message (1, 1) is sent first, so it goes out even when an existing login panel makes the
        // method return at once.
        uiToui(new InterSource.Msgparam(1, 1));
        if (aifengloginPanel != null)
        {
            return;
        }
        // Each id maps to one bundle and one callback. CONNECTAGAINTIPS reuses the "loading"
        // bundle with its own callback. LOADING passes no param, and an unknown id loads nothing.
        switch (id)
        {
            case UIMsgReceive.LOGINPANEL:
                loadAssetBundle("login", loadLogin, param);
                break;
            case UIMsgReceive.SELECTSERV:
                loadAssetBundle("selectserver", loadSelectServ, param);
                break;
            case UIMsgReceive.CHAR:
                loadAssetBundle("characterpanel", loadChar, param);
                break;
            case UIMsgReceive.REGISTER:
                loadAssetBundle("register", loadRegister, param);
                break;
            case UIMsgReceive.NONETWORKTIPS:
                loadAssetBundle("nonetworktips", loadNoNetworkTips, param);
                break;
            case UIMsgReceive.CONNECTAGAINTIPS:
                loadAssetBundle("loading", loadConnectAgainTips, param);
                break;
            case UIMsgReceive.LOADING:
                loadAssetBundle("loading", loadLoading);
                break;
            case UIMsgReceive.BGPANEL:
                loadAssetBundle("bgpanel", loadBgPanel, param);
                break;
            case UIMsgReceive.AIFENGLOGIN:
                loadAssetBundle("aifengloginpanel", AiFengloginPanel, param);
                break;
        }
        // The loading indicator is hidden after any of these requests, including an unknown id.
        JiaZai.SetActive(false);

        //背景图，登录界面备用。
        if (bgPanel == null && id != UIMsgReceive.LOADING && id != UIMsgReceive.BGPANEL
            && id != UIMsgReceive.SELECTSERV && id != UIMsgReceive.CHAR && id != UIMsgReceive.LOGINPANEL)
        {
            // Only REGISTER, NONETWORKTIPS, CONNECTAGAINTIPS, AIFENGLOGIN or an unlisted id get a
            // background added here, and only when none exists yet.
            loadAssetBundle("bgpanel", loadBgPanel);
        }
    }
    /// <summary>
    /// 清理登录界面
    /// </summary>
    public void CloseAllLoginPanel()
    {
        // Each panel is closed with gc_clean false, so unused assets are unloaded and GC runs once
        // at the end instead of after each close.
        _LoginController.ShowStaticBG();
        ClosePanel(UIMsgReceive.BGPANEL, false);
        ClosePanel(UIMsgReceive.LOGINPANEL, false);
        ClosePanel(UIMsgReceive.CHAR, false);
        ClosePanel(UIMsgReceive.AIFENGLOGIN, false);
        ClosePanel(UIMsgReceive.SELECTSERV, false);
        ClosePanel(UIMsgReceive.REGISTER, false);
        ClosePanel(UIMsgReceive.LOADING, false);
        ClosePanel(UIMsgReceive.NONETWORKTIPS, false);
        ClosePanel(UIMsgReceive.CONNECTAGAINTIPS, false);
        // CHAR is closed before LOADING, so loadController is still assigned when the CHAR branch
        // uses it.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 关闭登录界面
    /// </summary>
    /// <param name="ID"></param>
    public void ClosePanel(int ID, bool gc_clean = true)
    {
        // The case labels mix login constants with PanelName values. The compiler rejects
        // duplicate labels, so those values must stay distinct. Each case destroys its object only
        // if present, clears the field and resets its flag, so closing an absent panel is a no-op.
        switch (ID)
        {
            case UIMsgReceive.BGPANEL:
                if (null != bgPanel)
                {
                    Destroy(bgPanel);
                    bgPanel = null;
                }
                break;
            case UIMsgReceive.LOGINPANEL:
                // Closing the login or character panel shows the background panel again if it
                // still exists.
                if (loginPanel != null)
                {
                    Destroy(loginPanel);
                    loginPanel = null;
                    if (null != bgPanel)
                    {
                        bgPanel.SetActive(true);
                    }
                }
                break;
            case UIMsgReceive.CHAR:
                if (mCharacterPanel != null)
                {
                    Destroy(mCharacterPanel.gameObject);
                    mCharacterPanel = null;
                    if (null != bgPanel)
                    {
                        bgPanel.SetActive(true);
                    }
                    // When the connection is in PLAY_GAME, closing the character screen shows the
                    // loading bar (2, 55).
                    if (DisplayMap.mConnectState == (int)DisplayMap.ConnectState.PLAY_GAME)
                    {
                        loadController.Hide = false;
                        ShowLoadingBar(2, 55);
                    }
                }
                break;
            case UIMsgReceive.SELECTSERV:
                if (selectServerPanel != null)
                {
                    Destroy(selectServerPanel);
                    selectServerPanel = null;
                }
                break;
            case UIMsgReceive.REGISTER:
                if (registerPanel != null)
                {
                    Destroy(registerPanel);
                    registerPanel = null;
                }
                break;
            // Clearing loadController here means any later ShowLoadingBar use depends on a new
            // loading panel.
            case UIMsgReceive.LOADING:
                if (loadingPanel != null)
                {
                    Destroy(loadingPanel);
                    loadingPanel = null;
                    loadController = null;
                }
                break;
            case UIMsgReceive.NONETWORKTIPS:
                if (null != noNetworkTipsPanel)
                {
                    Destroy(noNetworkTipsPanel);
                    noNetworkTipsPanel = null;
                }
                break;
            case UIMsgReceive.CONNECTAGAINTIPS:
                if (null != connectAgainTipsPanel)
                {
                    Destroy(connectAgainTipsPanel);
                    connectAgainTipsPanel = null;
                }
                break;
            case (int)UIPanelManager.PanelName.ActivityTipsPanel:
                if (null != activityTipsPanel)
                {
                    Destroy(activityTipsPanel);
                    activityTipsPanel = null;
                    _ChatMessage.isShowingActTip = false;
                }
                break;
            case (int)UIPanelManager.PanelName.ActivateTipsPanel:
                if (null != activateTipsPanel)
                {
                    Destroy(activateTipsPanel);
                    activateTipsPanel = null;
                    AcvaTipsopenFlag = false;
                }
                break;
            case (int)UIPanelManager.PanelName.ChangItemTipsPanel:
                if (null != changItemTipsPanel)
                {
                    Destroy(changItemTipsPanel);
                    changItemTipsPanel = null;
                    ChangTipsopenFlag = false;
                }
                break;
            case (int)UIPanelManager.PanelName.VipAlertPanel:
                if (null != vipalertPanel)
                {
                    Destroy(vipalertPanel);
                    vipalertPanel = null;
                    VipAlertFlag = false;
                }
                break;
            case (int)UIPanelManager.PanelName.HDTSPanel:
                if (null != hdtsPanel)
                {
                    Destroy(hdtsPanel);
                    hdtsPanel = null;
                    HdtsFlag = false;
                }
                break;
            case (int)UIPanelManager.PanelName.EquipTipsPanel:
                if (null != equipTipsPanel)
                {
                    Destroy(equipTipsPanel);
                    equipTipsPanel = null;
                    EquipTipsopenFlag = false;
                }
                break;
            case (int)UIPanelManager.PanelName.TaskTipsPanel:
                // Task tips form a queue: the oldest tip is destroyed and its position entry
                // removed with it, keeping both lists in step. An empty list does nothing.
                if (mTSTIPSList.Count > 0)
                {
                    Destroy(mTSTIPSList[0]);
                    mTSTIPSList.RemoveAt(0);
                    mTSTIPSPositionList.RemoveAt(0);
                }
                break;
            case (int)UIPanelManager.PanelName.ZhuanShengSuccessTip:
                if (null != ZhuanshengSuccessTip)
                {
                    Destroy(ZhuanshengSuccessTip);
                    ZhuanshengSuccessTip = null;
                    ZhuanShengSuccessFlag = false;
                }
                break;
            case UIMsgReceive.AIFENGLOGIN:
                if (null != aifengloginPanel)
                {
                    Destroy(aifengloginPanel);
                    aifengloginPanel = null;
                }
                break;
            default:
                break;
        }
        // With gc_clean set, unused assets are unloaded and GC is forced after the close.
        if (gc_clean)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }
    #endregion

    /// <summary>
    /// 关闭从属面板
    /// </summary>
    public void PanelOut(bool gc_clean = true, bool mapleave = false)
    {
        // Players are shown again first, whatever panel is closing.
        DisplayMap.HidePlayer(false);
        // Only the panel recorded in UIPanelState is closed; the shared reset below then runs for
        // every case but one.
        switch (UIPanelState)
        {
            case (int)UIPanelManager.PanelName.SellPanel:
                if (null != SellPanel)
                {
                    Destroy(SellPanel);
                    SellPanel = null;
                    mSellPanel = null;
                    SellFlag = false;
                    _xmlDataParse.mIsSell = false;
                }
                break;
            // An open trade is closed on the client before the panel is destroyed.
            case UIMsgReceive.TRANSACTION:
                if (null != TransactionPanel)
                {
                    if (Global.mInterClient.mMainCharacter.mTradeTarget != string.Empty)
                    {
                        Global.mInterClient.CloseTrade();
                    }
                    Destroy(TransactionPanel);
                    TransactionPanel = null;
                    TransactionObj = null;
                    TransactionFlag = false;
                }
                break;
            case (int)UIPanelManager.PanelName.NEWPLAYPANEL:
                if (null != newPlayerTipsPanel)
                {
                    Destroy(newPlayerTipsPanel);
                    newPlayerTipsPanel = null;
                    DisplayMap.mIsFirstInGame = false;
                    _xmlDataParse.GuideTask();
                    _xmlDataParse.doAddLivenessAnim();
                }
                break;
            // Only one dialog is closed: the normal one if it is active, otherwise the special
            // one.
            case (int)UIPanelManager.PanelName.DIALOGPANEL:
                if (_dialogController.gameObject.activeSelf)
                {
                    _dialogController.CleanData();
                    _dialogController.gameObject.SetActive(false);
                    if (DisplayMap.mShowXunzhang && _ChatMessage.ShowItemPanel != null)
                    {
                        Destroy(_ChatMessage.ShowItemPanel);
                        _ChatMessage.ShowItemPanel = null;
                    }
                }
                else if (_dialogControllerSpecial.gameObject.activeSelf)
                {
                    _dialogControllerSpecial.gameObject.SetActive(false);
                }
                break;
            case (int)UIPanelManager.PanelName.TASKPANEL:
                if (null != taskPanel)
                {
                    Destroy(taskPanel);
                    taskPanel = null;
                }
                break;
            case (int)UIPanelManager.PanelName.ToastPanel:
                if (null != toastPanel)
                {
                    Destroy(toastPanel);
                    toastPanel = null;
                    ToastopenFlag = false;
                }
                break;
            case (int)UIPanelManager.PanelName.OneKeyAddPanel:
                if(oneKeyAddPanel != null)
                {
                    Destroy(oneKeyAddPanel);
                }
                break;
            case (int)UIPanelManager.PanelName.DiscountShopping:
                if(discountShoppingPanel != null)
                {
                    Destroy(discountShoppingPanel);
                }
                break;
            case (int)UIPanelManager.PanelName.Dungeons:
                if (dungeonsPanel != null)
                {
                    Destroy(dungeonsPanel);
                }
                break;
            case (int)UIPanelManager.PanelName.SmallAssitant:
                if (smallAssistantPanel != null)
                {
                    Destroy(smallAssistantPanel);
                }
                break;
            case (int)UIPanelManager.PanelName.EquipPushPanel:
                // In map-leave mode the equip push panel stays open and the method returns here.
                // UIPanelState, the background and the GC step are left as they are.
                if (mapleave) 
                {
                    return;
                }
                if (equipQuickPushPanel != null)
                {
                    Destroy(equipQuickPushPanel);
                }
                break;
            case (int)UIPanelManager.PanelName.ItemRecommendPanel:
                if (itemRecommendPanel != null)
                {
                    Destroy(itemRecommendPanel);
                }
                break;
            case (int)UIPanelManager.PanelName.UtimateSkillTipsPanel:
                if (utimateSkillTipPanel != null)
                {
                    Destroy(utimateSkillTipPanel);
                }
                break;
            case (int)UIPanelManager.PanelName.NewUnLock:
                if(newUnlockPanel != null)
                {
                    Destroy(newUnlockPanel);
                }
                break;
            default:
                break;
        }
        // Clearing UIPanelState means the next PanelOut closes nothing unless a panel sets the
        // state again.
        UIPanelState = 0;
        // The background tween is stopped before its scale and position are restored, so the tween
        // cannot overwrite them.
        iTween.Stop(this.Windows_BG.gameObject);
        this.Windows_BG.gameObject.transform.localScale = Vector3.one;
        this.Windows_BG.gameObject.transform.localPosition = new Vector3(0, 0, -50);
        _BGController.HideBG();
        _GamePanelOut.OutTarget = GamePanelOut.PanelName.QUITOTHERPANEL;
        JiaZai.SetActive(false);
        itemTipPanel.CloseTip();
        // An open buy plugin is closed and the pending buy item id reset to 0.
        if (mBuyPlugs != null)
        {
            mBuyPlugs.Close_Click();
            BuyItemID = 0;
        }
        // With gc_clean set, unused assets are unloaded and GC is forced after the reset.
        if (gc_clean)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    private void UnloadAsset(int state)
    {
        if (_ignoreList.Contains(state))
        {
            return;
        }
        if (stateUrlMap.ContainsKey(state))
        {
        }
    }
	
}
