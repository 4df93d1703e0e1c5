/*
 * Routes each UI message that arrives as an InterSource.Msgparam to the code that opens, closes,
 * refreshes or forwards a panel. Handlers registered in uiMsgFunMap are tried first, and any other
 * message falls to a large switch on msgType. Many cases open a window by building a new Msgparam
 * that carries a FullShieldWindowMsg and feeding it back through uiToui, either directly or
 * through Global.mUIReceive.SendMessage, so one message can pass through this method several
 * times. Panel fields double as open flags: a null field means the panel is closed, and many open
 * cases check it to avoid creating a second copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AFEngine;
using mCharacter;
using BY.PlatformSDK;
using InterMsg;

public partial class UIMsgReceive : MonoBehaviour
{
	/// <summary>
	/// Takes object so it can be reached by name through SendMessage("uiToui", ...). The argument
	/// has to be an InterSource.Msgparam, because the cast on entry throws for any other type.
	/// </summary>
	public void uiToui(object obj)
	{
		// This is the default close flag for ClosePanel and the tips close calls. Only some cases
		// overwrite it from msgparam.param, which must then be a boxed bool, so a message with a
		// null param closes with true.
		bool boolParam = true;
		InterSource.Msgparam msgparam = (InterSource.Msgparam)obj;
		// A registered handler takes precedence over the switch: when msgType is in uiMsgFunMap,
		// the switch is never reached. Adding a map entry therefore replaces any case below that
		// has the same type.
		if (this.uiMsgFunMap.ContainsKey(msgparam.msgType))
		{
			// Direction 0 clears the current panels with PanelOut before the handler runs. Any
			// other direction reaches Deal with the panels left as they are.
			if (msgparam.msgDirection == 0)
			{
				this.PanelOut(true, false);
			}
			this.uiMsgFunMap[msgparam.msgType].Deal(msgparam);
			return;
		}
		switch (msgparam.msgType)
		{
		case UIMsgEumn.Open_Main_Menu_Panel:
			_DisplayGround._LeftTopController.HideRolePanel(true);
			break;
		case UIMsgEumn.Close_Main_Menu_Panel:
			_DisplayGround._LeftTopController.HideRolePanel(false);
			break;
		case UIMsgEumn.Open_TeamDungeonsElement_Panel:
		case UIMsgEumn.Close_TeamDungeonsElement_Panel:
			break;
		case UIMsgEumn.Open_TeamDungeonsTower_Panel:
		case UIMsgEumn.Close_TeamDungeonsTower_Panel:
			break;
		case UIMsgEumn.RebornlevelUp:
			_DisplayGround._LeftTopController.RebornlevelUp();
			break;
		case UIMsgEumn.Open_NewPlayerTips:
			// The null check stops a second bundle load while the tips exist. JiaZai is shown and
			// SecPanel is set now, before loadNewPlayerTips runs once the bundle has loaded.
			if (this.newPlayerTipsPanel == null)
			{
				this.PanelOut(true, false);
				this.JiaZai.SetActive(true);
				this.SecPanel = true;
				this.loadAssetBundle("newplayertips", new LoadCallback(this.loadNewPlayerTips), null);
			}
			break;
		case UIMsgEumn.CloseNewPlayerTips_And_OpenUI:
			// After the panels are closed, the little map, the chat and the game panel controller
			// are each reactivated only if inactive, and AddMainPanelAlpha is set last.
			this.PanelOut(true, false);
			if (!this.littleMap.gameObject.activeSelf)
			{
				this.littleMap.gameObject.SetActive(true);
			}
			if (!this._ChatMessage.gameObject.activeSelf)
			{
				this._ChatMessage.gameObject.SetActive(true);
			}
			if (!this._GamePanelController.gameObject.activeSelf)
			{
				this._GamePanelController.gameObject.SetActive(true);
			}
			this.AddMainPanelAlpha = true;
			break;
		case UIMsgEumn.Refresh_ItemBag:
			this.fullShiledMgr.UpdateUI(new FullShieldUpdateMsg("角色", "背包", "SellRep", null));
			break;
		case UIMsgEumn.Dead_Open_RevivalPanel:
			this._GameCameraEffect.enabled = true;
			this.SecPanel = false;
			this.IsDie = true;
			// A non-null RevivalPanel means it was loaded earlier, so loadRevival is called
			// directly with null arguments instead of loading the bundle again. Both paths end in
			// loadRevival.
			if (this.RevivalPanel != null)
			{
				this.loadRevival(null, null);
			}
			else
			{
				this.loadAssetBundle("revivalpanel", new LoadCallback(this.loadRevival), null);
			}
			break;
		case UIMsgEumn.Player_Reborn:
			this._GameCameraEffect.enabled = false;
			this.WhoKillMe = string.Empty;
			if (this.RevivalPanel != null)
			{
				// The revival panel is destroyed, its field is nulled, and then
				// Resources.UnloadUnusedAssets and GC.Collect run. Every panel destroyed in this
				// method follows this same cleanup order.
				UnityEngine.Object.Destroy(this.RevivalPanel);
				this.RevivalPanel = null;
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			this.IsDie = false;
			this._UICamera.eventReceiverMask = 512;
			this._Camera.cullingMask = 512;
			// A pending DeadGiveEquip string is shown once. If no DeadGift is referenced, one is
			// instantiated from Resources under Windows and filled with the string. Then the
			// string and the mDeadGift reference are both cleared, so a later reborn with a new
			// string creates a fresh panel.
			if (!string.IsNullOrEmpty(this.DeadGiveEquip))
			{
				if (this.mDeadGift == null)
				{
					GameObject deadGiftPanel = UnityEngine.Object.Instantiate(Resources.Load("HelpTip/DeadGiftPanel", typeof(GameObject)) as GameObject);
					deadGiftPanel.transform.parent = this.Windows.transform;
					deadGiftPanel.transform.localPosition = Vector3.zero;
					deadGiftPanel.transform.localScale = Vector3.one;
					this.mDeadGift = deadGiftPanel.GetComponent<DeadGift>();
				}
				this.mDeadGift.SetData(this.DeadGiveEquip);
				this.DeadGiveEquip = string.Empty;
				this.mDeadGift = null;
			}
			break;
		case UIMsgEumn.Add_FriendReq:
			Global.mInterClient.FriendChange((string)msgparam.param, 90);
			break;
		case UIMsgEumn.Open_TeamPanel:
		{
			// Open cases like this one do not build the window themselves. They send a new
			// Msgparam carrying a FullShieldWindowMsg with the window name back into uiToui, where
			// it is handled by whichever entry matches.
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("组队", null, null)));
			break;
		}
		case UIMsgEumn.Fast_Team:
			Global.mInterClient.FastTeam((string)msgparam.param);
			break;
		case UIMsgEumn.Close_FastTeam:
		case UIMsgEumn.Open_TeamInvite:
		case UIMsgEumn.Open_TeamReq:
			break;
		case UIMsgEumn.Close_TeamInvite:
			// With no invite panel, nothing happens. Otherwise the panel is destroyed, and its
			// field and TeamInviteopenFlag are reset together before assets are unloaded.
			if (this.teaminvitePanel != null)
			{
				UnityEngine.Object.Destroy(this.teaminvitePanel);
				this.teaminvitePanel = null;
				this.TeamInviteopenFlag = false;
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			break;
		case UIMsgEumn.Close_TeamReq:
			if (this.teamreqPanel != null)
			{
				UnityEngine.Object.Destroy(this.teamreqPanel);
				this.teamreqPanel = null;
				this.TeamReqopenFlag = false;
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			break;
		case UIMsgEumn.Open_VipInfoPanel:
		{
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("VIP福利", null, null)));
			break;
		}
		case UIMsgEumn.Open_ChargePanel:
		{
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("充值", null, null)));
			break;
		}
		case UIMsgEumn.SetExpName_Or_SetChangName:
			if (DisplayMap.mTarget != null)
			{
				DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
			}
			break;
		case UIMsgEumn.Open_OpgradePanel:
		{
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("至尊会员", null, null, "menu_others")));
			break;
		}
		case UIMsgEumn.Open_Tips_Activity:
			// The tips cases follow one pattern. TipsPanelState is set and the tips kind is
			// appended to TipsNum before SetTipsPanel receives the param. Here the null field
			// check stops a second activity tip while one is shown.
			if (this.activityTipsPanel == null)
			{
				this.TipsPanelState = ACTIPS;
				this.TipsNum.Add(ACTIPS);
				this.SetTipsPanel(msgparam.param);
			}
			break;
		case UIMsgEumn.Close_Tips_Activity:
			// An optional bool in param chooses the close flag, and a null param keeps true. The
			// chat's isShowingActTip is cleared after the close in either case.
			if (msgparam.param != null)
			{
				boolParam = (bool)msgparam.param;
			}
			this.ClosePanel(ACTIPS, boolParam);
			this._ChatMessage.isShowingActTip = false;
			break;
		case UIMsgEumn.Open_Tips_Activate:
			if (this.activateTipsPanel == null)
			{
				this.TipsPanelState = AVATIPS;
				this.TipsNum.Add(AVATIPS);
				this.SetTipsPanel(msgparam.param);
			}
			break;
		case UIMsgEumn.Close_Tips_Activate:
			// This close ignores param and always passes the default true.
			this.ClosePanel(AVATIPS, boolParam);
			break;
		case UIMsgEumn.Open_Tips_Equip:
			if (this.equipTipsPanel == null)
			{
				this.TipsPanelState = EQTIPS;
				this.TipsNum.Add(EQTIPS);
				this.SetTipsPanel(msgparam.param);
			}
			else
			{
				// An equip tip that is already shown is reused. ShowEquipTips receives the new
				// param, and then ClosePanel is called for EQTIPS with true, rather than a second
				// panel being created.
				EquipTips equipTips = this.equipTipsPanel.GetComponent<EquipTips>();
				equipTips.ShowEquipTips(msgparam.param);
				this.ClosePanel(EQTIPS, true);
			}
			break;
		case UIMsgEumn.Close_Tips_Equip:
			this.ClosePanel(EQTIPS, boolParam);
			break;
		case UIMsgEumn.Open_Tips_Tips:
			// There is no open check here, so each message appends another TSTIPS entry to
			// TipsNum. Back_To_Login, Back_To_SelectChar and Close_AllTipsPanel destroy whatever
			// is held in mTSTIPSList.
			this.TipsPanelState = TSTIPS;
			this.TipsNum.Add(TSTIPS);
			this.SetTipsPanel(msgparam.param);
			break;
		case UIMsgEumn.Close_Tips_Tips:
			this.ClosePanel(TSTIPS, boolParam);
			break;
		case UIMsgEumn.Open_Tips_ChangItem:
			// Change-item tips are skipped while the special new-function tip exists, or while a
			// change-item panel is up with ChatMessage.isChangItem set.
			if (this.mNewFunctionTipsSpecial != null)
			{
				return;
			}
			if (ChatMessage.isChangItem && this.changItemTipsPanel != null)
			{
				return;
			}
			this.TipsPanelState = CITIPS;
			this.TipsNum.Add(CITIPS);
			// Unlike the other tips cases, the whole Msgparam goes to SetTipsPanel instead of its
			// param.
			this.SetTipsPanel(msgparam);
			break;
		case UIMsgEumn.Close_Tips_ChangItem:
			this.ClosePanel(CITIPS, boolParam);
			break;
		case UIMsgEumn.Open_Tips_VipAlert:
			if (this.vipalertPanel == null)
			{
				this.TipsPanelState = VIPALERT;
				this.TipsNum.Add(VIPALERT);
				this.SetTipsPanel(msgparam.param);
			}
			break;
		case UIMsgEumn.Close_Tips_VipAlert:
			this.ClosePanel(VIPALERT, boolParam);
			break;
		case UIMsgEumn.Open_Tips_HdTsMsg:
			// Activity-notice tips are dropped while a guide panel is up or when
			// DisplayMap.mTarget is null. An existing one is closed first, so only the newest is
			// shown.
			if (this.GuidePanel != null || DisplayMap.mTarget == null)
			{
				return;
			}
			if (this.hdtsPanel != null)
			{
				this.ClosePanel(HDTSMSG, boolParam);
			}
			this.TipsPanelState = HDTSMSG;
			this.TipsNum.Add(HDTSMSG);
			this.SetTipsPanel(msgparam.param);
			break;
		case UIMsgEumn.Close_Tips_HdTsMsg:
			this.ClosePanel(HDTSMSG, boolParam);
			break;
		case UIMsgEumn.Close_Tips_ZhuangShengSucess:
			this.ClosePanel(ZHUANSHENSUCESS, true);
			break;
		case UIMsgEumn.Fun_ActivityList:
			// The direction picks the window and is also passed to it as its parameter. Directions
			// other than 0 and 1 open nothing.
			switch (msgparam.msgDirection)
			{
			case 0:
			{
				Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("每日活动", null, msgparam.msgDirection, "menu_others")));
				break;
			}
			case 1:
			{
				Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("日常任务", null, msgparam.msgDirection, "menu_others")));
				break;
			}
			}
			break;
		case UIMsgEumn.Fun_SevenDayGiveGift:
		{
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("七日豪礼", null, null)));
			break;
		}
		case UIMsgEumn.Fun_SevenDayRecharge:
			// param is unboxed to int, so it must be a boxed int or the unboxing throws. Only 0
			// and 1 open a window, and other values fall through silently.
			switch ((int)msgparam.param)
			{
			case 0:
			{
				Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("七日充值", null, null, "menu_others")));
				break;
			}
			case 1:
			{
				Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("累充豪礼", null, null, "menu_others")));
				break;
			}
			}
			break;
		case UIMsgEumn.Fun_Signin:
		{
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("每日签到", null, null)));
			break;
		}
		case UIMsgEumn.Fun_ProcessGife:
			// Only 0 and 2 are handled here, so any other value, including 1, opens nothing.
			switch ((int)msgparam.param)
			{
			case 0:
			{
				Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("等级礼包", null, null)));
				break;
			}
			case 2:
			{
				Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("在线奖励", null, null)));
				break;
			}
			}
			break;
		case UIMsgEumn.Fun_GrowFund:
		{
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("成长基金", null, null, "menu_others")));
			break;
		}
		case UIMsgEumn.Fun_FirstChangeGift:
		{
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("首充礼包", null, null, "menu_others")));
			break;
		}
		case UIMsgEumn.Close_Panel:
			this.PanelOut(true, false);
			break;
		case UIMsgEumn.Open_Panel_Option:
		{
			// The window message goes straight into uiToui here rather than through
			// Global.mUIReceive.SendMessage.
			this.uiToui(new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("设置", null, null)));
			break;
		}
		case UIMsgEumn.Open_Joystic:
			this.ShowJoystic();
			break;
		case UIMsgEumn.Open_SkillEffect:
			this.AddSkillEffect(msgparam.param);
			break;
		case UIMsgEumn.Open_Rotary:
			this.AddRotary(msgparam.param);
			break;
		case UIMsgEumn.Skill_CD:
			this.Rotary.BeginSkillCD((int)msgparam.param, msgparam.msgDirection);
			break;
		case UIMsgEumn.Open_MallPanel:
		{
			DisplayMap.mMallState = 0;
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("商城", null, null)));
			break;
		}
		case UIMsgEumn.Open_Ivc_List:
			Global.mInterClient.VcoinShopList(0, 0);
			break;
		case UIMsgEumn.Close_MallPanel:
			this.PanelOut(true, false);
			break;
		case UIMsgEumn.Open_Chat:
			this.PanelOut(true, false);
			this._ChatMessage.OpenChatButton();
			break;
		case UIMsgEumn.Open_OtherPlayerPanel:
			this.openOtherPlayerPanel(msgparam.param);
			break;
		case UIMsgEumn.Open_HallOfFame:
		{
			Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("元神殿堂", null, msgparam.param)));
			break;
		}
		case UIMsgEumn.Open_TaskPanel:
			// The task panel is never opened while a guide panel exists. It is loaded
			// synchronously from Resources, so JiaZai is shown and hidden again within this same
			// call.
			if (this.GuidePanel != null)
			{
				return;
			}
			if (this.taskPanel == null)
			{
				// PanelOut runs before the (1, 1, null) message is fed back through uiToui, and
				// both happen before the new panel is created or requested. Later open cases
				// repeat this order.
				this.PanelOut(true, false);
				this.uiToui(new InterSource.Msgparam(1, 1, null));
				this.JiaZai.SetActive(true);
				this.SecPanel = true;
				this.taskPanel = UnityEngine.Object.Instantiate(Resources.Load("GameController/Prefab/Task/TaskPanel", typeof(GameObject)) as GameObject);
				this.taskPanel.transform.parent = this.Windows.transform;
				this.taskPanel.transform.localScale = Vector3.one;
				Global.UIOpenSound();
				this.UIPanelState = TASKPANEL;
				this.taskPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
				this.JiaZai.SetActive(false);
			}
			break;
		case UIMsgEumn.Close_TaskPanel:
			this.PanelOut(true, false);
			break;
		case UIMsgEumn.Open_DialogPanel:
		{
			if (this.GuidePanel != null)
			{
				return;
			}
			if (this.mNewFunctionTipsSpecial != null)
			{
				return;
			}
			// When the stored dialog HTML contains this marker, the talk NPC name is replaced, the
			// stored HTML becomes the param and the item tip closes. The branches below then read
			// that HTML.
			if (this._xmlDataParse.mDialogHtml.Contains("覆盖当前状态"))
			{
				this._xmlDataParse.mTalkNPCName = "使用物品";
				msgparam.param = this._xmlDataParse.mDialogHtml;
				this.itemTipPanel.CloseTip();
			}
			// The branches below call IndexOf on dialogText, so param has to be a string at this
			// point.
			string dialogText = msgparam.param as string;
			// Three dialog routes are tried in order. Text with "<taskroot>" goes to
			// _dialogController with the stored HTML, but only if that controller exists. Text
			// with "<window>" goes to _dialogControllerSpecial with the text itself. Anything else
			// is checked against the talk NPC name. For example, "<window>…" with a null
			// DisplayMap.mTarget returns without opening anything. The taskroot branch passes
			// false as PanelOut's first argument, while the fallback passes true.
			if (this._dialogController != null && dialogText.IndexOf("<taskroot>") >= 0)
			{
				this.PanelOut(false, false);
				this.uiToui(new InterSource.Msgparam(1, 1, null));
				this.UIPanelState = DIALOGPANEL;
				this._dialogController.gameObject.SetActive(true);
				this._dialogController.StartInsertData(this._xmlDataParse.mDialogHtml);
			}
			else if (dialogText.IndexOf("<window>") >= 0)
			{
				if (DisplayMap.mTarget == null)
				{
					return;
				}
				this.PanelOut(false, false);
				this.uiToui(new InterSource.Msgparam(1, 1, null));
				this.UIPanelState = DIALOGPANEL;
				this._dialogControllerSpecial.gameObject.transform.localPosition = new Vector3(0f, 0f, -55f);
				this._dialogControllerSpecial.gameObject.SetActive(true);
				this._dialogControllerSpecial.StartLoad(msgparam.param as string);
			}
			else
			{
				string mTalkNPCName = this._xmlDataParse.mTalkNPCName;
				if (mTalkNPCName != null)
				{
					// Two NPC names open full-shield windows instead of a dialog and return early.
					// Every other name, and a null name, falls through to the plain dialog below.
					switch (mTalkNPCName)
					{
					case "传送员":
					{
						this.uiToui(new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("传送", null, 0)));
						return;
					}
					case "转生使者":
						this.PanelOut(true, false);
						// If the window is already open it gets an "UpdateShow" update (MSG_UPDATE_WINDOW)
						// instead of a second copy.
						if (Global.uiMsgReceive.fullShiledMgr.isOpen("转生使者"))
						{
							msgparam = new InterSource.Msgparam((int)InterSource.MSG_Types.MSG_UPDATE_WINDOW, new FullShieldUpdateMsg("转生使者", null, "UpdateShow", this._xmlDataParse));
						}
						else
						{
							msgparam = new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("转生使者", null, this._xmlDataParse));
						}
						this.uiToui(msgparam);
						return;
					}
				}
				this.PanelOut(true, false);
				this.uiToui(new InterSource.Msgparam(1, 1, null));
				this.UIPanelState = DIALOGPANEL;
				this._dialogController.gameObject.SetActive(true);
				this._dialogController.StartInsertData(this._xmlDataParse.mDialogHtml);
			}
			break;
		}
		case UIMsgEumn.Close_DialogPanel:
			// One close message closes at most one dialog: the main controller if it is active,
			// otherwise the special one. Asset unloading and GC run even when neither dialog was
			// active.
			if (this._dialogController.gameObject.activeSelf)
			{
				this._dialogController.CleanData();
				this._dialogController.gameObject.SetActive(false);
				this.UIPanelState = 0;
				if (DisplayMap.mShowXunzhang && this._ChatMessage.ShowItemPanel != null)
				{
					UnityEngine.Object.Destroy(this._ChatMessage.ShowItemPanel);
					this._ChatMessage.ShowItemPanel = null;
				}
				DisplayMap.mIsDoingTask = false;
			}
			else if (this._dialogControllerSpecial.gameObject.activeSelf)
			{
				this._dialogControllerSpecial.gameObject.SetActive(false);
				this.UIPanelState = 0;
			}
			Resources.UnloadUnusedAssets();
			GC.Collect();
			break;
		case UIMsgEumn.UpdateTaskData:
			// Task data is refreshed first. The UI refresh is sent as a separate UpdateTask
			// message only when the task panel exists, and UpdateTask checks the panel again
			// itself.
			this._xmlDataParse.UpdateTaskData();
			if (this.taskPanel != null)
			{
				InterSource.Msgparam updateMsg = new InterSource.Msgparam();
				updateMsg.msgType = UIMsgEumn.UpdateTask;
				this.uiToui(updateMsg);
			}
			break;
		case UIMsgEumn.UpdateTask:
			if (this.taskPanel != null)
			{
				TaskController taskController = this.taskPanel.GetComponent<TaskController>();
				taskController.UpdateTaskUI();
			}
			break;
		case UIMsgEumn.UpdateDialog:
			if (this._dialogController != null)
			{
				this._dialogController.UpdateDialogUI();
			}
			break;
		case UIMsgEumn.Broad_EnterGame:
			// The background panel opens only if missing. The enter-game broadcast is then sent
			// through MsgDispatch under a key made by prefixing "ui" to the Broad_EnterGame value.
			if (this.bgPanel == null)
			{
				this.OpenLoginUI(BGPANEL, null);
			}
			MsgDispatch.SendMsg("ui" + UIMsgEumn.Broad_EnterGame, null, false);
			break;
		case UIMsgEumn.Close_ChangingRoomBg:
			if (this.bgPanel != null)
			{
				boolParam = true;
				if (msgparam.param != null)
				{
					boolParam = (bool)msgparam.param;
				}
				this.ClosePanel(BGPANEL, boolParam);
			}
			break;
		case UIMsgEumn.Open_ServerList:
			// Login-stage panels share mLoginUIState. The panel recorded there is closed, the
			// state is switched, and then the new panel opens, so the server list, character,
			// no-network and connect-again panels replace one another. An already open server list
			// is re-initialised with param as ServerData, or with null, instead.
			if (this.loginPanel == null)
			{
				this.ClosePanel(this.mLoginUIState, true);
				this.mLoginUIState = LOGINPANEL;
				this.OpenLoginUI(LOGINPANEL, msgparam.param);
			}
			else
			{
				NewLogin newLogin = this.loginPanel.GetComponent<NewLogin>();
				if (msgparam.param != null)
				{
					newLogin.Init(msgparam.param as ServerData);
				}
				else
				{
					newLogin.Init(null);
				}
			}
			break;
		case UIMsgEumn.Close_ServerList:
			if (this.loginPanel != null)
			{
				// Closing the server list also hides the background panel and makes
				// _LoginController show its static background.
				this.ClosePanel(LOGINPANEL, true);
				if (this.bgPanel != null)
				{
					this.bgPanel.SetActive(false);
				}
				this._LoginController.ShowStaticBG();
			}
			break;
		case UIMsgEumn.Close_BrivaniaLogin:
			this.ClosePanel(AIFENGLOGIN, true);
			break;
		case UIMsgEumn.Open_CreateRoleName:
			// The character panel opens in mode 0 unless a panel of type Select is already up. The
			// matching close below acts only on a Select-type panel. Open_SelectChar mirrors this
			// with mode 1 and type Create.
			if (this.mCharacterPanel == null || (this.mCharacterPanel != null && this.mCharacterPanel.mType != CharPanelType.Select))
			{
				this.ClosePanel(this.mLoginUIState, true);
				this.mLoginUIState = CHAR;
				this.OpenLoginUI(CHAR, 0);
			}
			break;
		case UIMsgEumn.Close_CreateRoleName:
			if (this.mCharacterPanel != null && this.mCharacterPanel.mType == CharPanelType.Select)
			{
				this.JiaZai.SetActive(false);
				this.ClosePanel(CHAR, true);
				if (this.bgPanel != null)
				{
					this.bgPanel.SetActive(false);
				}
			}
			break;
		case UIMsgEumn.Open_SelectChar:
			if (this.mCharacterPanel == null || (this.mCharacterPanel != null && this.mCharacterPanel.mType != CharPanelType.Create))
			{
				this.ClosePanel(this.mLoginUIState, true);
				this.mLoginUIState = CHAR;
				this.OpenLoginUI(CHAR, 1);
			}
			break;
		case UIMsgEumn.Close_SelectChar:
			if (this.mCharacterPanel != null && this.mCharacterPanel.mType == CharPanelType.Create)
			{
				this.ClosePanel(CHAR, true);
				if (this.bgPanel != null)
				{
					this.bgPanel.SetActive(false);
				}
			}
			break;
		case UIMsgEumn.Open_SelectServerPanel:
			if (this.selectServerPanel == null)
			{
				// Unlike the other login-stage opens, this case sets mLoginUIState without first
				// closing the panel it recorded.
				this.mLoginUIState = SELECTSERV;
				this.OpenLoginUI(SELECTSERV, msgparam.param);
			}
			break;
		case UIMsgEumn.Close_SelectServerPanel:
			if (this.selectServerPanel != null)
			{
				this.ClosePanel(SELECTSERV, true);
			}
			break;
		case UIMsgEumn.Show_LoadingBG:
			if (this.loadingPanel == null)
			{
				this.OpenLoginUI(LOADING, null);
			}
			else
			{
				this.LoadingComplete();
			}
			break;
		case UIMsgEumn.Close_LoadingBG:
			if (this.loadingPanel != null)
			{
				boolParam = true;
				if (msgparam.param != null)
				{
					boolParam = (bool)msgparam.param;
				}
				this.ClosePanel(LOADING, boolParam);
			}
			// The separate loading background is destroyed whether or not the loading panel was
			// open.
			if (this.loadingBgPanel != null)
			{
				UnityEngine.Object.Destroy(this.loadingBgPanel);
				this.loadingBgPanel = null;
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			break;
		case UIMsgEumn.Show_StartInstantiate:
			this.GameCameraEffect.StartInstantiate();
			break;
		case UIMsgEumn.Show_EnterMap:
			this.GameCameraEffect.InMap();
			break;
		case UIMsgEumn.Show_Shake:
			this.GameCameraEffect.Shake();
			break;
		case UIMsgEumn.SendCreateTeam:
		{
			// The create-team message is re-sent as Open_Tips_Tips with the same param, so it
			// shows as a plain tip.
			InterSource.Msgparam tipsMsg = new InterSource.Msgparam();
			tipsMsg.msgType = UIMsgEumn.Open_Tips_Tips;
			tipsMsg.param = msgparam.param;
			Global.mUIReceive.SendMessage("uiToui", tipsMsg);
			break;
		}
		case UIMsgEumn.Open_SceneToChangePanel:
		{
			this.uiToui(new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("传送", null, msgparam.param)));
			break;
		}
		case UIMsgEumn.SDKLogin:
		{
			// param must be a string dictionary that holds uid, sessionId and pid, because a
			// missing key throws KeyNotFoundException before mBgState is set. mBgState becomes 1
			// on the bundle-load path and -1 on the path below. When both background and login
			// panels exist, only the SDK data is stored.
			Dictionary<string, string> sdkData = (Dictionary<string, string>)msgparam.param;
			this._LoginController.SetSDKData(string.Empty, sdkData["uid"], sdkData["sessionId"], sdkData["pid"]);
			this.mBgState = 1;
			if (this.bgPanel == null)
			{
				this.loadAssetBundle("bgpanel", new LoadCallback(this.loadBgPanel), null);
			}
			else if (this.loginPanel == null)
			{
				// the background is there already (signed in again from the character select or
				// the game): the login screen opens at once, as the loaded background would open it
				this.mBgState = -1;
				this.MsgUIToUI(UIMsgEumn.Open_ServerList, null);
			}
			break;
		}
		case UIMsgEumn.Close_FBCOUNTTIME:
			if (this.fbcounttimePanel != null)
			{
				FBCOUNTTIME fbCountTime = this.fbcounttimePanel.GetComponent<FBCOUNTTIME>();
				// The panel's TimeAnchor is destroyed separately, before the panel itself.
				if (fbCountTime.TimeAnchor != null)
				{
					UnityEngine.Object.Destroy(fbCountTime.TimeAnchor);
				}
				UnityEngine.Object.Destroy(this.fbcounttimePanel);
				this.fbcounttimePanel = null;
				this.fbcountopenFlag = false;
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			break;
		case UIMsgEumn.Back_To_Login:
		{
			// An optional bool in param is passed to BackToLogin, and the chat is cleared
			// afterwards. Change-item tips close with false, and held TSTIPS objects are destroyed
			// before the list is emptied. Activity and activate tips are not closed here, unlike
			// in Back_To_SelectChar.
			boolParam = true;
			if (msgparam.param != null)
			{
				boolParam = (bool)msgparam.param;
			}
			this.BackToLogin(boolParam);
			this._ChatMessage.Clear();
			if (this.changItemTipsPanel != null)
			{
				this._ChatMessage.ClearItemPoition();
				ChangItemTips changItemTips = this.changItemTipsPanel.GetComponent<ChangItemTips>();
				changItemTips.CloseChange(false);
			}
			if (this.mTSTIPSList.Count > 0)
			{
				for (int i = 0; i < this.mTSTIPSList.Count; i++)
				{
					UnityEngine.Object.Destroy(this.mTSTIPSList[i]);
				}
				this.mTSTIPSList.Clear();
			}
			if (this.equipTipsPanel != null)
			{
				EquipTips equipTips = this.equipTipsPanel.GetComponent<EquipTips>();
				equipTips.CloseShowEquipTips(true);
			}
			if (this.PowerAnimationObj != null)
			{
				UnityEngine.Object.Destroy(this.PowerAnimationObj.gameObject);
			}
			break;
		}
		case UIMsgEumn.Back_To_SelectChar:
			this.BackToSelectChar();
			this._ChatMessage.Clear();
			if (this.activityTipsPanel != null)
			{
				// Activity and activate tips close with true here, while the change-item tip still
				// closes with false.
				ActivityTips activityTips = this.activityTipsPanel.GetComponent<ActivityTips>();
				activityTips.CloseActivity(true);
			}
			if (this.activateTipsPanel != null)
			{
				ActivateTips activateTips = this.activateTipsPanel.GetComponent<ActivateTips>();
				activateTips.CloseActivate(true);
			}
			if (this.changItemTipsPanel != null)
			{
				this._ChatMessage.ClearItemPoition();
				ChangItemTips changItemTips = this.changItemTipsPanel.GetComponent<ChangItemTips>();
				changItemTips.CloseChange(false);
			}
			if (this.mTSTIPSList.Count > 0)
			{
				for (int i = 0; i < this.mTSTIPSList.Count; i++)
				{
					UnityEngine.Object.Destroy(this.mTSTIPSList[i]);
				}
				this.mTSTIPSList.Clear();
			}
			if (this.equipTipsPanel != null)
			{
				EquipTips equipTips = this.equipTipsPanel.GetComponent<EquipTips>();
				equipTips.CloseShowEquipTips(true);
			}
			if (this.PowerAnimationObj != null)
			{
				UnityEngine.Object.Destroy(this.PowerAnimationObj.gameObject);
			}
			break;
		case UIMsgEumn.Close_AllTipsPanel:
			if (this.activityTipsPanel != null)
			{
				ActivityTips activityTips = this.activityTipsPanel.GetComponent<ActivityTips>();
				if (msgparam.param != null)
				{
					// boolParam is read from the same param before each close, so the activity,
					// activate and equip tips all receive the same value.
					boolParam = (bool)msgparam.param;
				}
				activityTips.CloseActivity(boolParam);
			}
			if (this.activateTipsPanel != null)
			{
				ActivateTips activateTips = this.activateTipsPanel.GetComponent<ActivateTips>();
				if (msgparam.param != null)
				{
					boolParam = (bool)msgparam.param;
				}
				activateTips.CloseActivate(boolParam);
			}
			// A pending item change is committed through ChangeItem_Click rather than closed, and
			// the shared flag is then cleared.
			if (ChatMessage.isChangItem && this.changItemTipsPanel != null)
			{
				ChangItemTips changItemTips = this.changItemTipsPanel.GetComponent<ChangItemTips>();
				changItemTips.ChangeItem_Click();
				ChatMessage.isChangItem = false;
			}
			if (this.mTSTIPSList.Count > 0)
			{
				for (int i = 0; i < this.mTSTIPSList.Count; i++)
				{
					UnityEngine.Object.Destroy(this.mTSTIPSList[i]);
				}
				this.mTSTIPSList.Clear();
			}
			if (this.equipTipsPanel != null)
			{
				EquipTips equipTips = this.equipTipsPanel.GetComponent<EquipTips>();
				if (msgparam.param != null)
				{
					boolParam = (bool)msgparam.param;
				}
				equipTips.CloseShowEquipTips(boolParam);
			}
			// FunPreNotice is refreshed once, after all the tips are gone.
			FunPreNotice.Refresh();
			break;
		case UIMsgEumn.Open_NoNetworkTips:
			if (this.noNetworkTipsPanel == null)
			{
				this.ClosePanel(this.mLoginUIState, true);
				this.mLoginUIState = NONETWORKTIPS;
				this.OpenLoginUI(NONETWORKTIPS, msgparam.param);
			}
			break;
		case UIMsgEumn.Close_NoNetworkTips:
			if (this.noNetworkTipsPanel != null)
			{
				this.ClosePanel(NONETWORKTIPS, true);
			}
			break;
		case UIMsgEumn.Open_ConnectAgainTips:
			if (this.connectAgainTipsPanel == null)
			{
				this.ClosePanel(this.mLoginUIState, true);
				this.mLoginUIState = CONNECTAGAINTIPS;
				this.OpenLoginUI(CONNECTAGAINTIPS, msgparam.param);
			}
			break;
		case UIMsgEumn.ShowConnectAgainTips:
			this.ShowConnectAgainTips();
			break;
		case UIMsgEumn.Close_ConnectAgainTips:
			if (this.connectAgainTipsPanel != null)
			{
				this.ClosePanel(CONNECTAGAINTIPS, true);
			}
			break;
		case UIMsgEumn.ShowChinaLimitTips:
			this.mChinaLimitTipsLab.text = (string)msgparam.param;
			// Depth is set before activation, at the new-player tips' depth.
			this.SetDepth(this.FCM, 300, 0);
			this.FCM.SetActive(true);
			break;
		case UIMsgEumn.HideChinaLimitTips:
			this.FCM.SetActive(false);
			break;
		case UIMsgEumn.Open_PkCountTimePanel:
			if (this.pkcounttimePanel == null)
			{
				this.SecPanel = false;
				this.loadAssetBundle("pkcounttime", new LoadCallback(this.loadPKCOUNT), msgparam.param);
			}
			break;
		case UIMsgEumn.Close_PkCountTimePanel:
			if (this.pkcounttimePanel != null)
			{
				UnityEngine.Object.Destroy(this.pkcounttimePanel);
				this.pkcounttimePanel = null;
				this.pkcountopenFlag = false;
				Resources.UnloadUnusedAssets();
				GC.Collect();
			}
			break;
		case UIMsgEumn.DirectAction:
			this._DisplayGround.ChangeRangeTarget((int)msgparam.param);
			break;
		case UIMsgEumn.NewFunctionTipsComponent:
			// While a guide panel is up, the new-function tip is deferred and its string param is
			// kept in DelayNewFunctionParam. Otherwise the pending value is cleared. An existing
			// special tip is then finished with DestroyTheEnd instead of a second one being
			// created.
			if (this.GuidePanel != null)
			{
				this.DelayNewFunctionParam = (string)msgparam.param;
			}
			else
			{
				this.DelayNewFunctionParam = string.Empty;
				if (this.mNewFunctionTipsSpecial != null)
				{
					this.mNewFunctionTipsSpecial.DestroyTheEnd();
				}
				else
				{
					// Before a new special tip is made, a pending item change is committed and
					// panels are closed. The prefab is then instantiated from Resources under
					// Windows and given the string param through Init.
					if (ChatMessage.isChangItem && this.changItemTipsPanel != null)
					{
						ChangItemTips changItemTips = this.changItemTipsPanel.GetComponent<ChangItemTips>();
						changItemTips.ChangeItem_Click();
						ChatMessage.isChangItem = false;
					}
					this.PanelOut(true, false);
					this.uiToui(new InterSource.Msgparam(1, 1, null));
					GameObject specialTips = UnityEngine.Object.Instantiate(Resources.Load("NewFunction/NewFunctionTipsSpecial")) as GameObject;
					this.mNewFunctionTipsSpecial = specialTips.GetComponent<NewFunctionTipsSpecial>();
					this.mNewFunctionTipsSpecial.transform.parent = this.Windows.transform;
					this.mNewFunctionTipsSpecial.transform.localScale = Vector3.one;
					// Vector2.zero converts implicitly to a Vector3 with z set to 0.
					this.mNewFunctionTipsSpecial.transform.localPosition = Vector2.zero;
					this.mNewFunctionTipsSpecial.Init((string)msgparam.param);
				}
			}
			break;
		case UIMsgEumn.Open_FunPreNoticeComponent:
			FunPreNotice.Initialze();
			break;
		case UIMsgEumn.Open_Panel_DisCount:
			this.PanelOut(true, false);
			msgparam = new InterSource.Msgparam(1, 1, null);
			this.uiToui(msgparam);
			this.loadAssetBundle("discountshopping", new LoadCallback(this.loadDiscountShopping), null);
			break;
		case UIMsgEumn.Close_Panel_DisCount:
			// Close cases for bundle-loaded panels call PanelOut only when their panel field is
			// set, so a close with nothing open leaves other panels alone.
			if (this.discountShoppingPanel != null)
			{
				this.PanelOut(true, false);
			}
			break;
		case UIMsgEumn.Open_Panel_Dungeons:
			if (this.mNewFunctionTipsSpecial != null)
			{
				return;
			}
			// An existing dungeons panel is re-initialised with the param, and the close,
			// re-dispatch and bundle load still follow it.
			if (this.dungeonsPanel != null)
			{
				DungeonsPanel dungeons = this.dungeonsPanel.GetComponent<DungeonsPanel>();
				dungeons.Init(msgparam.param);
			}
			this.PanelOut(true, false);
			this.uiToui(new InterSource.Msgparam(1, 1, null));
			this.loadAssetBundle("dungeonspanel", new LoadCallback(this.loadDungeonsPanel), msgparam.param);
			break;
		case UIMsgEumn.Close_Panel_Dungeons:
			if (this.dungeonsPanel != null)
			{
				this.PanelOut(true, false);
			}
			break;
		case UIMsgEumn.Open_Panel_CountryGift:
			// Panels are closed, the (1, 1, null) message is dispatched, and then the window
			// message follows. The last two cases in this switch open their windows with the same
			// three steps.
			this.PanelOut(true, false);
			msgparam = new InterSource.Msgparam(1, 1, null);
			this.uiToui(msgparam);
			msgparam = new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("抽奖", null, null));
			this.uiToui(msgparam);
			break;
		case UIMsgEumn.Open_Panel_SmallAssistant:
			this.PanelOut(true, false);
			msgparam = new InterSource.Msgparam(1, 1, null);
			this.uiToui(msgparam);
			this.loadAssetBundle("smallassistantpanel", new LoadCallback(this.loadSmallAssistant), null);
			break;
		case UIMsgEumn.Open_Panel_ItemRecommend:
			this.PanelOut(true, false);
			this.uiToui(new InterSource.Msgparam(1, 1, null));
			this.loadAssetBundle("itemrecommendpanel", new LoadCallback(this.loadItemRecommendPanel), msgparam.param);
			break;
		case UIMsgEumn.Close_Panel_ItemRecommend:
			if (this.itemRecommendPanel != null)
			{
				this.PanelOut(true, false);
			}
			break;
		case UIMsgEumn.Open_Panel_EquipQuickPush:
			this.PanelOut(true, false);
			this.uiToui(new InterSource.Msgparam(1, 1, null));
			this.loadAssetBundle("equipquickpush", new LoadCallback(this.loadEquipQuickPush), msgparam.param);
			break;
		case UIMsgEumn.Close_Panel_EquipQuickPush:
			if (this.equipQuickPushPanel != null)
			{
				this.PanelOut(true, false);
			}
			break;
		case UIMsgEumn.Open_Panel_UltimateSkillTip:
			this.PanelOut(true, false);
			this.uiToui(new InterSource.Msgparam(1, 1, null));
			this.loadAssetBundle("utimateskilltippanel", new LoadCallback(this.loadUtimateSkillTipPanel), msgparam.param);
			break;
		case UIMsgEumn.Close_Panel_UltimateSkillTip:
			if (this.utimateSkillTipPanel != null)
			{
				this.PanelOut(true, false);
			}
			break;
		case UIMsgEumn.Open_Panel_NewUnLock:
			// This uses the same deferral as the new-function tip. While a guide panel exists,
			// param, cast to NewUnlockDef, waits in DelayNewUnlockParam. Otherwise it is cleared
			// and the unlock panel bundle loads with the param.
			if (this.GuidePanel != null)
			{
				this.DelayNewUnlockParam = (NewUnlockDef)msgparam.param;
			}
			else
			{
				this.DelayNewUnlockParam = null;
				this.PanelOut(true, false);
				this.uiToui(new InterSource.Msgparam(1, 1, null));
				this.loadAssetBundle("newunlockpanel", new LoadCallback(this.loadNewUnlockPanel), msgparam.param);
			}
			break;
		case UIMsgEumn.Close_Panel_NewUnLock:
			if (this.newUnlockPanel != null)
			{
				this.PanelOut(true, false);
			}
			break;
		case UIMsgEumn.Close_Panel_SmallAssistant:
			if (this.smallAssistantPanel != null)
			{
				this.PanelOut(true, false);
			}
			break;
		case UIMsgEumn.Open_Panel_GoldRank:
			this.PanelOut(true, false);
			msgparam = new InterSource.Msgparam(1, 1, null);
			this.uiToui(msgparam);
			msgparam = new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("神壕榜", null, null));
			this.uiToui(msgparam);
			break;
		case UIMsgEumn.Open_Panel_FashionAct:
			this.PanelOut(true, false);
			msgparam = new InterSource.Msgparam(1, 1, null);
			this.uiToui(msgparam);
			msgparam = new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("新年时装", null, null));
			this.uiToui(msgparam);
			break;
		}
	}
}
