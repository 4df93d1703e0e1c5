/*
 * Builds a horizontal row of sub-menu buttons for the current root menu and forwards clicks on
 * them to afFullShiled. LittleWindowShow and Show each start with Close, which destroys the old
 * buttons and resets the parallel name/button lists and the highlight index. Show lays buttons out
 * per type and greys out entries whose FunctionLevel requirement exceeds the character's level,
 * unless the character has been reborn. SubBtnClick repeats that level check and either shows an
 * alert or passes SetCurMenu's root name and the clicked name to ClickSub.
 */
using UnityEngine;
using System.Collections.Generic;

//子菜单项
public class AfSubMenu : MonoBehaviour
{
    public Transform itemsParent;
    public GameObject itemPref;
    public AfWindow afFullShiled;

    /// <summary>
    /// Index into subBtns of the highlighted button; Close resets it, so it stays -1 if no name
    /// matches the highlight.
    /// </summary>
    private int curNameIndex;
    /// <summary>
    /// Parallel to subBtns: entry i is the name shown on button i.
    /// </summary>
    private List<string> subNames = new List<string>();
    private List<GameObject> subBtns = new List<GameObject>();
    private string curRootMenu = string.Empty;

    //关闭
    public void Close()
    {
        // Children are collected first and destroyed afterwards, so the loop never walks a
        // changing child list.
        List<GameObject> destoryList = new List<GameObject>();
        for (int i = 0; i < itemsParent.childCount; i++)
        {
            destoryList.Add(itemsParent.GetChild(i).gameObject);
        }

        foreach (GameObject go in destoryList)
        {
            Destroy(go);
        }
        subNames.Clear();
        subBtns.Clear();
        curNameIndex = -1;
    }

    public Transform GetBtnTransform(string name)
    {
        int i = 0;
        for (i = 0; i < subNames.Count; i++)
        {
            if (subNames[i] == name)
            {
                break;
            }
        }
        // An index equal to the count means no name matched, so null is returned.
        if (i != subNames.Count)
        {
            return subBtns[i].transform;
        }
        return null;
    }

    /// <summary>
    /// 展示子菜单项
    /// </summary>
    /// <param name="names"></param>
    /// <param name="hightlight"></param>
    public void LittleWindowShow(string[] names, string hightlight)
    {
        Close();

        int startX = 0;     //子菜单项开始的x位置
        int gap = 0;           //按钮之间的间隔
        int width = 0;         //子菜单项宽度

        // Fixed compact layout: button i sits at x = 84 + 120 * i, so the third button is at x =
        // 324. Unlike Show, no level check or FontTest is applied.
        startX = 84;
        gap = 120;
        width = 108;

        for (int i = 0; i < names.Length; i++)
        {
            GameObject go = Instantiate(itemPref);
            go.transform.parent = itemsParent.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(i * gap + startX, -5, 0);
            go.SetActive(true);
            subNames.Add(names[i]);
            subBtns.Add(go);
            // Replaces any earlier click handler on the new button rather than adding to it.
            UIEventListener.Get(go).onClick = SubBtnClick;

            UILabel lbl = go.GetComponentInChildren<UILabel>();
            
            if (lbl != null)
            {
                lbl.text = names[i];
            }

            UISprite btn = go.GetComponent<UISprite>();
            btn.width = width;

            BoxCollider col = go.GetComponent<BoxCollider>();
            col.size = new Vector2(width, 70);
            col.center = new Vector2(col.center.x, -15.7f);
            if (names[i] == hightlight)
            {
                Guild.SelectButtonSprite(btn);
                curNameIndex = i;
            }
            else
            {
                Guild.UnSelectButtonSprite(btn);
            }
        }
    }

    /// <summary>
    /// 展示子菜单项
    /// </summary>
    /// <param name="names"></param>
    /// <param name="hightlight"></param>
    public void Show(string[] names, string hightlight, int type = 0)
    {
        Close();

        int startX = 0;     //子菜单项开始的x位置
        int gap = 0;           //按钮之间的间隔
        int width = 0;         //子菜单项宽度

        // Type 0 starts at x = 45, type 1 starts at x = 90 and any other type starts at x = -98.
        // The last case also uses a wider gap (160) and wider buttons (138).
        if (type == 0)
        {
            startX = 45;
            gap = 120;
            width = 108;
        }
        else if (type == 1)
        {
            startX = 90;
            gap = 120;
            width = 108;
        }
        else
        {
            startX = -98;
            gap = 160;
            width = 138;
        }

        for (int i = 0; i < names.Length; i++)
        {
            GameObject go = Instantiate(itemPref);
            FontTest fontTest = go.AddComponent<FontTest>();

            go.transform.parent = itemsParent.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(i * gap + startX, 15, 0);
            go.SetActive(true);
            subNames.Add(names[i]);
            subBtns.Add(go);
            UIEventListener.Get(go).onClick = SubBtnClick;

            UILabel lbl = go.GetComponentInChildren<UILabel>();
            fontTest.mLabelList.Add(lbl);
            if (lbl != null)
            {
                lbl.text = names[i];
            }

            UISprite btn = go.GetComponent<UISprite>();
            btn.width = width;

            BoxCollider col = go.GetComponent<BoxCollider>();
            col.size = new Vector2(width, 70);
            col.center = new Vector2(col.center.x, -15.7f);
            // The match index is recorded even if the level check below later greys the same
            // button.
            if (names[i] == hightlight)
            {
                Guild.SelectButtonSprite(btn);
                curNameIndex = i;
            }
            else
            {
                Guild.UnSelectButtonSprite(btn);
            }

            //不符合功能开启条件的按钮设置为灰色 并打上等级标志
            for (int j = 0; j < Global.uiMsgReceive.FunctionLevel.Keys.Count; j++)
            {
                if (Global.uiMsgReceive.FunctionLevel.ContainsKey(names[i]) == false)
                {
                    break;
                }

                int nameLv = Global.uiMsgReceive.FunctionLevel[names[i]];
                if (Global.mInterClient.mMainCharacter.mRebornLevel > 0)
                {
                    break;
                }
                if (Global.mInterClient.mMainCharacter.mLevel < nameLv)
                {
                    if (lbl != null)
                    {
                        lbl.color = Color.gray;
                    }

                    //按钮上添加等级显示
                    UILabel lblLv = Instantiate(lbl) as UILabel;
                    fontTest.mLabelList.Add(lblLv);
                    lblLv.transform.parent = lbl.transform.parent;
                    lblLv.pivot = UIWidget.Pivot.TopRight;
                    lblLv.transform.localPosition = new Vector3(lbl.transform.localPosition.x + 44, lbl.transform.localPosition.y - lbl.printedSize.y / 2 + 5, lbl.transform.localPosition.z);
                    lblLv.transform.localScale = Vector3.one;
                    lblLv.fontSize = 14;
                    lblLv.color = Color.red;
                    lblLv.text = "Lv." + nameLv.ToString();

                    // A locked button is shown unselected even when it is the highlighted name.
                    Guild.UnSelectButtonSprite(btn);
                }
                break;
            }
        }
    }

    void ChangeBoxColliderSize()
    {

    }

    public void SetCurMenu(string menu)
    {
        // The stored root name goes to every later ClickSub, so it needs to be set before clicks
        // arrive.
        curRootMenu = menu;
    }

    public void ChangeLoc(Vector3 loc)
    {
        transform.localPosition = loc;
    }

    void SubBtnClick(GameObject btn)
    {
        int i = 0;
        for (i = 0; i < subBtns.Count; i++)
        {
            if (subBtns[i] == btn)
            {
                break;
            }
        }

        // Clicking the already highlighted button returns early, without sound or forwarding. This
        // method does not change curNameIndex or the button sprites itself.
        if (i == curNameIndex)
        {
            return;
        }
        Global.OpenCloseSound();

        //根据Json里的等级判定子菜单是否开启
        for (int j = 0; j < Global.uiMsgReceive.FunctionLevel.Keys.Count; j++)
        {
            if (Global.uiMsgReceive.FunctionLevel.ContainsKey(subNames[i]) == false)
            {
                break;
            }
            int nameLv = Global.uiMsgReceive.FunctionLevel[subNames[i]];
            if (Global.mInterClient.mMainCharacter.mRebornLevel > 0)
            {
                break;
            }
            if (Global.mInterClient.mMainCharacter.mLevel < nameLv)
            {
                Global.Alert(nameLv.ToString() + " 级开启" + subNames[i] + "系统，赶快去升级吧！");
                return;
            }
        }

        afFullShiled.ClickSub(curRootMenu, subNames[i]);
    }
}
