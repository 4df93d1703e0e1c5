/*
 * Incoming messages from other threads are queued and then handled one by one on Unity's main
 * thread, once per frame. interToui adds each message object to the shared queue under a lock, and
 * Update takes them out under the same lock. Update first hands each message to RegisterDeal,
 * which runs any handler registered for its type in inter2UIMap. Unregistered types go to a large
 * switch that drives the login and enter-game flow, character panels, VIP timers, team, guild,
 * chat, email, activity flags and popups. Several cases post follow-up messages through uiToui,
 * directly or from the WaitSendHDTS coroutine.
 */
using AFUI;
using AFEngine;
using InterMsg;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 接收server端消息
/// </summary>
public partial class UIMsgReceive : MonoBehaviour {
    // 处理Game的消息
    void gameToui(object obj) {

    }

    /// <summary>
    /// 离开NPC面板过后,关闭Toast界面
    /// </summary>
    public void CloseToastWhenFarFromNPC()
    {
        // Returns early when no toast panel is open, so GetComponent below only runs on a live
        // panel.
        if (toastPanel == null) return;
        // The int toastID is cast to uint for the distance check.
        int id = toastPanel.GetComponent<NewToast>().toastID;

        // The toast closes only when DisplayMap.IsTooFar reports the distance for this id as too
        // far; otherwise it stays open.
        if (DisplayMap.IsTooFar((uint)id)) 
        {
            this.PanelOut(true, false);
        }
    }

    // 处理Inter的消息
    public void interToui(object obj) {
        // Update reads and dequeues under this same lock, so producers and the frame loop never
        // touch the Queue at the same moment.
        lock(queue)
        {
            // Callers must pass an InterSource.Msgparam, because Update casts every dequeued
            // object to that type.
            queue.Enqueue(obj);    
        }
    }


    /// <summary>
    /// Returns true only when inter2UIMap has a handler for this msgType. The handler has then run,
    /// and the caller handles the message no further.
    /// </summary>
    private bool RegisterDeal(InterSource.Msgparam msg)
    {
        if (inter2UIMap.Contains(msg.msgType))
        {
            // Excute receives the whole Msgparam, so a registered handler sees both msgType and
            // param. Registering a type that also has a case in Update's switch means that case no
            // longer runs.
            inter2UIMap.Excute(msg.msgType, msg);
            return true;
        }
        return false;
    }

    /** 
        收到UI的消息,处理UI的动作
    */
    void Update() {
        // UpdateVIPTime runs before the queue is drained, so it sees VIP values set in earlier
        // frames, not those set by VIP messages handled later in this frame.
        UpdateVIPTime();        
        // 从界面线程变量队列中获取消息,逐一处理
        int MessageLength = 0;
        // Overwritten for every message. It only decides whether the switch below is skipped.
        bool handled = false;
        lock(queue)
        {
            // When the count is zero here, the loop body never runs and the queue is not locked
            // again this frame.
            MessageLength = queue.Count;
        }
        // MessageLength is refreshed after every message, so messages enqueued by other threads
        // while this frame is draining are also handled in the same frame. The loop stops only
        // when the queue is empty.
        while (MessageLength > 0)
        {
            InterSource.Msgparam Msg;
            lock (queue)
            {
                // The count read above may be stale by now, so it is checked again under the lock
                // before dequeuing.
                if (queue.Count == 0) break;
                // Dequeued before it is handled, so a handler that throws drops only its own
                // message. The lock is released before handling so producer threads are not blocked.
                Msg = (InterSource.Msgparam)queue.Dequeue();
            }

            // Registered handlers take priority. A type found in inter2UIMap never reaches the
            // switch.
            handled = RegisterDeal(Msg);

            if (handled)
            {
                lock (queue)
                {
                    // The count is refreshed here because the continue below skips the refresh at
                    // the bottom of the loop.
                    MessageLength = queue.Count;
                }
                continue;
            }

            // Shared by the cases that build a panel update with ConstructFullSieldUpdateMsg. Each
            // of those cases sets it and sends it itself, and it stays null in the others.
            FullShieldUpdateMsg param = null;
            // Types not listed fall to default and are dropped. Several listed cases only break,
            // so those types are consumed with no action.
            switch (Msg.msgType) {
             

                case InterRecEvent.DISCONNECT:
                    Debug.Log("InterRecEvent.DISCONNECT : " + Msg.param);

                    DisconnectNet();

                    break;
                case InterRecEvent.CONNECTED:
                    // The param must be a boxed int, or the unboxing throws. Zero means the
                    // connection succeeded, and any other value counts as a failed connect.
                    int ConnectResult = (int)Msg.param;
                    if (ConnectResult == 0) {        // 连接成功，发送版本校验码
                        _LoginController.Connect();
                    } else {                          // 连接失败
                        DisconnectNet();
                    }
                    break;
                case InterRecEvent.ONLINE: //在线
                    // mCheckNet is cleared even when a no-network tips panel is open. In that case
                    // the break below leaves the connect state and reconnect timer unchanged.
                    _LoginController.mCheckNet = false;
                    if (noNetworkTipsPanel != null) break;
                    DisplayMap.mConnectState = 0;
                    mConnectAgainTime = 0f;

                    // With auto-login the game starts at once. Otherwise the game receiver gets
                    // InitObjBegin, and two messages are posted in order: LOGIN_NOT_LOCK, then
                    // Account_Login or Account_Register.
                    if (DisplayMap.mIsAutoLogin) {
                        _LoginController.StartGame();
                    } else {
                        Global.mGameReceive.SendMessage("InitObjBegin");

                        // Reusing the Msg local is harmless because nothing after the switch reads
                        // it.
                        Msg = new InterSource.Msgparam();
                        Msg.msgType = InterRecEvent.LOGIN_NOT_LOCK;
                        uiToui(Msg);

                        Msg = new InterSource.Msgparam();
                        // A character list with at least one entry leads to login. An empty list
                        // leads to registration.
                        if (Global.mInterClient.mCharList.Count > 0) {
                            Msg.msgType = ProtoConstants.Account_Login;
                        } else {
                            Msg.msgType = ProtoConstants.Account_Register;
                        }
                        Msg.param = null;
                        uiToui(Msg);
                    }
                    break;
                case ProtoConstants.Account_Line_Agent:
                    break;
                case ProtoConstants.Account_Del_Role:

                    // The result is applied only while the character panel is open in Select mode.
                    // Otherwise the reply is ignored.
                    if (mCharacterPanel != null && mCharacterPanel.mType == mCharacter.CharPanelType.Select) {
                        // Any value other than InterClient.SUCCESS is treated as a failed delete.
                        int ClientResult = (int)Msg.param;
                        switch (ClientResult) {
                            case InterClient.SUCCESS:
                                mCharacterPanel.SuccessDelete();
                                break;

                            default:
                                mCharacterPanel.FailedDelete();
                                break;
                        }
                    }
                    break;
                case ProtoConstants.Account_Reg:
                    // Applies only in Create mode. The param must be a Dictionary<string, object>
                    // with a "result" entry, and with "resname" when the result is SUCCESS.
                    if (mCharacterPanel != null && mCharacterPanel.mType == mCharacter.CharPanelType.Create) {
                        Dictionary<string, object> pDict = (Dictionary<string, object>)(Msg.param);
                        int result = (int)pDict["result"];
                        switch (result) {
                            case InterClient.SUCCESS:
                                mCharacterPanel.SuccessCreate((string)pDict["resname"]);
                                break;

                            default:
                                // On failure the panel receives the raw result code, so it can
                                // react to the specific error.
                                mCharacterPanel.FailCreate((int)pDict["result"]);
                                break;
                        }
                    }
                    break;
                case ProtoConstants.SESSION_CLOSED:
                    Debug.Log("InterRecEvent.SESSION_CLOSED");
                    // BackToLogin(false) runs first. The SessionClosed coroutine then starts with
                    // the message param and runs over later frames.
                    BackToLogin(false);

                    StartCoroutine(SessionClosed(Msg.param));
                    break;
                case ProtoConstants.ENTER_GAME_REPLY:
                    int enterResult = (int)Msg.param;
                    switch (enterResult) {
                        case InterClient.SUCCESS: {
                                // Each panel is closed only if it is currently open, so ClosePanel
                                // is never asked to close a missing panel. The order of these
                                // checks is the order in which they close.
                                if (loginPanel != null) {
                                    ClosePanel(LOGINPANEL, true);
                                }
                                if (mCharacterPanel != null) {
                                    ClosePanel(CHAR, true);
                                }
                                if (connectAgainTipsPanel != null) {
                                    ClosePanel(CONNECTAGAINTIPS, true);
                                }
                                if (noNetworkTipsPanel != null) {
                                    ClosePanel(NONETWORKTIPS, true);
                                }
                                if (selectServerPanel != null) {
                                    ClosePanel(SELECTSERV, true);
                                }
                                if (bgPanel != null) {
                                    ClosePanel(BGPANEL, true);
                                }

                                SetDepth(JiaZai, 550, 0);
                                // The China limit state is updated with two empty strings and the
                                // current Global.isChild flag.
                                Global.mInterClient.UpdateChinaLimit(String.Empty, String.Empty, Global.isChild);
                                // As in the ONLINE case, the connect state and the reconnect timer
                                // are reset once the game is entered.
                                DisplayMap.mConnectState = 0;
                                mConnectAgainTime = 0f;
                                InterSource.Msgparam unlockMsg = new InterSource.Msgparam();
                                unlockMsg.msgType = InterRecEvent.LOGIN_UNLOCK;
                                
                                // Posts LOGIN_UNLOCK through uiToui so the login lock is released
                                // by the normal message path.
                                uiToui(unlockMsg);
                                Global.mInterClient.IconTalk("FunctionLevel", string.Empty, "100");
								//清空广播消息队列,准备接收新一轮消息
								_LoginController.mBullentinDataList.Clear();
                                // BeginLoadDefJson starts before the OnEnterGame coroutine.
                                // CheckOffLine is started by name, so StopCoroutine with the same
                                // string can stop it.
                                _DisplayGround.BeginLoadDefJson();
                                StartCoroutine(OnEnterGame());
                                StartCoroutine("CheckOffLine");
                                LocalEmailInit();
                            }
                            break;
                        case ProtoConstants.ENTER_GAME_ERROR:
                            // The param is logged as the error code.
                            Debug.Log("ENTER_GAME_ERROR : " + (int)Msg.param);
                            // ENTER_GAME_ERROR sets connect state ENTER_ERROR and offers a reconnect.
                            // Any other non-success result goes back to login instead.
                            DisplayMap.mConnectState = (int)DisplayMap.ConnectState.ENTER_ERROR;
                            ShowConnectAgainTips();
                            break;

                        default:
                            // Any other non-success code is logged with the same prefix, and the
                            // player goes back to login.
                            Debug.Log("ENTER_GAME_ERROR : " + (int)Msg.param);
                            BackToLogin(true);
                            break;
                    }
                    break;
                case ProtoConstants.ChinaLimit:
                    ProcessChinaLimit(Msg.param);
                    break;
                case ProtoConstants.VIP_IsOpen:              
                    break;
                case ProtoConstants.VIP_InitTime:
                    // The param must be a Dictionary<object, object> holding an int "level", which
                    // is used as the VIP time limit in seconds.
                    Dictionary<object, object> initDict = (Dictionary<object,object>)Msg.param;
                    Timenow = DateTime.Now.ToUniversalTime().Ticks;
                    VIPTIMELIMIT = (int)initDict["level"];
                    // Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole
                    // elapsed seconds, truncated. Example: level 3600, 600 s since LoginTime and
                    // an mLoadtime of 100 gives VIPTIME = 3600 - 600 - 100 = 2900.
                    VIPTIME = VIPTIMELIMIT - (int)((Timenow - LoginTime)/10000000) - Global.mInterClient.mMainCharacter.mLoadtime;
                    fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("VIP福利", string.Empty, "SetTime", VIPTIME));
                    // The button effect is hidden while VIP time remains and shown once VIPTIME is
                    // zero or below.
                    if (VIPTIME > 0)
                    {
                        _DisplayGround._LeftTopController.VipButtonEffecObj.SetActive(false);
                    }
                    else
                    {
                        _DisplayGround._LeftTopController.VipButtonEffecObj.SetActive(true);
                    }
                    if (DisplayMap.mTarget != null)
                    {
                        // If no ghost has an mID that matches the target's mParam, the name color
                        // stays 0.
                        int NameColor = 0;
                        bool isAuthentic = VIPTIME > 0 ? true : false;
                        // mGhosts is locked here as in the other cases of this switch that read
                        // it, so the scan works on a consistent collection.
                        lock (Global.mInterClient.mMap.mGhosts)
                        {
                            foreach (InterGhost g in Global.mInterClient.mMap.mGhosts.Values)
                            {
                                if (g.mID == DisplayMap.mTarget.mParam)
                                {
                                    NameColor = g.mNameColor;
                                    break;
                                }
                            }
                        }
                        // The target's name is redrawn with the found color and the authentic
                        // flag, which is true only while VIPTIME > 0.
                        DisplayMap.mTarget.SetName(DisplayMap.mTarget.mName, NameColor, isAuthentic);
                    }
                    break;
                case ProtoConstants.VIP_DrawStatus:
                    Dictionary<object, object> drawDict = (Dictionary<object, object>)Msg.param;
                    // The param must hold an int "draw". It is stored in VIPDRAWSTATUS and sent to
                    // the panel keyed "VIP福利".
                    VIPDRAWSTATUS = (int)drawDict["draw"];
                    fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("VIP福利", string.Empty, "SetDrawStatus", VIPDRAWSTATUS));
                    break;
                case ProtoConstants.VIP_BuyCard:
                    Dictionary<object, object> buyDict = (Dictionary<object, object>)Msg.param;
                    Timenow = DateTime.Now.ToUniversalTime().Ticks;
                    VIPTIMELIMIT = (int)buyDict["level"];
                    // Same time formula as VIP_InitTime, with "level" read from the buy reply.
                    VIPTIME = VIPTIMELIMIT - (int)((Timenow - LoginTime) / 10000000) - Global.mInterClient.mMainCharacter.mLoadtime;
                    // SetGhostName runs before the panel update and before the name-color refresh
                    // below.
                    DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
                    fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("VIP福利", string.Empty, "SetTime", VIPTIME)); 
                    if (DisplayMap.mTarget != null)
                    {
                        int BuyNameColor = 0;
                        bool buyIsAuthentic = VIPTIME > 0 ? true : false;
                        lock (Global.mInterClient.mMap.mGhosts)
                        {
                            foreach (InterGhost g in Global.mInterClient.mMap.mGhosts.Values)
                            {
                                if (g.mID == DisplayMap.mTarget.mParam)
                                {
                                    BuyNameColor = g.mNameColor;
                                    break;
                                }
                            }
                        }
                        DisplayMap.mTarget.SetName(DisplayMap.mTarget.mName, BuyNameColor, buyIsAuthentic);
                    }
                    // The raw buy dictionary is also broadcast through MsgDispatch with type 1796,
                    // after all the local updates.
                    AFEngine.MsgDispatch.SendMsg(1796, Msg.param, false);
                    break;
                case ProtoConstants.VIP_PutSpirit:
                    break;
                case 2050:
                    // Type 2050 forwards its payload to the panel keyed "排行" with the SetData
                    // action.
                    param = ConstructFullSieldUpdateMsg("SetData", "排行", string.Empty, Msg.param);
                    SendMessageToMenu(param);
                    break;
                case ProtoConstants.SB_FRIEND_ALL_INFO:  
                    // The friend panel gets a Refresh action with a null payload.
                    param = ConstructFullSieldUpdateMsg("Refresh", "好友", string.Empty, null);
                    SendMessageToMenu(param);
                    break;
                case ProtoConstants.S2C_TEAM_INFO:
                    // Team info is re-read only while TaskButtonBG shows "an2" and TeamButtonBG
                    // shows "an1". The menu update below is sent either way.
                    if (_xmlDataParse.TaskButtonBG.spriteName == "an2" && _xmlDataParse.TeamButtonBG.spriteName == "an1")
                    {
                        _xmlDataParse.GetTeamInfo();
                    }
                    param = ConstructFullSieldUpdateMsg("setInfoData", "组队", string.Empty, null);
                    SendMessageToMenu(param);
                    break;

                case ProtoConstants.S2C_TEAM_ALL_MEMBER_STATUS:
                    if (_xmlDataParse.TaskButtonBG.spriteName == "an2" && _xmlDataParse.TeamButtonBG.spriteName == "an1")
                    {
                        _xmlDataParse.GetTeamData();
                    }
                    param = ConstructFullSieldUpdateMsg("setStaData", "组队", string.Empty, null);
                    SendMessageToMenu(param);
                    break;

                case ProtoConstants.S2C_TEAM_REQUEST: //收到入队申请
                    // Nothing happens unless the "group" preference exists. A value of 1 opens the
                    // request panel, and any other value declines at once with an alert.
                    if (PlayerPrefs.HasKey("group"))
                    {
                        int groupSetting = PlayerPrefs.GetInt("group");
                        if (groupSetting == 1)
                        {
                            // The request panel loads only if none is open and GuidePanel is null.
                            // Otherwise the request is dropped without notice.
                            if (teamreqPanel == null && GuidePanel == null)
                            {
                                SecPanel = false;
                                loadAssetBundle("teamreqpanel", new LoadCallback(loadTEAMREQ), Msg.param);
                            }
                        }
                        else
                        {
                            // For requests the param is the applicant's name as a string. The
                            // invite case below gets a dictionary instead.
                            Global.Alert("已拒绝" + (string)(Msg.param) + " 加入队伍");
                        }
                    }
                    break;
                case ProtoConstants.S2C_TEAM_INVITE: //收到邀请入队申请
                    if (PlayerPrefs.HasKey("group"))
                    {
                        int inviteGroupSetting = PlayerPrefs.GetInt("group");
                        if (inviteGroupSetting == 1)
                        {
                            if (teaminvitePanel == null && GuidePanel == null)
                            {
                                SecPanel = false;
                                loadAssetBundle("teaminvitepanel", new LoadCallback(loadTEAMINVITE), Msg.param);
                            }
                        }
                        else
                        {
                            // Invite payloads are a Dictionary<object, object> whose "leader_name"
                            // entry is shown in the alert.
                            Dictionary<object, object> InviteData = (Dictionary<object, object>)(Msg.param);
                            Global.Alert("已拒绝加入" + (string)InviteData["leader_name"] + " 的队伍");
                        }
                    }
                    break;
                case ProtoConstants.Update_GuildGroupInfo:
                    param = ConstructFullSieldUpdateMsg("SetGuildList", "公会", string.Empty, null);
                    SendMessageToMenu(param);
                    break;
                case 1540:
                    break;
                case ProtoConstants.Update_GuildContext:
                    param = ConstructFullSieldUpdateMsg("SetMyGuild", "公会", string.Empty, null);
                    SendMessageToMenu(param);
                    break;
                case ProtoConstants.Update_Member_Info:
                    param = ConstructFullSieldUpdateMsg("UpdateMyGuild", "公会", string.Empty, null);
                    SendMessageToMenu(param);

                    if (DisplayMap.mTarget != null)
                    {
                        // The name is refreshed after guild member info changes, and only when
                        // DisplayMap.mTarget exists.
                        DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
                    }
                    break;
                case ProtoConstants.GuildAddList_Init:
                    param = ConstructFullSieldUpdateMsg("GuildMemeberAndReqList", "公会", string.Empty, null);
                    SendMessageToMenu(param);
                    break;
                case ProtoConstants.Guild_Detail:
                    // The cast needs the param to be this dictionary type or null. Null skips
                    // opening the guild shop.
                    Dictionary<object, InterMsg.InterGoods> GuildShopItems = (Dictionary<object, InterMsg.InterGoods>)Msg.param;
                    if (GuildShopItems != null)
                    {
                        OpenNpcShop(Msg.param, "公会商店", true);
                    }
                    break;
                case ProtoConstants.Ref1GuildShop:
                    // The guild shop data is forwarded only while the mall state is
                    // CommerceNpcMall.
                    if (DisplayMap.mMallState == MallStateID.CommerceNpcMall)
                    {                        
                        param = ConstructFullSieldUpdateMsg("UpdateGuildData", "公会商店", string.Empty, Msg.param);
                        SendMessageToMenu(param);
                    }
                    break;
                case ProtoConstants.MESSAGE_COMMON:
                    // Chat types map to channel indexes: COMMON 4, CURRENT 0, ORGANISATION 1, TEAM
                    // 2, WORLD 3, SYSTEM 5.
                    _ChatMessage.FreshRecieveMessage(4, Msg.param);
                    break;
                case ProtoConstants.MESSAGE_CURRENT:
                    _ChatMessage.FreshRecieveMessage(0, Msg.param);
                    break;
                case ProtoConstants.MESSAGE_ORGANISATION:
                    _ChatMessage.FreshRecieveMessage(1, Msg.param);
                    break;
                case ProtoConstants.MESSAGE_WORLD:
                    _ChatMessage.FreshRecieveMessage(3, Msg.param);
                    break;
                case ProtoConstants.MESSAGE_TEAM:
                    _ChatMessage.FreshRecieveMessage(2, Msg.param);
                    break;
                case ProtoConstants.MESSAGE_SYSTEM:
                    _ChatMessage.FreshRecieveMessage(5, Msg.param);
                    break;
                case ProtoConstants.MESSAGE_SYSTEM_MAIN:
                    Dictionary<object, object> systemMsg = (Dictionary<object, object>)Msg.param;
                    string text = (string)systemMsg["msg"];
                    // Only players above level 1 get the <HDTS> handling. Lower levels, and texts
                    // without the marker, go to ShowSystemMessage with the whole param.
                    if (Global.mInterClient.mMainCharacter.mLevel > 1 && text.Contains("<HDTS>"))
                    {
                        text = text.Replace("<HDTS>", string.Empty);
                        // The picture id is the text before the first '?' and then before the
                        // first '#'. Example: "12#abc?x" gives "12#abc", then "12", so PicID is
                        // 12. A failed parse leaves 0.
                        string textPic = text.Split('?')[0];
                        int PicID = 0;
                        int.TryParse(textPic.Split('#')[0],out PicID);
                        // A matching boss picture id stops the target's movement and turns cross
                        // auto off before the prompt is sent.
                        if (PicID == InterConstant.ChatBossPicId && DisplayMap.mTarget != null)
                        {
                            DisplayMap.mTarget.StopMove();
                            DisplayMap.mIsCrossAuto = false;
                        }
                        // The marker-free text is posted after a delay by WaitSendHDTS, not shown
                        // here.
                        StartCoroutine(WaitSendHDTS(text));
                    }
                    else
                    {
                        _ChatMessage.ShowSystemMessage(Msg.param);
                    }
                    break;
                case ProtoConstants.MESSAGE_SYSTEM_BRAODCAST_GUIDE://强制指引公告
                    _ChatMessage.Showaa(Msg.param);
                    break;
                case ProtoConstants.MESSAGE_EXP_SYSTEM:
                    _ChatMessage.RecieveEXPMessage(Msg.param);
                    // The experience bar is resized after the chat line is added.
                    _GamePanelController.experiencePanel.ExpSizeChange();
                    break;
                case ProtoConstants.GetEquipSkill:
                    _ChatMessage.GetSkillActive(Msg.param);
                    UpdateRotary(Msg.param);
                    break;
                case ProtoConstants.MESSAGE_MONEY_NOTIFY:
                    _ChatMessage.GetMoneyMessage(Msg.param);
                    // The currency labels refresh after the money message is shown.
                    leftTopController.UpdateYuanbaoJinbi();
                    break;
                case InterRecEvent.DB_LOAD_COMPLETE:
                    //载入完成，读取活动完成数量、是否完成
                    littleMap.SetActivityParam();
                    // OtherActivity runs after SetActivityParam.
                    littleMap.OtherActivity();
                    break;
                case ProtoConstants.CS_REMIND_WINDOWID: //处理活动界面Flag信息
                    // The `as` cast yields null for any other payload type, and the whole update
                    // is then skipped. Both dictionaries are still created on first use.
                    Dictionary<string, int> flagDict = Msg.param as Dictionary<string, int>;
                    if (mDisposeFlag == null) mDisposeFlag = new Dictionary<int, int>();
                    if (mActivityNum == null) mActivityNum = new Dictionary<int, int>();
                    if (flagDict != null)
                    {
                        int windowID = flagDict["windowid"];
                        int orgFlag = flagDict["flag"];
                        // The ones digit is the flag and the remaining digits are the count.
                        // Example: 30 gives flag 0 and num 3, so both are stored. 37 gives flag 7,
                        // and the window's entries are removed. Because C# remainders keep the
                        // dividend's sign, -13 gives flag -3 and is removed.
                        int flag = orgFlag % 10;
                        int num = orgFlag / 10;
                        if (flag == 0)
                        {
                            if (mDisposeFlag.ContainsKey(windowID))
                            {
                                mDisposeFlag[windowID] = flag;
                            }
                            else
                            {
                                mDisposeFlag.Add(windowID, flag);
                            }
                            if (mActivityNum.ContainsKey(windowID))
                            {
                                mActivityNum[windowID] = num;
                            }
                            else
                            {
                                mActivityNum.Add(windowID, num);
                            }
                        }
                        else
                        {
                            if (mDisposeFlag.ContainsKey(windowID))
                            {
                                mDisposeFlag.Remove(windowID);
                            }
                            if (mActivityNum.ContainsKey(windowID))
                            {
                                mActivityNum.Remove(windowID);
                            }
                        }
                        // Both refreshes run after every valid flag message, whether entries were
                        // stored or removed.
                        littleMap.SetActivityParam();
                        fullShiledMgr.UpdateActivitCount();
                    }
                    break;
                case ProtoConstants.CS_REMIND_ONCE://活动调整需求
                case ProtoConstants.CS_REMIND_REGISTER:
                case ProtoConstants.CS_REMIND_IGNORE:
                    break;
                case ProtoConstants.CS_CLIENT_MESSAGE:
                    // The message is broadcast before the popup is parsed, so listeners receive it
                    // even when no popup is built.
                    MsgDispatch.SendMsg(ProtoConstants.CS_CLIENT_MESSAGE, Msg.param, false);
                    //游戏内弹窗
                    Dictionary<object, object> dict = (Dictionary<object, object>)Msg.param;
                    int window = (int)dict["window"];
                    string interestTxt = (string)dict["txt"];
                    // A popup is built only for window 10000 with at least six '#'-separated
                    // fields. Example: "T#I#L#R#a#b" gives title T, info I, button texts L and R,
                    // and commands a and b. Fields after the sixth are ignored.
                    if (window == 10000 && !string.IsNullOrEmpty(interestTxt) && interestTxt.Contains("#") && interestTxt.Split('#').Length > 5)
                    {
                        string title = interestTxt.Split('#')[0];
                        string info = interestTxt.Split('#')[1];
                        string leftbtnTxt = interestTxt.Split('#')[2];
                        string rightbtnTxt = interestTxt.Split('#')[3];
                        string leftbtnCmd = interestTxt.Split('#')[4];
                        string rightbtnCmd = interestTxt.Split('#')[5];
                        // <br> and <br/> become newlines, and </br> is removed.
                        info = info.Replace("<br>", "\n");
                        info = info.Replace("<br/>", "\n");
                        info = info.Replace("</br>", "");
                        // Font tags become bracket colors. Example: "<font
                        // color='#ff0000'>Hi</font>" becomes "[ff0000]Hi". Any other "'>" in the
                        // text also becomes "]".
                        info = info.Replace("<font color='#", "[");
                        info = info.Replace("'>", "]");
                        info = info.Replace("</font>", "");
                        confirmWindow.Init(info, null, null,title, leftbtnTxt, rightbtnTxt, leftbtnCmd, rightbtnCmd);
                    }
                    break;
                case InterRecEvent.ALLGOODSFROMPACKAGE:
                case InterRecEvent.ALLGOODSFROMGUILDSTORE:
                    break;
                case InterRecEvent.PICKITEM:
                    // Picked items go to InsertTask with the raw param.
                    InsertTask(Msg.param);
                    break;
                case InterRecEvent.CHANGEGOODSFROMPACKAGE:
                    break;
                case InterRecEvent.DB_OPERATION_OK://DB操作成功，重载剩余活动完成数量
                    littleMap.SetActivityParam();
                    break;
                case InterRecEvent.CHANGEGOODSFROMGUILDSTORE:
                    break;
                case InterRecEvent.GET_NPCCOLLECT:
                    break;
                case InterRecEvent.CHANGEPLAYER:
                    Dictionary<string, int> changeInfo = Msg.param as Dictionary<string, int>;
                    if (changeInfo != null)
                    {
                        if (SellPanel != null && mSellPanel != null)
                        {
                            // The sell list reloads only when both SellPanel and mSellPanel exist.
                            LoadSell(changeInfo["position"]);
                        }
                        // Positions 2000–2048 and 3000–3048 count as treasure slots. Example: 2048
                        // updates the "宝藏" panel, 2049 does not.
                        if ((changeInfo["position"] >= 2000 && changeInfo["position"] < 2049) || (changeInfo["position"] >= 3000 && changeInfo["position"] < 3049)) {
                            fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("宝藏", string.Empty, "PickOutItem", changeInfo["position"]));
                        }
                        if (mMedal != null) {
                            mMedal.ItemChange(changeInfo["position"]);
                        }
                        if (toastPanel != null) {
                            // The toast is refreshed through Unity's SendMessage with the method
                            // name "RefreshWineNums".
                            toastPanel.SendMessage("RefreshWineNums");
                        }
                        // The item is looked up under the items lock. Both forge subpanels are
                        // told to update only when the changed slot holds the BuyItemID type.
                        lock (Global.mInterClient.mMainCharacter.mItems) {//合成
                            if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(changeInfo["position"])) {
                                InterMsg.InterItem item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[changeInfo["position"]];
                                if (item.mTypeID == BuyItemID) {
                                    fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("锻造", "宝石合成", "UpdateLuckNum", BuyItemID));
                                    fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("锻造", "装备强化", "UpdateLuckNum", BuyItemID));
                                }
                            }
                        }
                    }                    
                    break;
                case ProtoConstants.MESSAGE_USERPROPETRY_NOTIFY:
                    ShowMainPower(Msg.param);        
                    break;
                case ProtoConstants.CHANGEPLAYERID:
                    break;
                case ProtoConstants.SmeltSucceed:
                    fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("锻造", "装备洗炼", "WashResule", Msg.param));
                    break;
                case ProtoConstants.GetPlayerTrade:
                    SetOtherPlayerTradeInviteButton(Msg.param);
                    break;
                case ProtoConstants.REP_TRADE_QUERY:
                    OtherPlayerTradeInfo();
                    break;
                case ProtoConstants.CASH_MALL:
                    OpenNpcShop(Msg.param, "商城", true);
                    break;
                case ProtoConstants.CS_NPCSHOP:
                case ProtoConstants.CS_OTHER_MALL:
                    break;
                case ProtoConstants.CS_SHOW_PLAYER_STATUS:
                    Info_Player(Msg.param);
                    break;
                case ProtoConstants.RefNpcTalk:
                    processNPCTalk(Msg.param);
                    break;
                case ProtoConstants.CS_SHOW_PLAYER_TALK:
                    CheckPLAYERTalk(Msg.param);
                    break;
                case ProtoConstants.RECV_NPC_DIALOG_ID:
                    // Unlike most cases, NpcTalkWindow receives the whole message, not just its
                    // param.
                    NpcTalkWindow(Msg);
                    break;
                case ProtoConstants.REQ_NPC_TALK:
                case ProtoConstants.ShowSevenDayActivityCash:
                    break;
                case ProtoConstants.FORS_ACTIVITY_MESSAGE:
                    Dictionary<object, object> checkData = (Dictionary<object,object>)(Msg.param);
                    // The param must hold an int "limittime". A non-zero value loads the countdown
                    // panel with that dictionary, and zero tears down any open countdown panels.
                    if ((int)checkData["limittime"] != 0) // limittime不为0，注意便是打开boss界面
                    {
                        SecPanel = false;
                        loadAssetBundle("fbcounttime", new LoadCallback(loadFBCOUNT), Msg.param);//打开客户端倒计时界面
                    }
                    else // limittime等于0，注意便是关闭boss界面
                    {
                        if (fbcounttimePanel != null)
                        {
                            // TimeAnchor is destroyed on its own before the panel, and only if it
                            // is set.
                            FBCOUNTTIME _fbcount = fbcounttimePanel.GetComponent<FBCOUNTTIME>();
                            if (_fbcount.TimeAnchor != null)
                            {
                                Destroy(_fbcount.TimeAnchor);
                            }
                            Destroy(fbcounttimePanel);
                            fbcounttimePanel = null;
                            fbcountopenFlag = false;
                            // Each panel torn down here triggers its own asset unload and garbage
                            // collection.
                            Resources.UnloadUnusedAssets();
                            System.GC.Collect();
                        }
                        if (pkcounttimePanel != null)
                        {
                            Destroy(pkcounttimePanel);
                            pkcounttimePanel = null;
                            pkcountopenFlag = false;
                            Resources.UnloadUnusedAssets();
                            System.GC.Collect();
                        }
                    }
                    break;
                case ProtoConstants.FORS_SCENE_BOARDCAST:
                    // The payload is not used. The state comes from mBlackBoardMsg. Equal to
                    // string.Empty removes the board panel, a null or non-empty value with no
                    // panel loads it, and otherwise the open panel gets the new text.
                    if (Global.mInterClient.mBlackBoardMsg==string.Empty)
                    {
                        if (zyzPanel != null)
                        {

                            Destroy(zyzPanel);
                            zyzPanel = null;
                            zyzopenFlag = false;
                            Resources.UnloadUnusedAssets();
                            System.GC.Collect();
                        }
                        ShowLeftTaskPanel(true);
                    }
                    else if (zyzPanel == null)
                    {
                        ShowLeftTaskPanel(false);
                        SecPanel = false;
                        loadAssetBundle("zyzpanel", new LoadCallback(loadZYZ), null);
                    }
                    else
                    {
                        ZYZ zyz = zyzPanel.GetComponent<ZYZ>();
                        zyz.setData(Global.mInterClient.mBlackBoardMsg);
                    }
                    break;
                case ProtoConstants.ShowSevenDayActivityCashComsumed:
                    break;

                case ProtoConstants.RefreshPlayerState:
                    processOpenGUIPanel(Msg.param);
                    break;
                case ProtoConstants.CS_PLAYERADDEVENT:
                    processNameAdd(Msg.param);
                    break;
                case ProtoConstants.REF_FORS_ACTIVITY_LEVEL:
                    processActivityLevelChange(Msg.param);
                    break;
                case ProtoConstants.NewFunction:
                    processNewFunction(Msg.param);
                    // The param must be a Dictionary<string, object> with a "notice" entry. It is
                    // read after processNewFunction has run.
                    string notice = (string)((Dictionary<string, object>)Msg.param)["notice"];
                    if (!string.IsNullOrEmpty(notice))
                    {
                        ShowNotice(notice);
                    }
                    break;
                case ProtoConstants.GUILDMEEKCOLLECTION_SHOW:
                    processSevenDayWindown(Msg.param);
                    break;
                case ProtoConstants.Ref1GuildShopExtra:
                    if (DisplayMap.mMallState == MallStateID.CommerceNpcMall)
                    {
                        // Guild shop data is requested again only while the mall state is
                        // CommerceNpcMall.
                        Global.mInterClient.ReqGuildShop(0);
                    }
                    break;
                case ProtoConstants.CS_REFRESH_EMAIL:
                    // The window update runs before the list is cast. A null list then skips the
                    // count and the badge refresh.
                    UpdateAfWindow("邮件", null, "LoadEmail", Msg.param);
                    List<Dictionary<string,int>> emailList = (List<Dictionary<string, int>>)Msg.param;
                    if (emailList != null)
                    {
                        mEmailNum = 0;
                        // Unread server mails are counted and local mails are added. Example: 3
                        // mails with 2 unread and a LocalEmailCount of 1 give 3, so the badge
                        // shows 3 and "EMail" is set to true.
                        for (int i = 0; i < emailList.Count; i++)
                        {
                            if (emailList[i]["istate"] == (int)(EmailState.Unread))
                            {
                                mEmailNum++;
                            }
                        }
                        mEmailNum += LocalEmailCount();
                        Rotary._LeftTopController.mEmailNumLab.text = mEmailNum.ToString();
                        littleMap.SetActivityParam();
                        Dictionary<string, bool> refParam = new Dictionary<string, bool>();
                        if (mEmailNum == 0)
                        {
                            refParam.Add("EMail", false);
                        }
                        else
                        {
                            refParam.Add("EMail", true);
                        }
                        // The "EMail" state is posted through uiToui as REF_ACTIVITY_STATE rather
                        // than applied directly.
                        InterSource.Msgparam newMsg = new InterSource.Msgparam();
                        newMsg.msgType = InterRecEvent.REF_ACTIVITY_STATE;
                        newMsg.param = refParam;
                        uiToui(newMsg);
                    }
                    break;
                case ProtoConstants.CS_EMAIL_CONTEXT://邮件内容
                    UpdateAfWindow("邮件", null, "GetEmailTitle", Msg.param);
                    break;
                case ProtoConstants.CS_EMAIL_CONTEXT_MSG:
                    UpdateAfWindow("邮件", null, "GetEmailContent", Msg.param);
                    break;
                case ProtoConstants.CS_EMAIL_NEW://邮件
                    int newNum = 0;
                    // The badge label is the source of the count. Text that fails to parse counts
                    // as 0, so the first new mail shows 1.
                    int.TryParse(Rotary._LeftTopController.mEmailNumLab.text, out newNum);
                    newNum++;
                    Rotary._LeftTopController.mEmailNumLab.text = newNum.ToString();
                    mEmailNum = newNum;
                    littleMap.SetActivityParam();
                    Dictionary<string, bool> newParam = new Dictionary<string, bool>();
                    newParam.Add("EMail", true);
                    InterSource.Msgparam emailMsg = new InterSource.Msgparam();
                    emailMsg.msgType = InterRecEvent.REF_ACTIVITY_STATE;
                    emailMsg.param = newParam;
                    uiToui(emailMsg);
                    UpdateAfWindow("邮件", null, "AddEmail", Msg.param);
                    break;
                case ProtoConstants.CS_EMAIL_DEL://删除邮件
                    UpdateAfWindow("邮件", null, "DeleteEmail", Msg.param);
                    break;
                case ProtoConstants.CS_EMAIL_KEEP://发送的邮件领取成功
                    UpdateAfWindow("邮件", null, "SuccessLingqu", Msg.param);
                    break;
                case ProtoConstants.CS_MALL_ALL_ATTACH:
                    break;
                case ProtoConstants.OtherPlayerLevelUp://转生信息全局广播
                    // The param must be a boxed uint player id. A match with DisplayMap.mTarget's
                    // mParam shows the success tip, or closes it if one is already open.
                    uint _playerid = (uint)Msg.param;
                    if (DisplayMap.mTarget != null && _playerid.Equals(DisplayMap.mTarget.mParam))
                    {
                        if (ZhuanshengSuccessTip == null)
                        {
                            PanelOut(true, false);
                            TipsPanelState = ZHUANSHENSUCESS;
                            // The tip state is set and queued in TipsNum before SetTipsPanel runs
                            // with the player id.
                            TipsNum.Add(ZHUANSHENSUCESS);
                            SetTipsPanel(Msg.param);
                            if (DisplayMap.mTarget != null)
                            {
                                DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
                            }
                        }
                        else
                        {
                            ClosePanel(ZHUANSHENSUCESS, true);
                        }
                    }
                    else
                    {
                        if (DisplayMap.mLayerMid != null)
                        {
                            // For other players, the display object and the ghost are both looked
                            // up. The ghost dictionary is keyed by the id's string form.
                            DisplayPixesObject dPlayer = DisplayMap.mLayerMid.find_object(_playerid);
                            InterGhost iGhost = null;
                            lock (Global.mInterClient.mMap.mGhosts)
                            {
                                if (Global.mInterClient.mMap.mGhosts.ContainsKey(_playerid.ToString()))
                                {
                                    iGhost = Global.mInterClient.mMap.mGhosts[_playerid.ToString()];
                                }
                            }

                            // The name is updated only when both lookups succeed. The display
                            // object is cast to DisplayObjectPlayer.
                            if (dPlayer != null && iGhost != null)
                            {
                                DisplayMap.SetGhostName(iGhost, (DisplayObjectPlayer)dPlayer);
                            }
                        }
                    }
                    break;
                case ProtoConstants.EIncreasedLingshi_droptable:
                    // Summoning is checked through the hook controller of _gameMsgReceive.
                    _gameMsgReceive._hookController.CheckToUesZhaoHuan();
                    break;
                case ProtoConstants.ALLSKILLLIST: 
                    // The skill list goes to the skills subpanel of the panel keyed "角色".
                    fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("角色", "技能", "UpdateSkillTips", Msg.param));
                    break;
                case ProtoConstants.CS_ACTI_BOOS_INSPIRE_RANK:
                    fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("排行", null, "UpdateInner", Msg.param));
                    break;
                // Unknown types are dropped with no log, and the loop continues.
                default:
                    break;
            }

            // The message was dequeued at the top of the loop; the count is read again.
            lock (queue)
            {
                MessageLength = queue.Count;
            }
        }
    }

    /// <summary>
    /// Posts a delayed activity prompt. The wait is LoginLoadingTime seconds while the loading
    /// panel is open, and zero otherwise.
    /// </summary>
    IEnumerator WaitSendHDTS(string param) {
        float wait = 0;
        if (loadingPanel != null)
        {
            wait = LoginLoadingTime;
        }
        yield return new WaitForSeconds(wait);
        InterSource.Msgparam Msg = new InterSource.Msgparam();
        Msg.msgType = ProtoConstants.HuoDongTiShi;
        // HDTSSeed is set to -1 just before the prompt message is posted.
        HDTSSeed = -1;
        Msg.param = param;
        // The prompt goes back through uiToui as a HuoDongTiShi message carrying the stripped
        // text.
        uiToui(Msg);
    }

    /// <summary>
    /// Wraps a bare param in a fresh Msgparam, whose msgType is left at its default, so
    /// NpcTalkWindow can be called without a received message.
    /// </summary>
    private void LocalNpcTalkWindow(object param)
    {
        InterSource.Msgparam Msg = new InterSource.Msgparam();
        Msg.param = param;
        NpcTalkWindow(Msg);
    }
}
