/*
 * Fills one pop-up notice from one of two inputs: an XML string that announces a new function, or
 * an AchieveParam that describes an achievement reward. The XML path reads a label and an icon
 * name from a NewFunction/Function node. It maps that name through fixed dictionaries to a sprite
 * in one of two atlases and scales the sprite to an 84-pixel box. The achievement path fills two
 * labels and spawns one reward item, whose icon is fetched once its item description exists.
 * NewFunctionNoticeController calls ParseXml, reads Key to drop duplicates, and receives the
 * notice back through Close to animate it away.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AFEngine;

public class NewFunctionNotice : MonoBehaviour
{
    public ClickPanelItems clickPanelItems;
    /// <summary>
    /// ICON_WIDTH and ICON_HEIGHT are the target sizes set by ScaleBaseOnWidth and
    /// ScaleBaseOnHeight; the other side follows from the aspect ratio the sprite keeps.
    /// </summary>
    public const int ICON_WIDTH = 84;

    public const int ICON_HEIGHT = 84;

    public UIAtlas _ActivityAtlas;
    public UIAtlas _NewFunctionAtlas;

    public GameObject NoticeObj;
    public GameObject AchieveObj;

    public GameObject ItemObj;
    public Transform ItemTran;

    public UILabel Label1;

    public UILabel Label2;

    /// <summary>
    /// AchieveID stays 0 for XML notices. Close treats a positive value as an achievement tip, and
    /// OnAchieveChange compares incoming ids against it.
    /// </summary>
    private int AchieveID;

    /// <summary>
    /// Key identifies the notice for the controller's duplicate check: the icon name for XML
    /// notices, or the achievement id as text for achievement tips.
    /// </summary>
    public string Key { get; private set; }

    /// <summary>
    /// Each table maps a display name, as read from the XML name node, to a sprite name inside the
    /// matching atlas.
    /// </summary>
    Dictionary<string, string> _NewFunctionAtlasParam = new Dictionary<string, string>();

    Dictionary<string, string> _ActivityAtlasParam = new Dictionary<string, string>();

    Dictionary<string, string> _IconTextParam = new Dictionary<string, string>();


    void Awake()
    {
        NoticeObj.SetActive(false);
        AchieveObj.SetActive(false);
        // Fills the name-to-sprite tables before any ParseXml call can look them up.
        InitNewNoticeUIAtlas();
        InitActivityAtlas();
    }

    void OnEnable()
    {
        // Listens only while enabled; the achievement change carries the achievement id and its show flag.
        MsgDispatch.AddListener(InterMsg.InterMsgIds.NOTIFY_ACHIEVE_CHANGE, OnAchieveChange);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(InterMsg.InterMsgIds.NOTIFY_ACHIEVE_CHANGE, OnAchieveChange);
    }

    /// <summary>
    /// Never called, so _IconTextParam stays empty unless this is called, and SetIconText then does
    /// nothing. Calling it twice would throw on the duplicate keys.
    /// </summary>
    void InitIconText()
    {
        _IconTextParam.Add("技能", "jineng_zi");
        _IconTextParam.Add("锻造", "qianghua_zi");
        _IconTextParam.Add("公会", "gonghui_zi");
        _IconTextParam.Add("加入公会", "gonghui_zi");
        _IconTextParam.Add("坐骑", "Mount_zi");
        _IconTextParam.Add("排行", "paihang_zi");
        _IconTextParam.Add("元神", "yuanshen_zi");
        _IconTextParam.Add("翅膀", "chibang_zi");
        _IconTextParam.Add("勋章", "xunzhang_zi");
        _IconTextParam.Add("三足鼎立", "szdl_zi");
        _IconTextParam.Add("经验副本", "jyfb_zi");
        _IconTextParam.Add("降妖除魔", "xycm_zi");
        _IconTextParam.Add("BOSS挑战", "bosstz_zi");
        _IconTextParam.Add("神识之塔", "sszt_zi");
        _IconTextParam.Add("屠魔战场", "tmzc_zi");
        _IconTextParam.Add("混沌战场","hdzc_zi");
    }

    void InitNewNoticeUIAtlas()
    {
        _NewFunctionAtlasParam.Add("技能", "Skill");
        _NewFunctionAtlasParam.Add("锻造", "qianghua");
        _NewFunctionAtlasParam.Add("公会", "gonghui");
        // Two display names can map to one sprite, as here and the entry above.
        _NewFunctionAtlasParam.Add("加入公会", "gonghui");
        _NewFunctionAtlasParam.Add("坐骑", "Mount");
        _NewFunctionAtlasParam.Add("排行", "paihangbang");
        _NewFunctionAtlasParam.Add("元神", "yuanshen");
        _NewFunctionAtlasParam.Add("翅膀", "chibang");
        _NewFunctionAtlasParam.Add("勋章", "Medal");
        _NewFunctionAtlasParam.Add("三足鼎立", "szdl");
        _NewFunctionAtlasParam.Add("经验试炼", "jyfb");
        _NewFunctionAtlasParam.Add("降妖除魔", "xycm");
        _NewFunctionAtlasParam.Add("BOSS挑战", "bosstz");
        _NewFunctionAtlasParam.Add("神识之塔", "sszt");
        _NewFunctionAtlasParam.Add("屠魔战场", "tmzc");
        _NewFunctionAtlasParam.Add("一键出售", "sell");
        _NewFunctionAtlasParam.Add("混沌战场", "hdzc");
        _NewFunctionAtlasParam.Add("至尊VIP地图", "vdt");
        _NewFunctionAtlasParam.Add("坐骑圣地", "zqsd");
    }

    void InitActivityAtlas()
    {
        _ActivityAtlasParam.Add("在线奖励", "zxjl");
        _ActivityAtlasParam.Add("等级礼包", "djlb");
        _ActivityAtlasParam.Add("每日签到", "mrqd");
        _ActivityAtlasParam.Add("七日豪礼", "qrhl");
        _ActivityAtlasParam.Add("活跃度", "hyd");
        _ActivityAtlasParam.Add("聚宝八卦", "jbbg");
        _ActivityAtlasParam.Add("离线经验", "lxjy");
        _ActivityAtlasParam.Add("首充礼包", "sclb");
        _ActivityAtlasParam.Add("至尊会员", "zzhy");
        // Shares its sprite with the entry above.
        _ActivityAtlasParam.Add("VIP福利", "zzhy");
        _ActivityAtlasParam.Add("神器神甲", "sqsj");
        _ActivityAtlasParam.Add("珠光宝气", "zgbq");
        _ActivityAtlasParam.Add("百万富翁", "bwfw");
        _ActivityAtlasParam.Add("千万富翁", "qwfw");
        _ActivityAtlasParam.Add("七日充值", "qrczdl");
        _ActivityAtlasParam.Add("基金", "jj");
        _ActivityAtlasParam.Add("强化石礼包", "qhlb");
        _ActivityAtlasParam.Add("累计充值", "ljcz");
        _ActivityAtlasParam.Add("功勋挑战", "gxtz");
        _ActivityAtlasParam.Add("试炼之塔", "slzt");
        _ActivityAtlasParam.Add("天羽幻境", "tyhj");
    }

    /// <summary>
    /// Only a message for this notice's own achievement, with a showflag other than 1, closes the
    /// notice. Messages missing either key, or carrying another id, are ignored. param must be a
    /// Dictionary&lt;object, object&gt; whose id and showflag values are boxed ints, or the casts
    /// throw.
    /// </summary>
    void OnAchieveChange(object param)
    {
        if (param != null)
        {
            var dic = (Dictionary<object, object>)param;
            if (dic != null)
            {
                if (dic.ContainsKey("id") && dic.ContainsKey("showflag"))
                {
                    int id = (int)dic["id"];
                    int showflag = (int)dic["showflag"];
                    if (AchieveID == id)
                    {
                        if (showflag != 1)
                        {
                            Close();
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Returns this notice's own GameObject in every case, including a null param, another type, or
    /// XML that fails to parse. In those cases Key keeps whatever value it had, which is null on a
    /// fresh instance.
    /// </summary>
    public GameObject ParseXml(object param)
    {
        if (param != null)
        {
            if (param.GetType() == typeof(string))
            {
                NoticeObj.SetActive(true);
                string xml = (string)param;
                // Exceptions from InitData or InitObject are logged together with the raw XML
                // instead of reaching the controller; a lable node without a text attribute is one
                // such case.
                try
                {
                    // LoadXml returns null for malformed input, so that case is skipped without a
                    // log entry.
                    XmlDocument doc = LoadXml(xml);
                    if (doc != null)
                    {
                        ItemData data = InitData(doc);
                        Key = data.iconName;
                        InitObject(data);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message + "\n" + xml);
                }
            }
            else if (param.GetType() == typeof(AchieveParam))
            {
                AchieveObj.SetActive(true);
                AchieveParam data = (AchieveParam)param;
                AchieveID = data.mID;
                Key = AchieveID.ToString();

                Label1.text = data.mName;
                // Every "?/" sequence is removed from the achievement text before display.
                Label2.text = data.mAchieve.Replace("?/", string.Empty);

                // Only the first reward entry is shown, in the form typeId x count: "1001x5" gives
                // typeId 1001 and num 5. A part that does not parse leaves its value at 0.
                if (data.mItem.Count > 0 && !string.IsNullOrEmpty(data.mItem[0]))
                {
                    int typeId = 0;
                    int num = 0;
                    string[] parts = data.mItem[0].Split('x');
                    if (parts.Length > 0)
                    {
                        int.TryParse(parts[0], out typeId);
                        if (parts.Length > 1)
                        {
                            int.TryParse(parts[1], out num);
                        }
                    }

                    // The reward item is parented under ItemTran and reset to unit scale and zero
                    // local position, so it sits at the layout slot ItemTran defines.
                    GameObject item = Instantiate(ItemObj);
                    item.transform.parent = ItemTran;
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    SevenDayItem mItem = item.GetComponent<SevenDayItem>();
                    mItem.init(gameObject, int.MaxValue);
                    mItem.TypeID = typeId;
                    mItem.Num.text = num.ToString();
                    // The icon loads asynchronously; the coroutine keeps retrying until the item
                    // description is available.
                    StartCoroutine(GetItemTexture(mItem));
                }
            }
        }
        return gameObject;
    }

    /// <summary>
    /// Requests the achievement gift from the server, then closes the tip. Close only starts the
    /// close animation if no iTween component is present on this object.
    /// </summary>
    public void ClickButton()
    {
        Global.mInterClient.ReqAchGift(AchieveID);
        Close();
    }

    public void ButtonSound()
    { 
        Global.OpenCloseSound();
    }

    /// <summary>
    /// After the wait, one of two things happens. If the item description is missing, it is
    /// requested and the coroutine reschedules itself 0.5 seconds later, repeating until the
    /// description arrives or the item is destroyed. Otherwise the quality effect is set up and the
    /// icon download starts from data/i/&lt;icon id&gt;.png. The lock is held only for the check
    /// and setup, not across the wait.
    /// </summary>
    IEnumerator GetItemTexture(SevenDayItem mItem, float wait = 0.0f)
    {
        yield return new WaitForSeconds(wait);
        if (mItem != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
                {
                    Global.mInterClient.GetItemDesp(mItem.TypeID, string.Empty);
                    StartCoroutine(GetItemTexture(mItem, 0.5f));
                }
                else
                {
                    mItem.ItemEffect.atlas = Global.uiMsgReceive.Res_ItemEffect;
                    mItem.OpenEffect = true;
                    mItem.StartLoading = true;
                    int quality = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;
                    mItem.EffectColor = EquipUtil.GetEffectColor(quality);
                    // An empty colour string means the quality has no effect, so the effect is
                    // switched off again.
                    if (mItem.EffectColor.Equals(string.Empty))
                    {
                        mItem.OpenEffect = false;
                    }
                    string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);
                    string url = "data/i/" + IconID + ".png";
                    Global.netload.LoadData(url, LoadDone, mItem);
                }
            }
        }
    }

    /// <summary>
    /// Callback from Global.netload with the downloaded bytes and the SevenDayItem that was passed
    /// as the load parameter. A null download or a failed decode leaves the item's texture
    /// unchanged.
    /// </summary>
    private void LoadDone(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        if (bytes != null)
        {
            Texture2D t2d = Global.byte2texture(bytes);
            if (t2d != null)
            {
                SevenDayItem mItem = (SevenDayItem)param;
                mItem.ItemTex.mainTexture = t2d;
                t2d = null;
            }
            bytes = null;
        }
    }

    static void NewFunctionSpecialOpen(ItemData data)
    {
        if (data.iconName == "翅膀")
        {
        }
        else if (data.iconName == "勋章")
        {
        }
        else if (data.iconName == "坐骑")
        {
        }
    }

    /// <summary>
    /// Fills the label, icon and icon-text widgets of clickPanelItems. A name missing from a table
    /// leaves that widget unchanged.
    /// </summary>
    void InitObject(ItemData data)
    {
        SetLabel(clickPanelItems.label, data.label);
        SetSprite(clickPanelItems.icon, data.iconName);
        SetIconText(clickPanelItems.iconText, data.iconName);
    }

    void SetIconText(UISprite sprite, string iconName)
    {
        if (_IconTextParam.ContainsKey(iconName))
        {
            sprite.atlas = _NewFunctionAtlas;
            sprite.spriteName = _IconTextParam[iconName];
            // Passing false forces width-based sizing whatever the sprite's shape.
            ApplyWidthAndHeight(sprite, false);
        }
    }

    /// <summary>
    /// Both fields start as empty strings, so a document without the expected nodes yields an empty
    /// label and icon name rather than nulls. Only top-level NewFunction nodes are read, and a
    /// later one overwrites values from an earlier one.
    /// </summary>
    ItemData InitData(XmlDocument doc)
    {
        ItemData itemData = new ItemData();
        itemData.iconName = string.Empty;
        itemData.label = string.Empty;

        foreach (XmlNode node in doc.ChildNodes)
        {
            if (node.Name == "NewFunction")
            {
                InitOneFunction(ref itemData, node);
            }
        }
        return itemData;
    }

    /// <summary>
    /// Only the first child of NewFunction is examined, and it must be named Function. The label
    /// comes from the text attribute of a node spelled lable, and the icon name from the inner text
    /// of a name node. For example, &lt;NewFunction&gt;&lt;Function&gt;&lt;lable
    /// text="A"/&gt;&lt;name&gt;坐骑&lt;/name&gt;&lt;/Function&gt;&lt;/NewFunction&gt; gives label A
    /// and icon name 坐骑. An empty NewFunction element makes node null and throws, which ParseXml
    /// catches and logs.
    /// </summary>
    void InitOneFunction(ref ItemData data, XmlNode root)
    {
        XmlNode node = root.ChildNodes[0];
        if (node.Name == "Function")
        {
            foreach (XmlNode newNode in node.ChildNodes)
            {
                if (newNode.Name == "lable")
                {
                    data.label = newNode.Attributes["text"].Value;
                }
                if (newNode.Name == "name")
                {
                    data.iconName = newNode.InnerText;
                }
            }
        }
    }

    XmlDocument LoadXml(string xml)
    {
        XmlDocument doc = new XmlDocument();
        // Clearing XmlResolver stops the parser from resolving external resources such as DTDs or
        // external entities.
        doc.XmlResolver = null;
        try
        {
            doc.LoadXml(xml);
        }
        catch
        {
            // Any parse error is swallowed and reported as a null document.
            doc = null;
        }
        return doc;
    }

    void LoadPrefabs()
    {
        _ActivityAtlas = Resources.Load("ActivityIcon/ActivityIcon Atlas", typeof(UIAtlas)) as UIAtlas;
        _NewFunctionAtlas = Resources.Load("NewFunctionNotice/NewFunctionNotice Atlas", typeof(UIAtlas)) as UIAtlas;
    }

    void SetSprite(UISprite sprite, string spritename)
    {
        if (sprite != null)
        {
            SetSpriteByIcon(sprite, spritename);
        }
    }

    /// <summary>
    /// Both tables are checked in order, so a name present in both ends up with the activity-atlas
    /// sprite. A name in neither table leaves the sprite as it was.
    /// </summary>
    void SetSpriteByIcon(UISprite sprite, string icon)
    {
        if (_NewFunctionAtlasParam.ContainsKey(icon))
        {
            setAtlasAndSpriteName(sprite, _NewFunctionAtlas, _NewFunctionAtlasParam, icon);
        }
        if (_ActivityAtlasParam.ContainsKey(icon))
        {
            setAtlasAndSpriteName(sprite, _ActivityAtlas, _ActivityAtlasParam, icon);
        }
    }

    void setAtlasAndSpriteName(UISprite sprite, UIAtlas atlas, Dictionary<string, string> atlasParam, string icon)
    {
        sprite.atlas = atlas;
        sprite.spriteName = atlasParam[icon];
        ApplyWidthAndHeight(sprite);
    }

    /// <summary>
    /// MakePixelPerfect first resets the sprite to its native size. The longer side is then set to
    /// 84: a sprite 60 wide and 120 tall takes the height branch, and a square one takes the width
    /// branch.
    /// </summary>
    void ApplyWidthAndHeight(UISprite sprite, bool isPicture = true)
    {
        sprite.MakePixelPerfect();
        if (!isPicture)
        {
            //固定宽高适配
            ScaleBaseOnWidth(sprite);
            return;
        }
        if (sprite.height > sprite.width)
        {
            ScaleBaseOnHeight(sprite);
        }
        else
        {
            ScaleBaseOnWidth(sprite);
        }
    }

    static void ScaleBaseOnWidth(UISprite sprite)
    {
        sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        sprite.width = ICON_WIDTH;
    }

    static void ScaleBaseOnHeight(UISprite sprite)
    {
        sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        sprite.height = ICON_HEIGHT;
    }

    void SetLabel(UILabel label, string text)
    {
        label.text = text;
    }

    /// <summary>
    /// AchieveID &gt; 0 marks an achievement tip, so the controller removes it from the achievement
    /// stack instead of the function stack. While an iTween component is on the object, the call
    /// does nothing.
    /// </summary>
    public void Close()
    {
        if (gameObject.GetComponent<iTween>() == null)
        {
            if (AchieveID > 0)
            {
                NewFunctionNoticeController.Instance.CloseTween(gameObject, true);
            }
            else
            {
                NewFunctionNoticeController.Instance.CloseTween(gameObject);
            }
        }
    }	
}
