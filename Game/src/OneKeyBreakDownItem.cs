using UnityEngine;
using InterMsg;

/// <summary>
/// One cell of the one-key break-down grid: an item that can be broken down, with its icon, "+N"
/// and quality glow, and a mark when it is chosen. A click on a cell holding an item flips the
/// choice; an empty cell holds nothing to choose.
/// </summary>
public class OneKeyBreakDownItem : MonoBehaviour
{
	public UITexture mIcon;
	public UILabel mUpgradeLabel;
	public UISprite mEffect;
	public GameObject mSelectedMark;

	InterItem mItem;
	bool mSelected;
	string mEffectColor = string.Empty;

	public void Init(InterItem it)
	{
		mItem = it;
		mUpgradeLabel.text = it.mUpgradeCount > 0 ? "+" + it.mUpgradeCount.ToString() : string.Empty;
		SetSelected(false);
		EquipUtil.GetDesp(it.mTypeID, OnGetDesp, it);
	}

	void OnGetDesp(InterItemDef def, object param)
	{
		if (param != mItem)
		{
			return;
		}
		mEffectColor = EquipUtil.GetEffectColor(def.mQuality, mItem);
		Global.netload.LoadData("data/i/" + ToolsID2String.tran(def.mIconID) + ".png", LoadDone, mItem, false);
	}

	void LoadDone(object retValue, object param)
	{
		byte[] data = retValue as byte[];
		if (data != null && param == mItem && mIcon != null)
		{
			mIcon.mainTexture = Global.byte2texture(data);
		}
	}

	public void InitEmpty()
	{
		mItem = null;
		mUpgradeLabel.text = string.Empty;
		mIcon.mainTexture = null;
		mEffectColor = string.Empty;
		SetSelected(false);
	}

	public InterItem GetInterItem()
	{
		return mItem;
	}

	public bool IsSelected()
	{
		return mSelected;
	}

	public void SetSelected(bool selected)
	{
		mSelected = selected && mItem != null;
		mSelectedMark.SetActive(mSelected);
	}

	public void OnItemClick()
	{
		SetSelected(!mSelected);
	}

	void OnClick()
	{
		OnItemClick();
	}

	public Transform GetGuideTran()
	{
		return transform;
	}

	void Update()
	{
		mEffect.gameObject.SetActive(!string.IsNullOrEmpty(mEffectColor));
		EquipUtil.AddItemEffect(mEffect, mEffectColor, mItem);
	}
}
