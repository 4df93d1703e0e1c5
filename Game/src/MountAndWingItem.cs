/*
 * A clickable entry for one mount. A click passes mMountID to the controller, and the frame object
 * is switched on or off to show selection. SetData looks up the mount type's quality in the shared
 * item description table and tints ItemEffect with the matching colour.
 */
using UnityEngine;
using TABLE;
using InterMsg;

public class MountAndWingItem : MonoBehaviour
{
    public MountAndWing controller;
    public int mMountID;
    public UITexture ItemTexture;
    public UISprite ItemSprite;
    public GameObject frame;
    public UISprite ItemEffect;

    string EffectColor = string.Empty;


    void OnClick()
    {
        if (controller != null)
        {
            controller.MountItem_Click(mMountID);
        }
    }

    void Select()
    {
        frame.SetActive(true);
    }

    void UnSelect()
    {
        frame.SetActive(false);
    }

    public void SetData(MountData data)
    {
		// There is no existence check here, unlike NewFunctionNotice.GetItemTexture, which
		// requests missing descriptions before it reads them.
		int quality = Global.mInterClient.mItemDesp2[data.mMountTypeId].mQuality;
		SetQuality(quality);
    }

	public void SetQuality(int quality)
	{
		EffectColor = EquipUtil.GetEffectColor(quality);
		EquipUtil.AddItemEffect(ItemEffect,EffectColor,null);
	}
}
