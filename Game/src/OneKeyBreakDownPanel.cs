/*
 * Shows a grid of the items that can be broken down from one storage area, lets the player select
 * them, and sends the selected items for breakdown after a confirmation dialog. Init picks the
 * area and builds the grid through Refresh: collect items by position range, drop ones
 * EquipBreakDowner rejects, make at least 40 slots, lay them out, then fill them. An ITEM_CHANGE
 * event rebuilds the grid. When Init receives a value above 3, the panel runs a guided sequence
 * instead. In that sequence each Guide step highlights a control and names the next step as its
 * callback. When the panel is destroyed outside the guide, Close sends a message to reopen the
 * window that matches the area.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using AFEngine;
using InterMsg;

public class OneKeyBreakDownPanel:CustomBehavior
{
    public OneKeyBreakDownItem itemPrefab;
    public Transform itemTransform;
    public UIToggle allToggle;
    public Transform breakDownBtnTran;
    public UIScrollBar slider;

    //大位置
    const int PUTONG = 0;
    const int BAOWU = 1;
    const int BAOCANG_1 = 2;
    const int BAOCANG_2 = 3;
    /// <summary>
    /// Always 0 to 3 after Init. The switch statements and GetInterItemList rely on that range,
    /// because any other value would leave checkFunc null.
    /// </summary>
    private int bigPosition;

    //格子集合
    List<OneKeyBreakDownItem> itemList = new List<OneKeyBreakDownItem>();

    private UIMsgReceive uiMsgReceive;

    private int guideItemTypeID;
    private OneKeyBreakDownItem targetItem;
    /// <summary>
    /// Set only in Init. It stops OnDestroy from reopening the parent window while the guide drives
    /// the panel.
    /// </summary>
    private bool isInGuide;

    public override void Init(object param)
    {
        bigPosition = (int)param;
      
        // A value above 3 is reused as an item type ID to guide the player to. For example, param
        // 5 opens the bag view (bigPosition 0) and sets guideItemTypeID to 5.
        if(bigPosition > 3)
        {
            bigPosition = 0;
            isInGuide = true;
            guideItemTypeID = (int)param;
            Refresh(bigPosition);
            //新手引导
            ShowGuide();
            return;
        }else
        {
            Refresh(bigPosition);
        }
    }

    /// <summary>
    /// Finds the first slot holding an item of the guide type. With no match, the guide skips
    /// straight to the close step.
    /// </summary>
    private void ShowGuide()
    {
        bool isBelowView = false;
        for(int i = 0; i < itemList.Count; i++)
        {
            OneKeyBreakDownItem item = itemList[i];
            InterItem interItem = item.GetInterItem();
            if(interItem == null)
            {
                continue;
            }
            if(interItem.mTypeID == guideItemTypeID)
            {
                targetItem = item;
                // Slots at index 40 or above lie past the first four rows of ten, so the scrollbar
                // is moved to its end before highlighting.
                isBelowView = (i >= 40);
                break;
            }
        }

        if(targetItem == null)
        {
            GuideClose();
            return;
        }

        if(isBelowView)
        {
            slider.value = 1;
            // The short delay gives the scroll and layout time to settle before the highlight is
            // placed on the slot.
            Invoke("Guide1", 0.2f);
        }else
        {
            Invoke("Guide1", 0.2f);
        }
    }

    private void Guide1()
    {
        Global.uiMsgReceive.GuidePanel.ShowGuide(targetItem.GetGuideTran(), "kuang", 120, 120, 3, gameObject, "Guide2", null, "选择物品", 101, 3);
    }
    private void Guide2()
    {
        targetItem.OnItemClick();

        Global.uiMsgReceive.GuidePanel.ShowGuide(breakDownBtnTran, "kuang", 188, 103, 2, gameObject, "Guide3", null, "点击分解", 101, 3);
    }

    private void Guide3()
    {
        // Opens the confirmation window, so its title label exists to be highlighted as the next
        // target.
        OnBreakDownClick();
        Transform confirmTran = uiMsgReceive.confirmWindow.mEnterTitleLabel.transform;
        Global.uiMsgReceive.GuidePanel.ShowGuide(confirmTran, "kuang", 188, 100, 2, gameObject, "Guide4", null, "点击确定", 101, 3);
    }

    private void Guide4()
    {
        uiMsgReceive.confirmWindow.PressOK();
        Global.uiMsgReceive.GuidePanel.ShowGuide(Global.uiMsgReceive.fullShiledMgr.GetCloseTransform(), "yuan", 90, 90, 2, gameObject, "Guide5", null, "点击关闭", 99, 0);
    }

    private void GuideClose()
    {
        Global.uiMsgReceive.GuidePanel.ShowGuide(Global.uiMsgReceive.fullShiledMgr.GetCloseTransform(), "yuan", 90, 90, 2, gameObject, "Guide5", null, "点击关闭", 99, 0);
    }

    private void Guide5()
    {
        Global.mUIReceive.SendMessage("uiToui",
                                    new InterSource.Msgparam(1, 1, null));
        Global.uiMsgReceive.GuidePanel.CloseGuide(true);
    }

    private void Start()
    {
        uiMsgReceive = Global.uiMsgReceive;

        slider.value = 0.1f;
        slider.barSize = 0.16f;
        slider.Karl_IsChange = true;
    }

    void OnEnable()
    {
        MsgDispatch.AddListener(InterEventBridge.ITEM_CHANGE, ItemChange);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(InterEventBridge.ITEM_CHANGE, ItemChange);
    }

    void OnDestroy()
    {
        if(!isInGuide)
        {
            Close();
        }
    }

    private void ItemChange(object param)
    {
        Dictionary<string,int> dic = param as Dictionary<string,int>;
        // Throws if the payload is not a Dictionary<string,int> containing "position". Position
        // -24 is ignored without rebuilding.
        int position = dic["position"];
        if(position == -24)
        {
            return;
        }
        // The old slots must be destroyed first, because Refresh builds a fresh list and would
        // otherwise leave the previous GameObjects under itemTransform.
        Clear();
        Refresh(bigPosition);
    }

    private void Refresh(int bigPosition)
    {
        // Clears the select-all state, since the new slots start unselected.
        allToggle.value = false;

        List<InterItem> interItemList = GetInterItemList(bigPosition);
        BreakDownFilter(interItemList);

        itemList = MakeGrid(interItemList.Count);
        SortItem(itemList);
        SetData(interItemList, itemList);
    }

    private List<InterItem> GetInterItemList(int bigPosition)
    {
        CheckItemPosition checkFunc = null;
        switch(bigPosition)
        {
            case PUTONG:
                checkFunc = IsInBag;
                break;
            case BAOWU:
                checkFunc = IsInStorage;
                break;
            case BAOCANG_1:
                checkFunc = IsInBaoZang1;
                break;
            case BAOCANG_2:
                checkFunc = IsInBaoZang2;
                break;
        }
        List<InterItem> result = new List<InterItem>();
        // Locks the shared item table while iterating, so other code holding the same lock cannot
        // change it during the scan.
        lock(Global.mInterClient.mMainCharacter.mItems)
        {
            foreach(KeyValuePair<object, object> valuePair in
                                Global.mInterClient.mMainCharacter.mItems)
            {
                InterItem item = valuePair.Value as InterItem;
                if(checkFunc(item))
                {
                    result.Add(item);
                }
            }
        }
        return result;
    }

    private void BreakDownFilter(List<InterItem> itList)
    {
        // Iterates backwards so RemoveAt does not shift unvisited entries and skip any of them.
        for(int i = itList.Count - 1; i >= 0; i--)
        {
            InterItem it = itList[i];
            if(!EquipBreakDowner.CheckCanBreakDown(it))
            {
                itList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Rounds the count up to whole rows of ten, with a floor of four rows. For example, 23 items
    /// give 3 rows, raised to 4, so 40 slots. 57 items give 6 rows, so 60 slots.
    /// </summary>
    private List<OneKeyBreakDownItem> MakeGrid(int count)
    {
        int row;
        if(count % 10 > 0)
        {
            row = count / 10 + 1;
        }else
        {
            row = count / 10;
        }
        row = (row > 4 ? row : 4);
        int actualCount = row * 10;
        List<OneKeyBreakDownItem> itemList = new List<OneKeyBreakDownItem>();
        for(int i = 0; i < actualCount; i++)
        {
            OneKeyBreakDownItem item = Instantiate(itemPrefab);
            item.transform.parent = itemTransform;
            item.transform.localScale = Vector3.one;
            itemList.Add(item);
        }
        return itemList;
    }

    private void SortItem(List<OneKeyBreakDownItem> itemList)
    {
        int col = 1;
        int row = 1;
        for(int i = 0; i < itemList.Count; i++)
        {
            OneKeyBreakDownItem item = itemList[i];
            // Columns run 1 to 10 and rows start at 1, with a 104 by 100 step. For example, slot
            // index 10 wraps to column 1 and row 2, which places it at (-521, 65, 0).
            item.transform.localPosition = new Vector3(-625 + 104 * col, 265 - 100 * row, 0);
            col++;
            if(col == 11)
            {
                col = 1;
                row++;
            }
        }
    }

    private void SetData(List<InterItem> itList,
                            List<OneKeyBreakDownItem> itemList)
    {
        for(int i = 0; i < itList.Count; i++)
        {
            InterItem interItem = itList[i];
            OneKeyBreakDownItem item = itemList[i];
            item.Init(interItem);
        }
        // Slots beyond the item count are shown empty. The item list never outnumbers the slots,
        // because MakeGrid rounds up.
        for(int i = itList.Count; i < itemList.Count; i++)
        {
            OneKeyBreakDownItem item = itemList[i];
            item.InitEmpty();
        }
    }

    private void Clear()
    {
        foreach(OneKeyBreakDownItem it in itemList)
        {
            Destroy(it.gameObject);
        }
        itemList.Clear();
    }

    private void Close()
    {
        switch(bigPosition)
        {
            case PUTONG:
                {
                    Dictionary<string, string> dicParam = new Dictionary<string, string>();
                    dicParam["mode"] = "背包";
                    FullShieldWindowMsg fullShieldMsg =
                        new FullShieldWindowMsg("角色", "背包", dicParam);

                    InterSource.Msgparam msessage = new InterSource.Msgparam();
                    msessage.param = fullShieldMsg;
                    msessage.msgDirection = 0;
                    msessage.msgType = 1;
                    Global.mUIReceive.SendMessage("uiToui", msessage);
                    break;
                }
            case BAOWU:
                {
                    Dictionary<string, string> dicParam = new Dictionary<string, string>();
                    dicParam["mode"] = "仓库";
                    FullShieldWindowMsg fullShieldMsg =
                        new FullShieldWindowMsg("角色", "背包", dicParam);

                    InterSource.Msgparam msessage = new InterSource.Msgparam();
                    msessage.param = fullShieldMsg;
                    msessage.msgDirection = 0;
                    msessage.msgType = 1;
                    Global.mUIReceive.SendMessage("uiToui", msessage);
                    break;
                }
            // The two treasure areas send an open message followed by an update message, and they
            // differ only in the depot name.
            case BAOCANG_1:
                {
                    FullShieldWindowMsg fullShieldMsg =
                        new FullShieldWindowMsg("宝藏");
                    InterSource.Msgparam msessage =
                        new InterSource.Msgparam(1, 0, fullShieldMsg);
                    Global.mUIReceive.SendMessage("uiToui", msessage);

                    FullShieldUpdateMsg updateMsg = new FullShieldUpdateMsg("宝藏", string.Empty, "Depot_One");
                    Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(7, updateMsg));

                    break;
                }
            case BAOCANG_2:
                {
                    FullShieldWindowMsg fullShieldMsg =
                        new FullShieldWindowMsg("宝藏");
                    InterSource.Msgparam msessage =
                        new InterSource.Msgparam(1, 0, fullShieldMsg);
                    Global.mUIReceive.SendMessage("uiToui", msessage);

                    FullShieldUpdateMsg updateMsg = new FullShieldUpdateMsg("宝藏", string.Empty, "Depot_Two");
                    Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(7, updateMsg));

                    break;
                }
        }
    }

    public void OnBreakDownClick()
    {
        // Builds the selection from the slots. Empty slots are excluded even when they are marked
        // selected.
        List<InterItem> interItemList = FilterItem();

        if(interItemList.Count == 0)
        {
            Global.Alert("你未选中装备，无法分解");
            return;
        }

        string infoStr;
        // The confirmation text changes when any selected item has a stone in it, checked through
        // EquipUtil.
        if(CheckHasStone(interItemList))
        {
            infoStr = "有装备镶嵌有宝石，是否继续分解？";
        }else
        {
            infoStr = "确定分解选中的物品吗？";
        }

        uiMsgReceive.confirmWindow.Init(infoStr, OnConfirmOk, null);
    }

    private void OnConfirmOk(bool result)
    {
        if(result)
        {
            // Reads the selection again when the player confirms, so the request uses the slots as
            // they are at that moment.
            new EquipBreakDowner().BreakDown(bigPosition, GetAllCount(), FilterItem());
        }
    }

    public void OnAllToggle()
    {
        // Pushes the toggle's state to every slot, including empty ones. FilterItem later drops
        // the empty ones.
        bool selected = allToggle.value;
        foreach(OneKeyBreakDownItem it in itemList)
        {
            it.SetSelected(selected);
        }
    }

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }


    #region 从物品里筛选出普通，宝物，宝藏1，宝藏2
    //检查当前物品是否在背包
    public delegate bool CheckItemPosition(InterItem it);

    private bool IsInBag(InterItem it)
    {
        return CheckPositionBetween(it, 0, 50);
    }

    private bool IsInStorage(InterItem it)
    {
        return CheckPositionBetween(it, 1000, 1100);
    }

    private bool IsInBaoZang1(InterItem it)
    {
        return CheckPositionBetween(it, 2000, 2049);
    }

    private bool IsInBaoZang2(InterItem it)
    {
        return CheckPositionBetween(it, 3000, 3049);
    }

    /// <summary>
    /// Both ends are inclusive, so the bag range 0 to 50 covers 51 positions and the storage range
    /// 1000 to 1100 covers 101.
    /// </summary>
    private bool CheckPositionBetween(InterItem it, int min, int max)
    {
        int position = it.mPosition;
        return (min <= position && position <= max);
    }

    /// <summary>
    /// Gives the area size passed to BreakDown. It returns -1 only if bigPosition is outside 0 to
    /// 3, which Init prevents.
    /// </summary>
    private int GetAllCount()
    {
        switch(bigPosition)
        {
            case PUTONG:
                return 50;
            case BAOWU:
                return 100;
            case BAOCANG_1:
                return 50;
            case BAOCANG_2:
                return 50;
        }
        return -1;
    }

    #endregion


    private List<InterItem> FilterItem()
    {
        List<InterItem> list = new List<InterItem>();
        foreach(OneKeyBreakDownItem it in itemList)
        {
            if(it.IsSelected() && it.GetInterItem() != null)
            {
                list.Add(it.GetInterItem());
            }
        }
        return list;
    }

    private bool CheckHasStone(List<InterItem> itList)
    {
        foreach(InterItem it in itList)
        {
            if(EquipUtil.CheckHasStone(it))
            {
                return true;
            }
        }
        return false;
    }
}
