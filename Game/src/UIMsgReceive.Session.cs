/*
 * Opens and tears down the session screens around the login flow. The load* methods receive a
 * loaded asset in retVal and turn it into a panel for no network, reconnect, new player, revival
 * or friend requests, placed under the Login or Windows root. The panel field doubles as the
 * "already open" guard, so a second load result is dropped. BackToLogin, BackToSelectChar and
 * GoConnectAgain leave the game: each posts uiToui messages, records mBackState and hands off to a
 * Clean*Data method that resets static DisplayMap and XmlDataParse flags and destroys open panels.
 * CleanLoginData sets mIsGameBack, and BackToLogin reads it right after.
 */
using UnityEngine;
using InterSource;
using AFEngine;
using System;

public partial class UIMsgReceive : MonoBehaviour
{
    /// <summary>
    /// Load callback for the no-network tip; retVal is the loaded asset and param is not read.
    /// </summary>
    void loadNoNetworkTips(System.Object retVal, System.Object param)
    {
        // Only the first load result builds the panel. The other login-flow panels, including the
        // reconnect tip, are closed first so the two tips never show together.
        if (noNetworkTipsPanel == null)
        {
            if (loginPanel != null)
                ClosePanel(LOGINPANEL, true);

            if (mCharacterPanel != null)
                ClosePanel(CHAR, true);

            if (registerPanel != null)
                ClosePanel(REGISTER, true);

            if (selectServerPanel != null)
                ClosePanel(SELECTSERV, true);

            if (connectAgainTipsPanel != null)
                ClosePanel(CONNECTAGAINTIPS, true);

            if (bgPanel != null)
                bgPanel.SetActive(true);

            if (loadingPanel != null)
                loadingPanel.SetActive(false);

            // The loaded asset is cloned, parented to Login, then reset to unit scale and zero
            // local position so it keeps the prefab's layout inside its new parent.
            this.noNetworkTipsPanel = UnityEngine.Object.Instantiate(retVal as UnityEngine.Object) as GameObject;
            this.noNetworkTipsPanel.transform.parent = Login.transform;
            this.noNetworkTipsPanel.transform.localScale = Vector3.one;
            this.noNetworkTipsPanel.transform.localPosition = Vector3.zero;
            _tenLoopSound.GetComponent<AudioSource>().Stop();

            SetDepth(noNetworkTipsPanel, 60, 1);

            // Turns off the login controller's network check while this tip is showing.
            _LoginController.mCheckNet = false;

            // Background state 3 goes with this tip; the leave paths use 1 and 2.
            mBgState = 3;

            // A fresh Msgparam carrying only Broad_EnterGame, sent to the other UI handlers once
            // the tip is up.
            InterSource.Msgparam bgMsg = new InterSource.Msgparam();
            bgMsg.msgType = UIMsgEumn.Broad_EnterGame;
            uiToui(bgMsg);
        }
    }

    /// <summary>
    /// Load callback for the reconnect tip. It mirrors loadNoNetworkTips, but it closes the
    /// no-network tip instead of the reconnect one.
    /// </summary>
    void loadConnectAgainTips(System.Object retVal, System.Object param)
    {
        if (connectAgainTipsPanel == null)
        {
            if (loginPanel != null)
                ClosePanel(LOGINPANEL, true);

            if (mCharacterPanel != null)
                ClosePanel(CHAR, true);

            if (registerPanel != null)
                ClosePanel(REGISTER, true);

            if (selectServerPanel != null)
                ClosePanel(SELECTSERV, true);

            if (noNetworkTipsPanel != null)
                ClosePanel(NONETWORKTIPS, true);

            if (bgPanel != null)
                bgPanel.SetActive(true);

            if (loadingPanel != null)
                loadingPanel.SetActive(false);

            // The clone is renamed to "ConnectAgain", replacing the default name Instantiate gives
            // it, so it has a fixed name in the hierarchy.
            this.connectAgainTipsPanel = UnityEngine.Object.Instantiate(retVal as UnityEngine.Object) as GameObject;
            this.connectAgainTipsPanel.name = "ConnectAgain";
            this.connectAgainTipsPanel.transform.parent = Login.transform;
            this.connectAgainTipsPanel.transform.localScale = Vector3.one;
            this.connectAgainTipsPanel.transform.localPosition = Vector3.zero;
            _tenLoopSound.GetComponent<AudioSource>().Stop();

            SetDepth(connectAgainTipsPanel, 55, 1);

            // The prefab's LoadingPanel component drives the tip. Its type must be set and this
            // receiver handed in before StartLoadProcess(0, false) starts it.
            LoadingPanel con = this.connectAgainTipsPanel.GetComponent<LoadingPanel>();
            con.mType = LoadingPanel.MyType.ConnectAgainTips;
            con._uiMsgRce = this;
            con.StartLoadProcess(0, false);
        }
    }

    /// <summary>
    /// New-player tip callback. The panel is built only if the UI state is still NEWPLAYERTIPS when
    /// the asset arrives.
    /// </summary>
    void loadNewPlayerTips(System.Object retVal, System.Object param)
    {
        // If the state changed while the asset was loading, the result is discarded and nothing is
        // created.
        if (UIPanelState == NEWPLAYERTIPS)
        {
            if (newPlayerTipsPanel == null)
            {
                this.newPlayerTipsPanel = UnityEngine.Object.Instantiate(retVal as UnityEngine.Object) as GameObject;
                Global.UIOpenSound();
                this.newPlayerTipsPanel.transform.parent = Login.transform;
                this.newPlayerTipsPanel.transform.localScale = Vector3.one;
                this.newPlayerTipsPanel.transform.localPosition = Vector3.zero;

                SetDepth(newPlayerTipsPanel, 300, 0);
                // JiaZai is hidden once the tip exists; the friend panels do the same below.
                JiaZai.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Revival callback. It does nothing unless the player is dead, and the panel is reused if it
    /// already exists.
    /// </summary>
    void loadRevival(System.Object retVal, System.Object param)
    {
        if (!IsDie)
            return;

        // A null retVal with no existing panel means there is nothing to show, so the method
        // returns before touching the cameras.
        if (RevivalPanel == null)
        {
            if (retVal != null)
            {
                RevivalPanel = UnityEngine.Object.Instantiate(retVal as UnityEngine.Object) as GameObject;
                RevivalPanel.transform.parent = Windows.transform;
                RevivalPanel.transform.localScale = Vector3.one;
                RevivalPanel.transform.localPosition = Vector3.zero;
            }
            else
            {
                return;
            }
        }
        if (RevivalPanel != null)
        {
            // 1 << 12 is 4096, a mask with only bit 12 set. The UI camera then takes events only
            // from layer 12 and the camera renders only layer 12. Putting the panel on layer 12
            // keeps it visible and clickable.
            _UICamera.eventReceiverMask = 1 << 12;
            _Camera.cullingMask = 1 << 12;
            RevivalPanel.layer = 12;
            RevivalController con = RevivalPanel.GetComponent<RevivalController>();
            if (con != null)
            {
                con._UIMsgReceive = this;
                // The controller gets this receiver and WhoKillMe so it can show who killed the
                // player.
                con.SetDieDate(WhoKillMe);
            }
        }
    }

    /// <summary>
    /// Friend-request callback. It needs a non-null param and no open one-key panel, then shows the
    /// request view of the shared panel.
    /// </summary>
    void loadFriendsRequest(System.Object retVal, System.Object param)
    {
        if ((oneKeyAddPanel != null) || (param == null))
            return;

        OneKeyAddFriends con = loadOneKeyAddPanel(retVal, param);
        con.ShowRequest();
    }

    /// <summary>
    /// Same guard as loadFriendsRequest, but it opens the add-friends view of the same panel.
    /// </summary>
    void loadFriendsAdd(System.Object retVal, System.Object param)
    {
        if ((oneKeyAddPanel != null) || (param == null))
            return;

        OneKeyAddFriends con = loadOneKeyAddPanel(retVal, param);
        con.ShowAddFriends();
    }

    /// <summary>
    /// Shared builder for both friend callbacks. Storing the instance in oneKeyAddPanel is what
    /// makes the callers' null check reject later loads. It returns the OneKeyAddFriends component
    /// after passing it param.
    /// </summary>
    OneKeyAddFriends loadOneKeyAddPanel(System.Object retVal, System.Object param)
    {
        this.oneKeyAddPanel = MonoBehaviour.Instantiate(retVal as UnityEngine.Object) as GameObject;
        this.oneKeyAddPanel.transform.parent = Windows.transform;
        this.oneKeyAddPanel.transform.localScale = Vector3.one;
        this.oneKeyAddPanel.transform.localPosition = Vector3.zero;
        OneKeyAddFriends con = this.oneKeyAddPanel.GetComponent<OneKeyAddFriends>();
        con.InitParam(param);
        JiaZai.SetActive(false);
        return con;
    }

    /// <summary>
    /// Clears the feature notices, the task labels and the state behind message Back_To_Login.
    /// Every path that leaves the game calls this.
    /// </summary>
    void ClearEventTrigger()
    {
        if (NewFunctionNoticeController.Instance != null)
            NewFunctionNoticeController.Instance.ClearAll();
        //清空npc头顶所有任务标志
        XmlDataParse.mInstance.taskLabelData.ClearLabels();

        // The channel name is the prefix "ui" joined with the Back_To_Login value; no payload is
        // sent.
        MsgDispatch.SendMsg("ui" + UIMsgEumn.Back_To_Login, null, false);
    }

    /// <summary>
    /// Leaves the game for the login screen. When shouldCallLogin is false, the account switch at
    /// the end is skipped.
    /// </summary>
    void BackToLogin(bool shouldCallLogin = true)
    {
        // Message 1 is sent first, with arguments 1, 1 and no payload, before any state is torn
        // down.
        uiToui(new InterSource.Msgparam(1, 1, null));
        _DisplayGround.CancelInvoke("CloseLoading");
        if (DisplayMap.ChangeCameraSize)
        {
            LoginController.startChange = false;
        }
        // The UI camera's orthographic size is set back to 1.
        UICamera.mainCamera.orthographicSize = 1f;
        if (_LoginController.mBg != null)
        {
            _LoginController.ShowStaticBG();
        }
		if (mNewFunctionTipsSpecial != null)
		{
            mNewFunctionTipsSpecial.DestroyTheEnd();
		}

        GameMsgReceive.ClearAttackEffectList();
        // ClearEventTrigger runs here and again at the start of CleanLoginData, so on this path it
        // runs twice.
        ClearEventTrigger();
        GameCameraEffect.DestroyMapLoading();
        _LoginController.mCheckNet = false;
        mDelayDialog = false;
        // Back state 1 and background state 1 mark a return to login; select-character uses 2 and
        // reconnect uses back state 3.
        mBackState = 1;
        mBgState = 1;
        InterSource.Msgparam rebornMsg = new InterSource.Msgparam();
        rebornMsg.msgType = UIMsgEumn.Player_Reborn;
        uiToui(rebornMsg);
        // The dispose flags are cleared and the reference dropped; a later user has to create a
        // new one.
        if (mDisposeFlag != null)
        {
            mDisposeFlag.Clear();
            mDisposeFlag = null;
        }

        _tenLoopSound.GetComponent<AudioSource>().Stop();
        CleanLoginData();
        // CleanLoginData has just set mIsGameBack to true, so this branch runs unless something it
        // called cleared the flag. The flag is reset here, and only then is SwitchAccount called
        // when requested.
        if (mIsGameBack)
        {
            mIsGameBack = false;
            if (shouldCallLogin)
            {
                m_Recieve.SwitchAccount();
            }
        }
    }

    /// <summary>
    /// Tears down all in-game session state when returning to login. The same param object is
    /// reused for message CloseNewPlayerTips_And_OpenUI and then message 1.
    /// </summary>
    void CleanLoginData()
    {
        // Reset for a return to login. Steps that need the player object, such as stopping
        // movement, come before DisplayMap.mTarget is destroyed.
        ClearEventTrigger();
        InterSource.Msgparam param = new InterSource.Msgparam();
        if (mNewFunctionTipsSpecial != null)
        {
            mNewFunctionTipsSpecial.DestroyTheEnd();
        }
        GameMsgReceive.ClearAttackEffectList();
        GameCameraEffect.DestroyMapLoading();
        // Marks that the game was left; BackToLogin reads this right after the call returns.
        mIsGameBack = true;
        _ChatMessage.ItemList.Clear();

        ChatMessage.isChangItem = false;
        OplayerS.OpenOtherPlayer(false, true);
        if (DisplayMap.mVDDPreLoader != null)
        {
            DisplayMap.mVDDPreLoader.DestroyTheEnd();
            DisplayMap.mVDDPreLoader = null;
        }
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
            DisplayMap.mTarget.AttackTarget = null;
        }
        DisplayMap.mIsCrossAuto = false;
        DisplayMap.mUpdatePos = false;
        DisplayMap.mIsOutHookPoint = false;
        DisplayMap.mLastTarget = string.Empty;
        DisplayMap.mLastFindTargetID = 0;
        DisplayMap.mLastFindTargetName = string.Empty;
        XmlDataParse.BeginPickUp = false;
        DisplayMap.mIsPickUpItem = 0;
        DisplayMap.mStartFindTarget = false;
        _DisplayGround.isingame = false;
        OplayerS.CloseAllPanel();

        // The queue is cleared while holding its own lock, so any other code that locks queue
        // cannot use it halfway through the clear.
        lock (queue)
        {
            queue.Clear();
        }
        DisplayMap.mConnectState = 0;
        DisplayMap.mIsAutoLogin = false;
        //关闭新手操作提示面板
        if (newPlayerTipsPanel != null)
        {
            // The new-player tip is closed through a message, not destroyed directly, and only if
            // it is open.
            param.msgType = UIMsgEumn.CloseNewPlayerTips_And_OpenUI;
            uiToui(param);
        }

        // The player object is shut down with DestroyTheEnd(true) before its GameObject is
        // destroyed.
        Global.mInterClient.DestroyTheEnd();
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.DestroyTheEnd(true);
            UnityEngine.Object.Destroy(DisplayMap.mTarget.gameObject);
        }
        // If the mini map is not in its right-top layout, it is folded away before its tips and
        // icon positions are reset.
        if (!littleMap.ShowRightTop)
            littleMap.PickUpMapPanel();
        littleMap.CancelTips();
        littleMap.ReSetIconPos();
        _HDTSController.ClearClose();
        mHotKey.OpenHotkey = false;
        leftTopController.ClearCritText();
        // Login passes true to DisplayMap.CleanData and DisplayMap.DestroyTheEnd; select-character
        // passes false.
        DisplayMap.CleanData(true);
        _xmlDataParse.CleanData();
        DisplayMap.DestroyTheEnd(true);
        _gameMsgReceive._hookController.HideAutoTips();
        _gameMsgReceive.MeetList.Clear();
        _gameMsgReceive.CleanPlayerItem();
        // The timer's TimeAnchor is destroyed on its own before the panel, and the open flag is
        // cleared so the panel can be opened again.
        if (fbcounttimePanel != null)
        {
            FBCOUNTTIME con = fbcounttimePanel.GetComponent<FBCOUNTTIME>();
            if (con.TimeAnchor != null)
                UnityEngine.Object.Destroy(con.TimeAnchor);
            UnityEngine.Object.Destroy(fbcounttimePanel);
            fbcounttimePanel = null;
            fbcountopenFlag = false;
        }

        if (pkcounttimePanel != null)
        {
            UnityEngine.Object.Destroy(pkcounttimePanel);
            pkcounttimePanel = null;
            pkcountopenFlag = false;
        }

        if (zyzPanel != null)
        {
            UnityEngine.Object.Destroy(zyzPanel);
            zyzPanel = null;
            zyzopenFlag = false;
        }

        ShowLeftTaskPanel(true);
        if (teaminvitePanel != null)
        {
            UnityEngine.Object.Destroy(teaminvitePanel);
            teaminvitePanel = null;
            TeamInviteopenFlag = false;
        }
        if (teamreqPanel != null)
        {
            UnityEngine.Object.Destroy(teamreqPanel);
            teamreqPanel = null;
            TeamReqopenFlag = false;
        }
        _xmlDataParse.TaskButtonClick();
        // TSTIPS entries are not closed through ClosePanel. Their objects are kept in mTSTIPSList
        // and destroyed one by one instead.
        foreach (var item in TipsNum)  //清空TIPS界面
        {
            if (item == TSTIPS)  //TSTIPS不是资源读取 需要单独处理
            {
                if (mTSTIPSList.Count > 0)
                {
                    for (int i = 0; i < mTSTIPSList.Count; i++)
                    {
                        UnityEngine.Object.Destroy(mTSTIPSList[i]);
                    }
                    mTSTIPSList.Clear();
                }
            }
            else
            {
                ClosePanel(item, true);
            }
        }
        // TipsNum is cleared only after the loop, because changing a standard collection while
        // foreach walks it throws.
        Liveaddpoint = 0;
        TipsNum.Clear();

        _ChatMessage.SkillTips.Clear();
        _ChatMessage.IsShowSkillTip = false;
        RecPKHDTS = true;
        SetDepth(JiaZai, 5, 0);
        if (itemTipPanel.gameObject.activeSelf)
        {
            itemTipPanel.gameObject.SetActive(false);
        }
        DisplayMap.mAutoFightState = 0;
        _LoginController.GameCon.SetActive(false);
        // Buff is moved under the game panel controller's parent before its items are removed and
        // GameCon is deactivated.
        _gameMsgReceive.Buff.transform.parent = _GamePanelController.transform.parent;
        _gameMsgReceive.Buff.RemoveAllBuffItem();
        _LoginController.LittleMap.SetActive(false);
        _ChatMessage.gameObject.SetActive(false);
        AddMainPanelAlpha = false;
        // The main panel is made nearly transparent instead of fully transparent, and
        // AddMainPanelAlpha is switched off just before.
        mMainPanel.alpha = 0.001f;
        // The same param is reused for message 1 once the panels and data are gone.
        param.msgType = 1;
        uiToui(param);
        DisplayMap.ChangeMapLoading = false;
        DisplayMap.initflag = false;
        DisplayMap.mFlyToFight = false;
        DisplayMap.mOneSkill = 0;
        DisplayMap.mIsDoTask = false;
        DisplayMap.mLastFindTargetID = 0;
        DisplayMap.mLastFindTargetName = string.Empty;
        DisplayMap.CouldUseFeiXie = false;

        if (GuidePanel != null)
        {
            GuidePanel.CloseGuide(false);
        }
        if (mFBStatistics != null)
        {
            mFBStatistics.Close();
            mFBStatistics = null;
        }
        FunctionLevel.Clear();
        mLocalEmail.Clear();
        Global.ReplaceWelcomeName = true;
        DisplayMap.mTmzcState = string.Empty;
        XmlDataParse.mIsFirstOpenTask = true;
		PanelOut(false, false);
        ShowJHM = false;
        if (mTaskTips.activeSelf)
        {
            mTaskTips.SetActive(false);
        }
        if (confirmWindow.gameObject.activeSelf)
        {
            confirmWindow.PressCancle();
        }
        _GamePanelController.CloseRedShine();
        _ChatMessage.Clear();
        // The asset unload and GC.Collect come last, so they run after the destroy and clear calls
        // above.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Leaves the game for character selection. Unlike BackToLogin, it does not run the data
    /// cleanup itself; it posts the loading background and reborn messages.
    /// </summary>
    void BackToSelectChar()
    {
        uiToui(new InterSource.Msgparam(1, 1, null));//先退至场景1
        if (DisplayMap.ChangeCameraSize)
        {
            LoginController.startChange = false;
        }
        UICamera.mainCamera.orthographicSize = 1f;
        if (_LoginController.mBg != null)
        {
            _LoginController.ShowStaticBG();
        }
        GameMsgReceive.ClearAttackEffectList();
		if (mNewFunctionTipsSpecial != null)
		{
			mNewFunctionTipsSpecial.DestroyTheEnd();
		}
        GameCameraEffect.DestroyMapLoading();
        ClearEventTrigger();
        _LoginController.mCheckNet = false;
        mDelayDialog = false;

        mBackState = 2; //切换角色跳转状态2

        mBgState = 2;

        InterSource.Msgparam param = new InterSource.Msgparam();
        // The same param object is sent twice, first as message Show_LoadingBG and then as
        // message Player_Reborn.
        param.msgType = UIMsgEumn.Show_LoadingBG;
        uiToui(param);

        param.msgType = UIMsgEumn.Player_Reborn;
        uiToui(param);

        // Dispose flags are released the same way as in BackToLogin.
        if (mDisposeFlag != null)
        {
            mDisposeFlag.Clear();
            mDisposeFlag = null;
        }

        _tenLoopSound.GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Reset for re-entering through character selection. It differs from CleanLoginData in a few
    /// ways: GameCameraEffect.InMap runs instead of DestroyMapLoading, and Broad_EnterGame is sent
    /// first. It passes false to the DisplayMap cleanup and calls _LoginController.EnterGame before
    /// message 1. It does not set mIsGameBack, mConnectState or mIsAutoLogin.
    /// </summary>
    void CleanSelectCharData()
    {
        ClearEventTrigger();
        GameCameraEffect.InMap();
        InterSource.Msgparam param = new InterSource.Msgparam();
        // This param object is reused below for the new-player tip and then for message 1.
        param.msgType = UIMsgEumn.Broad_EnterGame;
        uiToui(param);

        GameMsgReceive.ClearAttackEffectList();
		if (mNewFunctionTipsSpecial != null)
		{
            mNewFunctionTipsSpecial.DestroyTheEnd();
		}
        OplayerS.OpenOtherPlayer(false, true);
        if (DisplayMap.mVDDPreLoader != null)
        {
            DisplayMap.mVDDPreLoader.DestroyTheEnd();
            DisplayMap.mVDDPreLoader = null;
        }
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
            DisplayMap.mTarget.AttackTarget = null;
        }
        DisplayMap.mIsCrossAuto = false;
        DisplayMap.mUpdatePos = false;
        DisplayMap.mIsOutHookPoint = false;
        DisplayMap.mLastFindTargetID = 0;
        DisplayMap.mLastFindTargetName = string.Empty;
        DisplayMap.mLastTarget = string.Empty;
        XmlDataParse.BeginPickUp = false;
        DisplayMap.mIsPickUpItem = 0;
        DisplayMap.mStartFindTarget = false;
        _DisplayGround.isingame = false;
        OplayerS.CloseAllPanel();
        lock (queue)
        {
            queue.Clear();
        }
        //关闭新手操作提示面板
        if (newPlayerTipsPanel != null)
        {
            param.msgType = UIMsgEumn.CloseNewPlayerTips_And_OpenUI;
            uiToui(param);
        }
        Global.mInterClient.DestroyTheEnd();
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.DestroyTheEnd(true);
            UnityEngine.Object.Destroy(DisplayMap.mTarget.gameObject);
        }
        if (fbcounttimePanel != null)
        {
            FBCOUNTTIME con = fbcounttimePanel.GetComponent<FBCOUNTTIME>();
            if (con.TimeAnchor != null)
                UnityEngine.Object.Destroy(con.TimeAnchor);
            UnityEngine.Object.Destroy(fbcounttimePanel);
            fbcounttimePanel = null;
            fbcountopenFlag = false;
        }
        if (pkcounttimePanel != null)
        {
            UnityEngine.Object.Destroy(pkcounttimePanel);
            pkcounttimePanel = null;
            pkcountopenFlag = false;
        }

        if (zyzPanel != null)
        {
            UnityEngine.Object.Destroy(zyzPanel);
            zyzPanel = null;
            zyzopenFlag = false;
        }

        ShowLeftTaskPanel(true);
        if (teaminvitePanel != null)
        {
            UnityEngine.Object.Destroy(teaminvitePanel);
            teaminvitePanel = null;
            TeamInviteopenFlag = false;
        }
        if (teamreqPanel != null)
        {
            UnityEngine.Object.Destroy(teamreqPanel);
            teamreqPanel = null;
            TeamReqopenFlag = false;
        }
        _xmlDataParse.TaskButtonClick();
        if (itemTipPanel.gameObject.activeSelf)
        {
            itemTipPanel.gameObject.SetActive(false);
        }
        //清空TIPS界面
        foreach (var item in TipsNum)
        {
            ClosePanel(item, true);
        }
        if (!littleMap.ShowRightTop)
            littleMap.PickUpMapPanel();
        Liveaddpoint = 0;
        TipsNum.Clear();
        _ChatMessage.SkillTips.Clear();
        _ChatMessage.IsShowSkillTip = false;
        RecPKHDTS = true;
        SetDepth(JiaZai, 5, 0);
        littleMap.CancelTips();
        littleMap.ReSetIconPos();
        _HDTSController.ClearClose();
        _ChatMessage.ItemList.Clear();
        ChatMessage.isChangItem = false;
        mHotKey.OpenHotkey = false;
        leftTopController.ClearCritText();
        DisplayMap.ChangeMapLoading = false;
        DisplayMap.mAutoFightState = 0;
        // false here, against true in CleanLoginData, for both DisplayMap.CleanData and
        // DisplayMap.DestroyTheEnd.
        DisplayMap.CleanData(false);
        _xmlDataParse.CleanData();
        DisplayMap.DestroyTheEnd(false);
        _gameMsgReceive._hookController.HideAutoTips();
        _gameMsgReceive.MeetList.Clear();
        _gameMsgReceive.CleanPlayerItem();
        _LoginController.GameCon.SetActive(false);
        _gameMsgReceive.Buff.transform.parent = _GamePanelController.transform.parent;
        _gameMsgReceive.Buff.RemoveAllBuffItem();
        _LoginController.LittleMap.SetActive(false);
        _ChatMessage.gameObject.SetActive(false);
        AddMainPanelAlpha = false;
        mMainPanel.alpha = 0.001f;
        // EnterGame is called before message 1 is posted.
        _LoginController.EnterGame();
        param.msgType = 1;
        uiToui(param);
        DisplayMap.initflag = false;
        DisplayMap.mFlyToFight = false;
        DisplayMap.mOneSkill = 0;
        DisplayMap.mIsDoTask = false;
        DisplayMap.mLastFindTargetID = 0;
        DisplayMap.mLastFindTargetName = string.Empty;
        DisplayMap.CouldUseFeiXie = false;

        if (GuidePanel != null)
        {
            GuidePanel.CloseGuide(false);
        }
        if (mFBStatistics != null)
        {
            mFBStatistics.Close();
            mFBStatistics = null;
        }
        FunctionLevel.Clear();
        mLocalEmail.Clear();
        Global.ReplaceWelcomeName = true;
        DisplayMap.mTmzcState = string.Empty;
        XmlDataParse.mIsFirstOpenTask = true;
        PanelOut(false, false);
        ShowJHM = false;
        if (mTaskTips.activeSelf)
        {
            mTaskTips.SetActive(false);
        }
        if (confirmWindow.gameObject.activeSelf)
        {
            confirmWindow.PressCancle();
        }
        _GamePanelController.CloseRedShine();
        _ChatMessage.Clear(); //聊天界面清空数据
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Shows the no-network state. It does nothing if the tip is already open or a player object
    /// still exists.
    /// </summary>
    private void ShowNoNetworkTips()
    {
        if ((this.noNetworkTipsPanel != null) || (DisplayMap.mTarget != null))
            return;

        if (DisplayMap.ChangeCameraSize)
        {
            LoginController.startChange = false;
        }
        UICamera.mainCamera.orthographicSize = 1f;
        if (_LoginController.mBg != null)
        {
            _LoginController.ShowStaticBG();
        }
		if (mNewFunctionTipsSpecial != null)
		{
            mNewFunctionTipsSpecial.DestroyTheEnd();
		}
        // Map loading and the network check are stopped, the loop sound is replaced by
        // PlayDengLuSound, and other players are hidden.
        DisplayMap.ChangeMapLoading = false;
        _LoginController.mCheckNet = false;
        _tenLoopSound.GetComponent<AudioSource>().Stop();
        PlayDengLuSound();
        InterSource.Msgparam param = new InterSource.Msgparam();
        OplayerS.OpenOtherPlayer(false, true);
        if (DisplayMap.mVDDPreLoader != null)
        {
            DisplayMap.mVDDPreLoader.DestroyTheEnd();
            DisplayMap.mVDDPreLoader = null;
        }
        // The reconnect tip is closed before the no-network tip is requested.
        if (connectAgainTipsPanel != null)
        {
            ClosePanel(CONNECTAGAINTIPS, true);
        }
        if (this.noNetworkTipsPanel == null)
        {
            // Only a message is sent here; the panel itself is built later from a loaded asset.
            param.msgType = UIMsgEumn.Open_NoNetworkTips;
            uiToui(param);
        }
        if (itemTipPanel.gameObject.activeSelf)
        {
            itemTipPanel.gameObject.SetActive(false);
        }
        DisplayMap.mUpdatePos = false;
        DisplayMap.mIsOutHookPoint = false;
		// PanelOut gets true here, where the leave paths pass false, followed by closing every
		// panel through OplayerS.
		PanelOut(true, false);
        OplayerS.CloseAllPanel();
    }

    /// <summary>
    /// Resets the camera and background, then calls m_Recieve.isSessionValid; the result is not
    /// used in this method.
    /// </summary>
    private void ShowConnectAgainTips()
    {
        if (DisplayMap.ChangeCameraSize)
        {
            LoginController.startChange = false;
        }
        UICamera.mainCamera.orthographicSize = 1f;
        if (_LoginController.mBg != null)
        {
            _LoginController.ShowStaticBG();
        }
        m_Recieve.isSessionValid();
    }




    /// <summary>
    /// Starts automatic reconnection from inside the game.
    /// </summary>
    private void GoConnectAgain()
    {
        // ClearEventTrigger runs before the guard, so it happens even when a reconnect tip is
        // already showing and the method returns.
        ClearEventTrigger();
        if (connectAgainTipsPanel != null)
            return;

        uiToui(new InterSource.Msgparam(1, 1, null));
        _LoginController.mCheckNet = false;
        GameCameraEffect.DestroyMapLoading();
        mDelayDialog = false;
        // Auto-login is switched on here, while CleanLoginData switches it off.
        DisplayMap.mIsAutoLogin = true;
        mBackState = 3; //断线自动重连状态3
        InterSource.Msgparam rebornMsg = new InterSource.Msgparam();
        rebornMsg.msgType = UIMsgEumn.Player_Reborn;
        uiToui(rebornMsg);

        // Session cleanup runs after back state 3 and message Player_Reborn have been set.
        CleanConnectAgainData();

        // The loop sound is stopped and the login sound played only after the cleanup call
        // returns.
        _tenLoopSound.GetComponent<AudioSource>().Stop();
        PlayDengLuSound();
    }
}
