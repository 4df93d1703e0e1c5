/*
 * Drives one shop window in three modes picked by the static DisplayMap.mMallState: 0 uses mMallUI
 * with tab pages, 1 uses mNpcShopUI and 2 uses mGuildShopUI. Init runs SetMenuSpacingX and
 * OpenMall, which calls SetMallUI to choose the item container and frame sizes and then lays out
 * the frame. It then calls RecieveCommmessage, which clears the previous items, fills GoodArr from
 * the message or requests a list, and restarts the LoadItem coroutine that builds one MallItem per
 * described good. Clicking an item copies that good's price, type and limit into shared fields,
 * which the buy panel, Update and SureButton_Click then read. A separate path sums equipment
 * repair costs into RepairNum for a confirm window that calls Repair.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using AF.Game;
using AF;
using InterMsg;
using AFEngine;

public class Mall : CustomBehavior
{

    #region Fields
    /// <summary>
    /// Holds the scroll bar, frame and grid widgets that ScaleGuild and ScaleNPC resize for the
    /// guild and NPC layouts.
    /// </summary>
    public ScaleItem scale;
    public int MallPanelStatus;

    /// <summary>
    /// Reports whether a Mall has run Start, which sets Instance. Mall is a Unity object, so the
    /// overloaded != also treats a destroyed instance as null.
    /// </summary>
    public static bool isShow()
    {
        return Instance != null;
    }
    #endregion

    #region Public Variables
    /// <summary>
    /// Tab buttons whose index matches currentPage (0 to 5). The sprite name "annius_a" on index 0
    /// is what LoadItem and RecieveCommmessage test to tell that the first tab is the one being
    /// loaded.
    /// </summary>
    public UISprite[] buttonSp;
    /// <summary>
    /// Ad background. While StartLoadBG is true, Update turns it 8 degrees per frame, and the
    /// rotation is reset once a texture is set.
    /// </summary>
    public UITexture VipBackground;
    public GameObject AppStoreTip;
    #endregion

    #region SerializeField
    #region Constants

    #endregion

    #region Outlets
    /// <summary>
    /// Index 0 is the parent of the item intro panel and index 1 is the buy panel. Start hides
    /// both, so the array needs at least two entries.
    /// </summary>
    public GameObject[] showPanel;
    /// <summary>
    /// Grid container for the goods. SetMallUI replaces it with one of the three item lists below,
    /// and RecieveCommmessage and LoadItem read its UIScrollView, UIPanel and UIGrid components.
    /// </summary>
    public Transform CommodityTran;
    public Transform mMallItemList;
    public Transform mNpcShopItemList;
    public Transform mGuildShopItemList;
    /// <summary>
    /// Reassigned from CommodityTran on each message. LoadItem enables it only for more than six
    /// goods, and Update shows the scroll arrows only while it is enabled.
    /// </summary>
    public UIScrollView CommDragg;
    /// <summary>
    /// Buy panel labels: 0 is the item name, 1 the typed count, 2 the total price and 3 the unit
    /// price.
    /// </summary>
    public UILabel[] buyLabel;
    /// <summary>
    /// Update puts "1" back into this input whenever its label is empty or holds only "|".
    /// </summary>
    public UIInput countInput;
    public UIScrollBar scrollBar;
    public Shader Item_Shader;
    public GameObject MallItem;
    /// <summary>
    /// Balance labels refreshed every frame: 0 and 1 for the two yuanbao balances, 2 and 3 for
    /// normal and bound game money.
    /// </summary>
    public UILabel[] coinLabel;
    #endregion

    #region Actions

    #endregion
    #endregion

    #region Private And Protected Variables
    /// <summary>
    /// Prefab loaded in Start and instantiated by SetShowPanelPos for every intro panel.
    /// </summary>
    private GameObject ShowItemPref;
    /// <summary>
    /// Only one intro panel exists at a time. Each path that replaces or closes it destroys the old
    /// instance and nulls this field and sp.
    /// </summary>
    private GameObject ShowItemPanel;

	/// <summary>
	/// Tab index of the page shown. The tab handlers copy it into lastPage before changing it, so
	/// ShowCurrentPage can tell that a switch happened.
	/// </summary>
	private int currentPage = 0;
	private int lastPage;
    /// <summary>
    /// Shop id taken from the srcid of a goods message. NpcBuy and NpcRepair send it back.
    /// </summary>
    private uint shopID;
    /// <summary>
    /// Good_Page, Good_ID, Type_ID, Price, Price_Type and Pos describe the selected good.
    /// BuyButtonClick or SetShowPanelPos fills them, and SetBuyPanelMess and SureButton_Click read
    /// them.
    /// </summary>
    private int Good_Page;
    private int Good_ID;
    private int Type_ID;
    private string Weight;
    private int Price;
    private int Price_Type;
    /// <summary>
    /// Purchase quantity. Update parses and clamps it from buyLabel[1] on every frame while the buy
    /// panel is open, and SureButton_Click sends it.
    /// </summary>
    private int count;
    private int Pos;
    /// <summary>
    /// isShowBuying turns on the count handling in Update. OnMouseEvent acts only while isShowIntro
    /// is true and isShowBuying is false.
    /// </summary>
    private bool isShowBuying = false;
    private bool isShowIntro = false;
    /// <summary>
    /// Material of the clicked item's texture. SetShowPanelPos copies it to the intro panel, and
    /// the close paths set it back to null.
    /// </summary>
    public Material currentMat;
    private Transform TopAnchor;
    /// <summary>
    /// ShowPanel component of ShowItemPanel. OnMouseEvent reads its isClickPanel and isClosePanel
    /// flags.
    /// </summary>
    private ShowPanel sp;

    public UISprite mVIPButton;
    public UISlider mSlider;
    public UITexture mBuyIcon;
    public UISprite ItemEffect;

    public int width;
    public int height;
    public int innerToTop;
    public int innerBGWidth;
    public int innerBGHeight;
    public int innerHuawenLTToLeft;
    public int innerHuawenLRToLeft;
    public Transform mInnerBgTran;
    public List<Transform> mInnerBg;
    public List<Transform> mOutBg;
    public List<Transform> mHuawenList;

    public GameObject mMallUI;
    public GameObject mNpcShopUI;
    public GameObject mGuildShopUI;

    public UILabel mGongxianzhiLab;
    /// <summary>
    /// Static reference set in Start. isShow and the static members are the only code that reaches
    /// the window through it.
    /// </summary>
    private static Mall Instance = null;
    XmlDataParse _xmlDataParse;

    public UISprite mTitleSp;
    public UISprite mPriceTypeSp;
    public GameObject mBuySuo;
    private UIMsgReceive _uiMsgRec;
    public GameObject mRepairPanel;
    public UILabel mRepairGoldLab;

    public float mItemListX;
    public GameObject mKaohuoYuanbao;
    public GameObject mKaohuoBdYuanbao;
    public UILabel mKaohuoYbLab;
    public UILabel mKaohuoBdYbLab;
    /// <summary>
    /// Picks the placement of ornament mOutBg[11] in OpenMall. SetMallUI sets 0 for the wide mall
    /// layout and 1 for the NPC and guild layouts.
    /// </summary>
    int mShowBgState = 0;
    public UIPanel mJiantouShang;
    public UIPanel mJiantouXia;
    public UIInput mInputNum;
    /// <summary>
    /// Goods to show. In guild mode they are copied from the message. Otherwise the message's own
    /// list object is kept, so the next DestroyObject clears that list as well.
    /// </summary>
    private List<InterGoods> GoodArr = new List<InterGoods>();
    /// <summary>
    /// ItemArr and mallArr receive one entry each for every good that LoadItem builds. ItemID and
    /// ExpText also grow for each of these goods, so all four stay the same length.
    /// </summary>
    private List<GameObject> ItemArr = new List<GameObject>();
    private List<MallItem> mallArr = new List<MallItem>();
	private List<string> ItemExplain = new List<string>();
	private List<string> ExpText = new List<string>();
	private List<int> ItemID = new List<int>();
    public string Name = string.Empty;
    /// <summary>
    /// Highest count allowed in the buy panel. It starts at 99 and is overwritten by the good's
    /// limit_param in SetShowPanelPos or by the item's mLimitNum in BuyButtonClick.
    /// </summary>
    private int BuyLimitCount = 99;
	/// <summary>
	/// Names collected while the first tab loads. Goods on other tabs whose name is in this list
	/// get the hot-sell flag in LoadItem.
	/// </summary>
	private List<string> mHotSellNameList = new List<string>();
    private bool StartLoadBG = false;
    /// <summary>
    /// Link event run by ADTex_Click. SetBGTex fills it from the part of the ad message after '#'.
    /// </summary>
    private string ADTexEvent = string.Empty;

    /// <summary>
    /// Set when this window opened a guide. Only then do OnDisable and GuideOver close the shared
    /// guide panel.
    /// </summary>
    private bool hasGuide = false;
    /// <summary>
    /// Counts left clicks outside the intro panel. It goes back to 0 whenever the intro panel
    /// closes or the buy panel opens.
    /// </summary>
    private int outsideClickCount = 0;
    private string recieveText;
    /// <summary>
    /// Guide targets read from LocalPage. -1 means no guide, and Init resets both so a guide from
    /// an earlier opening cannot highlight an item.
    /// </summary>
    int GuideItemPos = -1;
    int GuidePage = -1;

    #endregion

    #region Unity Methods
	
	/// <summary>
	/// GameObject.Find returns null when no object is named "Game", and the GetComponent call on
	/// that null then throws, so the scene must contain it.
	/// </summary>
	void Awake()
	{
        _xmlDataParse = GameObject.Find("Game").GetComponent<XmlDataParse>();
	}
    /// <summary>
    /// Sets up the window once: it registers Instance, plays the open sound in state 0, asks for
    /// the background texture, and hides both sub-panels.
    /// </summary>
    void Start()
    {
        Instance = this;
        mRepairPanel.SetActive(false);
        if (_uiMsgRec == null)
        {
            // The receiver is taken from the global UI object only when SetUIMsgRec has not
            // already supplied one.
            _uiMsgRec = Global.mUIReceive.GetComponent<UIMsgReceive>();
        }
        //点开商城时角色声音
        if (DisplayMap.mMallState == 0 && _xmlDataParse != null && _xmlDataParse.mNpcTalkSound != null)
        {
            NpcTalkSound NTS = _xmlDataParse.mNpcTalkSound.GetComponent<NpcTalkSound>();
            if (NTS != null)
            {
                AudioSource audioSource = NTS.GetComponent<AudioSource>();
                if (audioSource != null)
                {
                    audioSource.volume = 1f;
                    if (NTS.openmall == null)
                    {
                        NTS.openmall = Resources.Load("Audio/tulongaudio/openmall", typeof(AudioClip)) as AudioClip;
                    }
                    NTS.PlaySound("openmall");
                }
            }
        }

        // Only states 0 and 2 request a background, each with its own last argument to IconTalk.
        // StartLoadBG starts the rotation, which SetBGTex or LoadTexture stops once a texture
        // arrives.
        if (DisplayMap.mMallState == 0 || DisplayMap.mMallState == 2)
        {
            StartLoadBG = true;
            if (DisplayMap.mMallState == 0)
            {
                Global.mInterClient.IconTalk("shopbg", string.Empty, "100");
            }
            else if (DisplayMap.mMallState == 2)
            {
                Global.mInterClient.IconTalk("shopbg", string.Empty, "102");
            }
        }

        currentPage = 0;
        ShowItemPref = Resources.Load("GameController/Prefab/Chat/mPanel", typeof(GameObject)) as GameObject;

        // The top anchor's local y is later used to line up each intro panel with the top of the
        // screen area.
        TopAnchor = _uiMsgRec.TopAnchor.transform;

        for (int i = 0; i < 2; i++)
        {
            showPanel[i].SetActive(false);
        }

        isShowBuying = false;
        isShowIntro = false;
        Invoke("SetScrollBar", 0.8f);
    }
    /// <summary>
    /// The order matters. OpenMall, through SetMallUI, picks CommodityTran, and SetUIMsgRec
    /// supplies the receiver. RecieveCommmessage needs both before it can build the item list.
    /// </summary>
    public override void Init(object param)
    {
        GuideItemPos = GuidePage = -1;
        SetMenuSpacingX();
        SetUIMsgRec(UIMsgReceive.instance);
        OpenMall();
        RecieveCommmessage(param);
    }
    /// <summary>
    /// Only states 1 and 2 set the title spacing to 0. In state 0 the spacing is left as it is.
    /// </summary>
    public void SetMenuSpacingX()
    {
        if (DisplayMap.mMallState == 1)
        {
            AfMenuController.SetTitleLabelSpacingX(0);
        }
        else if (DisplayMap.mMallState == 2)
        {
            AfMenuController.SetTitleLabelSpacingX(0);
        }
    }
    #region Static Function

    /// <summary>
    /// A non-null dictionary must hold a string under "msg", or the lookup or cast throws. For a
    /// "bagshop" message the state stays as it was.
    /// </summary>
    public static void MallState(Dictionary<object, object> ShopDic)
    {
        if (ShopDic == null)
        {
            DisplayMap.mMallState = 2;
            return;
        }
        // Messages other than "bagshop" choose the mall state from the source id. A null
        // dictionary means the guild shop, which is state 2.
        if (((string)ShopDic["msg"]) != "bagshop")
        {
            BagShop(ShopDic);
        }

    }
    /// <summary>
    /// "srcid" must hold a boxed uint. Unboxing any other type, even another integer type, throws
    /// InvalidCastException.
    /// </summary>
    public static void BagShop(Dictionary<object, object> ShopDic)
    {
        if ((uint)ShopDic["srcid"] == Global.mInterClient.mVcoinShopNpcID)
        {
            DisplayMap.mMallState = 0;
        }
        else
        {
            // When the sell flag is set, the state is left as it was instead of being set to 1.
            if (!XmlDataParse.mInstance.mIsSell)
                DisplayMap.mMallState = 1;
        }
    }
    private void OnEnable()
    {
        // The listener is added and removed with new delegate instances built from the same
        // method, which compare equal, so removal matches.
        MsgDispatch.AddListener("ui" + UIMsgType.Mouse_Click, new Action<object>(OnMouseEvent));
    }
    /// <summary>
    /// Removing the listener here means a hidden mall stops reacting to clicks. The guide is closed
    /// only when this window opened it.
    /// </summary>
    private void OnDisable()
    {
        MsgDispatch.RemoveListener("ui" + UIMsgType.Mouse_Click, new Action<object>(OnMouseEvent));
        if (hasGuide && Global.uiMsgReceive.GuidePanel != null)
        {
            Global.uiMsgReceive.GuidePanel.CloseGuide();
        }
    }
    #endregion
    #region OnMouseEvent
    /// <summary>
    /// The parameter must be a boxed int, or the unboxing throws. Nothing happens unless the intro
    /// panel is showing, the buy panel is closed, and sp still exists.
    /// </summary>
    void OnMouseEvent(object param)
    {
        int mouseEvent = (int)param;
        if (isShowIntro && !isShowBuying && sp != null)
        {

            // A left click outside the panel closes the intro only on the second such click. The
            // first click only counts. A click inside the panel resets its flag instead.
            if (mouseEvent == 11 && !sp.isClickPanel) // 鼠标左键
            {
                outsideClickCount++;
                if (outsideClickCount > 1)
                {
                    showPanel[0].SetActive(false);
                    isShowIntro = false;
                    currentMat = null;
                    outsideClickCount = 0;
                    if (ShowItemPanel != null)
                    {
                        Destroy(ShowItemPanel);
                        ShowItemPanel = null;
                        sp = null;
                    }
                    return;
                }
            }
            // A panel that flagged itself for closing is torn down at once, whatever button was
            // pressed.
            if (ShowItemPanel != null)
            {
                if (sp.isClosePanel)
                {
                    showPanel[0].SetActive(false);
                    isShowIntro = false;
                    currentMat = null;
                    outsideClickCount = 0;
                    Destroy(ShowItemPanel);
                    ShowItemPanel = null;
                    sp = null;
                    return;
                }
                else
                {
                    if (sp.isClickPanel)
                    {
                        // Clearing the flag lets the next click be judged on its own. A click
                        // inside the panel therefore does not shield a later click outside it.
                        sp.isClickPanel = false;
                    }
                }
            }

        }
    }
    #endregion
    void Update()
    {
        // Each chained assignment puts the same balance text on two labels, one in the mall header
        // and one in the yuanbao box.
        mKaohuoYbLab.text = coinLabel[0].text = Global.mInterClient.mMainCharacter.mVCoin.ToString();
        mKaohuoBdYbLab.text = coinLabel[1].text = Global.mInterClient.mMainCharacter.mVCoinBind.ToString();
        coinLabel[2].text = Global.mInterClient.mMainCharacter.mGameMoney.ToString();
        coinLabel[3].text = Global.mInterClient.mMainCharacter.mGameMoneyBind.ToString();
        mGongxianzhiLab.text = Global.mInterClient.mMainCharacter.MemberDonation.ToString();


        // Near scroll value 1 only the upper arrow shows, near 0 only the lower one, and in
        // between both show.
        if (CommDragg.enabled)
        {
            mJiantouXia.gameObject.SetActive(true);
            if (scrollBar.value > 0.99f)
            {
                mJiantouShang.gameObject.SetActive(true);
                mJiantouXia.gameObject.SetActive(false);
            }
            else if (scrollBar.value < 0.01f)
            {
                mJiantouShang.gameObject.SetActive(false);
                mJiantouXia.gameObject.SetActive(true);
            }
            else
            {
                mJiantouShang.gameObject.SetActive(true);
                mJiantouXia.gameObject.SetActive(true);
            }
            // Arrows drift 1 unit per frame and fade, and snap back to 0 with full alpha once they
            // move 30 units.
            if (mJiantouShang.transform.localPosition.y < 30)
            {
                mJiantouShang.transform.localPosition = (mJiantouShang.transform.localPosition + new Vector3(0, 1, 0));
                mJiantouShang.alpha = mJiantouShang.alpha - Time.deltaTime;
            }
            else
            {
                mJiantouShang.transform.localPosition = new Vector3(mJiantouShang.transform.localPosition.x, 0, mJiantouShang.transform.localPosition.z);
                mJiantouShang.alpha = 1;
            }
            if (mJiantouXia.transform.localPosition.y > -30)
            {
                mJiantouXia.transform.localPosition = (mJiantouXia.transform.localPosition + new Vector3(0, -1, 0));
                mJiantouXia.alpha = mJiantouXia.alpha - Time.deltaTime;
            }
            else
            {
                mJiantouXia.transform.localPosition = new Vector3(mJiantouXia.transform.localPosition.x, 0, mJiantouXia.transform.localPosition.z);
                mJiantouXia.alpha = 1;
            }
        }
        else
        {
            mJiantouShang.gameObject.SetActive(false);
            mJiantouXia.gameObject.SetActive(false);
        }
        // The quantity label is reparsed and clamped every frame, so typed text that is not a
        // number or is out of range turns back into a value between 1 and BuyLimitCount (0 when
        // no purchase is left). The total is Price * count, for example 30 * 4 = 120.
        if (isShowBuying)
        {
            buyLabel[3].text = Price.ToString();
            int.TryParse(buyLabel[1].text, out count);
            if (count > BuyLimitCount)
            {
                count = BuyLimitCount;
            }
            else if (count < 1 && BuyLimitCount > 0)
            {
                count = 1;
            }
            buyLabel[1].text = count.ToString();
            // This guard prevents a divide by zero when a guild good has no purchases left.
            if (BuyLimitCount == 0)
            {
                mSlider.value = 0;
            }
            else
            {
                mSlider.value = (float)count / BuyLimitCount;
            }
            int price = Price * count;
            buyLabel[2].text = price.ToString();
        }
        // The input's label is rewritten, not its value. Clearing the field therefore shows "1"
        // again on the next frame.
        if (countInput.label.text == string.Empty || countInput.label.text == "|")
        {
            countInput.label.text = "1";
        }
        if (StartLoadBG)
        {
            VipBackground.transform.Rotate(new Vector3(0.0f, 0.0f, -8.0f));
        }
    }


    #endregion
    /// <summary>
    /// The first receiver given is kept. Later calls, including the one from Init, do nothing once
    /// one is set.
    /// </summary>
    public void SetUIMsgRec(UIMsgReceive ui_msg_rec)
    {
        if (_uiMsgRec == null)
        {
            _uiMsgRec = ui_msg_rec;
        }
    }
    void SetScrollBar()
    {
    }   
	/// <summary>
	/// Turns HTML-style markup into label text. For example "a&lt;br/&gt;&lt;font
	/// color='#ff0000'&gt;b&lt;/font&gt;" becomes "a", a newline, then "[ff0000]b". Null or empty
	/// input comes back unchanged.
	/// </summary>
	private string TipStringHander(string desp)
    {

        if (!string.IsNullOrEmpty(desp))
        {
            desp = desp.Replace("<br>", "\n");
            desp = desp.Replace("<br/>", "\n");
            desp = desp.Replace("</br>", "");
			desp = desp.Replace("<font color='#","[");
			desp = desp.Replace("'>","]");
			desp = desp.Replace("</font>","");
        }

        return desp;
    }
    /// <summary>
    /// Undoes everything LoadItem built. Each item's texture is released through deleteTexture
    /// before its GameObject is destroyed, and then all the lists and the intro panel are cleared.
    /// </summary>
    private void DestroyObject()
    {
		// mallArr and ItemArr are filled together in LoadItem, so the same index addresses both
		// lists.
		for(int i = 0; i < ItemArr.Count; i++)
		{
			mallArr[i].deleteTexture();
			Destroy(ItemArr[i]);
		}
        if (ShowItemPanel != null)
        {
            Destroy(ShowItemPanel);
            ShowItemPanel = null;
        }
        mallArr.Clear();
        ItemArr.Clear();
		GoodArr.Clear();
		ItemID.Clear();
		ExpText.Clear();
		ItemExplain.Clear();
        currentMat = null;
    }
    #region Recieve Message

    /// <summary>
    /// Loads a goods message into the grid. JiaZai stays visible until ShowCommodityPanel runs at
    /// the end of LoadItem. If CommodityTran is null, the method returns early and leaves JiaZai
    /// showing.
    /// </summary>
    public void RecieveCommmessage(object msg)
    {
        _uiMsgRec.JiaZai.SetActive(true);

		if(CommodityTran == null)
		{
			return;
		}
        // Items from the previous list are destroyed before the new list is loaded, and the
        // running LoadItem is stopped before it restarts, so two loads never fill the grid
        // together.
        DestroyObject();
        // The grid stays hidden while it is rebuilt. ShowCommodityPanel shows it again after
        // LoadItem has repositioned it.
        CommodityTran.gameObject.SetActive(false);




        CommDragg = CommodityTran.GetComponent<UIScrollView>();
        if (CommDragg != null)
        {
            // Restriction is switched off and the leftover SpringPanel is removed, so changing the
            // clip region does not animate the panel back. Restriction is switched on again
            // afterwards.
            CommDragg.restrictWithinPanel = false;
            SpringPanel spring = CommDragg.GetComponent<SpringPanel>();
            if (spring != null)
            {
                Destroy(spring);
            }
            CommDragg.movement = UIScrollView.Movement.Vertical;
            UIPanel commodityUIPanel = CommodityTran.GetComponent<UIPanel>();
            SetClipPanel(commodityUIPanel);
            CommDragg.restrictWithinPanel = true;
        }
        if (DisplayMap.mMallState == 2)
        {
            // In guild mode the message is a dictionary of goods. Anything else arrives as a
            // generic dictionary holding data, srcid and page, or holding LocalPage for a guided
            // opening.
            Dictionary<object, InterGoods> guildGoods = msg as Dictionary<object, InterGoods>;
            if (guildGoods != null)
            {
                foreach (InterGoods ig in guildGoods.Values)
                {
                    GoodArr.Add(ig);
                }
            }
        }
        else
        {
            // A null message passes this cast and takes the first branch. A non-null message of
            // another type throws InvalidCastException.
            Dictionary<object, object> dic = (Dictionary<object, object>)msg;
            // Opened without goods (the mall button): the goods come with the list's reply.
            if (dic == null)
            {
                Global.mInterClient.VcoinShopList(0, 0);
            }
            else if (!dic.ContainsKey("LocalPage"))
            {
                GoodArr = (List<InterGoods>)dic["data"];
                uint shopid = ((uint)dic["srcid"]);
                shopID = shopid;
                // The page number is sent back unchanged in NpcBuy.
                Good_Page = ((int)dic["page"]);
            }
            else
            {
                // A guided opening still asks for the list of the first tab, and hasGuide lets
                // this window close the guide later.
                Global.mInterClient.VcoinShopList(0, 0);
                hasGuide = true;
                #region Guide
                if (Global.uiMsgReceive.GuidePanel == null)
                {
                    // The guide prefab is created only once and stored on the shared receiver.
                    // Later openings reuse it, scaled by the UI camera's orthographic size.
                    GameObject guideRes = Resources.Load("GuideTips/GuideTips", typeof(GameObject)) as GameObject;
                    GameObject guideObj = Instantiate(guideRes);
                    guideObj.transform.parent = Global.uiMsgReceive.fullShiledMgr.transform;
                    guideObj.transform.localScale = new Vector3(UICamera.mainCamera.orthographicSize, UICamera.mainCamera.orthographicSize, 1f);
                    guideObj.transform.localPosition = Vector3.zero;
                    Global.uiMsgReceive.GuidePanel = guideObj.GetComponent<GuideTip>();
                    Global.uiMsgReceive.GuidePanel._XmlDataParse = Global.uiMsgReceive._xmlDataParse;
                }
                #endregion
                // LocalPage looks like "guide_pos". The first part chooses which tab button gets
                // the guide frame, and the second part sets GuideItemPos for LoadItem. A value
                // without '_' or with an unknown guide number closes the guide.
                string page = (string)dic["LocalPage"];
                if (page.Contains("_"))
                {
                    int guide = -1;
                    // int.TryParse writes 0 on failure. A bad first part gives guide 0, which
                    // reaches the default case. A bad second part sets GuideItemPos to 0 instead
                    // of leaving it at -1.
                    int.TryParse(page.Split('_')[0], out guide);
                    if (page.Split('_').Length > 1)
                        int.TryParse(page.Split('_')[1], out GuideItemPos);
                    // Guide numbers map to tabs as 4 to 3, 5 to 2, 3 to 1 and 1 to 4. For example
                    // "5_2" frames buttonSp[2], passes "DrugButton_Click", and lets LoadItem
                    // highlight the good with pos 2 on page 2.
                    switch (guide)
                    {
                        case 4:
                            GuidePage = 3;
                            Global.uiMsgReceive.GuidePanel.ShowGuide(buttonSp[3].transform, "kuang", 150, 55, 2, gameObject, "GroceriesButton_Click", null, "点击", 102, 3, true);
                            Global.uiMsgReceive.GuidePanel.transform.parent = buttonSp[3].transform.parent;
                            Global.uiMsgReceive.GuidePanel.transform.localPosition = Vector3.zero;
                            break;
                        case 5:
                            GuidePage = 2;
                            Global.uiMsgReceive.GuidePanel.ShowGuide(buttonSp[2].transform, "kuang", 150, 55, 2, gameObject, "DrugButton_Click", null, "点击", 102, 3, true);
                            Global.uiMsgReceive.GuidePanel.transform.parent = buttonSp[2].transform.parent;
                            Global.uiMsgReceive.GuidePanel.transform.localPosition = Vector3.zero;
                            break;
                        case 3:
                            GuidePage = 1;
                            Global.uiMsgReceive.GuidePanel.ShowGuide(buttonSp[1].transform, "kuang", 150, 55, 2, gameObject, "ExperienceButton_Click", null, "点击", 102, 3, true);
                            Global.uiMsgReceive.GuidePanel.transform.parent = buttonSp[1].transform.parent;
                            Global.uiMsgReceive.GuidePanel.transform.localPosition = Vector3.zero;
                            break;
                        case 1:
                            GuidePage = 4;
                            Global.uiMsgReceive.GuidePanel.ShowGuide(buttonSp[4].transform, "kuang", 150, 55, 2, gameObject, "BoundMallButton_Click", null, "点击", 102, 3, true);
                            Global.uiMsgReceive.GuidePanel.transform.parent = buttonSp[4].transform.parent;
                            Global.uiMsgReceive.GuidePanel.transform.localPosition = Vector3.zero;
                            break;
                        case 99:
                            // Case 99 frames the VIP button and leaves GuidePage at -1, so
                            // LoadItem places no item highlight.
                            Global.uiMsgReceive.GuidePanel.ShowGuide(mVIPButton.transform, "kuang", 150, 55, 2, gameObject, "Vip_Click", null, "点击", 102, 3);
                            Global.uiMsgReceive.GuidePanel.transform.parent = mVIPButton.transform;
                            Global.uiMsgReceive.GuidePanel.transform.localPosition = Vector3.zero;
                            break;
                        default:
                            GuideOver();
                            break;
                    }
                }
                else
                {
                    GuideOver();
                }
            }
        }
		
		// The hot-sell name list is emptied only when the first tab of state 0 is loading, and
		// LoadItem then fills it again from that tab.
		if(DisplayMap.mMallState == 0 && buttonSp[0].spriteName == "annius_a")
		{
			mHotSellNameList.Clear();
		}
		
		// StopCoroutine with a string stops only coroutines started with the same string. Both
		// calls therefore use the method name.
		StopCoroutine("LoadItem");
		StartCoroutine("LoadItem");

    }
    
    /// <summary>
    /// The NPC layout uses a fixed clip region and grid position. Zeroing clipOffset drops any
    /// scroll offset left from an earlier list.
    /// </summary>
    private void NPCShopClip(UIPanel commodityUIPanel)
    {
        if (commodityUIPanel != null)
        {
            commodityUIPanel.baseClipRegion = new Vector4(253.2f, -63.6f, 941.2f, 334);
            commodityUIPanel.clipOffset = Vector2.zero;
        }
        CommodityTran.localPosition = new Vector3(-118f, 6.2f);
    }

    /// <summary>
    /// The checks follow whichever sub-UI SetMallUI switched on. The NPC branch also hides the ad
    /// background and runs ScaleNPC.
    /// </summary>
    private void SetClipPanel(UIPanel commodityUIPanel)
    {
        if (mMallUI.activeSelf)
        {
            MallClip(commodityUIPanel);
        }
        if (mGuildShopUI.activeSelf)
        {
            GuildClip(commodityUIPanel);
            ScaleGuild();
        }
        if (mNpcShopUI.activeSelf)
        {
            NPCShopClip(commodityUIPanel);
            HideVIP();
            ScaleNPC();
        }
    }
    //VIP图片
    private void SetBGTex(object msg)
    {

        // The default event is stored first, so it is the value left in ADTexEvent when the parse
        // below throws.
        ADTexEvent = "event:local_sqsj_panel";
        // The message is expected as "texture#event?...". Text after '?' is dropped, the part
        // before '#' is the file name, and the part after '#' is the click event. A message
        // without '#' throws at the [1] index.
        string textureName = ((string)msg).Split('?')[0].Split('#')[0];
        ADTexEvent = ((string)msg).Split('?')[0].Split('#')[1];
        // Cached ad images live under APP_Path/cache1, keyed by the texture name from the message.
        string saveName = Global.APP_Path + "/cache1/" + textureName;
        if (File.Exists(saveName))
        {
            byte[] bytes = Global.ReadBytes(saveName);
            VipBackground.mainTexture = Global.byte2texture(bytes);
            VipBackground.MakePixelPerfect();
            VipBackground.autoResizeBoxCollider = true;
            VipBackground.ResizeCollider();
            // Stopping StartLoadBG ends the rotation in Update, and zeroing the angles leaves the
            // image upright.
            StartLoadBG = false;
            VipBackground.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            // A file already in cache1 is read from disk. Otherwise it is downloaded and written
            // there for next time.
            StartCoroutine(LoadTexture(Global.serverRes + textureName, saveName));
        }
    }
    /// <summary>
    /// Runs the stored link event through ParseLinkText. It does nothing when no event has been
    /// set.
    /// </summary>
    public void ADTex_Click()
    {
        if (!String.IsNullOrEmpty(ADTexEvent))
        {
            _xmlDataParse.ParseLinkText(ADTexEvent, String.Empty);
        }
    }
    /// <summary>
    /// Downloads the ad image. On error it only logs, so StartLoadBG stays true and the background
    /// keeps turning. The WWW object is disposed on both paths.
    /// </summary>
    private IEnumerator LoadTexture(string url, string savepath)
    {
        WWW ImgData = new WWW(url);
        yield return ImgData;
        if (ImgData.error != null)
            Debug.Log("DownError:" + url);
        else
        {
            VipBackground.mainTexture = Global.byte2texture(ImgData.bytes);
            VipBackground.MakePixelPerfect();
            VipBackground.autoResizeBoxCollider = true;
            VipBackground.ResizeCollider();
            StartLoadBG = false;
            VipBackground.transform.localEulerAngles = Vector3.zero;
            // The bytes are written after the texture is shown, so a later SetBGTex for the same
            // name reads them from disk.
            Global.WriteBytes(savepath, ImgData.bytes);
        }
        ImgData.Dispose();
    }
    void HideVIP()
    {
        VipBackground.gameObject.SetActive(false);
    }
    /// <summary>
    /// The mall layout clip region is taller than the NPC one. Like the other clip methods, it also
    /// moves CommodityTran to match.
    /// </summary>
    private void MallClip(UIPanel commodityUIPanel)
    {
        if (commodityUIPanel != null)
        {
            commodityUIPanel.baseClipRegion = new Vector4(239.2f, -115, 939.4f, 426.2f);
            commodityUIPanel.clipOffset = Vector2.zero;
        }
        CommodityTran.localPosition = new Vector3(-115f, 104.5f);
    }
    private void GuildClip(UIPanel commodityUIPanel)
    {
        if (commodityUIPanel != null)
        {
            commodityUIPanel.baseClipRegion = new Vector4(253.2f, -139.8f, 952.1f, 500);
            commodityUIPanel.clipOffset = Vector2.zero;
        }
        CommodityTran.localPosition = new Vector3(-117.5f, 156.14f);
    }
    /// <summary>
    /// Guild layout sizes for the scroll bar and frame, in widget pixels.
    /// </summary>
    void ScaleGuild()
    {
        scale.scrollBarForground.height = 493;
        scale.scrollBarBackground.height = 493;
        scale.kuang.height = 614;
    }
    /// <summary>
    /// Adds the vector to the local position. For example (1,2,0) plus (-40.5,0,0) gives
    /// (-39.5,2,0).
    /// </summary>
    public static void TransformLocalAdd(Transform transform, Vector3 v3)
    {
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(position.x + v3.x, position.y + v3.y, position.z + v3.z);
    }
    /// <summary>
    /// Resizes the frame and grid for the NPC layout and moves this window to a fixed position.
    /// </summary>
    void ScaleNPC()
    {
        scale.scrollBarForground.height = 313;
        scale.scrollBarBackground.height = 313;
        scale.kuang.height = 471;
        scale.kuang.width = 930;
        scale.kuang_down.width = 930;
        // This move is relative, so each call shifts the scroll bar another 40.5 units left. Two
        // calls shift it 81.
        TransformLocalAdd(scale.scrollBarForground.transform.parent.transform, new Vector3(-40.5f, 0, 0));
        transform.localPosition = new Vector3(-115.18f, 85.93f);
        scale.cornerGrid.transform.localPosition = new Vector3(-322.63f, 101.8f, 0);
        scale.cornerGrid.cellHeight = 413.6f;
        scale.cornerGrid.cellWidth = 873.4f;
        scale.innerBg.width = 912;
    }

    #endregion

    /// <summary>
    /// Builds the grid from GoodArr. The lock is taken again for each good, so the description
    /// table is not held across the frames where the coroutine yields.
    /// </summary>
    private IEnumerator LoadItem()
    {
        InterGoods iG = null;
        for(int i = 0; i < GoodArr.Count; i++)
		{
			// Yields one frame for every six goods, spreading the prefab creation over several
			// frames.
			if(i % 6 == 0)
				yield return null;
            // The item description table is locked while reading. Goods whose type_id has no
            // description are skipped, so ItemArr and mallArr can end up shorter than GoodArr.
            lock (Global.mInterClient.mItemDesp2)
            {
                iG = GoodArr[i];
                if (!Global.mInterClient.mItemDesp2.ContainsKey(iG.type_id))
                    continue;
                ExpText.Add(Global.mInterClient.mItemDesp2[iG.type_id].mDesp);
                // Each item is named "Item" plus its good's pos and parented to the current grid
                // container at unit scale.
                GameObject go = Instantiate(MallItem);
                go.transform.parent = CommodityTran;
                go.transform.localScale = Vector3.one;
                go.name = "Item" + iG.pos;
                MallItem _mallItem = go.GetComponent<MallItem>();
				_mallItem.mLimitNum = iG.number;
				mallArr.Add(_mallItem);
                ChangeMallItemForNPC(_mallItem);
                UIButtonMessage uiButtonMsg = go.GetComponent<UIButtonMessage>();
                if (uiButtonMsg != null)
                {
                    // Button messages from the item go to this window, where handlers such as
                    // BuyButtonClick and Commodity take a GameObject.
                    uiButtonMsg.target = gameObject;
                }
                string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[iG.type_id].mIconID);
                // Icon path is "data/i/" plus the converted icon id plus ".png".
                string url = "data/i/" + IconID + ".png";
                string name = Global.mInterClient.mItemDesp2[iG.type_id].mName;
                if (DisplayMap.mMallState == 0)
                {
                    // On the first tab every item is flagged as a hot seller and its name is
                    // recorded. Other tabs flag only the names recorded there.
                    if (buttonSp[0].spriteName == "annius_a")
                    {
                        _mallItem.Init(name, iG.price, iG.price_type, url, true, false, 0, null);
                        mHotSellNameList.Add(name);
                    }
                    else
                    {
                        bool showHotSell = false;
                        if (mHotSellNameList.Contains(name))
                            showHotSell = true;
                        _mallItem.Init(name, iG.price, iG.price_type, url, showHotSell, false, i, null);
                    }

                    // The guide highlight goes on the good only when the current page matches the
                    // guided page and the good's pos equals the position parsed from LocalPage.
                    if (GuidePage == currentPage && iG.pos == GuideItemPos)
                    {
                        if (Global.uiMsgReceive.GuidePanel != null)
                        {
                            StartCoroutine(InvokeGuide(_mallItem));
                        }
                    }
                }
                else if (DisplayMap.mMallState == 1)
                {
                    _mallItem.Init(name, iG.price, iG.price_type, url, false, false, 0, null);
                }
                else if (DisplayMap.mMallState == 2)
                {
                    // Guild items receive their limit and the full good, which UpdateGuildData
                    // later reads back through the item.
                    _mallItem.Init(name, iG.price, iG.price_type, url, false, true, iG.limit_param, iG);
                }
				
                ItemID.Add(iG.type_id);
                ItemArr.Add(go);
            }
		}
		// The grid is laid out once, after all items exist, and only then is the drag state
		// chosen.
		CommodityTran.GetComponent<UIGrid>().Reposition();
        // Dragging is enabled by the raw GoodArr count, including goods skipped above.
        if (GoodArr.Count > 6)
        {
            CommDragg.enabled = true;
        }
        else
        {
            CommDragg.enabled = false;
        }
        // The 0.25 second delay runs before ShowCommodityPanel shows the grid and hides JiaZai.
        Invoke("ShowCommodityPanel", 0.25f);
        yield return null;

    }
    /// <summary>
    /// Waits half a second before framing the item. If the item was destroyed in the meantime it
    /// compares equal to null, and no frame is shown.
    /// </summary>
    private IEnumerator InvokeGuide(MallItem Item)
    {
        yield return new WaitForSeconds(0.5f);
        if (Global.uiMsgReceive.GuidePanel != null && Item != null)
        {
            Global.uiMsgReceive.GuidePanel.ShowGuide(Item.transform, "kuang", 400, 130, 3, gameObject, "GuideOver", null, "点击", 102, 3, true);
            Global.uiMsgReceive.GuidePanel.transform.parent = Item.transform;
            Global.uiMsgReceive.GuidePanel.transform.localPosition = new Vector3(10, 35, 0);
        }
    }
    /// <summary>
    /// Closes the shared guide, but only when this window opened it. The item guide in InvokeGuide
    /// names this method as its click target.
    /// </summary>
    void GuideOver()
    {
        if (hasGuide && Global.uiMsgReceive.GuidePanel != null)
        {
            Global.uiMsgReceive.GuidePanel.CloseGuide();
        }
    }

    /// <summary>
    /// In the NPC layout each new item is rearranged through ChangeMallItemForNPC before Init fills
    /// it.
    /// </summary>
    private void ChangeMallItemForNPC(MallItem _mallItem)
    {
        if (mNpcShopUI.activeSelf)
        {
            _mallItem.ChangeItemTransformForNPCShop();
        }
    }

    /// <summary>
    /// Takes a Dictionary&lt;string,int&gt;. Any other type is ignored. "index" and "num" are read
    /// only when a guild item exists, and a missing key then throws KeyNotFoundException.
    /// </summary>
    public void UpdateGuildData(object param)
    {
        Dictionary<string, int> param_dic = param as Dictionary<string, int>;
        if (DisplayMap.mMallState == 2 && param_dic != null)
        {
            for (int i = 0; i < ItemArr.Count; i++)
            {
                MallItem _mallItem = ItemArr[i].GetComponent<MallItem>();
                // Only guild items carry Ig. The remaining count is updated for the item whose pos
                // matches the index.
                if (_mallItem.Ig != null && _mallItem.Ig.pos == param_dic["index"])
                {
                    _mallItem.mLimitNum = param_dic["num"];
                }
            }
        }
    }
    /// <summary>
    /// Ends the load started in RecieveCommmessage: the loading indicator goes away and the grid
    /// appears.
    /// </summary>
    void ShowCommodityPanel()
    {
        _uiMsgRec.JiaZai.SetActive(false);
        CommodityTran.gameObject.SetActive(true);
    }

    


    void ShowCurrentPage()
    {
		// Button sprites are refreshed only when the page actually changed.
		if(currentPage != lastPage)
		{
			// The selected sprite goes on the button whose index equals currentPage, and every
			// other button gets the unselected sprite.
			for (int i = 0; i < buttonSp.Length; i++)
			{
				if (i == currentPage)
				{
					Guild.SelectButtonSprite(buttonSp[i]);
				}
				else
				{
					Guild.UnSelectButtonSprite(buttonSp[i]);
				}
			}
            Invoke("SetScrollBar", 0.8f);
		}
        
    }

    /// <summary>
    /// Fills the buy panel for the selected good. In guild mode a limit of 0 starts the count at 0,
    /// and a limit under 99 becomes the slider maximum. Example: limit 5 gives count 1 and slider
    /// 1/5 = 0.2.
    /// </summary>
    void SetBuyPanelMess(string name, int price)
    {
        int _buyNum = 1;
        int _buyMaxNum = 99;
        if (DisplayMap.mMallState == 2)
        {
            if (BuyLimitCount <= 0)
            {
                _buyNum = 0;
            }
            if (BuyLimitCount < _buyMaxNum)
            {
                _buyMaxNum = BuyLimitCount;
            }
        }
        else
        {
            // Only the last digit of Price_Type picks the currency here and in SureButton_Click: 1
            // and 2 show the yuanbao icon, 0 and 3 the gold icon, and 2 or 3 also show the bound
            // lock.
            if (HandlePriceType(Price_Type, 1) == 1 || HandlePriceType(Price_Type, 1) == 2)
            {
                mPriceTypeSp.spriteName = "yuanbao";
                mPriceTypeSp.MakePixelPerfect();
            }
            else if (HandlePriceType(Price_Type, 1) == 0 || HandlePriceType(Price_Type, 1) == 3)
            {
                mPriceTypeSp.spriteName = "jinbi";
                mPriceTypeSp.MakePixelPerfect();
            }
            if (HandlePriceType(Price_Type, 1) == 2 || HandlePriceType(Price_Type, 1) == 3)
            {
                mBuySuo.SetActive(true);
            }
            else
            {
                mBuySuo.SetActive(false);
            }
        }
        if (_buyMaxNum == 0)
        {
            mSlider.value = 0;
        }
        else
        {
            mSlider.value = (float)_buyNum / _buyMaxNum;
        }
        buyLabel[0].text = name;
        buyLabel[1].text = _buyNum.ToString();
        buyLabel[2].text = buyLabel[3].text = price.ToString();
		
		// The icon and effect are copied from the first built item whose name equals the Name
		// field. The name argument is used only for the label.
		foreach(MallItem _mallItem in mallArr)
		{
			if(_mallItem.Name == Name)
			{
				mBuyIcon.mainTexture = _mallItem.tex.mainTexture;

                ItemEffect.atlas = _mallItem.mEffectSP.atlas;

                EquipUtil.AddItemEffect(ItemEffect, _mallItem.getEffectColor(), null);
                break;
			}
		}
        
        // The guild shop shows the contribution icon and no lock, whatever the price type gave
        // above.
        if (mGuildShopUI.activeSelf)
        {
            mPriceTypeSp.spriteName = "gongxiandu";
            mPriceTypeSp.MakePixelPerfect();
            mBuySuo.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the intro panel for a clicked item. The good is found by comparing item names with
    /// description names, so the values come from the last good whose name matches.
    /// </summary>
    void SetShowPanelPos(GameObject go)
    {
        MallItem _mallItem = go.GetComponent<MallItem>();
        Name = _mallItem.Name;
		currentMat = _mallItem.tex.material;
        // This repeats the lookup by item name. If two goods share a name, the last one wins.
        // ShowItemPanel must end non-null or the repositioning below fails.
        for (int i = 0; i < GoodArr.Count; i++)
        {
            InterGoods iG = GoodArr[i];
			lock(Global.mInterClient.mItemDesp2)
			{
				if (Global.mInterClient.mItemDesp2.ContainsKey(iG.type_id) && Global.mInterClient.mItemDesp2[iG.type_id].mName.ToString() == Name)
				{
					Price = iG.price;
					Price_Type = iG.price_type;
					Pos = iG.pos;
					Good_ID = iG.good_id;
					Type_ID = iG.type_id;
                    BuyLimitCount = iG.limit_param;
                    InterItemDef itemdef = Global.mInterClient.mItemDesp2[iG.type_id];
                    InterItem mItem = new InterItem
                    {
                        mTypeID = itemdef.mTypeID,
                        mDuraMax = itemdef.mDurationMax,
                        mDuration = itemdef.mDurationMax
                    };
					string mItemDesp = string.Empty;
					string mItemTips = TipStringHander(mItemDesp);
					
					
					
					if(ShowItemPanel != null)
					{
						Destroy(ShowItemPanel);
						ShowItemPanel = null;
					}
					
					// The panel is parented under showPanel[0], which the close paths hide.
					ShowItemPanel = Instantiate(ShowItemPref);
					sp = ShowItemPanel.GetComponent<ShowPanel>();
					ShowItemPanel.transform.parent = showPanel[0].transform;
					ShowItemPanel.transform.localPosition = 
						new Vector3(250f, TopAnchor.transform.localPosition.y - sp.bgSprite.transform.localPosition.y, 0);
					ShowItemPanel.transform.localScale = Vector3.one;
						
					
					// The first UILabel and the first UITexture in the panel's children receive
					// the tip text and the item's material.
					UILabel tipLabel = ShowItemPanel.GetComponentInChildren<UILabel>();
					tipLabel.text = mItemTips;

                    UITexture tipTexture = ShowItemPanel.GetComponentInChildren<UITexture>();
                    tipTexture.material = currentMat;
				}
			}
        }





        // showPanel[0] is moved to world x and y of 0 and keeps its z. The panel's y is the top
        // anchor's y minus its background sprite's local y, which places the sprite level with the
        // anchor.
        showPanel[0].transform.position = new Vector3(0, 0, showPanel[0].transform.position.z);
        ShowItemPanel.transform.localPosition = new Vector3(-278.4f, TopAnchor.transform.localPosition.y - sp.bgSprite.transform.localPosition.y, 0);
        return;
    }
    string AddPrice(string text, int price, int priceType)
    {
        string PriceText = string.Empty;
        if (priceType == 1)
        {
            PriceText = "<br><br>[fedc33]单价：" + price.ToString() + " 元宝[-]";
        }
        else if (priceType == 2)
        {
            PriceText = "<br><br>[fedc33]单价：" + price.ToString() + " 绑定元宝[-]";
        }
        return text +PriceText;
    }

    void OtherClick()
    {

    }
    void GetvCoin()
    {
        // Asks the client for fresh balances. Update shows them on the next frame after they
        // change.
        Global.mInterClient.FreshVcoin();
    }
    void RechargevCoin()
    {
        // Asks the UI receiver, through its "uiToui" message, to open the charge panel.
        InterSource.Msgparam ms = new InterSource.Msgparam();
        ms.msgType = UIMsgEumn.Open_ChargePanel;
        Global.mUIReceive.SendMessage("uiToui", ms);
    }
    /// <summary>
    /// Swaps the intro panel for the buy panel. The good's fields must already be set, because
    /// SetBuyPanelMess reads Name and Price at once. Setting isShowBuying starts the count handling
    /// in Update.
    /// </summary>
    void BuyButton_Click()
    {
        showPanel[0].SetActive(false);
        currentMat = null;
        showPanel[1].SetActive(true);
        SetBuyPanelMess(Name, Price);
        isShowIntro = false;
        isShowBuying = true;
        outsideClickCount = 0;
    }
	public void BuyButtonClick(GameObject go)
	{
		// The clicked object is a child of the item, so the MallItem is read from its parent.
		MallItem _mallItem = go.transform.parent.GetComponent<MallItem>();
        Name = _mallItem.Name;
		currentMat = _mallItem.tex.material;
        for(int i = 0; i < GoodArr.Count; i++)
		{
			InterGoods iG = GoodArr[i];
			lock(Global.mInterClient.mItemDesp2)
			{
                if (Global.mInterClient.mItemDesp2.ContainsKey(iG.type_id) && Global.mInterClient.mItemDesp2[iG.type_id].mName.ToString() == Name)
                {
                    Price = iG.price;
                    Price_Type = iG.price_type;
                    Pos = iG.pos;
                    Good_ID = iG.good_id;
                    Type_ID = iG.type_id;
                    // The purchase limit comes from the clicked item, which UpdateGuildData keeps
                    // current, rather than from the static goods data.
                    BuyLimitCount = _mallItem.mLimitNum;
				}
			}
        }
        BuyButton_Click();
    }
    /// <summary>
    /// Guild purchases skip the balance check and send only the position and count. Other purchases
    /// are checked against the balance named by the last digit of Price_Type before NpcBuy is sent.
    /// A digit outside 0 to 3 matches no branch, so nothing is sent. The buy panel closes and the
    /// input resets whether or not the purchase went ahead.
    /// </summary>
    void SureButton_Click()
    {
        if (DisplayMap.mMallState == 2)
        {
            Global.mInterClient.GuildBuy(0, Pos, count);
        }
        else if (HandlePriceType(Price_Type, 1) == 2)
        {
            // Price * count is int multiplication. The count is kept at no more than BuyLimitCount
            // (99 by default), which keeps this product small for ordinary prices.
            if (Global.mInterClient.mMainCharacter.mVCoinBind >= (Price * count))
            {
                // The purchase sends the shop, page, position, good id, type id and count that the
                // click stored.
                Global.mInterClient.NpcBuy(shopID, Good_Page, Pos, Good_ID, Type_ID, count);
            }
            else
            {
                string content = "您当前绑定元宝不足，请充值！";
                InterSource.Msgparam ms = new InterSource.Msgparam();
                // When the balance is short, the text goes to the UI receiver as a message of type
                // 4872 and nothing is bought.
                ms.msgType = 4872;
                ms.param = content;
                Global.mUIReceive.SendMessage("uiToui", ms);
            }
        }
        else if (HandlePriceType(Price_Type, 1) == 1)
        {
            if (Global.mInterClient.mMainCharacter.mVCoin >= (Price * count))
            {
                Global.mInterClient.NpcBuy(shopID, Good_Page, Pos, Good_ID, Type_ID, count);
            }
            else
            {
                string content = "您当前元宝不足，请充值！";
                InterSource.Msgparam ms = new InterSource.Msgparam();
                ms.msgType = 4872;
                ms.param = content;
                Global.mUIReceive.SendMessage("uiToui", ms);
            }
        }
        else if (HandlePriceType(Price_Type, 1) == 0)
        {
            // The main character is cast to InterGhost to read mGameMoney. A character of another
            // type makes this cast throw.
            if (((InterGhost)Global.mInterClient.mMainCharacter).mGameMoney >= (Price * count))
            {
                Global.mInterClient.NpcBuy(shopID, Good_Page, Pos, Good_ID, Type_ID, count);
            }
            else
            {
                string content = "金币不足，购买失败！";
                InterSource.Msgparam ms = new InterSource.Msgparam();
                ms.msgType = 4872;
                ms.param = content;
                Global.mUIReceive.SendMessage("uiToui", ms);
            }
        }
        else if (HandlePriceType(Price_Type, 1) == 3)
        {
            if (Global.mInterClient.mMainCharacter.mGameMoneyBind >= (Price * count))
            {
                Global.mInterClient.NpcBuy(shopID, Good_Page, Pos, Good_ID, Type_ID, count);
            }
            else
            {
                string content = "绑定金币不足，购买失败！";
                InterSource.Msgparam ms = new InterSource.Msgparam();
                ms.msgType = 4872;
                ms.param = content;
                Global.mUIReceive.SendMessage("uiToui", ms);
            }
        }
        isShowBuying = false;
        showPanel[1].SetActive(false);
        InputNumClear();
    }
    /// <summary>
    /// Resets the count input's value to "1" so the next buy panel does not start from the old
    /// count.
    /// </summary>
    void InputNumClear()
    {
        mInputNum.value = "1";
    }
    /// <summary>
    /// Closes the buy panel without buying and resets the count input.
    /// </summary>
    void CancleButton_Click()
    {
        isShowBuying = false;
        showPanel[1].SetActive(false);
        InputNumClear();
    }
    /// <summary>
    /// 查看装备详细信息
    /// </summary>
    /// <param name="go"></param>
    void Commodity(GameObject go)
    {
        if (go != null)
        {
            // Shows the tip for the item by its name. A null object or an object without MallItem
            // does nothing.
            MallItem mi = go.GetComponent<MallItem>();
            if (mi != null)
            {
                _xmlDataParse.ShowItemTips(mi.Name);
            }
        }
    }

    void ItemInfo(GameObject go)
    {

        if (go != null)
        {
            // Reads the item name from a child named "5_Name" and shows that item's tip. If the
            // child is missing, nothing happens.
            Transform tran = go.transform.FindChild("5_Name");
            if (tran != null)
            {
                UILabel lab = tran.gameObject.GetComponent<UILabel>();
                _xmlDataParse.ShowItemTips(lab.text);
            }
        }
    }

    /// <summary>
    /// Submitting the count input sets its label back to "1".
    /// </summary>
    void OnSubmit()
    {
        countInput.label.text = "1";
    }
    /// <summary>
    /// Each tab requests a different store list id (0,3,5,4,1,6) and ignores clicks on the page
    /// already shown.
    /// </summary>
    void HotButton_Click()
    {
        if (currentPage == 0)
        {
            return;
        }
        // Only the list request goes out here, and the grid is left untouched. lastPage is stored
        // before currentPage changes, so ShowCurrentPage sees the switch and updates the buttons.
        Global.mInterClient.VcoinShopList(0, 0);
        lastPage = currentPage;
        currentPage = 0;
        ShowCurrentPage();
    }
    void ExperienceButton_Click()
    {
        if (currentPage == 1)
        {
            return;
        }
        Global.mInterClient.VcoinShopList(3, 0);
        lastPage = currentPage;
        currentPage = 1;
        ShowCurrentPage();
    }
    void DrugButton_Click()
    {
        if (currentPage == 2)
        {
            return;
        }
        Global.mInterClient.VcoinShopList(5, 0);
        lastPage = currentPage;
        currentPage = 2;
        ShowCurrentPage();
    }
    void GroceriesButton_Click()
    {
        if (currentPage == 3)
        {
            return;
        }
        Global.mInterClient.VcoinShopList(4, 0);
        lastPage = currentPage;
        currentPage = 3;
        ShowCurrentPage();
    }
    void BoundMallButton_Click()
    {
        if (currentPage == 4)
        {
            return;
        }
        Global.mInterClient.VcoinShopList(1, 0);
        lastPage = currentPage;
        currentPage = 4;
        ShowCurrentPage();
    }
    void StrongerButton_Click()
    {
        if (currentPage == 5)
        {
            return;
        }
        Global.mInterClient.VcoinShopList(6, 0);
        lastPage = currentPage;
        currentPage = 5;
        ShowCurrentPage();
    }
    void Vip_Click()
    {
        // Opens the VIP window through the UI receiver. The window carries a rollback message of
        // type 17411 built by GetRollBackMessage.
        FullShieldWindowMsg msg = new FullShieldWindowMsg("VIP福利", null, null);
        msg.messageRollBack = GetRollBackMessage();
        InterSource.Msgparam param1 = new InterSource.Msgparam(1, 0, msg);
        Global.mUIReceive.SendMessage("uiToui", param1);
    }
    InterSource.Msgparam GetRollBackMessage()
    {
        InterSource.Msgparam param = new InterSource.Msgparam()
        {
            msgType = 17411
        };
        return param;
    }
    void SQSJ_Click()
    {
    }
    /// <summary>
    /// Plays the close sound and loads the clip the first time. This method does not hide or
    /// destroy the window.
    /// </summary>
    public void CloseButton_Click()
    {
        if (_xmlDataParse != null && _xmlDataParse.mNpcTalkSound != null)
        {
            NpcTalkSound NTS = _xmlDataParse.mNpcTalkSound.GetComponent<NpcTalkSound>();
            if (NTS != null)
            {
                AudioSource audioSource = NTS.GetComponent<AudioSource>();
                if (audioSource != null)
                {
                    audioSource.volume = 1f;
                    if (NTS.closemall == null)
                    {
                        NTS.closemall = Resources.Load("Audio/tulongaudio/closemall", typeof(AudioClip)) as AudioClip;
                    }
                    NTS.PlaySound("closemall");
                }
            }
        }
    }
    /// <summary>
    /// Raises the count by one up to BuyLimitCount and moves the slider to match. Example: limit 5
    /// and label "5" stays 5 with the slider at 1. Text that is not a number counts as 0.
    /// </summary>
    void Plus()
    {
        int buyNum = 0;
        int.TryParse(buyLabel[1].text, out buyNum);
        // Plus stops at BuyLimitCount. Minus stops at 1.
        if (buyNum < BuyLimitCount)
        {
            buyNum++;
        }
        if (BuyLimitCount == 0)
        {
            mSlider.value = 0;
        }
        else
        {
            mSlider.value = (float)buyNum / BuyLimitCount;
        }
        buyLabel[1].text = buyNum.ToString();
    }
    /// <summary>
    /// Lowers the count by one but not below 1. A label of 0 stays 0 here, and Update raises it to
    /// 1 on the next frame when a limit exists.
    /// </summary>
    void Minus()
    {
        int buyNum = 0;
        int.TryParse(buyLabel[1].text, out buyNum);
        if (buyNum > 1)
        {
            buyNum--;
        }
        if (BuyLimitCount == 0)
        {
            mSlider.value = 0;
        }
        else
        {
            mSlider.value = (float)buyNum / BuyLimitCount;
        }
        buyLabel[1].text = buyNum.ToString();
    }
    public void OnSliderChange()
    {
        // The 0.9 tolerance rounds up only values just below a whole number. Example: with limit
        // 10 a slider at 0.299 gives 2.99, which counts as 3, while 0.25 gives 2.5, which stays 2.
        float cCount = mSlider.value * BuyLimitCount;
        int Count = (int)(mSlider.value * BuyLimitCount);
        if (cCount - Count > 0.9f)
        {
            Count++;
        }
        // The result is clamped to 1..BuyLimitCount and the slider is then snapped to the matching
        // fraction, so the handle always rests on a whole count. When the limit is 0 the count
        // still shows 1.
        if (Count < 1)
        {
            Count = 1;
        }
        else if (Count > BuyLimitCount)
        {
            Count = BuyLimitCount;
        }
        if (BuyLimitCount == 0)
        {
            mSlider.value = 0;
        }
        else
        {
            mSlider.value = (float)Count / BuyLimitCount;
        }
        buyLabel[1].text = Count.ToString();

    }
    /// <summary>
    /// Selects the item list container, frame sizes and visible sub-UI for each mall state. It must
    /// run before OpenMall lays out the background from these sizes.
    /// </summary>
    public void SetMallUI()
    {
        // Each case picks the item container, the frame sizes and the arrow x for one state. Case
        // 1 keeps the title sprite name it already had. Other state values change nothing.
        switch (DisplayMap.mMallState)
        {
            case 0:
                mItemListX = -114;
                mTitleSp.spriteName = "shangcheng_bt";
                mTitleSp.MakePixelPerfect();
                CommodityTran = mMallItemList;
                width = 1114;
                height = 690;
                innerBGHeight = 500;
                innerBGWidth = 1070;
                innerToTop = 35;
                innerHuawenLTToLeft = 230;
                innerHuawenLRToLeft = 230;
                mShowBgState = 0;
                mNpcShopUI.SetActive(false);
                mGuildShopUI.SetActive(false);
                mMallUI.SetActive(true);
                mJiantouShang.transform.localPosition = new Vector3(94, mJiantouShang.transform.localPosition.y, mJiantouShang.transform.localPosition.z);
                mJiantouXia.transform.localPosition = new Vector3(94, mJiantouXia.transform.localPosition.y, mJiantouXia.transform.localPosition.z);
                break;
            case 1:
                mItemListX = -210;
                CommodityTran = mNpcShopItemList;
                mTitleSp.MakePixelPerfect();
                width = 914;
                height = 690;
                innerBGHeight = 500;
                innerBGWidth = 870;
                innerToTop = 35;
                innerHuawenLTToLeft = 5;
                innerHuawenLRToLeft = 5;
                mShowBgState = 1;
                mMallUI.SetActive(false);
                mGuildShopUI.SetActive(false);
                mNpcShopUI.SetActive(true);
                mJiantouShang.transform.localPosition = new Vector3(0, mJiantouShang.transform.localPosition.y, mJiantouShang.transform.localPosition.z);
                mJiantouXia.transform.localPosition = new Vector3(0, mJiantouXia.transform.localPosition.y, mJiantouXia.transform.localPosition.z);
                break;
            case 2:
                mItemListX = -210;
                mTitleSp.spriteName = "gonghuishangdian";
                mTitleSp.MakePixelPerfect();
                CommodityTran = mGuildShopItemList;
                width = 914;
                height = 690;
                innerBGHeight = 500;
                innerBGWidth = 870;
                innerToTop = 35;
                innerHuawenLTToLeft = 5;
                innerHuawenLRToLeft = 5;
                mShowBgState = 1;
                mMallUI.SetActive(false);
                mNpcShopUI.SetActive(false);
                mGuildShopUI.SetActive(true);
                mJiantouShang.transform.localPosition = new Vector3(0, mJiantouShang.transform.localPosition.y, mJiantouShang.transform.localPosition.z);
                mJiantouXia.transform.localPosition = new Vector3(0, mJiantouXia.transform.localPosition.y, mJiantouXia.transform.localPosition.z);
                break;
        }
    }
    public void OpenMall()
    {
        SetMallUI();
        // Fixed ornament size, used to inset the four corner ornaments from the frame corners.
        int huawenW = 34;
        int huawenH = 62;
        mInnerBgTran.localPosition = new Vector3(mInnerBgTran.localPosition.x, innerToTop);
        // The inner frame pieces are laid out around the centre. Half sizes use int division, for
        // example 1070 / 2 = 535.
        mInnerBg[0].localPosition = new Vector3(-(innerBGWidth / 2), (innerBGHeight / 2), -1);
        mInnerBg[1].localPosition = new Vector3(0, (innerBGHeight / 2), 0);
        mInnerBg[1].gameObject.GetComponent<UISprite>().MakePixelPerfect();
        mInnerBg[1].gameObject.GetComponent<UISprite>().width = innerBGWidth - 20;
        mInnerBg[2].localPosition = new Vector3((innerBGWidth / 2), (innerBGHeight / 2), -1);
        mInnerBg[3].localPosition = new Vector3(-(innerBGWidth / 2), (innerBGHeight / 2) - 5, 0);
        mInnerBg[3].gameObject.GetComponent<UISprite>().MakePixelPerfect();
        mInnerBg[3].gameObject.GetComponent<UISprite>().height = innerBGHeight - 20;
        mInnerBg[4].localPosition = new Vector3((innerBGWidth / 2), (innerBGHeight / 2) - 5, 0);
        mInnerBg[4].gameObject.GetComponent<UISprite>().MakePixelPerfect();
        mInnerBg[4].gameObject.GetComponent<UISprite>().height = innerBGHeight - 20;
        mInnerBg[5].localPosition = new Vector3(-(innerBGWidth / 2), -(innerBGHeight / 2), -1);
        mInnerBg[6].localPosition = new Vector3(0, -(innerBGHeight / 2), 0);
        mInnerBg[6].gameObject.GetComponent<UISprite>().MakePixelPerfect();
        mInnerBg[6].gameObject.GetComponent<UISprite>().width = innerBGWidth - 20;
        mInnerBg[7].localPosition = new Vector3((innerBGWidth / 2), -(innerBGHeight / 2), -1);
        mInnerBg[8].localPosition = new Vector3(-(innerBGWidth / 2) + 2, (innerBGHeight / 2) - 2, 0);
        mInnerBg[8].gameObject.GetComponent<UITexture>().width = innerBGWidth - 4;
        mInnerBg[8].gameObject.GetComponent<UITexture>().height = innerBGHeight - 4;
        // Example for state 0 (inner width 1070, height 500): mInnerBg[0] sits at (-535, 250), so
        // the first ornament lands at x = -535 + 5 + 230 + 17 = -283 and y = 250 - 31 - 9 = 210.
        mHuawenList[0].localPosition = new Vector3(mInnerBg[0].localPosition.x + 5 + innerHuawenLTToLeft + huawenW / 2, mInnerBg[0].localPosition.y - huawenH / 2 - 9, -1);
        mHuawenList[1].localPosition = new Vector3(mInnerBg[2].localPosition.x - 9 - huawenW / 2, mInnerBg[2].localPosition.y - huawenH / 2 - 8, -1);
        mHuawenList[2].localPosition = new Vector3(mInnerBg[5].localPosition.x + 5 + innerHuawenLRToLeft + huawenW / 2, mInnerBg[5].localPosition.y + huawenH / 2 + 9, -1);
        mHuawenList[3].localPosition = new Vector3(mInnerBg[7].localPosition.x - 9 - huawenW / 2, mInnerBg[7].localPosition.y + huawenH / 2 + 9, -1);

        // The outer frame uses the same pattern as the inner one, built from width and height. In
        // state 0 the corners sit at x = ±557 and y = ±345.
        mOutBg[0].localPosition = new Vector3(-(width / 2), (height / 2), -1);
        mOutBg[1].localPosition = new Vector3(0, (height / 2), 0);
        mOutBg[1].gameObject.GetComponent<UISprite>().MakePixelPerfect();
        mOutBg[1].gameObject.GetComponent<UISprite>().width = width - 20;
        mOutBg[2].localPosition = new Vector3((width / 2), (height / 2), -1);
        mOutBg[3].localPosition = new Vector3(-(width / 2), (height / 2) - 5, 0);
        mOutBg[3].gameObject.GetComponent<UISprite>().MakePixelPerfect();
        mOutBg[3].gameObject.GetComponent<UISprite>().height = height - 20;
        mOutBg[4].localPosition = new Vector3((width / 2), (height / 2) - 5, 0);
        mOutBg[4].gameObject.GetComponent<UISprite>().MakePixelPerfect();
        mOutBg[4].gameObject.GetComponent<UISprite>().height = height - 20;
        mOutBg[5].localPosition = new Vector3(-(width / 2) + 8, -(height / 2), -1);
        mOutBg[6].localPosition = new Vector3(0, -(height / 2), 0);
        mOutBg[6].gameObject.GetComponent<UISprite>().MakePixelPerfect();
        mOutBg[6].gameObject.GetComponent<UISprite>().width = width - 30;
        mOutBg[7].localPosition = new Vector3((width / 2) - 8, -(height / 2), -1);
        mOutBg[8].localPosition = new Vector3(-(width / 2) + 15, (height / 2) - 2, 0);
        mOutBg[8].gameObject.GetComponent<UITexture>().width = width - 30;
        mOutBg[8].gameObject.GetComponent<UITexture>().height = height - 4;
        // Ornaments 9 and 10 are placed relative to the top edge and the top-right corner computed
        // just above, so they must come after them.
        mOutBg[9].localPosition = new Vector3(mOutBg[1].localPosition.x, mOutBg[1].localPosition.y + 25, -1);
        mOutBg[10].localPosition = new Vector3(mOutBg[2].localPosition.x - 20, mOutBg[2].localPosition.y - 5, -1);

        // State 0 is the wide mall (1114 wide). NPC and guild states use 914 wide, so ornament 11
        // moves in and shrinks to 0.81.
        if (mShowBgState == 0)
        {
            mOutBg[11].localPosition = new Vector3(-498, mOutBg[11].localPosition.y, mOutBg[11].localPosition.z);
            mOutBg[11].localScale = new Vector3(1, mOutBg[11].localScale.y, mOutBg[11].localScale.z);
        }
        else if (mShowBgState == 1)
        {
            mOutBg[11].localPosition = new Vector3(-402, mOutBg[11].localPosition.y, mOutBg[11].localPosition.z);
            mOutBg[11].localScale = new Vector3(0.81f, mOutBg[11].localScale.y, mOutBg[11].localScale.z);
        }
        AppStoreTip.SetActive(false);
    }

    /// <summary>
    /// Sums the repair cost of damaged equipment in the listed slots (the negative equip positions,
    /// plus 0..99) into RepairNum. Items whose type is neither equipment nor magic equipment are
    /// skipped.
    /// </summary>
    public void ShowRepairPanel()
    {
        // The total is rebuilt from zero every time, and the item table stays locked while it is
        // read.
        RepairNum = 0;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (object o in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                InterItem it = (InterItem)o;
                if (it != null)
                {
                    if (it.mDuration < it.mDuraMax)
                    {
                        if (it.mPosition == -4 ||
                        it.mPosition == -6 ||
                        it.mPosition == -8 ||
                        it.mPosition == -10 ||
        it.mPosition == -11 ||
        it.mPosition == -12 ||
        it.mPosition == -13 ||
        it.mPosition == -14 ||
        it.mPosition == -16 ||
        it.mPosition == -18 ||
        it.mPosition == -20 ||
        it.mPosition == -22 ||
        it.mPosition == -62 ||
                        it.mPosition >= 0 &&
                         it.mPosition < 100)
                        {
                            int num = 0;
                            // The definition lookup runs before the type filter, so any damaged
                            // item in a listed slot needs an entry in mItemDesp2, or the lookup
                            // throws.
                            InterItemDef itemdef = Global.mInterClient.mItemDesp2[it.mTypeID];
                            if (!InterItemDef.IsEquipment(it.mTypeID) && !InterItemDef.IsMagicEquipment(it.mTypeID))
                            {
                                continue;
                            }
                            if (it.mDuraMax > 0)
                            {
                                // num is the resale value left in proportion to the remaining
                                // durability, based on one third of the listed price. Example:
                                // price 300, duration 40 of 100 gives num = 100 * 40 / 100 = 40.
                                num = (itemdef.mPrice / 3) * it.mDuration / it.mDuraMax;
                            }
                            // When the remaining value rounds down to zero, or the max durability
                            // is 0, the full third of the price is charged.
                            if (num <= 0)
                            {
                                RepairNum += itemdef.mPrice / 3;
                            }
                            else if (it.mDuration > 0)
                            {
                                // Cost is num scaled by the missing over the remaining durability.
                                // Continuing the example: 40 * 60 / 40 = 60. The it.mDuration > 0
                                // check prevents a divide by zero.
                                RepairNum += Mathf.RoundToInt(((float)num * (it.mDuraMax - it.mDuration)) / it.mDuration);
                            }
                        }
                    }
                }
            }
        }
        // Totals under 5 are treated as nothing to repair, and no confirm window opens.
        if (RepairNum < 5)
        {
            Global.Alert("您的装备不需要修理");
            return;
        }
        // Confirming calls Repair(bool) with the user's choice. The total shown is the RepairNum
        // just computed.
        _uiMsgRec.confirmWindow.Init("修理全身装备需要    " + RepairNum + "    绑定金币",
            new ConfirmWindow.OKorCancle(Repair), null, "一键修理", "确  定", "取  消");
    }
    /// <summary>
    /// Set by ShowRepairPanel and read by Repair, so Repair checks the total that the confirm
    /// window showed.
    /// </summary>
    int RepairNum = 0;
    /// <summary>
    /// Cancelling the confirm window does nothing. Confirming runs Repair().
    /// </summary>
    public void Repair(bool confirm)
    {
        if (confirm)
        {
            Repair();
        }
    }
    public void Repair()
    {
        // The confirm text names bound gold, but this check compares RepairNum against mGameMoney.
        if (((InterGhost)Global.mInterClient.mMainCharacter).mGameMoney < RepairNum)
        {
            Global.Alert("金币不足!");
            return;
        }
        // The repair request sends the stored shopID, and the repair panel is then hidden.
        Global.mInterClient.NpcRepair(shopID, 0, 0, 4);
        mRepairPanel.SetActive(false);
    }
    public void CancelRepair()
    {
        mRepairPanel.SetActive(false);
    }
    /// <summary>
    /// Plays the shared open and close sound for button presses.
    /// </summary>
    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
    /// <summary>
    /// Returns the decimal digit at the given position counted from the right, so with
    /// rightPosition 1 it is the last digit. Example: priceType 1203 with rightPosition 1 gives 3,
    /// with rightPosition 2 gives 0. A number with fewer digits than rightPosition yields 0, and a
    /// negative number would make int.Parse fail on the '-' sign.
    /// </summary>
    public static int HandlePriceType(int priceType, int rightPosition)
    {
        string price = priceType.ToString();
        if (price.Length >= rightPosition)
        {
            return int.Parse(price[price.Length - rightPosition].ToString());
        }
        else return 0;

    }

}
