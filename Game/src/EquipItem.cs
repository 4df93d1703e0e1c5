/*
 * Drives one equipment slot in the UI: it shows an item's icon, upgrade count, quality effect and
 * tag, and opens the item tip panel when clicked. Filling the slot runs through SetEquipInfo to
 * LoadIcon, which asks EquipUtil.GetDesp for the item definition. OnGetDespCallBack then requests
 * the icon image through Global.netload, and LoadDone puts it on the icon and applies the quality.
 * Each frame Update spins the loading graphic while it is active, cycles the shine frames while
 * shine is active, and reapplies the quality effect, X marker and tag from the current item. Init
 * and ClearEquipInfo reset the slot to empty.
 */
using System;
using UnityEngine;
using InterMsg;
using System.Collections.Generic;

/// <summary>
/// 物品
/// </summary>
public class EquipItem : MonoBehaviour {


    /// <summary>
    /// Raised first on every click, even when the slot is empty, before any tip panel opens.
    /// </summary>
    public event Action <EquipItem> clickHandler;



    #region 变量

    public GameObject shine;


    public GameObject loading;


    public GameObject quality;//颜色特效




    public GameObject icon;


    public GameObject characterTip;

    public UILabel upgradeCount;

    private float loadingTime = 0;
    private int shineIndex = 0;
    private float shineTime = 0;
    private int typeId = 0;

    public InterItem interItem = null;

    /// <summary>
    /// LoadIcon sets this false and the clearing methods set it true; ClickHandler opens the tip
    /// panel only while it is false.
    /// </summary>
    private bool isEmpty = true;

    private string EffectColor = string.Empty;

    /// <summary>
    /// Once ShowXiexia sets this, nothing in this class clears it, so every later click adds the
    /// ResurrectionButton to the tip.
    /// </summary>
    private bool xiexia = false;

    /// <summary>
    /// Passed to the tip panel; it stays -1 until the two-argument SetEquipInfo sets it, and the
    /// other setters leave it as it is.
    /// </summary>
    private int targetID = -1;

    public GameObject spriteX;

    public UISprite spriteTag;


    #endregion

    #region 公开方法

    public void Init()
    {
        loading.SetActive(false);
        quality.SetActive(false);
        EffectColor = string.Empty;
        shine.SetActive(false);
        icon.SetActive(false);
        interItem = null;
        isEmpty = true;
        characterTip.SetActive(true);
        if (upgradeCount != null)
        {
            upgradeCount.text = string.Empty;
        }
    }


    public void ShowXiexia()
    {
        xiexia = true;
    }



    void Update()
    {

        if (loading.activeSelf)
        {
            loadingTime += Time.deltaTime;
            // At 60 frames per second each frame adds about 0.016 s, so the graphic turns 8
            // degrees every frame and the spin speed follows the frame rate.
            if (loadingTime >= 0.01f)
            {
                loadingTime = 0;
                loading.transform.Rotate(new Vector3(0, 0, -8));
            }
        }

        if (shine.activeSelf)
        {
            // Real time keeps the shine speed steady when game time is scaled or paused.
            shineTime += Time.unscaledDeltaTime;
            if (shineTime >= 0.2f)
            {
                shineTime = 0;
                shineIndex++;
                // Frames run 1 to 4 and wrap, so after sprite 0004 comes 0001; the starting value
                // 0 is never shown.
                if (shineIndex > 4)
                    shineIndex = 1;
                shine.GetComponent<UISprite>().spriteName = "000" + shineIndex;
            }
        }
        StartItemEffect();
        EquipUtil.SetSpriteXActive(spriteX, interItem);

        EquipUtil.SetEquipTag(spriteTag, interItem);
    }

    public void SetQuality(int quality)
    {
        this.quality.SetActive(true);

        // StartItemEffect reads EffectColor every frame, so an empty color both hides the quality
        // object here and leaves that method nothing to draw.
        EffectColor = EquipUtil.GetEffectColor(quality, interItem);

        if (EffectColor.Equals(string.Empty))
        {
            this.quality.SetActive(false);
        }
    }


    public void ClickHandler()
    {
        if (clickHandler != null)
            clickHandler(this);

        if (!isEmpty)
        {
            shine.SetActive(true);

            if (interItem != null)
            {
                Global.uiMsgReceive.itemTipPanel.Init(interItem, 0, string.Empty, false, true, targetID);
            }
            else
            {
                Global.uiMsgReceive.itemTipPanel.Init(null, typeId, string.Empty, false, true,targetID);
            }

            Global.uiMsgReceive.itemTipPanel.mTargetTip = shine;

            // Added after Init has set up the tip; the button calls Xiexiahandler, which passes
            // the item's mPosition to UndressItem.
            if (xiexia)
            {
                Dictionary<string, ItemTipButtonMsg.ClickCallBack> buttonList = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
                buttonList.Add("ResurrectionButton", Xiexiahandler);
                Global.uiMsgReceive.itemTipPanel.InitButton(buttonList);
            }
        }
    }


    private void Xiexiahandler()
    {
        if (interItem != null)
            Global.mInterClient.UndressItem(interItem.mPosition);
    }


    private void ClearData()
    {
        interItem = null;
        icon.GetComponent<UITexture>().mainTexture = null;

        if (upgradeCount != null)
        {
            upgradeCount.text = string.Empty;
        }
        isEmpty = true;
        EffectColor = string.Empty;
    }

    public void SetEquipInfo(InterItem it,int targetID)
    {
        this.targetID = targetID;
        SetEquipInfo(it);
    }


    /// <summary>
    /// 清除里面数据
    /// </summary>
    public void ClearEquipInfo()
    {
        interItem = null;
        isEmpty = true;
        icon.GetComponent<UITexture>().mainTexture = null;
        upgradeCount.text = string.Empty;
        EffectColor = string.Empty;
        quality.SetActive(false);
        spriteTag.gameObject.SetActive(false);
    }

    public void SetEquipInfo(InterItem it)
    {
        interItem = it;
        // LoadDone looks up the quality under mTypeId, while LoadIcon keeps the same id in typeId
        // for its late-load check.
        mTypeId = it.mTypeID;
        LoadIcon(it.mTypeID);

        LoadUpgradeCount();
    }


    private void LoadUpgradeCount()
    {
        if (upgradeCount == null)
            return;

        int count = interItem.mUpgradeCount;
        // A count of 0 shows nothing, and 3 shows "+3".
        if (count == 0)
        {
            upgradeCount.text = string.Empty;
            return;
        }

        upgradeCount.text = "+" + count.ToString();

    }


    private int mTypeId = 0;
    public void SetEquipInfo(int itemTypeId)
    {
        // With no item the tip panel is opened by type id alone, and the quality lookup gets a
        // null item.
        interItem = null;
        if (upgradeCount != null)
        {
            upgradeCount.text = string.Empty;
        }
        this.mTypeId = itemTypeId;
        LoadIcon(itemTypeId);
    }

    public void LoadIcon( int itemTypeId)
    {
        isEmpty = false;
        loading.SetActive(true);

        characterTip.SetActive(false);

        typeId = itemTypeId;

        EquipUtil.GetDesp(typeId, OnGetDespCallBack, null);
    }

    public void HideLoading()
    {
        loading.gameObject.SetActive(false);
    }

    void LoadDone(object retVal, object param)
    {
        // A load of the slot's earlier item that ends late leaves the icon to the current one.
        if ((int)param != typeId)
            return;
        byte[] idata = retVal as byte[];
        Texture2D texture = Global.byte2texture(idata);
        icon.SetActive(true);
        icon.GetComponent<UITexture>().mainTexture = texture;
        loading.SetActive(false);
        if (Global.mInterClient.mItemDesp2.ContainsKey(mTypeId))
        {

            SetQuality(Global.mInterClient.mItemDesp2[mTypeId].mQuality);
        }
    }

    private void OnGetDespCallBack(InterMsg.InterItemDef itemDef, object param)
    {
        string iconId = ToolsID2String.tran(itemDef.mIconID);
        string path = "data/i/" + iconId + ".png";
        // The definition's type id travels as the request parameter and comes back to LoadDone as
        // param, where it is compared with the slot's current typeId.
        Global.netload.LoadData(path, LoadDone, itemDef.mTypeID, true);
    }


	void StartItemEffect()
	{
		// Update calls this every frame, so the sprite's atlas and effect are set again each
		// frame, even for an empty slot.
		UISprite qualitySprite = quality.GetComponent<UISprite>();
        qualitySprite.enabled = true;
        qualitySprite.atlas = Global.uiMsgReceive.Res_ItemEffect;

        EquipUtil.AddItemEffect(qualitySprite, EffectColor, interItem);
    }



    #endregion
}
