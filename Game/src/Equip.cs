/*
 * Shows the player's bag, depot or treasure-hunt depot as a grid of item cells and sends the
 * chosen item actions to the game client. Init reads the mode and guide IDs from a string
 * dictionary. Start (or VIP_openDepot and Open_Equip) calls Initial, which sets the buttons, the
 * slot count and the position Offset, then InitArr computes cell coordinates, Init builds the cell
 * backgrounds and StartEquip places one EquipSpr for each item in the mode's position range.
 * Equip2V3 is the shared grid: column 0 holds an EquipArr index or -1, and columns 1 and 2 hold
 * the cell's x and y. ITEM_CHANGE messages reach ChangeItem through RefreshItem; it recycles
 * sprites through ItemPool and renumbers the grid, while icons load asynchronously into materials
 * cached per icon ID.
 */
using UnityEngine;
using System.Collections.Generic;
using AFEngine;
using InterMsg;
using System;
using i = InterMsg;
using u = ItemTipButtonMsg;

public class Equip : CustomBehavior
{

    /// <summary>
    /// Chooses the window's behaviour: Initial, StartEquip, ChangeItem, showPanel and arrange each
    /// switch on it to pick buttons, position range, Offset or sort mode.
    /// </summary>
    public enum EquipMode
    {
        Equip,
        Sell,
        Depot,
        TreasureHuntDeport,
    }
    /// <summary>
    /// Filter used by ItemPosHander to decide which cells are shown; any value other than ALLItem
    /// also makes DragHandler snap every drag back.
    /// </summary>
    enum EquipShowStat
    {
        ALLItem,
        Equip,
        Drug,
        Other,
    }
    /// <summary>
    /// Travels with each asynchronous icon request so that LoadDone1 and LoadDone2 know which
    /// texture to fill and which cache key to use once the bytes arrive.
    /// </summary>
    private class LoadParam
    {
        public string IconID;
        public UITexture ItemTex;
    }

    /// <summary>
    /// SetBagStorage moves entry i to position i of buttonV31 or buttonV32, so this list must not
    /// be longer than those six-entry lists.
    /// </summary>
    public List<Transform> buttonList;
    /// <summary>
    /// Local positions for buttonList in bag mode, matched by index.
    /// </summary>
    private List<Vector3> buttonV31 = new List<Vector3>()
    {
        new Vector3(0,0,0),
        new Vector3(-43.8f,0,0),
        new Vector3(-88,0,0),
        new Vector3(86f,0,0),
        new Vector3(43.3f,0,0),
        new Vector3(0,0,0)
    };
    /// <summary>
    /// Local positions for buttonList in depot mode, matched by index.
    /// </summary>
    private List<Vector3> buttonV32 = new List<Vector3>()
    {
        new Vector3(45.4f,0,0),
        new Vector3(81.4f,0,0),
        new Vector3(-88,0,0),
        new Vector3(117.8f,0,0),
        new Vector3(43.3f,0,0),
        new Vector3(-54.5f,0,0)
    };
    public EquipMode mMode = EquipMode.Equip;
    /// <summary>
    /// Subtracted from an item's server position to get its grid cell: 0 for bag and sell, 1000 for
    /// depot, 2000 for treasure hunt. A depot item at position 1012 therefore sits in cell 12.
    /// </summary>
    int Offset = 0;
    public UIMsgReceive _UIMsgReceive;
    public ItemTipPanel mItemTipPanel;
    /// <summary>
    /// Hidden EquipSpr objects kept for reuse; StartEquip and ChangeItem take from the front of
    /// this list before instantiating Res_EquipSpr.
    /// </summary>
    List<EquipSpr> ItemPool = new List<EquipSpr>();
    /// <summary>
    /// The cells now on screen; an entry's index here is what Equip2V3 column 0, the object name
    /// and EquipButton.buttonNum refer to.
    /// </summary>
    List<EquipSpr> EquipArr = new List<EquipSpr>();
    /// <summary>
    /// Rebuilt by ItemPosHander on each call, keyed by EquipArr index and holding only the cells
    /// that pass the current ShowStat filter.
    /// </summary>
    Dictionary<int, EquipSpr> EquipReady = new Dictionary<int, EquipSpr>();
    /// <summary>
    /// One material per icon ID, shared by every cell that shows the same icon.
    /// </summary>
    Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();
    /// <summary>
    /// The background cell objects that Init creates; Init destroys and recreates all of them each
    /// time it runs.
    /// </summary>
    List<GameObject> EquipBgArr = new List<GameObject>();

    /// <summary>
    /// Grid table of 1000 rows: column 0 is the EquipArr index placed in the cell or -1 when empty,
    /// columns 1 and 2 are its local x and y. Rows times columns must stay within 1000.
    /// </summary>
    public float[,] Equip2V3 = new float[1000, 3];
    /// <summary>
    /// Local position of the top-left cell; InitArr offsets every other cell from it.
    /// </summary>
    Vector3 equipPos = new Vector3(-468f, 203.4f, -4f);
    int column = 10; //列数
    int row = 5; //行数
    /// <summary>
    /// Initial resets it to 49 and adds the depot's extra slots in depot mode; InitArr, Init,
    /// DragHandler and ItemPosHander all size their work from it.
    /// </summary>
    public int MaxEquipNum = 49; //最大格子数
    float gridBGWidth = 96f;
    float gridBGHeight = 96f;
    string ImageFormat = ".png";

    /// <summary>
    /// Button name to click handler, handed to the item tip by showPanel, which clears and refills
    /// it for each item.
    /// </summary>
    Dictionary<string, ItemTipButtonMsg.ClickCallBack> mButtonList = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();

    public UISprite ED_UseButtonSprite;
    public Transform mItemTip;
    public Transform mItemPanelDrag;
    EquipShowStat ShowStat = EquipShowStat.ALLItem;

    public GameObject EquipBg;
    public UILabel CoinLabel;
    public UILabel IngotLabel;
    public UILabel BindCoinLabel;
    public UILabel BindIngotLabel;
    public Transform RD;
    public Transform LT;
    public GameObject LockPanel; //道具栏
    public UILabel UnlockLabel;

    public Shader Item_Shader;

    //背包  仓库  回购按钮的三种状态显示
    public GameObject ArrangeButton; //整理背包 整理仓库
    public GameObject ReloadsButton;

    public GameObject DepotButton;
    public UISprite DepotButtonBG;
    public UISprite DepotButtonTitle;
    public GameObject PortableButton; //仓库

    public GameObject FreshVcoinButton;

    public GameObject Res_EquipSpr;
    public GameObject EquipItemBg; //道具框
    public GameObject EquipItemBgL; //女巫钟的道具框
    public GameObject ItemPanel;
    public GameObject ItemBgPanel;

    public GameObject DepotTipPanel;
    public GameObject DepotBuyPanel;
    public GameObject DepotBuyTip;

    /// <summary>
    /// The item captured when a discard confirmation opens; onConfirmDiscardResult drops this one
    /// even if TargetObj changes meanwhile.
    /// </summary>
    InterItem DiscardItem;

    //分类按钮底部的三种状态显示
    public UISprite AllButtonBg;
    public UISprite EquipButtonBg;
    public UISprite DrugButtonBg;
    public UISprite OtherButtonBg;

    //聊天框选择请求的传输目标
    TargetData TargetObj = new TargetData();
    /// <summary>
    /// Stays false until Initial has built the grid; StartEquip returns immediately before that.
    /// </summary>
    private bool isInstantiation = false;

    public RotaryContrillers _RotaryContrillers;

    public OtherPlayerStatus _OtherPlayerStatus;

    /// <summary>
    /// True while a discard, destroy or break-down confirmation is open; arrange does nothing and
    /// the cell colliders stay disabled until it is cleared.
    /// </summary>
    private bool ready_Discard = false; //是否在丢弃状态

    public bool showPutToDepot;

    SliderShower mSliderShower;

    public UIPanel mGrayPanel;

    public GameObject ToEquipButton;
    public GameObject UpLvDepotPanel;
    public UILabel UpLvNum;
    public UILabel UpLvPrice;
    /// <summary>
    /// Real-time accumulator that throttles the depot upgrade price refresh in Update.
    /// </summary>
    private float mUpLvTime;
    /// <summary>
    /// Count last parsed from UpLvNum by Update; SureButton_Click sends this value, not the label
    /// text.
    /// </summary>
    private int mUpLvNum;

    public int mSeed;
    public GameObject PutAllToEquipButton;
    public GameObject RecoverButton;

    public GameObject mLabelBG;

    public uint NpcID;

    public EquipSpr SellTarget;

    public UIScrollBar Scroll;

    public SelectNumberPanel objResource;

    public Transform otherPanelTran;

    private EquipSpr nowEquipSpr;

    /// <summary>
    /// Item type ID to guide the player to, set by Init; StartEquip stores the first cell with this
    /// type in guideEquipSpr, and Initial clears it after starting the guide.
    /// </summary>
    private int guideId = 0;
    private EquipSpr guideEquipSpr;

    /// <summary>
    /// Break-down guide argument set by Init in the 一键分解 mode; Initial passes it to
    /// ShowBreakDownGuide and then clears it.
    /// </summary>
    private int breakDownGuideId = 0;
    public Transform breakDownBtnTran;

    /// <summary>
    /// Moves the shared buttons to the bag layout (where == 1) or the depot layout (where == 2);
    /// Initial calls it with only these two values.
    /// </summary>
    private void SetBagStorage(int where)
    {
        List<Vector3> list = null;

        if (where == 1)
        {
            list = buttonV31;
        }
        else if (where == 2)
        {
            list = buttonV32;
        }

        for (var i = 0; i < buttonList.Count; i++)
        {
            buttonList[i].localPosition = list[i];
        }
    }
    /// <summary>
    /// Resets the scroll bar to its top each time Initial runs, so a mode switch always starts
    /// scrolled up.
    /// </summary>
    void Awake2()
    {
        mSliderShower = ArrangeButton.GetComponent<SliderShower>();
        Scroll.value = 0;
        Scroll.Karl_IsChange = true;
        Scroll.foregroundWidget.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Takes the window parameters; the values set here only take effect when Initial next runs.
    /// The dictionary must contain a "mode" key, or the indexer throws KeyNotFoundException.
    /// </summary>
    public override void Init(object param)
    {
        if (param == null)
        {
            return;
        }

        Dictionary<string, string> dic = param as Dictionary<string, string>;

        if (dic == null)
        {
            return;
        }

        // In bag mode, a "tucheng" value of "1" enables the put-to-depot button even without VIP
        // time, and "guideId" selects the item type the guide points at.
        if (dic["mode"] == "背包")
        {
            mMode = EquipMode.Equip;
            if (dic.ContainsKey("tucheng") && dic["tucheng"] == "1")
            {
                showPutToDepot = true;
            }
            if (dic.ContainsKey("guideId"))
            {
                this.guideId = Convert.ToInt32(dic["guideId"]);
            }
        }
        else if (dic["mode"] == "仓库")
        {
            mMode = EquipMode.Depot;
        }
        //分解到指定界面的
        else if (dic["mode"] == "一键分解")
        {
            if (dic.ContainsKey("guideId"))
            {
                this.breakDownGuideId = Convert.ToInt32(dic["guideId"]);
            }
        }
    }


    // 分解引导
    private void ShowBreakDownGuide(int typeID)
    {
        // Highlights the break-down button and names EnterBreakDownGuide, with typeID, as the
        // callback the guide panel receives.
        Global.uiMsgReceive.GuidePanel.ShowGuide(breakDownBtnTran, "kuang", 182, 110, 3,
            this.gameObject, "EnterBreakDownGuide", typeID, "打开分解界面", 101, 3);
    }

    private void EnterBreakDownGuide(object typeID)
    {
        // Asks the UI receiver to open the full-screen break-down panel with typeID, the same
        // message shape that OneKeyBreakDownClick sends.
        FullShieldWindowMsg msg = new FullShieldWindowMsg("装备分解",null,(int)typeID);
		InterSource.Msgparam msgpa = new InterSource.Msgparam();
		msgpa.param = msg;
		msgpa.msgDirection = 0;
		msgpa.msgType = 1;	
		Global.mUIReceive.SendMessage("uiToui", msgpa);
		
    }

    /// <summary>
    /// Listeners are registered here and removed in OnDisable, so a hidden window receives no item
    /// or power-tag refreshes.
    /// </summary>
    void OnEnable()
    {
        MsgDispatch.AddListener(InterEventBridge.ITEM_CHANGE, RefreshItem);
        MsgDispatch.AddListener("ui" + UIMsgType.REFRESH_EQUIP_POWER_TAG, ResetEquipPowerTitle);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(InterEventBridge.ITEM_CHANGE, RefreshItem);
        MsgDispatch.RemoveListener("ui" + UIMsgType.REFRESH_EQUIP_POWER_TAG, ResetEquipPowerTitle);
    }

    void Start()
    {
        Initial(mMode);
    }

    /// <summary>
    /// Resets the shared buttons and reconfigures the window for the given mode, then rebuilds the
    /// grid; it is also called to switch an open window between bag and depot. Steps must run in
    /// this order: InitArr fills the coordinates that Init and StartEquip read, and isInstantiation
    /// must be true before StartEquip will run.
    /// </summary>
    private void Initial(EquipMode mMode)
    {
        this.mMode = mMode;
        Awake2();
        _UIMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();
        mItemTipPanel = _UIMsgReceive.itemTipPanel;
        mItemTipPanel.CloseTip();

        ToEquipButton.SetActive(false);
        PutAllToEquipButton.SetActive(false);
        RecoverButton.SetActive(false);
        PortableButton.SetActive(false);

        // Reset before the depot adds its extra slots, so repeated switches into depot mode do not
        // add them twice.
        MaxEquipNum = 49;

        switch (mMode)
        {
            case EquipMode.Equip:
                DepotButton.SetActive(true);
                FreshVcoinButton.SetActive(true);
                PortableButton.SetActive(true);
                ToEquipButton.SetActive(false);
                ArrangeButton.GetComponentInChildren<UILabel>().text = "整理背包";

                SetBagStorage(1);
                break;
            case EquipMode.Sell:
                mButtonList.Add("SellButton", Sell_Click);
                break;
            case EquipMode.Depot:
                ToEquipButton.SetActive(true);
                // With mDepotSlotAdd 10 the depot has 49 + 10 - 1 = 58 cells, the same count
                // PutToDepot scans (1000 to 1057).
                MaxEquipNum += Global.mInterClient.mMainCharacter.mDepotSlotAdd - 1;
                ArrangeButton.SetActive(true);
                ArrangeButton.GetComponentInChildren<UILabel>().text = "整理仓库";
                ReloadsButton.SetActive(true);
                DepotButton.SetActive(false);
                FreshVcoinButton.SetActive(false);

                SetBagStorage(2);
                break;
            case EquipMode.TreasureHuntDeport:
                ArrangeButton.transform.localPosition = new UnityEngine.Vector3(-398.3292f, -250f, -1f);
                PutAllToEquipButton.transform.localPosition = new UnityEngine.Vector3(-144.3f, -250f, -1f);
                RecoverButton.transform.localPosition = new UnityEngine.Vector3(113f, -250f, -1f);
                ReloadsButton.transform.localPosition = new UnityEngine.Vector3(370f, -250f, -1f);

                mButtonList.Add("PutToEquipButton", PutToEquip);
                mButtonList.Add("ShowButton", Show_Click);
                ArrangeButton.SetActive(true);
                ReloadsButton.SetActive(false);
                PutAllToEquipButton.SetActive(true);
                RecoverButton.SetActive(false);
                MaxEquipNum = 49;
                mLabelBG.SetActive(false);
                CoinLabel.gameObject.SetActive(false);
                IngotLabel.gameObject.SetActive(false);
                BindCoinLabel.gameObject.SetActive(false);
                BindIngotLabel.gameObject.SetActive(false);
                DepotButton.SetActive(false);
                break;
        }
        switch (mMode)
        {
            case EquipMode.Equip:
            case EquipMode.Sell:
                Offset = 0;
                break;
            case EquipMode.Depot:
                Offset = 1000;
                break;
            case EquipMode.TreasureHuntDeport:
                Offset = 2000;
                break;
        }
        InitArr();
        Init();
        isInstantiation = true;
        StartEquip();
        InitLabelColor();

        //引导
        if(guideId > 0)
        {
            ShowGuide();
            guideId = 0;
        }
        
        //一键分解面板的引导
        if(breakDownGuideId > 0)
        {
            ShowBreakDownGuide(breakDownGuideId);
            breakDownGuideId = 0;
        }
    }

    /// <summary>
    /// When the guide target lies below local y -200, the grid is scrolled to the bottom and the
    /// highlight waits 0.2 s so that the cell is in view first.
    /// </summary>
    private void ShowGuide()
    {
        if(guideEquipSpr.transform.localPosition.y < -200)
        {
            Scroll.value = 1;
            Invoke("DelayShowGuide", 0.2f);
        }
        else
        {
            DelayShowGuide();
        }

    }
    /// <summary>
    /// First guide step: highlights the target cell; clicking it runs ShowGuide2.
    /// </summary>
    private void DelayShowGuide()
    {   
        Global.uiMsgReceive.GuidePanel.ShowGuide(guideEquipSpr.gameObject.transform, "kuang", 120, 120, 3, this.gameObject, "ShowGuide2", null, "点击物品", 101, 3);
    }
    /// <summary>
    /// Opens the item tip for the guide cell and waits 0.35 s so the tip's use button exists before
    /// it is highlighted.
    /// </summary>
    private void ShowGuide2()
    {
        showPanel(guideEquipSpr.gameObject);
        Invoke("RealShowGuide2", 0.35f);
    }
    /// <summary>
    /// Highlights the tip's use button; clicking it runs ShowGuide3.
    /// </summary>
    private void RealShowGuide2()
    {
        Transform useButtonTran = mItemTipPanel.GetUseButtonTransform();
        Global.uiMsgReceive.GuidePanel.ShowGuide(useButtonTran, "kuang", 140, 70, 3, this.gameObject, "ShowGuide3", null, "点击使用", 104, 8);
        
    }
    /// <summary>
    /// Uses the item as if the use button were clicked, closes the tip and then highlights the
    /// full-screen close button.
    /// </summary>
    private void ShowGuide3()
    {
        Use_Click();
        mItemTipPanel.CloseTip();
        Global.uiMsgReceive.GuidePanel.ShowGuide(Global.uiMsgReceive.fullShiledMgr.GetCloseTransform(), "yuan", 90, 90, 2, this.gameObject, "GuideClose_Click", null, "点击关闭", 99);
    }

    /// <summary>
    /// Last guide step: sends a message of type 1 with direction 1 to the UI receiver and closes
    /// the guide panel.
    /// </summary>
    private void GuideClose_Click()
    {
        Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1,1,null));
        Global.uiMsgReceive.GuidePanel.CloseGuide(true);
    }

    /// <summary>
    /// Copies the four currency values to their labels every frame while a main character exists.
    /// </summary>
    void Update()
    {
        if (Global.mInterClient.mMainCharacter != null)
        {
            CoinLabel.text = Global.mInterClient.mMainCharacter.mGameMoney.ToString();
            BindCoinLabel.text = Global.mInterClient.mMainCharacter.mGameMoneyBind.ToString();
            IngotLabel.text = Global.mInterClient.mMainCharacter.mVCoin.ToString();
            BindIngotLabel.text = Global.mInterClient.mMainCharacter.mVCoinBind.ToString();
        }

        if (UpLvDepotPanel.activeSelf)
        {
            // The timer counts real time, so it is unaffected by game slow-down. The price text is
            // refreshed every 0.1 s.
            mUpLvTime += Time.unscaledDeltaTime;
            if (mUpLvTime >= 0.1f)
            {
                mUpLvTime = 0;
                Int32.TryParse(UpLvNum.text, out mUpLvNum);
                
                // A count of "3" shows a price of 600; text that does not parse leaves mUpLvNum at
                // 0, so the price shows 0.
                UpLvPrice.text = (mUpLvNum * 200).ToString();
            }            
        }
    }

    private void InitLabelColor()
    {

    }

    /// <summary>
    /// Looks up the definition of the item worn in the equipment slot that matches typeId's
    /// category (typeId / 10000). Single-slot categories use slot -(category × 2), so type 30512
    /// maps to category 3 and slot -6, but only when keyPos is 0. Categories 5 and 6 have two
    /// slots, chosen by keyPos (0 gives -10 or -12, any other value -11 or -13). Null is returned
    /// when no slot applies or nothing matches; after a failed search, item holds the last item
    /// looked at.
    /// </summary>
    private InterItemDef GetItemDef(int typeId, int keyPos, out InterItem item)
    {
        int pos = 0;
        item = null;
        if (InterMsg.InterItemDef.IsEquipment(typeId) || InterMsg.InterItemDef.IsMagicEquipment(typeId))
        {
            switch (typeId / 10000)
            {
                case 2: //武器
                case 3: //铠甲
                case 4: //盾牌
                case 7: //护手
                case 8: //护腿
                case 9: //鞋子
                case 10: //项链
                case 11: //耳环
                case 12:
                case 31: //称号
                    pos = keyPos == 0 ? -(typeId / 10000 * 2) : 0;
                    break;
                case 5:
                    pos = keyPos == 0 ? -10 : -11;
                    break;
                case 6:
                    pos = keyPos == 0 ? -12 : -13;
                    break;
            }
            if (pos != 0)
            {
                lock (Global.mInterClient.mMainCharacter.mItems)
                {
                    foreach (object obj in Global.mInterClient.mMainCharacter.mItems.Values)
                    {
                        item = obj as InterItem;
                        if (item.mPosition == pos)
                        {
                            lock (Global.mInterClient.mItemDesp2)
                            {
                                if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
                                {
                                    return Global.mInterClient.mItemDesp2[item.mTypeID];
                                }
                            }
                        }
                    }
                }
                // Logs the type ID of the last item visited, not a matching one.
                Debug.Log("ItemDespFindNull:" + item.mTypeID);
            }
        }
        return null;
    }

    /// <summary>
    /// Opens the item tip for a clicked cell, builds its button set from the mode and the item
    /// kind, and records the item in TargetObj and the cell in nowEquipSpr for the button handlers.
    /// Type 19003 opens no tip.
    /// </summary>
    public void showPanel(GameObject Gobj)
    {
        EquipSpr sp = Gobj.GetComponent<EquipSpr>();
        if(sp.it.mTypeID == 19003)
        {
            return;
        }
        mItemTipPanel.Init(sp.it, 0, string.Empty, true, true);
        if (mMode == EquipMode.Equip)
        {
            mButtonList.Clear();
            if (InterMsg.InterItemDef.IsEquipment(sp.it.mTypeID))
            {
                mButtonList.Add("EquipButton", Use_Click);
                mButtonList.Add("ShowButton", Show_Click);
                // Putting into the depot needs VIP time or the "tucheng" flag from Init;
                // VIP_openDepot uses the same test.
                if (UIMsgReceive.VIPTIME > 0 || showPutToDepot) mButtonList.Add("PutToDepotButton", PutToDepot);
                // Splitting is offered only for stacks of at least two.
                if (sp.it.mZipNum >= 2)
                {
                    mButtonList.Add("DivideButton", Divide_Click);
                }
                mButtonList.Add("DiscardButton", Discard_Click);
                mButtonList.Add("DestroyButton", Destroy_Click);
                if (EquipBreakDowner.CheckCanBreakDown(sp.it.mTypeID))
                {
                    mButtonList.Add("BreakDownButton", BreakDown_Click);
                }
            }
            else
            {//不是装备
                mButtonList.Add("UseButton", Use_Click);
                if (CanOneKeyUse(sp.it.mTypeID))
                {
                    mButtonList.Add("OneKeyUseButton", OneKeyUse_Click);
                }
                mButtonList.Add("ShowButton", Show_Click);
                if (UIMsgReceive.VIPTIME > 0 || showPutToDepot) mButtonList.Add("PutToDepotButton", PutToDepot);
                if (sp.it.mZipNum >= 2)
                {
                    mButtonList.Add("DivideButton", Divide_Click);
                }
                mButtonList.Add("DiscardButton", Discard_Click);
                mButtonList.Add("DestroyButton", Destroy_Click);
                if (CanSettingRoatry(sp.it.mTypeID))
                {
                    mButtonList.Add("ShortcutButton", Shortcut_Click);
                }
            }
        }
        else if (mMode == EquipMode.Sell)
        {
            mButtonList.Clear();
            mButtonList.Add("SellButton", Sell_Click);
        }
        else
        {
            //仓库内操作按钮的按钮组
            mButtonList.Clear();
            mButtonList.Add("PutToEquipButton", PutToEquip);
            if (EquipBreakDowner.CheckCanBreakDown(sp.it.mTypeID))
            {
                mButtonList.Add("BreakDownButton", BreakDown_Click);
            }
        }

        mItemTipPanel.InitButton(mButtonList);
        // The tip is anchored to the cell: mItemTip moves under the cell's parent at the cell's
        // local position and becomes the tip's target.
        mItemTipPanel.SetLocalPositionX(Gobj.transform.position.x);
        TargetObj.it = sp.it;
        TargetObj.Binding = sp.Binding;
        mItemTip.transform.parent = Gobj.transform.parent;
        mItemTip.localPosition = Gobj.transform.localPosition;
        mItemTipPanel.mTargetTip = mItemTip.gameObject;
        mItemTip.gameObject.SetActive(true);
        nowEquipSpr = sp;
    }

    /// <summary>
    /// True for non-equipment whose mDoAction is 1 or 3; the definition must exist in mItemDesp2,
    /// or the indexer throws.
    /// </summary>
    bool CanSettingRoatry(int type_id)
    {
        if (!InterMsg.InterItemDef.IsEquipment(type_id))
        {
            int action = Global.mInterClient.mItemDesp2[type_id].mDoAction;
            if (action == 1 || action == 3)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True for non-equipment whose mDoAction is 2 or 3, so action 3 allows both the shortcut and
    /// one-key use.
    /// </summary>
    bool CanOneKeyUse(int type_id)
    {
        if (!i.InterItemDef.IsEquipment(type_id))
        {
            int action = Global.mInterClient.mItemDesp2[type_id].mDoAction;
            if (action == 2 || action == 3)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Fills Equip2V3 row by row: cell i = k × column + j lies at x = -468 + j × 104 and y = 203.4
    /// - k × 102. Cell 12 (k 1, j 2) lies at (-260, 101.4). Every column 0 is reset to -1, so
    /// callers must mark occupied cells again afterwards.
    /// </summary>
    private void InitArr()
    {
        int i = 0;

        // The rows hold the cells and the extra one after them (cell MaxEquipNum). 49 cells give 5
        // rows, 50 give 6 and 58 give 6.
        row = MaxEquipNum / column + 1;
        for (int k = 0; k < row; k++)
        {
            for (int j = 0; j < column; j++)
            {
                Equip2V3[i, 0] = -1;
                Equip2V3[i, 1] = equipPos.x + j * (gridBGWidth + 8);
                Equip2V3[i, 2] = equipPos.y - k * (gridBGHeight + 6);
                i++;
            }
        }
    }
    /// <summary>
    /// Replaces all cell backgrounds: MaxEquipNum ordinary backgrounds take the item atlas, and one
    /// more, from EquipItemBgL, sends its button messages to this object. Each background gets a
    /// 98-unit sprite and a collider of 98 × 1.3 = 127.4 units.
    /// </summary>
    private void Init()
    {
        // The extra background sits on cell MaxEquipNum, which InitArr has already placed.
        int Count = MaxEquipNum + 1;
        int j = 0;
        int k = 0;
        for (int i = 0; i < EquipBgArr.Count; i++)
        {
            Destroy(EquipBgArr[i]);
        }
        EquipBgArr.Clear();
        float bgCollideSize = (gridBGWidth + 2) * 1.3f;
        for (int i = 0; i < Count; i++)
        {
            GameObject itemBg;
            if (i == Count - 1)
            {
                itemBg = GameObject.Instantiate(EquipItemBgL);
                itemBg.GetComponent<UIButtonMessage>().target = this.gameObject;
            }
            else
            {
                itemBg = GameObject.Instantiate(EquipItemBg);
                itemBg.GetComponent<UISprite>().atlas = Global.ItemAtlas;
            }
            itemBg.transform.parent = this.ItemBgPanel.transform;
            itemBg.transform.localScale = Vector3.one;

            BoxCollider itemSize = itemBg.GetComponent<Collider>() as BoxCollider;
            itemSize.size = new Vector3(bgCollideSize, bgCollideSize, 0f);

            UISprite bgSprite = itemBg.GetComponent<UISprite>();
            bgSprite.width = (int)gridBGWidth + 2;
            bgSprite.height = (int)gridBGHeight + 2;


            itemBg.transform.localPosition = new Vector3(Equip2V3[i, 1], Equip2V3[i, 2], 0);

            EquipBgArr.Add(itemBg);

            j++;
            if (j >= column)
            {
                k++;
                j = 0;
            }
        }
    }
    /// <summary>
    /// Rebuilds every item cell from the character's items: each current cell goes back to the pool
    /// without its material, then the grid is laid out again, and each item in the mode's position
    /// range receives a cell at its position minus Offset. Column 0 of that grid row gets the
    /// cell's EquipArr index k.
    /// </summary>
    public void StartEquip()
    {
        if (!isInstantiation)
        {
            return;
        }
        int k = 0;
        string IconID = string.Empty;
        string ImageUrl = string.Empty;
        bool inRange = false;

        // 清除原有图	
        for (int j = 0; j < EquipArr.Count; j++)
        {
            EquipArr[j].gameObject.SetActive(false);
            EquipArr[j].TheTexture.material = null;
            ItemPool.Add(EquipArr[j]);
        }
        EquipArr.Clear();

        InitArr();
        Init();

        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (object obj in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                inRange = false;
                InterItem it = obj as InterItem;

                switch (mMode)
                {
                    case EquipMode.Equip:
                    case EquipMode.Sell:
                        if (it.mPosition >= 0 && it.mPosition < 100)
                        {
                            inRange = true;
                        }
                        break;
                    case EquipMode.Depot:
                        if (it.mPosition >= 1000 && it.mPosition < 2000) inRange = true;
                        break;
                    case EquipMode.TreasureHuntDeport:
                        // The treasure-hunt depot holds positions 2000 to 2048, which map to cells
                        // 0 to 48.
                        if (it.mPosition >= 2000 && it.mPosition < 2049) inRange = true;
                        break;
                }

                if (inRange)
                {
                    GameObject itemBg;
                    if (ItemPool.Count != 0)
                    {
                        itemBg = ItemPool[0].gameObject;
                        itemBg.SetActive(true);
                        ItemPool.RemoveAt(0);
                    }
                    else
                    {
                        itemBg = GameObject.Instantiate(Res_EquipSpr);
                    }

                    EquipSpr spr = itemBg.GetComponent<EquipSpr>();
                    EquipButton btn = spr.EquipBt;
                    btn.ItemPanel = ItemPanel;
                    itemBg.transform.parent = this.ItemPanel.transform;
                    itemBg.transform.localScale = Vector3.one;

                    BoxCollider itemSize = itemBg.GetComponent<Collider>() as BoxCollider;
                    itemSize.size = new Vector3(103f, 103f, 0f);

                    spr._UiMsgReceive = _UIMsgReceive;
                    spr.it = it;
                    // The guide target is matched by item type, not by position, so the last
                    // placed item of that type wins.
                    if (it.mTypeID == guideId)
                    {
                        guideEquipSpr = spr;
                    }
                    SetEquipPowerTitle(spr);

                    spr.SetUpgradeCount(it.mUpgradeCount);

                    lock (Global.mInterClient.mItemDesp2)
                    {
                        if (Global.mInterClient.mItemDesp2.ContainsKey(it.mTypeID))
                        {
                            IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[it.mTypeID].mIconID);
                            ImageUrl = "data/i/" + IconID + ImageFormat;
                        }
                        else
                        {
                            IconID = string.Empty;
                            ImageUrl = string.Empty;
                            Debug.Log("ItemDespFindNull:" + it.mTypeID);
                        }

                        SetItemEffect(spr);
                    }

                    if (it.mZipNum > 1)
                    {
                        spr.TheLabel.gameObject.SetActive(true);
                        spr.TheLabel.text = it.mZipNum.ToString();
                        spr.TheLabel.transform.localPosition = new Vector3(41, -30, -2);
                    }
                    else spr.TheLabel.gameObject.SetActive(false);

                    LoadParam param = new LoadParam();
                    param.IconID = IconID;
                    param.ItemTex = spr.TheTexture;
                    // The icon arrives asynchronously; the material was cleared when the cell was
                    // pooled, so the cell shows no icon until LoadDone1 runs.
                    Global.netload.LoadData(ImageUrl, LoadDone1, param, false);
                    itemBg.name = "Item" + k;
                    btn.Target = this;
                    btn.buttonNum = k;
                    // A position minus Offset outside the 1000-row grid throws here, and the catch
                    // ends the whole rebuild, leaving later items without cells.
                    try
                    {
                        itemBg.transform.localPosition = new Vector3(Equip2V3[it.mPosition - Offset, 1], Equip2V3[it.mPosition - Offset, 2], -4f);
                        Equip2V3[it.mPosition - Offset, 0] = k;
                    }
                    catch
                    {
                        return;
                    }
                    spr.it = it;
                    // Bit 1 of mItemFlags marks a bound item, except for type 19003, which is
                    // never shown as bound and gets TransactionClick instead.
                    if ((1 & it.mItemFlags) != 0 && it.mTypeID != 19003)
                    {
                        spr.Binding = true;
                    }
                    else spr.Binding = false;
                    
                    spr.EquipBt.TransactionClick = it.mTypeID == 19003;//声望令牌
                    spr.SetEquipItemLockStatus(spr.Binding);
                    EquipArr.Add(spr);

                    k++;

                }
            }
        }

    }
    /// <summary>
    /// Sets the icon material once its bytes arrive. On a cache hit the freshly decoded texture is
    /// destroyed and the cached material reused, so each icon ID keeps only one texture alive. Null
    /// data or a failed decode leaves the cell without a material.
    /// </summary>
    void LoadDone1(object retValue, object param)
    {
        byte[] data = (byte[])retValue;
        LoadParam p = (LoadParam)param;
        if (data != null)
        {
            Texture2D img = Global.byte2texture(data);
            if (img != null)
            {
                //使用缓存的Material
                if (ItemMat.ContainsKey(p.IconID))
                {
                    p.ItemTex.material = ItemMat[p.IconID];
                    Destroy(img);
                }
                else
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = img;
                    p.ItemTex.material = mat;
                    ItemMat[p.IconID] = mat;
                }

                img = null;
            }
            data = null;
        }
    }

    /// <summary>
    /// Runs on REFRESH_EQUIP_POWER_TAG and recomputes the power tag of every visible cell.
    /// </summary>
    public void ResetEquipPowerTitle(object param)
    {
        if (EquipArr == null)
        {
            return;
        }
        for (int i = 0; i < EquipArr.Count; i++)
        {
            SetEquipPowerTitle(EquipArr[i]);
        }
    }

    /// <summary>
    /// Chooses the cell's power tag: -1 for anything that is not plain equipment (magic equipment
    /// and gem stones included), 2 when job, level, reborn level or gender rules forbid wearing it,
    /// otherwise CheckItemPower's 0, 1 or 3.
    /// </summary>
    public void SetEquipPowerTitle(EquipSpr equipSpr)
    {
        if (InterMsg.InterItemDef.IsEquipment(equipSpr.it.mTypeID) && !InterMsg.InterItemDef.IsMagicEquipment(equipSpr.it.mTypeID)
            && !InterMsg.InterItemDef.IsGemStone(equipSpr.it.mTypeID))
        {
            if (!Global.mInterClient.mItemDesp2.ContainsKey(equipSpr.it.mTypeID))
            {
                Debug.Log("ItemDespFindNull:" + equipSpr.it.mTypeID);
                return;
            }
            InterItemDef itemDef = Global.mInterClient.mItemDesp2[equipSpr.it.mTypeID];
            // The level test passes when the level requirement is met or the reborn level is above
            // mNeedParam2, and the reborn level is also at least mNeedParam2. With a level 60 and
            // reborn 1 requirement, a level 50 character at reborn 2 passes; a level 70 character
            // at reborn 0 fails.
            if ((itemDef.mNeedType == Global.mInterClient.mMainCharacter.mJob || itemDef.mNeedType == 0) //职业限制
                && ((itemDef.mNeedParam <= Global.mInterClient.mMainCharacter.mLevel //限制等级
                || Global.mInterClient.mMainCharacter.mRebornLevel > itemDef.mNeedParam2) //限制转身等级
                && itemDef.mNeedParam2 <= Global.mInterClient.mMainCharacter.mRebornLevel))
            {
                //检查性别限制
                if (InterItemDef.IsCloth(itemDef.mTypeID))
                {
                    //男
                    if (Global.mInterClient.mMainCharacter.mGender == 201)
                    {
                        //限制女服装
                        if (itemDef.mResourceID < 1000 && itemDef.mResourceID != 0)
                        {
                            equipSpr.EquipTitleInit(2);
                            return;
                        }
                    }
                        //女
                    else if (Global.mInterClient.mMainCharacter.mGender == 200)
                    {
                        //限制男服装
                        if (itemDef.mResourceID >= 1000 && itemDef.mResourceID < 2000 && itemDef.mResourceID != 0)
                        {
                            equipSpr.EquipTitleInit(2);
                            return;
                        }
                    }
                }

                equipSpr.EquipTitleInit(CheckItemPower(equipSpr.it));
            }
            else
            {
                equipSpr.EquipTitleInit(2);
            }
        }
        else
        {
            equipSpr.EquipTitleInit(-1);
        }
    }


    /// <summary>
    /// Compares an item's mComat_effectiveness with what is worn in its slot and returns 1 when it
    /// is better or the slot is empty, 3 when equal or when its category has no slot here, and 0
    /// when worse. Single-slot categories use slot -(category × 2), so category 62 compares with
    /// slot -124.
    /// </summary>
    private int CheckItemPower(InterItem interItem)
    {
        int compatePos = 0;
        int comparePos2 = 0;
        int itemType = interItem.mTypeID;
        InterItem wornItem;
        InterItem wornItem2;
        switch (itemType / 10000)
        {
            case 2: //武器
            case 3: //铠甲
            case 4: //盾牌
            case 7: //护手
            case 8: //护腿
            case 9: //鞋子
            case 10: //项链
            case 11: //耳环
            case 12:
            case 19: //次元装备-头饰
            case 20: //次元装备-眼镜
            case 21: //次元装备-项链2
            case 22: //次元装备-手镯2
            case 23: //次元装备-耳环2
            case 24: //次元装备-背部
            case 31://称号
            case 61://战铠
            
            case 62://饰品
            case 63://披风
            case 64://翅膀
            case 42://红宝
            case 43://红宝
            
                compatePos = -(itemType / 10000 * 2);
                break;
            case 5:
                compatePos = -10;
                comparePos2 = -11;
                break;
            case 6:
                compatePos = -12;
                comparePos2 = -13;
                break;
        }
        // Categories 5 and 6 have two slots. If either slot is empty the result is 1. With both
        // filled, beating either worn item gives 1, matching both gives 3, and anything else gives
        // 0: worn values 100 and 200 with a new value of 150 give 1.
        if (itemType / 10000 == 5 || itemType / 10000 == 6)
        {
            if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(compatePos) || !Global.mInterClient.mMainCharacter.mItems.ContainsKey(comparePos2))//没有装备
            {
                //检查是否为空出来的戒指
                if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(comparePos2))
                {
                    compatePos = comparePos2;
                }

                //需要比较的戒指位置0
                if (compatePos != 0)
                {
                    //如果身上已经有这个物品
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(compatePos))
                    {
                        wornItem = Global.mInterClient.mMainCharacter.mItems[compatePos] as InterItem;
                        if (interItem.mComat_effectiveness > wornItem.mComat_effectiveness)
                        {
                            return 1;
                        }
                        else if (interItem.mComat_effectiveness == wornItem.mComat_effectiveness)
                        {
                            return 3;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    //没有持有这个装备,显示绿色
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 3;
                }
            }
            else //身上已经有这个装备
            {
                wornItem = Global.mInterClient.mMainCharacter.mItems[compatePos] as InterItem;
                wornItem2 = Global.mInterClient.mMainCharacter.mItems[comparePos2] as InterItem;
                if (interItem.mComat_effectiveness > wornItem.mComat_effectiveness ||
                    interItem.mComat_effectiveness > wornItem2.mComat_effectiveness)
                {
                    return 1;
                }
                else if (interItem.mComat_effectiveness == wornItem.mComat_effectiveness &&
                    interItem.mComat_effectiveness == wornItem2.mComat_effectiveness)
                {
                    return 3;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            //只有一个位置的
            if (compatePos != 0)
            {
                //如果身上已经有这个物品
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(compatePos))
                {
                    wornItem = Global.mInterClient.mMainCharacter.mItems[compatePos] as InterItem;
                    if (interItem.mComat_effectiveness > wornItem.mComat_effectiveness)
                    {
                        return 1;
                    }
                    else if (interItem.mComat_effectiveness == wornItem.mComat_effectiveness)
                    {
                        return 3;
                    }
                    else
                    {
                        return 0;
                    }
                }
                    //没有持有这个装备,显示绿色
                else
                {
                    return 1;
                }
            }
            else
            {
                // Categories missing from the switch keep slot 0 and are tagged 3.
                return 3;
            }
        }
    }


    /// <summary>
    /// Handles ITEM_CHANGE: reads the changed position from the "position" key and refreshes it in
    /// bag or depot mode; sell and treasure-hunt windows ignore the message.
    /// </summary>
    public void RefreshItem(object msgPram)
    {
        System.Collections.Generic.Dictionary<string, int> dic = msgPram as System.Collections.Generic.Dictionary<string, int>;

        int Position = dic["position"];

        if (mMode == EquipMode.Equip)
        {
            if (Position >= 0 && Position < 100)
            {
                ChangeItem(Position);
            }
        }
        else if (mMode == EquipMode.Depot)
        {
            if (Position >= 1000 && Position < 2000) ChangeItem(Position);
        }
    }


    /// <summary>
    /// Refreshes one position. The scan counts in-range items up to and including the one at Pos;
    /// the cell showing Pos returns to the pool, and if an item still exists there a new cell is
    /// built for it. Afterwards every cell is renumbered and ItemPosHander reapplies the filter.
    /// </summary>
    public void ChangeItem(int Pos)
    {
        bool inRange = false;

        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            bool isNew = false;
            int num = 0;
            // Placeholder only; the loop overwrites it with each item it visits.
            InterItem it = new InterItem();
            foreach (object obj in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                it = obj as InterItem;
                inRange = false;
                switch (mMode)
                {
                    case EquipMode.Equip:
                    case EquipMode.Sell:
                        if (it.mPosition >= 0 && it.mPosition < 100)
                        {
                            inRange = true;
                        }
                        break;
                    case EquipMode.Depot:
                        if (it.mPosition >= 1000 && it.mPosition < 2000) inRange = true;
                        break;
                    case EquipMode.TreasureHuntDeport:
                        if (it.mPosition >= 2000 && it.mPosition < 2049) inRange = true;
                        break;
                }

                if (inRange)
                {
                    num++;
                    if (it != null && it.mPosition == Pos)
                    {
                        isNew = true;
                        break;
                    }
                }
            }
            // Frees the grid slot and pools the cell that showed the old item at Pos.
            for (int i = 0; i < EquipArr.Count; i++)
            {
                if (EquipArr[i].it.mPosition == Pos)
                {
                    EquipArr[i].gameObject.SetActive(false);
                    Equip2V3[Pos - Offset, 0] = -1;
                    EquipArr[i].TheTexture.material = null;
                    ItemPool.Add(EquipArr[i]);
                    EquipArr.RemoveAt(i);
                }
            }

            if (isNew)
            {
                GameObject itemBg;
                if (ItemPool.Count != 0)
                {
                    itemBg = ItemPool[0].gameObject;
                    itemBg.SetActive(true);
                    ItemPool.RemoveAt(0);
                }
                else
                {
                    itemBg = GameObject.Instantiate(Res_EquipSpr);
                }

                EquipButton btn = itemBg.GetComponent<EquipButton>();
                btn.ItemPanel = ItemPanel;
                itemBg.transform.parent = this.ItemPanel.transform;
                itemBg.transform.localScale = Vector3.one;


                BoxCollider itemSize = itemBg.GetComponent<Collider>() as BoxCollider;
                itemSize.size = new Vector3(103, 103, 0f);

                EquipSpr spr = itemBg.GetComponent<EquipSpr>();
                spr._UiMsgReceive = _UIMsgReceive;
                spr.it = it;
                SetEquipPowerTitle(spr);


                spr.SetUpgradeCount(it.mUpgradeCount);

                if (it.mZipNum > 1)
                {
                    spr.TheLabel.gameObject.SetActive(true);
                    spr.TheLabel.text = it.mZipNum.ToString();
                    spr.TheLabel.transform.localPosition = new Vector3(41, -30, -2);
                }
                else spr.TheLabel.gameObject.SetActive(false);

                string IconID;
                string ImageUrl;

                lock (Global.mInterClient.mItemDesp2)
                {
                    IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[it.mTypeID].mIconID);
                    ImageUrl = "data/i/" + IconID + ImageFormat;

                    SetItemEffect(spr);
                }

                LoadParam param = new LoadParam();
                param.IconID = IconID;
                param.ItemTex = spr.TheTexture;
                Global.netload.LoadData(ImageUrl, LoadDone2, param, false);
                itemBg.name = "Item" + num.ToString();
                btn.Target = this;
                btn.buttonNum = num;
                itemBg.transform.localPosition = new Vector3(Equip2V3[it.mPosition - Offset, 1], Equip2V3[it.mPosition - Offset, 2], -4f);
                if ((1 & it.mItemFlags) != 0 && it.mTypeID != 19003)
                {
                    spr.Binding = true;
                }
                else spr.Binding = false;
                spr.EquipBt.TransactionClick = it.mTypeID == 19003;

                spr.SetEquipItemLockStatus(spr.Binding);

                Equip2V3[it.mPosition - Offset, 0] = num;
                EquipArr.Add(spr);
            }
        }
        // InitArr wipes column 0, and the loop refills it with each cell's list index, so
        // Equip2V3, buttonNum and object names agree with EquipArr again; the num stored above is
        // overwritten here.
        InitArr();
        for (int i = 0; i < EquipArr.Count; i++)
        {
            EquipArr[i].EquipBt.buttonNum = i;
            EquipArr[i].gameObject.name = "Item" + i.ToString();
            Equip2V3[EquipArr[i].it.mPosition - Offset, 0] = i;
            EquipArr[i].gameObject.transform.localPosition = new Vector3(Equip2V3[EquipArr[i].it.mPosition - Offset, 1], Equip2V3[EquipArr[i].it.mPosition - Offset, 2], -4f);
        }
        ItemPosHander();
    }
    /// <summary>
    /// Same material handling as LoadDone1, used for cells built by ChangeItem.
    /// </summary>
    void LoadDone2(object retValue, object param)
    {
        byte[] data = (byte[])retValue;
        LoadParam p = (LoadParam)param;
        if (data != null)
        {
            Texture2D img = Global.byte2texture(data);
            if (img != null)
            {
                //使用缓存的Material
                if (ItemMat.ContainsKey(p.IconID))
                {
                    p.ItemTex.material = ItemMat[p.IconID];
                    Destroy(img);
                }
                else
                {
                    Material mat = new Material(Item_Shader);
                    mat.mainTexture = img;
                    p.ItemTex.material = mat;
                    ItemMat[p.IconID] = mat;
                }

                img = null;
            }
            data = null;
        }
    }

    /// <summary>
    /// Starts shortcut assignment for the item of this type at this position by opening the gray
    /// selection panel.
    /// </summary>
    public void TryShortcutSelect(int ItemID, int Position)
    {
        OpenGrayPanel(ItemID, Position);
    }

    /// <summary>
    /// Loads and instantiates the gray panel prefab from Resources on each call, puts it under
    /// mGrayPanel and passes the item type, the position and flag 0 to its ShortcutGrayPanel.
    /// </summary>
    private void OpenGrayPanel(int id, int position)
    {
        GameObject grayPanelResource = Resources.Load("GameController/Prefab/Skill/GrayPanel", typeof(GameObject)) as GameObject;
        GameObject grayPanel = GameObject.Instantiate(grayPanelResource);
        grayPanel.transform.parent = mGrayPanel.transform;
        grayPanel.transform.localScale = Vector3.one;
        grayPanel.transform.localPosition = Vector3.zero;
        ShortcutGrayPanel shortcutGrayPanel = grayPanel.GetComponent<ShortcutGrayPanel>();
        shortcutGrayPanel.targetid = id;
        shortcutGrayPanel.flag = 0;
        shortcutGrayPanel.itempos = position;
        shortcutGrayPanel.SetDetail(RotaryContrillers.RotaryDetailString);
    }
    //行会藏宝图兑换弹框
    public void enterEquipSelect()
    {
        InterSource.Msgparam msgparam = new InterSource.Msgparam();
        msgparam.msgType = 1;//切换全屏面板
        msgparam.msgDirection = 1;
        Global.mUIReceive.SendMessage("uiToui", msgparam);
    }


    /// <summary>
    /// Handles the end of a cell drag: _arr[0] is the EquipArr index, and _arr[1] and _arr[2] are
    /// the drag offsets in x and y. A drop outside the LT to RD bounds (y corrected for the panel's
    /// scroll) tries the rotary shortcut for consumables, otherwise asks to discard, and the cell
    /// returns to where it started. A drop inside converts the offset into whole cells and asks the
    /// server to move the item there.
    /// </summary>
    public void DragHandler(float[] _arr, bool isEnter)
    {
        int Num = (int)_arr[0];
        float AbsX = Mathf.Abs(_arr[1]);
        float AbsY = Mathf.Abs(_arr[2]);
        bool isOk = false;
        Vector3 itemPos = EquipArr[Num].transform.localPosition + new Vector3(0, 0, -1);
        if (itemPos.x < LT.localPosition.x || itemPos.x > RD.localPosition.x
            || itemPos.y > (LT.transform.localPosition.y - (ItemPanel.transform.localPosition.y)) || itemPos.y < (RD.transform.localPosition.y - (ItemPanel.transform.localPosition.y)))
        {
            EquipSpr item = EquipArr[Num];
            if (InterItemDef.IsDissipative(item.it.mTypeID))
            {
                isOk = _RotaryContrillers.checkTrans(item.transform.position, item.it.mTypeID, 1027, item.it.mPosition);
            }
            if (!isOk)
            {
                if (!item.Binding)
                {
                    DiscardItem = EquipArr[Num].it;
                    string content = "[FFFF00]是否丢弃物品？[-]";
                    _UIMsgReceive.confirmWindow.Init(content, onConfirmDiscardResult, null, "确认提示");
                    for (int i = 0; i < EquipArr.Count; i++)
                    {
                        EquipArr[i].gameObject.GetComponent<Collider>().enabled = false;
                    }
                    ready_Discard = true;
                }
                else
                {
                    Global.Alert("亲，绑定物品不能丢弃哦！");
                }
            }
            // Subtracting the drag offset gives the cell's position before the drag.
            Vector3 src_pos = itemPos - new Vector3(_arr[1], _arr[2], 0);
            EquipArr[Num].transform.localPosition = src_pos;
            return;
        }

        //根据移动距离获取对应行列值
        // The cells' spacing, as InitArr lays them out.
        float cellWidth = gridBGWidth + 8;
        float cellHeight = gridBGHeight + 6;
        // Rounds the offset to the nearest cell: with a 104-unit cell, 150 gives (150 - 52) / 104
        // + 1 = 1.94, so 1; 160 gives 2.03, so 2; below 52 the next line forces 0.
        int cx = (int)((AbsX - cellWidth / 2) / cellWidth + 1);
        cx = AbsX < cellWidth / 2 ? 0 : cx;
        cx = _arr[1] < 0 ? -cx : cx;
        int dy = (int)((AbsY - cellHeight / 2) / cellHeight + 1);
        dy = AbsY < cellHeight / 2 ? 0 : dy;
        // Rows grow downward, so an upward drag (positive y) becomes a negative row step.
        dy = _arr[2] < 0 ? dy : -dy;
        // Finds the source cell i whose column 0 holds Num, and targets i + dy × column + cx; from
        // cell 12, one cell right and one down gives 23. Targets at or beyond MaxEquipNum, or any
        // filtered view, tween the cell back over 0.2 s.
        for (int i = 0; i < MaxEquipNum; i++)
        {
            int aimIndex = dy * column + i + cx;
            if (aimIndex > Equip2V3.GetLength(0) || aimIndex >= MaxEquipNum || ShowStat != EquipShowStat.ALLItem)
            {
                Vector3 src_pos = itemPos - new Vector3(_arr[1], _arr[2], 0);
                iTween.MoveTo(EquipArr[Num].gameObject, iTween.Hash("position", src_pos, "time", 0.2f, "EaseType", iTween.EaseType.linear, "islocal", true));

                return;
            }
            if (Equip2V3[i, 0] == Num)
            {
                // A negative target or an occupied one also tweens the cell back.
                if ((aimIndex < 0) || (Equip2V3[aimIndex, 0] != -1))//检查左移边界和碰撞物品
                {
                    Vector3 src_pos = itemPos - new Vector3(_arr[1], _arr[2], 0);
                    iTween.MoveTo(EquipArr[Num].gameObject, iTween.Hash("position", src_pos, "time", 0.2f, "EaseType", iTween.EaseType.linear, "islocal", true));
                    return;
                }

                EquipArr[Num].transform.localPosition = new Vector3(Equip2V3[aimIndex, 1], Equip2V3[aimIndex, 2], -4f);
                EquipSpr equipspr = EquipArr[Num].gameObject.GetComponent<EquipSpr>();
                // The grid is updated locally at once; the server swap then triggers ITEM_CHANGE,
                // which rebuilds the cells through ChangeItem.
                Global.mInterClient.ItemPositionExchange(equipspr.it.mPosition, aimIndex + Offset);
                Equip2V3[aimIndex, 0] = Num;
                Equip2V3[i, 0] = -1;
                break;
            }
        }
    }
    /// <summary>
    /// If (x, y) lies inside a rectangle the size of EquipBg's scale centred on this transform,
    /// moves the item at pos to the first grid row whose column 0 is -1, passed as is; when no row
    /// is -1, row 0 is used.
    /// </summary>
    public void CheckPos(float x, float y, int id, int pos)
    {
        float bgWidth = EquipBg.transform.localScale.x;
        float bgHeight = EquipBg.transform.localScale.y;

        if (x < (this.transform.localPosition.x + bgWidth / 2) && x > (this.transform.localPosition.x - bgWidth / 2) && y < (this.transform.localPosition.y + bgHeight / 2) && y > (this.transform.localPosition.y - bgHeight / 2))
        {
            int Num = 0;
            for (int i = 0; i < Equip2V3.GetLength(0); i++)
            {
                if (Equip2V3[i, 0] == -1)
                {
                    Num = i;
                    break;
                }
            }
            Global.mInterClient.ItemPositionExchange(pos, Num);

        }
    }

    /// <summary>
    /// Shows every cell again and restores its full stack count label.
    /// </summary>
    public void SellRep(System.Object param)
    {
        for (int i = 0; i < EquipArr.Count; i++)
        {
            EquipArr[i].gameObject.SetActive(true);
            EquipArr[i].TheLabel.text = EquipArr[i].it.mZipNum.ToString();
        }
    }

    /// <summary>
    /// Restores one cell, found by server position, to visible with its full stack count.
    /// </summary>
    public void SellRepItem(int Pos)
    {
        for (int i = 0; i < EquipArr.Count; i++)
        {
            if (EquipArr[i].it.mPosition == Pos)
            {
                EquipArr[i].gameObject.SetActive(true);
                EquipArr[i].TheLabel.text = EquipArr[i].it.mZipNum.ToString();
                return;
            }
        }
    }

    /// <summary>
    /// Previews selling Num items from the stack at Pos: a stack of 10 selling 3 shows "7", and
    /// selling the whole stack hides the cell.
    /// </summary>
    public void SellSetObj(int Pos, int Num)
    {
        for (int i = 0; i < EquipArr.Count; i++)
        {
            if (EquipArr[i].it.mPosition == Pos)
            {
                if (Num < EquipArr[i].it.mZipNum)
                {
                    EquipArr[i].TheLabel.text = (EquipArr[i].it.mZipNum - Num).ToString();
                }
                else
                {
                    EquipArr[i].gameObject.SetActive(false);
                }
                return;
            }
        }
    }
    /// <summary>
    /// Applies the ShowStat filter. With ALLItem each cell stays at its own server cell; with a
    /// filter the shown cells are packed into the first cells in order of position, so items at
    /// positions 5, 12 and 30 go to cells 0, 1 and 2. The rank is the count of shown items with a
    /// lower position.
    /// </summary>
    private void ItemPosHander()
    {
        EquipReady.Clear();
        InitArr();
        switch (ShowStat)
        {
            case EquipShowStat.ALLItem:
                for (int i = 0; i < EquipArr.Count; i++)
                {
                    EquipArr[i].gameObject.SetActive(true);
                    EquipReady[i] = EquipArr[i];
                }
                break;
            case EquipShowStat.Equip:
                for (int i = 0; i < EquipArr.Count; i++)
                {
                    if (InterItemDef.IsEquipment(EquipArr[i].it.mTypeID))
                    {
                        EquipArr[i].gameObject.SetActive(true);
                        EquipReady[i] = EquipArr[i];
                    }
                    else
                    {
                        EquipArr[i].gameObject.SetActive(false);
                    }
                }
                break;
            case EquipShowStat.Drug:
                for (int i = 0; i < EquipArr.Count; i++)
                {
                    if (InterItemDef.IsDrug(EquipArr[i].it.mTypeID))
                    {
                        EquipArr[i].gameObject.SetActive(true);
                        EquipReady[i] = EquipArr[i];
                    }
                    else
                    {
                        EquipArr[i].gameObject.SetActive(false);
                    }
                }
                break;
            case EquipShowStat.Other:
                for (int i = 0; i < EquipArr.Count; i++)
                {
                    if (!InterItemDef.IsEquipment(EquipArr[i].it.mTypeID) && !InterItemDef.IsDrug(EquipArr[i].it.mTypeID))
                    {
                        EquipArr[i].gameObject.SetActive(true);
                        EquipReady[i] = EquipArr[i];
                    }
                    else
                    {
                        EquipArr[i].gameObject.SetActive(false);
                    }
                }
                break;
        }

        int handerNum = 0;
        for (int i = 0; i < MaxEquipNum; i++)
        {
            if (EquipReady.ContainsKey(i) == true)
            {
                if (ShowStat == EquipShowStat.ALLItem)
                {
                    EquipReady[i].transform.localPosition = new Vector3(Equip2V3[EquipReady[i].it.mPosition - Offset, 1], Equip2V3[EquipReady[i].it.mPosition - Offset, 2], -4f);
                    // With every cell shown, handerNum counts up with i, so column 0 again equals
                    // the EquipArr index.
                    Equip2V3[EquipReady[i].it.mPosition - Offset, 0] = handerNum;
                    EquipReady[i].EquipBt.buttonNum = i;
                    handerNum++;
                }
                else
                {
                    foreach (EquipSpr spr in EquipReady.Values)
                    {
                        if (EquipReady[i].it.mPosition > spr.it.mPosition)
                        {
                            handerNum++;
                        }
                    }
                    EquipReady[i].transform.localPosition = new Vector3(Equip2V3[handerNum, 1], Equip2V3[handerNum, 2], -4f);
                    // In a filtered view column 0 holds the packed cell index instead of an
                    // EquipArr index; DragHandler refuses moves in these views.
                    Equip2V3[handerNum, 0] = handerNum;
                    EquipReady[i].EquipBt.buttonNum = i;
                    handerNum = 0;
                }
            }
        }
    }
    /// <summary>
    /// Turns on the quality glow when the definition exists and EquipUtil returns a colour; an
    /// empty colour turns it off. An unknown type leaves the cell's previous setting.
    /// </summary>
    void SetItemEffect(EquipSpr espr)
    {
        if (Global.mInterClient.mItemDesp2.ContainsKey(espr.it.mTypeID))
        {
            espr.OpenEffect = true;
            int quality = Global.mInterClient.mItemDesp2[espr.it.mTypeID].mQuality;

            espr.EffectColor = EquipUtil.GetEffectColor(quality, espr.it);
            if (espr.EffectColor.Equals(String.Empty))
            {
                espr.OpenEffect = false;
            }
        }
    }
    /// <summary>
    /// Asks the server to sort the current container (0 bag, 1 depot, 2 treasure hunt) and restarts
    /// mSliderShower; nothing happens while a confirmation is open.
    /// </summary>
    public void arrange()
    {
        if (ready_Discard)
        {
            return;
        }

        int sortMode = 0;

        switch (mMode)
        {
            case EquipMode.Equip:
            case EquipMode.Sell:
                sortMode = 0;
                break;
            case EquipMode.Depot:
                sortMode = 1;
                break;
            case EquipMode.TreasureHuntDeport:
                sortMode = 2;
                break;
        }
        Global.mInterClient.SortItem(sortMode);
        mSliderShower.Restart();
    }

    /// <summary>
    /// Builds a chat link of the form "##position,name##" for the tip's item and opens the chat
    /// panel in show mode; the name is null when the definition is missing.
    /// </summary>
    private void Show_Click()
    {
        //显示物品
        string name = null;
        lock (Global.mInterClient.mItemDesp2)
        {
            if (Global.mInterClient.mItemDesp2.ContainsKey(TargetObj.it.mTypeID))
            {
                InterItemDef itemDef = Global.mInterClient.mItemDesp2[TargetObj.it.mTypeID];
                name = "##" + TargetObj.it.mPosition + "," + itemDef.GetInterItemName(TargetObj.it) + "##";
            }
        }

        InterSource.Msgparam msgpa = new InterSource.Msgparam();
        msgpa.msgType = 1;//切换全屏面板

        Dictionary<string, string> param = new Dictionary<string, string>();
        param["way"] = "展示";
        param["name"] = name;

        FullShieldWindowMsg msg = new FullShieldWindowMsg("聊天", null, param);
        msgpa.param = msg;
        msgpa.msgDirection = 0;
        _UIMsgReceive.uiToui(msgpa);
    }
    /// <summary>
    /// Asks the UI receiver to open the charge panel.
    /// </summary>
    public void reloads()
    {
        InterSource.Msgparam msgapp = new InterSource.Msgparam();
        msgapp.msgType = UIMsgEumn.Open_ChargePanel;
        Global.mUIReceive.SendMessage("uiToui", msgapp);
    }
    /// <summary>
    /// Bound items are refused. Otherwise the item is captured, a confirmation opens and all cell
    /// colliders are disabled so no other cell can be picked until onConfirmDiscardResult
    /// re-enables them, whatever the answer.
    /// </summary>
    public void Discard_Click()
    {
        if (TargetObj.Binding)
        {
            Global.Alert("亲，绑定物品不能丢弃哦！");
            return;
        }
        DiscardItem = TargetObj.it;
        string content = "[FFFF00]是否丢弃物品？[-]";
        _UIMsgReceive.confirmWindow.Init(content, onConfirmDiscardResult, null, "确认提示");
        for (int Num = 0; Num < EquipArr.Count; Num++)
        {
            EquipArr[Num].gameObject.GetComponent<Collider>().enabled = false;
        }
        ready_Discard = true;
    }

    private void onConfirmDiscardResult(bool result)
    {
        if (result && DiscardItem != null)
        {
            Global.mInterClient.DropItem(DiscardItem.mPosition, DiscardItem.mTypeID);
        }

        CloseDiscardPanel();
    }

    private void CloseDiscardPanel()
    {
        for (int Num = 0; Num < EquipArr.Count; Num++)
        {
            EquipArr[Num].gameObject.GetComponent<Collider>().enabled = true;
        }
        ready_Discard = false;
    }

    /// <summary>
    /// Same confirmation pattern as discard, but the destroy request reads TargetObj when confirmed
    /// rather than a captured item.
    /// </summary>
    public void Destroy_Click()
    {
        string content = "[FFFF00]物品销毁将永久消失，不可找回，\n是否继续销毁该物品？[-]";
        _UIMsgReceive.confirmWindow.Init(content, onConfirmDestroyResult, null, "确认提示");
        for (int Num = 0; Num < EquipArr.Count; Num++)
        {
            EquipArr[Num].gameObject.GetComponent<Collider>().enabled = false;
        }
        ready_Discard = true;
    }

    public void onConfirmDestroyResult(bool result)
    {
        if (result)
        {
            //销毁道具
            Global.mInterClient.DestoryItem(TargetObj.it.mPosition, TargetObj.it.mTypeID);
        }
        CloseDestroyPanel();
    }

    public void CloseDestroyPanel()
    {
        for (int Num = 0; Num < EquipArr.Count; Num++)
        {
            if (EquipArr[Num] != null)
            {
                Collider cellCollider = EquipArr[Num].gameObject.GetComponent<Collider>();
                if (cellCollider != null)
                {
                    cellCollider.enabled = true;
                }
            }
        }
        ready_Discard = false;
    }

    /// <summary>
    /// Warns separately when inlaid stones would be lost, then uses the same confirmation pattern;
    /// CloseDestroyPanel re-enables the cells.
    /// </summary>
    public void BreakDown_Click()
    {
        string content;

        if (EquipUtil.CheckHasStone(TargetObj.it))
        {
            content = "装备镶嵌有宝石，是否继续分解？";
        }
        else
        {
            content = "物品将会被分解，是否继续？";
        }
        _UIMsgReceive.confirmWindow.Init(content, onConfirmBreakDownResult, null, "确认提示");
        for (int Num = 0; Num < EquipArr.Count; Num++)
        {
            EquipArr[Num].gameObject.GetComponent<Collider>().enabled = false;
        }
        ready_Discard = true;
    }

    private void onConfirmBreakDownResult(bool result)
    {
        if (result)
        {
            EquipBreakDowner down = new EquipBreakDowner();
            down.BreakDown(TargetObj.it);
        }
        CloseDestroyPanel();
    }

    /// <summary>
    /// With VIP time or the "tucheng" flag the same window switches to depot mode in place;
    /// otherwise the VIP tip opens.
    /// </summary>
    public void VIP_openDepot()
    {
        if (UIMsgReceive.VIPTIME > 0 || showPutToDepot)
        {
            Initial(EquipMode.Depot);
        }
        else
        {
            DepotTipPanel.SetActive(true);
        }
    }
    /// <summary>
    /// Checks the 120 VCoin balance locally before asking the server to buy VIP; a shortfall swaps
    /// the buy panel for the insufficient-funds tip.
    /// </summary>
    public void BuyVip()
    {
        if (Global.mInterClient.mMainCharacter.mVCoin >= 120)
        {
            Global.mInterClient.ReqToBuyVip(0);
            CloseDepotTip();
        }
        else
        {

            DepotBuyPanel.SetActive(false);
            DepotBuyTip.SetActive(true);
        }
    }
    public void CloseDepotTip()
    {
        DepotTipPanel.SetActive(false);
        DepotBuyPanel.SetActive(true);
        DepotBuyTip.SetActive(false);
    }

    /// <summary>
    /// Opens the portable shop with a rollback message attached that names the "角色" panel with
    /// "背包".
    /// </summary>
    public void openPortableShop()
    {
        InterSource.Msgparam msgpa = new InterSource.Msgparam();
        msgpa.msgType = 1;
        msgpa.msgDirection = 0;

        InterSource.Msgparam rollbackMsg = new InterSource.Msgparam();
        rollbackMsg.msgType = 1;
        rollbackMsg.msgDirection = 0;
        rollbackMsg.param = new FullShieldWindowMsg("角色", "背包", null);

        FullShieldWindowMsg shopMsg = new FullShieldWindowMsg("随身商店", null, null);
        shopMsg.messageRollBack = rollbackMsg;
        msgpa.param = shopMsg;

        Global.mUIReceive.SendMessage("uiToui", msgpa);
    }

    //一键分解
    public void OneKeyBreakDownClick()
    {
        int type = 1;
        switch (mMode)
        {
            case EquipMode.Equip:
                type = 0;
                break;
            case EquipMode.Depot:
                type = 1;
                break;
        }
        FullShieldWindowMsg msg = new FullShieldWindowMsg("装备分解", null, type);
        InterSource.Msgparam msgpa = new InterSource.Msgparam();
        msgpa.param = msg;
        msgpa.msgDirection = 0;
        msgpa.msgType = 1;
        Global.mUIReceive.SendMessage("uiToui", msgpa);
    }
    //使用
    void Use_Click()
    {
        if (TargetObj.it.mZipNum > 1)
        {
            mItemTipPanel.readyClose = false;
        }
        if (TargetObj.it.mSubType == 1 || TargetObj.it.mSubType == 2
            || TargetObj.it.mSubType == 4 || TargetObj.it.mSubType == 5
            || TargetObj.it.mSubType == 7 || TargetObj.it.mSubType == 8)
        {
            _UIMsgReceive._UseItemSound.PlaySound(1003);
        }
        Global.mInterClient.BagUseItem(TargetObj.it.mPosition, TargetObj.it.mTypeID, 1);
    }
    //一键使用
    void OneKeyUse_Click()
    {
        if (TargetObj.it.mSubType == 1 || TargetObj.it.mSubType == 2
            || TargetObj.it.mSubType == 4 || TargetObj.it.mSubType == 5
            || TargetObj.it.mSubType == 7 || TargetObj.it.mSubType == 8)
        {
            _UIMsgReceive._UseItemSound.PlaySound(1003);
        }
        SelectNumberPanel.Create(objResource,
            "一键使用","选择数量",
            TargetObj.it.mZipNum, TargetObj.it.mZipNum,
            nowEquipSpr.TheTexture.material,
            nowEquipSpr.EffectColor,
            otherPanelTran,
            OnOneKeyUseCallBack);
    }

    private void OnOneKeyUseCallBack(int number)
    {
        Global.mInterClient.BagUseItem(TargetObj.it.mPosition, TargetObj.it.mTypeID, number);
    }
    //存进仓库
    public void PutToDepot()
    {
        int freePos = -1;
        int maxDepotSize = 1048 + Global.mInterClient.mMainCharacter.mDepotSlotAdd;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int k = 1000; k < maxDepotSize; k++)
            {
                if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(k))
                {
                    freePos = k;
                    break;
                }
            }
        }
        if (freePos == -1)
        {
            Global.Alert("仓库已满,无法存入");
            return;
        }
        Global.mInterClient.ItemPositionExchange(TargetObj.it.mPosition, freePos);
    }
    //拆分
    void Divide_Click()
    {
        if (TargetObj.it.mZipNum <= 2)
        {
            Global.mInterClient.DivideItem(TargetObj.it.mPosition, 1);
        }
        else
        {
            SelectNumberPanel.Create(objResource,
            "拆分物品" , "选择数量" ,
            TargetObj.it.mZipNum -1, 1,
            nowEquipSpr.TheTexture.material,
            nowEquipSpr.EffectColor,
            otherPanelTran,
            DivideCallBack);
        }       
    }

    private void DivideCallBack(int number)
    {
        Global.mInterClient.DivideItem(TargetObj.it.mPosition, number);
    }

    public void FreshVcoin()
    {
        Global.mInterClient.FreshVcoin();
    }

    public void Shortcut_Click()
    {
        TryShortcutSelect(TargetObj.it.mTypeID, TargetObj.it.mPosition);
    }

    public void Open_Equip()
    {
        Initial(EquipMode.Equip);
    }
    //仓库升级
    public void UpLvDepotHander()
    {
        //逐一删除冗余格子
        InitArr();
        if (EquipBgArr.Count > 0)
        {
            GameObject lastBg = EquipBgArr[EquipBgArr.Count - 1];
            EquipBgArr.RemoveAt(EquipBgArr.Count - 1);
            Destroy(lastBg);
        }
        Init();
    }
    //取出
    public void PutToEquip()
    {
        int freePos = -1;
        int maxEquipSize = 49;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int k = 0; k < maxEquipSize; k++)
            {
                if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(k))
                {
                    freePos = k;
                    break;
                }
            }
        }
        if (freePos == -1)
        {
            Global.Alert("背包已满,无法取出");
            return;
        }
        Global.mInterClient.ItemPositionExchange(TargetObj.it.mPosition, freePos);

    }

    /// <summary>
    /// Opens the depot upgrade panel with a count of 1; Update keeps the price label in step with
    /// the count.
    /// </summary>
    public void UpLvDepot()
    {        
        this.UpLvNum.text = "1";
        this.UpLvDepotPanel.SetActive(true);
    }

    /// <summary>
    /// Sends the count Update parsed last, which can lag the label by up to 0.1 s; the request is
    /// skipped once 999 backgrounds exist, just under the 1000 rows of Equip2V3.
    /// </summary>
    public void SureButton_Click()
    {
        if (this.EquipBgArr.Count < 999)
        {
            Global.mInterClient.AddDepotSlot(mUpLvNum);
        }
        this.UpLvDepotPanel.SetActive(false);
        ClickSound();
    }

    public void CancleButton_Click()
    {
        this.UpLvDepotPanel.SetActive(false);
        ClickSound();
    }
    /// <summary>
    /// Sells the item of the tip, the whole stack, to the NPC whose shop opened the window.
    /// </summary>
    public void Sell_Click()
    {
        Global.mInterClient.NpcSell(NpcID, TargetObj.it.mPosition, TargetObj.it.mTypeID, TargetObj.it.mZipNum);
    }

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }
}
