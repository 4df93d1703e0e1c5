using UnityEngine;

/// <summary>
/// The tip of an item just got (param: the item's tip text, or the item).
/// </summary>
public class EquipTips : MonoBehaviour
{
	public UILabel mContentLab;

	public void ShowEquipTips(object param)
	{
		InterMsg.InterItem item = param as InterMsg.InterItem;
		mContentLab.text = item != null ? Global.mInterClient.GetItemTip(item, item.mTypeID, false, 0) : param.ToString();
	}

	public void CloseShowEquipTips(bool gc)
	{
		Global.uiMsgReceive.ClosePanel(UIMsgReceive.EQTIPS, gc);
	}
}
