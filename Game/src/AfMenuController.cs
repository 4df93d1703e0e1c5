/*
 * Builds and lays out a vertical column of menu buttons from a parsed menu definition. It also
 * keeps the window's title label, frame pieces and close behaviour in step with the shown content.
 * Show (or ShowBg) first destroys the old buttons, then initMenu instantiates one prefab per item,
 * attaches a MenuInfo back-reference to this controller and stacks each button below the previous
 * one. When a button is clicked, its MenuInfo calls ClickHandler, which retitles the window, moves
 * the selection highlight and forwards the item name to afFullShield. Reshape separately
 * repositions the frame sprites around afFullShield's size. A static Instance set in Start lets
 * other code change the title without a reference.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AfMenuController : MonoBehaviour
{
    public GameObject leftTop;
    public GameObject rightTop;
    public GameObject leftDown;
    public GameObject rightDown;

    public UISprite top;
    public UISprite down;
    public UISprite right;
    public UISprite left;
    public UISprite top2;
    public UISprite hengfuLeft;
    public UISprite hengfuRight;
    public GameObject closeBtn;
    public GameObject huawen2Left;
    public GameObject huawen2Right;

    public UISprite di;
    public ItemSize itemSize;
    public GameObject itemPref;
    public GameObject items;
    public UILabel titleLbl;
    public GameObject listBorader;
    public AfWindow afFullShield;
    public GameObject closeBtnSprite;
    public GameObject ScrollPref;

    /// <summary>
    /// Layout variant remembered from the last Show call; ChangeButtonSelect passes it to
    /// ButtonSelect so later selections match the initial one.
    /// </summary>
    public int type;

    //目录按钮
    private List<GameObject> _itemList = new List<GameObject>();
    /// <summary>
    /// Assigned only in Start, so the static title helpers below need Start to have run first.
    /// </summary>
    private static AfMenuController Instance;
    /// <summary>
    /// Entries are only removed here, by DestroyPanel.
    /// </summary>
    private Dictionary<GameObject, string> _panel_path_map = new Dictionary<GameObject, string>();


    /// <summary>
    /// Item names that leave the current title untouched when the item has no explicit title.
    /// </summary>
    private string[] needNotSetTitles = new string[] { "装备获取" };

    //展示背景
    public void ShowBg(string title)
    {
        // Destroy is deferred by Unity, so the list is cleared separately rather than relying on
        // the children disappearing at once.
        DestoryMenuItems();
        _itemList.Clear();
        listBorader.SetActive(false);
    }

    //展示菜单
    public void Show(Menu menus, AfMenuItem menuSelected, int type = 0)
    {
        // Clears previous buttons before building, so repeated Show calls do not stack duplicate
        // columns.
        DestoryMenuItems();
        _itemList.Clear();
        listBorader.SetActive(true);

        //根据menu.json创建菜单
        initMenu(menus, type);

        //设置默认Button展示
        for (int i = 0; i < _itemList.Count; i++)
        {
            // Only the first button whose item name matches is selected; if none match, nothing is
            // highlighted.
            if (_itemList[i].GetComponent<MenuInfo>().Item.Name == menuSelected.Name)
            {
                _itemList[i].SendMessage("ButtonSelect", type);
                break;
            }
        }

        // Stored after the initial selection; the loop above uses the parameter directly.
        this.type = type;
    }

    /// <summary>
    /// Returns the first button whose item name matches, or null when none does.
    /// </summary>
    public Transform GetBtnTransform(string name)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i].GetComponent<MenuInfo>().Item.Name == name)
            {
                return _itemList[i].transform;
            }
        }

        return null;
    }

    //读取Json
    public static string GetJsonString(string url)
    {
        // Throws instead of returning null when the asset is missing, so ReadJson fails loudly for
        // a bad file name.
        TextAsset ta = Resources.Load(url, typeof(TextAsset)) as TextAsset;
        if (ta == null)
        {
            throw new Exception("Load TextAsset Fail  " + url);
        }
        return ta.text;
    }

    //创建菜单
    public Menu ReadJson(string fileName)
    {
        // The file name is resolved under the AfMenu folder of Resources.
        string content = GetJsonString("AfMenu/" + fileName);
        return CreateMenu(content);
    }

    //布局
    private void initMenu(Menu menu, int type = 0)
    {
        // Border width is set before the empty-menu check, so it changes even when no buttons are
        // built.
        if (type == 0)
        {
            listBorader.GetComponent<UISprite>().width = 150;
        }
        else
        {
            listBorader.GetComponent<UISprite>().width = 196;
        }

        //判定菜单为空
        if (menu == null || menu.menus == null)
        {
            Debug.LogError("No Menu Info ");
            return;
        }

        // Copies the items to a list so that at most one "激活码" entry can be dropped when
        // UIMsgReceive.ShowJHM is false; the loop stops after the first removal.
        List<AfMenuItem> list = new List<AfMenuItem>(menu.menus);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Name == "激活码")
            {
                if (!UIMsgReceive.ShowJHM)
                {
                    list.RemoveAt(i);
                    break;
                }
            }
        }
        // Writes the filtered array back, so the caller's Menu object loses the removed item too.
        menu.menus = list.ToArray();

        foreach (AfMenuItem item in menu.menus)
        {
            GameObject go = UnityEngine.Object.Instantiate(itemPref);
            _itemList.Add(go);
            // Order matters: SetMenuTransform resets the local position to zero, and
            // ChangeItemTransform then overwrites x and y based on how many buttons already exist.
            SetMenuInfo(go, item);
            SetMenuTransform(go, items);
            ChangeItemTransform(go, _itemList, type);
        }

        // Scrolling is added only for the "特惠" title with more than seven buttons; the border
        // grows by 15, for example from 150 to 165 for type 0.
        if (titleLbl.text == "特惠" && _itemList.Count > 7)
        {
            listBorader.GetComponent<UISprite>().width += 15;
            // A later build on the same items object reuses the panel, scroll view and scrollbar
            // of the first one.
            UIPanel panel = items.GetComponent<UIPanel>();
            if (panel == null)
            {
                panel = items.AddComponent<UIPanel>();
            }
            panel.depth = 91;
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipOffset = Vector2.zero;
            panel.baseClipRegion = new Vector4(135f, -278f, 200f, 590f);
            UIScrollView scroll = items.GetComponent<UIScrollView>();
            if (scroll == null)
            {
                scroll = items.AddComponent<UIScrollView>();
            }
            scroll.movement = UIScrollView.Movement.Vertical;
            scroll.showScrollBars = UIScrollView.ShowCondition.Always;
            UIScrollBar bar = scroll.verticalScrollBar as UIScrollBar;
            if (bar == null)
            {
                // The scrollbar is created beside items under the same parent, not inside the
                // clipped panel, so it is not clipped away.
                GameObject barObj = UnityEngine.Object.Instantiate(ScrollPref);
                barObj.transform.parent = items.transform.parent;
                barObj.transform.localScale = Vector3.one;
                barObj.transform.localPosition = new Vector3(-438f, 255.5f, 0f);
                bar = barObj.GetComponent<UIScrollBar>();
            }
            scroll.verticalScrollBar = bar;
            bar.value = 0f;
            bar.barSize = 0.08136f;
            bar.Karl_IsChange = true;
            foreach (GameObject go in _itemList)
            {
                // Each button needs a drag forwarder, or dragging on a button would not scroll the
                // view.
                go.AddComponent<UIDragScrollView>();
            }
        }
    }

    //设置背景展示透明度
    public void SetBgTransparent(float value)
    {
        di.alpha = value;
    }

    /// <summary>
    /// 静态方法设置标题
    /// </summary>
    /// <param name="title"></param>
    public static void InstanceSetTitle(string title)
    {
        // Throws if no instance has run Start yet, since Instance is still null.
        Instance.SetTitle(title);
    }

    /// <summary>
    /// 设置展示的标题
    /// </summary>
    /// <param name="title"></param>
    public void SetTitle(string title)
    {
        titleLbl.text = title;
        // Spacing is chosen by content: any ASCII letter or digit gives 0, otherwise a length of 4
        // gives 20, a length of 5 gives 0, and any other length gives 48.
        if (CheckTitle(title))
        {
            titleLbl.spacingX = 0;
        }
        else if (title.Length == 4)
        {
            titleLbl.spacingX = 20;
        }
        else if (title.Length == 5)
        {
            titleLbl.spacingX = 0;
        }
        else
        {
            titleLbl.spacingX = 48;
        }
    }

    /// <summary>
    /// 设置Title使用的参数
    /// </summary>
    /// <param name="item"></param>
    public void SetTitle(AfMenuItem item)
    {
        // An explicit title wins; otherwise the item name is used unless it is listed in
        // needNotSetTitles.
        if (!string.IsNullOrEmpty(item.title))
        {
            SetTitle(item.title);
        }
        else
        {
            //判断name
            if (IsNotNeedToSetTitle(item.Name))
            {
                return;
            }
            SetTitle(item.Name);
        }
    }

    private bool IsNotNeedToSetTitle(string title)
    {
        for (int i = 0; i < needNotSetTitles.Length; i++)
        {
            if (needNotSetTitles[i].Equals(title))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 后台数据可能配置错位 现客户端判定一下
    /// 判定功能名称包含英文字母或数字的话返回true
    /// </summary>
    /// <param name="title"></param>
    /// <returns></returns>
    private bool CheckTitle(string title)
    {
        char[] cArray = title.ToCharArray();
        foreach (var item in cArray)
        {
            // Tests ASCII '0'–'9', 'A'–'Z' and 'a'–'z'; one such character anywhere makes the
            // whole title count.
            if ((item >= 0x30 && item <= 0x39) || (item >= 0x41 && item <= 0x5A) || (item >= 0x61 && item <= 0x7A))
            {
                return true;
            }
        }
        return false;
    }

    void Start()
    {
        //用于方便设置标题 静态方法
        Instance = this;
    }

    public static void SetTitleLabelSpacingX(int spaceX)
    {
        Instance.titleLbl.spacingX = spaceX;
    }

    //调整item在List中的位置
    void ChangeItemTransform(GameObject mItem, List<GameObject> _itemListm, int type = 0)
    {
        // Reads the field, not the list parameter; since the button is already added, the count
        // includes it. For example, the third button gets y = -23.6 - 2 * 84.6 = -192.8.
        int mCount = _itemList.Count; //按钮的数量
        Vector3 mLocation = mItem.transform.localPosition;
        //根据数量确定按钮的位置
        if (type == 0)
        {
            // Keeps z, which SetMenuTransform has just set to 0.
            mItem.transform.localPosition = new Vector3(104.98f, -23.6f - (mCount - 1) * 84.6f, mLocation.z);
            mItem.GetComponent<UISprite>().width = 122;
        }
        else
        {
            mItem.transform.localPosition = new Vector3(126, -23.6f - (mCount - 1) * 84.6f, mLocation.z);
            mItem.GetComponent<UISprite>().width = 165;
        }
    }

    //放置在指定位置
    void SetMenuTransform(GameObject mItem, GameObject parent)
    {
        mItem.transform.parent = parent.transform;
        mItem.transform.localPosition = Vector3.zero;
        mItem.transform.localScale = Vector3.one;
    }

    void SetMenuInfo(GameObject mItem, AfMenuItem item)
    {
        MenuInfo info = mItem.GetComponent<MenuInfo>();
        info.Item = item;
        info.Controller = this;
    }
    
    public void UpdateActivityMenuCount()
    {
        // Walks the children of items rather than _itemList, so it reaches whatever is currently
        // parented there.
        for(int i=0; i<items.transform.childCount; ++i)
        {
            Transform trans = items.transform.GetChild(i);
            MenuInfo menuInfo = trans.GetComponent<MenuInfo>();
            menuInfo.RefreshCount();
        }
    }

    //创建菜单
    Menu CreateMenu(string json)
    {
        //解析json文件
        JsonParse parse = new JsonParse();
        return parse.Parse<Menu>(json);
    }

    public void ClickHandler(AfMenuItem item, GameObject go)
    {
        // Clicking the item whose name is already the title does nothing. The comparison uses
        // Name, not the item's title field.
        if (item.Name == titleLbl.text)
        {
            return;
        }
        Global.OpenCloseSound();
        SetTitle(item);
        ChangeButtonSelect(go);
        // Title and highlight are updated before afFullShield is told which item was chosen.
        afFullShield.ClickMenuItem(item.Name);
    }

    void ChangeButtonSelect(GameObject go)
    {
        foreach (GameObject item in _itemList)
        {
            if (go != item)
            {
                item.SendMessage("ButtonUnselect");
            }
            else
            {
                item.SendMessage("ButtonSelect", type);
            }
        }
    }

    public void Close()
    {
        // Hotkeys are re-enabled on close only if a target exists, is not in the winking state and
        // no loading effect is showing; otherwise they stay off.
        if (DisplayMap.mTarget != null && DisplayMap.mTarget.mState != (int)Motion.STATE.WINKING && !Global.uiMsgReceive.GameCameraEffect.showLoading)
        {
            Global.uiMsgReceive.mHotKey.OpenHotkey = true;
        }
        else
        {
            Global.uiMsgReceive.mHotKey.OpenHotkey = false;
        }

        // When the mall is the open main menu, the mall's own close handler is run before the
        // window is torn down.
        if (afFullShield != null && afFullShield.curMainMenu == "商城" && afFullShield.afContent != null && afFullShield.afContent.curContent != null)
        {
            Mall mall = afFullShield.afContent.curContent.GetComponent<Mall>();
            mall.CloseButton_Click();
        }

        DestoryMenuItems();
        gameObject.SetActive(false);
        _itemList.Clear();
        // afFullShield is closed last, after this menu has cleared its buttons and hidden itself.
        afFullShield.Close();
    }

    void DestoryMenuItems()
    {
        // Destroy is deferred until the end of the frame, so the children are still enumerable
        // during this loop.
        foreach (Transform item in items.transform)
        {
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// 移除(并销毁)指定GameObject
    /// </summary>
    /// <param name="panel"></param>
    public void DestroyPanel(GameObject panel)
    {
        if (panel == null)
        {
            return;
        }
        // Deactivated immediately so it disappears this frame even though Destroy takes effect
        // later.
        panel.SetActive(false);
        _panel_path_map.Remove(panel);
        Destroy(panel);
    }

    //重置UI位置
    public void Reshape()
    {
        // The frame is laid out around afFullShield's size minus 20 horizontally. For example,
        // size.x = 1000 gives width 980 and a half-width of 490, so leftTop sits at x = -490,
        // rightTop at x = 490, rightDown at x = 528 and leftDown at x = -530.
        int width = (int)afFullShield.size.x - 20;
        int height = (int)afFullShield.size.y;

        di.width = width + 48;
        di.height = height + 30;

        Vector3 mLocation;
        //根据宽度调整位置
        mLocation = leftTop.transform.localPosition;
        // Integer division truncates, so for an odd width the left and right edges lose half a
        // unit.
        mLocation.x = (width / 2) * -1;
        leftTop.transform.localPosition = mLocation;

        mLocation = rightTop.transform.localPosition;
        mLocation.x = (width / 2);
        rightTop.transform.localPosition = mLocation;

        mLocation = rightDown.transform.localPosition;
        mLocation.x = width / 2 + 38;
        mLocation.y = (height - 1) * -1;
        rightDown.transform.localPosition = mLocation;

        mLocation = leftDown.transform.localPosition;
        mLocation.x = (width / 2) * -1 - 40;
        mLocation.y = (height - 1) * -1;
        leftDown.transform.localPosition = mLocation;

        down.transform.localPosition = new Vector3(down.transform.localPosition.x, height * -1, down.transform.localPosition.z);
        left.transform.localPosition = new Vector3((width / 2) * -1 - 1, left.transform.localPosition.y, left.transform.localPosition.z);
        right.transform.localPosition = new Vector3((width / 2) + 39, right.transform.localPosition.y, right.transform.localPosition.z);
        closeBtn.transform.localPosition = new Vector3((width / 2) - 30, closeBtn.transform.localPosition.y, closeBtn.transform.localPosition.z);

        huawen2Left.transform.localPosition = new Vector3(((width / 2) + 9) * -1, huawen2Left.transform.localPosition.y, huawen2Left.transform.localPosition.z);
        huawen2Right.transform.localPosition = new Vector3((width / 2) + 9, huawen2Right.transform.localPosition.y, huawen2Right.transform.localPosition.z);

        top.width = width;
        // The top bar extends 75 past the main width, and the two banner halves each take half of
        // that (truncated).
        top2.width = top.width + 75;
        
        hengfuLeft.width = top2.width / 2;
        hengfuRight.width = top2.width / 2;

        down.width = width;
        // The side sprites use the height as their width, which suggests they are rotated pieces;
        // they are 100 shorter than the frame height.
        right.width = height - 100;
        left.width = height - 100;
    }
}
