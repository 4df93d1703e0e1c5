using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tip of better items found in the bag (the chat's ItemList, bag position -> item type):
/// changing puts them on.
/// </summary>
public class ChangItemTips : MonoBehaviour
{
	public UIMsgReceive _UIMsgReceive;
	public UILabel mContentLab;

	public void AddChangItemTip(object param)
	{
		mContentLab.text = "发现更好的装备 x" + _UIMsgReceive._ChatMessage.ItemList.Count;
	}

	/// <summary>
	/// Puts the better items on, then closes.
	/// </summary>
	public void ChangeItem_Click()
	{
		foreach (KeyValuePair<int, int> item in _UIMsgReceive._ChatMessage.ItemList)
		{
			Global.mInterClient.BagUseItem(item.Key, item.Value, 1);
		}
		CloseChange(true);
	}

	public void CloseChange(bool gc)
	{
		_UIMsgReceive._ChatMessage.ClearItemPoition();
		ChatMessage.isChangItem = false;
		_UIMsgReceive.ClosePanel(UIMsgReceive.CITIPS, gc);
	}
}
