/*
 * Runs the title window. Start fills the character view, power, and combined title attributes,
 * then begins the loader with RefreshTitleItem as its completion callback. RefreshTitleItem
 * rebuilds the list: it destroys the old cells, waits a frame, takes the job-filtered definitions,
 * sorts them, creates the cells, redraws the equipped strip, and selects the first cell. Selecting
 * a cell fills the detail labels and the large image on the right. A GET_TITLE message with a
 * nonzero newtitle rebuilds the list, and UPDATE_USED_TITLE redraws the strip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InterMsg;
using AFEngine;

public class TitlePanel : MonoBehaviour
{
    public UIScrollBar scrollBar;
    public GameObject objArrowLeft;
    public GameObject objArrowRight;
    public UILabel labelPower;

    public CharacterShow characterShow;
    /// <summary>
    /// Equipped-title slots. Slot i shows entry i of the sorted equipped array, so there must be at
    /// least as many slots as mUsedTitles has entries.
    /// </summary>
    public List<UITexture> usedTitleList;

    public GameObject attributePanel;
    public UILabel labelAllAttribute;
    
    public UITexture textureTitle;
    public GameObject objLoading;
    public UILabel labelTitleAttribute;
    
    public UILabel labelTime;
    public UILabel labelGetWay;
    public Transform btnGoTo;

    public TitleItem itemPrefab;
    public UIGrid itemGrid;

    /// <summary>
    /// Shared with every cell through their titlePanel reference.
    /// </summary>
    public TitleDefLoader titleDefLoader = new TitleDefLoader();
    List<TitleItem> itemList = new List<TitleItem>();
    /// <summary>
    /// Holds the URL of the last requested large image; earlier replies are discarded against it.
    /// </summary>
    string mMainTitleURL;

    void Start()
    {
        btnGoTo.gameObject.SetActive(false);

        //刷新人物展示
        characterShow.LoadSelf();
        labelPower.text = Global.mInterClient.mMainCharacter.mAllce.ToString();

        //刷新称号属性
        Dictionary<System.Object, System.Object> titleAttrDic = Global.mInterClient.mMainCharacter.mTitleAttributeDic;
        labelAllAttribute.text = new TitleAttributeBuilder(titleAttrDic).Build();

        //第一次进入打开称号窗口
        Global.mInterClient.IconTalk("TitleWindow", string.Empty, "100");

        // RefreshTitleItem runs once the download or the cache read finishes; a failed download
        // reads the cache.
        titleDefLoader.BeginLoadJson(this, RefreshTitleItem);
    }

    void OnEnable()
    {
        MsgDispatch.AddListener(MSG_KIND.GET_TITLE, RefreshTitle);
        MsgDispatch.AddListener(MSG_KIND.UPDATE_USED_TITLE, RefreshUsedTitle);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(MSG_KIND.GET_TITLE, RefreshTitle);
        MsgDispatch.RemoveListener(MSG_KIND.UPDATE_USED_TITLE, RefreshUsedTitle);
    }

    /// <summary>
    /// 刷新穿戴
    /// </summary>
    void RefreshUsedTitle(System.Object param = null)
    {
        // Every slot is hidden first. LoadOneTitleTexture shows a slot only when its image
        // arrives, so empty slots stay hidden.
        foreach (UITexture item in usedTitleList)
        {
            item.mainTexture = null;
            item.gameObject.SetActive(false);
        }
        short[] usedTitles = Global.mInterClient.mMainCharacter.mUsedTitles;
        // Sorted by descending priority, so slot 0 shows the highest-priority equipped title.
        usedTitles = titleDefLoader.SortUsedTitle(usedTitles);
        for (int i = 0; i < usedTitles.Length; i++)
        {
            int iconID = usedTitles[i];
            if(iconID == 0)
            {
                continue;
            }
            // The icon number doubles as the image file name.
            TitleUtil.LoadOneTitleTexture(iconID.ToString(), usedTitleList[i]);
        }
    }

    void RefreshTitle(System.Object param = null)
    {
        Dictionary<System.Object, System.Object> detail = (Dictionary<System.Object, System.Object>)param;
        int newTitle = (int)detail["newtitle"];
        // A message whose newtitle is 0 causes no rebuild.
        if (newTitle == 0)
        {
            return;
        }
        if (this.gameObject.activeInHierarchy)
        {
            RefreshTitleItem();
        }
    }

    void RefreshTitleItem()
    {
        // Destroy is deferred to the end of the frame; itemList is cleared in DelayToCreate after
        // a one-frame wait, so the old cells are gone before new ones are built. A second refresh
        // in that wait restarts it, so the cells are built once.
        foreach (TitleItem item in itemList)
        {
            Destroy(item.gameObject);
        }
        if (gameObject.activeInHierarchy)
        {
            StopCoroutine("DelayToCreate");
            StartCoroutine("DelayToCreate");
        }
    }

    IEnumerator DelayToCreate()
    {
        // Yielding a value waits one frame.
        yield return 1;
        itemList.Clear();
        int myJob = Global.mInterClient.mMainCharacter.mJob;
        List<TitleDef> titleList = titleDefLoader.CopyListWithJob(myJob);
        // Each cell's TitleItem.Init redraws it through RefreshTitle while its image loads.
        titleList.Sort(CompareTitleDef);
        foreach (TitleDef each in titleList)
        {
            TitleItem item = MakeItem(each);
            itemList.Add(item);
        }
        RefreshUsedTitle();
        if (itemList.Count > 0)
        {
            // Selecting the first cell fills the detail side right after a rebuild.
            itemList[0].OnItemClick();
        }
        itemGrid.Reposition();
    }

    TitleItem MakeItem(TitleDef titleDef)
    {
        TitleItem item = Instantiate(itemPrefab);
        itemGrid.AddChild(item.transform);
        // The scale is reset after reparenting, so cells show at prefab size under the grid.
        item.transform.localScale = Vector3.one;
        item.Init(titleDef, this);
        return item;
    }

    /// <summary>
    /// 称号的排序
    /// </summary>
    int CompareTitleDef(TitleDef left, TitleDef right)
    {
        if (TitleUtil.CheckUsed(left) && !TitleUtil.CheckUsed(right))
        {
            return -1;
        }
        else if (!TitleUtil.CheckUsed(left) && TitleUtil.CheckUsed(right))
        {
            return 1;
        }

        if (TitleUtil.CheckHas(left) && !TitleUtil.CheckHas(right))
        {
            return -1;
        }
        else if (!TitleUtil.CheckHas(left) && TitleUtil.CheckHas(right))
        {
            return 1;
        }

        if (left.priority < right.priority)
        {
            return -1;
        }
        else if (left.priority > right.priority)
        {
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// 选择称号
    /// </summary>
    public void SelectTitle(TitleItem selectItem)
    {
        foreach (TitleItem item in itemList)
        {
            // Only the chosen cell keeps its highlight.
            bool isSelected = item == selectItem;
            item.SetSelectLightActive(isSelected);
        }
        TitleDef titleDef = selectItem.GetTitleDef();
        RefreshShow(titleDef);
    }

    /// <summary>
    /// 刷新右边的显示
    /// </summary>
    void RefreshShow(TitleDef titleDef)
    {
        labelTitleAttribute.text = titleDef.descrption;
        labelGetWay.text = titleDef.getWay;
        labelTime.text = titleDef.time;
        LoadMainTitleTexture(titleDef.picName);
    }

    /// <summary>
    /// 加载大贴图
    /// </summary>
    void LoadMainTitleTexture(string fileName)
    {
        string URL = "data/ch/" + fileName + ".png";
        mMainTitleURL = URL;
        // The URL is passed as the callback parameter, so the reply can be matched against
        // mMainTitleURL.
        Global.netload.LoadData(URL, LoadMainTitleTextureDone, URL, false);
    }

    void LoadMainTitleTextureDone(System.Object retValue, System.Object param)
    {
        byte[] bytes = (byte[])retValue;
        // Only the image of the title selected last is shown.
        if (bytes != null && mMainTitleURL.Equals(param))
        {
            Texture2D texture = Global.byte2texture(bytes);
            if (texture != null)
            {
                textureTitle.mainTexture = texture;
                textureTitle.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 显示全部属性
    /// </summary>
    public void OnShowAllAttribute()
    {
        attributePanel.SetActive(true);
    }

    /// <summary>
    /// 隐藏全部属性
    /// </summary>
    public void OnHideAllAttribute()
    {
        attributePanel.SetActive(false);
    }

    /// <summary>
    /// 滑动条改变
    /// </summary>
    public void OnScrollBarChange()
    {
        // The small margins hide an arrow near either end. For example, a value of 0.01 hides the
        // left arrow and shows the right one.
        objArrowLeft.SetActive(scrollBar.value > 0.02f);
        objArrowRight.SetActive(scrollBar.value < 0.98f);
    }
}
