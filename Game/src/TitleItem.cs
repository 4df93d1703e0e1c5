/*
 * Drives one cell of the title list. Init stores the definition and the owning panel, clears the
 * highlight, and draws the cell. While the cell is enabled, it redraws on every GET_TITLE message.
 * Owned titles load their picName image and show the check mark when Global.CheckBinary(state, 1)
 * is true. Unowned titles load the image named picName plus "_". A click asks the panel to select
 * this cell, and OnCheck toggles equipping through the shared loader's rules.
 */
using UnityEngine;
using System.Collections.Generic;
using InterMsg;
using AFEngine;

public class TitleItem : MonoBehaviour
{
    /// <summary>
    /// The check mark. OnCheck also reads its active state to decide whether to equip or unequip.
    /// </summary>
    public GameObject objGou;
    public GameObject objSelectLight;
    public UITexture textureTitle;
    public GameObject objLoading;

    TitleDef titleDef;
    TitlePanel titlePanel;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(TitleDef titleDef, TitlePanel titlePanel)
    {
        this.titleDef = titleDef;
        this.titlePanel = titlePanel;
        SetSelectLightActive(false);
        RefreshTitle();
    }

    void OnEnable()
    {
        MsgDispatch.AddListener(MSG_KIND.GET_TITLE, RefreshTitle);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(MSG_KIND.GET_TITLE, RefreshTitle);
    }

    /// <summary>
    /// 得到称号
    /// </summary>
    public TitleDef GetTitleDef()
    {
        return titleDef;
    }

    /// <summary>
    /// 设置选择框显示隐藏
    /// </summary>
    public void SetSelectLightActive(bool isActive)
    {
        objSelectLight.SetActive(isActive);
    }

    /// <summary>
    /// 刷新称号
    /// </summary>
    void RefreshTitle(System.Object param = null)
    {
        InterMsg.InterGhost ig = Global.mInterClient.mMainCharacter;
        Dictionary<int, object> titleDic = ig.mTitleDic;
        // The owned-title entry must hold boxed ints under "state" and "exptime".
        if (titleDic.ContainsKey(titleDef.id))
        {
            Dictionary<System.Object, System.Object> detail = (Dictionary<System.Object, System.Object>)titleDic[titleDef.id];
            int state = (int)detail["state"];
            int exptime = (int)detail["exptime"];
            bool isUsed = Global.CheckBinary(state, 1);
            objGou.SetActive(isUsed);
            LoadTitleTexture(titleDef.picName);
        }
        else
        {
            objGou.SetActive(false);
            // For picName "105", this loads "data/ch/105_.png".
            LoadTitleTexture(titleDef.picName + "_");
        }
    }

    /// <summary>
    /// 点击事件
    /// </summary>
    public void OnItemClick()
    {
        titlePanel.SelectTitle(this);
    }

    /// <summary>
    /// 检查
    /// </summary>
    public void OnCheck()
    {
        Dictionary<int, object> titleDic = Global.mInterClient.mMainCharacter.mTitleDic;
        // Unowned titles cannot be toggled, so the check does nothing for them.
        if (!titleDic.ContainsKey(titleDef.id))
        {
            return;
        }
        // A visible check mark means the title is equipped, so op 0 takes it off and op 1 puts it
        // on.
        short op = (short)(objGou.activeSelf ? 0 : 1);
        if (op == 1)
        {
            InterMsg.InterGhost ig = Global.mInterClient.mMainCharacter;
            short[] usedTitles = ig.mUsedTitles;
            bool canUse = titlePanel.titleDefLoader.CheckCanUse(titleDef.id, usedTitles);
            if (!canUse)
            {
                // Swaps out a lower same-type title first. When none is equipped, the player is
                // alerted.
                int sameTypeLowLevelTitle = titlePanel.titleDefLoader.GetOneSameTypeLowLevelTitle(titleDef);
                if (sameTypeLowLevelTitle != -1)
                {
                    Global.mInterClient.ReqOperatorTitle(sameTypeLowLevelTitle, 0);
                    Global.mInterClient.ReqOperatorTitle(titleDef.id, 1);
                }
                else
                {
                    Global.Alert("相同类型的称号只能穿戴一个");
                }
            }
            else
            {
                Global.mInterClient.ReqOperatorTitle(titleDef.id, op);
            }
        }
        else
        {
            Global.mInterClient.ReqOperatorTitle(titleDef.id, op);
        }
    }

    /// <summary>
    /// 加载贴图
    /// </summary>
    void LoadTitleTexture(string fileName)
    {

        // The loading indicator appears only while the cell has no image yet, so a redraw keeps
        // the old image visible until the new one arrives.
        if (textureTitle.mainTexture == null)
        {
            objLoading.SetActive(true);
        }
        string URL = "data/ch/" + fileName + ".png";
        Global.netload.LoadData(URL, LoadTitleTextureDone, null, true);
    }

    void LoadTitleTextureDone(System.Object retValue, System.Object param)
    {
        byte[] bytes = (byte[])retValue;
        // A failed load leaves the indicator on; a cell destroyed meanwhile takes nothing.
        if (bytes != null && this != null)
        {
            Texture2D texture = Global.byte2texture(bytes);
            if (texture != null)
            {
                textureTitle.mainTexture = texture;
                textureTitle.MakePixelPerfect();
                objLoading.SetActive(false);
            }
        }
    }
}
