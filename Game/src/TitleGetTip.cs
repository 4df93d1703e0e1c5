/*
 * Shows a pop-up when the server reports a newly obtained title. It acts only when the message's
 * showflag is 1 and the loader's CheckNeedShowTip agrees. The pop-up shows the title image and
 * counts down five seconds, then equips the title through OnItemClick; a click on the pop-up does
 * the same sooner. Equipping follows the same rule as the title list: swap out a lower same-type
 * title, or alert when none can be swapped. Clear hides the pop-up when the interface switches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InterMsg;
using AFEngine;

/// <summary>
/// 称号获得的提示
/// </summary>
public class TitleGetTip : MonoBehaviour
{
    public GameObject objContent;
    public UILabel labelTime;
    public UITexture textureTitle;

    /// <summary>
    /// The title on display. 0 means nothing is shown, and OnItemClick then does nothing.
    /// </summary>
    int nowTitleID;
    TitleDefLoader titleDefLoader;

    /// <summary>
    /// Listens from Awake until OnDestroy, so the pop-up keeps receiving title events while
    /// disabled.
    /// </summary>
    void Awake()
    {
        MsgDispatch.AddListener(MSG_KIND.GET_TITLE, OnTitleChange);
        MsgDispatch.AddListener(MSG_KIND.UI + (int)UI_msg_id.UNCONDITIONAL_SWITCH_INTERFACE, Clear);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(MSG_KIND.GET_TITLE, OnTitleChange);
        MsgDispatch.RemoveListener(MSG_KIND.UI + (int)UI_msg_id.UNCONDITIONAL_SWITCH_INTERFACE, Clear);
    }

    void OnTitleChange(System.Object param)
    {
        if (titleDefLoader == null)
        {
            // The loader is borrowed from the display ground on first use, so this pop-up uses the
            // same definitions as the title panel.
            titleDefLoader = Global.mUIReceive.GetComponent<UIMsgReceive>()._DisplayGround.titleDefLoader;
        }
        Dictionary<System.Object, System.Object> content = (Dictionary<System.Object, System.Object>)param;
        // The message dictionary must carry boxed ints under "id" and "showflag"; any other type
        // makes the cast throw.
        int newtitleid = (int)content["id"];
        int showflag = (int)content["showflag"];
        if(showflag != 1)
        {
            return;
        }
        short[] usedTitles = Global.mInterClient.mMainCharacter.mUsedTitles;
        if(!titleDefLoader.CheckNeedShowTip(newtitleid, usedTitles))
        {
            return;
        }
        ShowTitle(newtitleid);
    }

    /// <summary>
    /// 显示称号
    /// </summary>
    public void ShowTitle(int titleID)
    {
        nowTitleID = titleID;
        objContent.SetActive(true);
        TitleDef titleDef = titleDefLoader.GetTitleDef(titleID);
        TitleUtil.LoadOneTitleTexture(titleDef.picName, textureTitle);
        // Stopping by name first means a second title arriving during a countdown restarts it at
        // five seconds.
        StopCoroutine("CutTime");
        StartCoroutine("CutTime");
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    IEnumerator CutTime()
    {
        // Shows 5, 4, 3, 2, 1 with NGUI color markup, then equips as if clicked.
        int second = 5;
        while (second > 0)
        {
            labelTime.text = "[00ff00]" + second + "[-]秒";
            yield return new WaitForSeconds(1 * Time.timeScale);
            second--;
        }
        OnItemClick();
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public void OnItemClick()
    {
        if(nowTitleID == 0)
        {
            return;
        }
        short[] usedTitles = Global.mInterClient.mMainCharacter.mUsedTitles;
        bool canUse = titleDefLoader.CheckCanUse(nowTitleID, usedTitles);
        if (canUse)
        {
            Global.mInterClient.ReqOperatorTitle(nowTitleID, 1);
        }
        else
        {
            TitleDef titleDef = titleDefLoader.GetTitleDef(nowTitleID);
            // When an equipped title of the same type has a lower level, the request unequips it
            // before equipping the new one. Otherwise the player is alerted.
            int sameTypeLowLevelTitle = titleDefLoader.GetOneSameTypeLowLevelTitle(titleDef);
            if (sameTypeLowLevelTitle != -1)
            {
                Global.mInterClient.ReqOperatorTitle(sameTypeLowLevelTitle, 0);
                Global.mInterClient.ReqOperatorTitle(nowTitleID, 1);
            }
            else
            {
                Global.Alert("相同类型的称号只能穿戴一个");
            }
        }
        // The pop-up closes once the requests are sent or the alert is shown.
        Clear();
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void Clear(System.Object param = null)
    {
        StopCoroutine("CutTime");
        nowTitleID = 0;
        objContent.SetActive(false);
    }
}
