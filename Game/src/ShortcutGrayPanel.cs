using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chooses the shortcut slot for an item: the wheel's slots (mSlots, in the wheel's order), those
/// already holding something greyed out. A click on a slot (wired to SelectSlot) asks
/// UIMsgReceive to put the item there, overwriting what it holds when flag is 1, and closes.
/// </summary>
public class ShortcutGrayPanel : MonoBehaviour
{
	/// <summary>The kind of shortcut button that holds an item.</summary>
	public const int ITEM_BUTTON = 1027;

	public int targetid;
	public int flag;
	public int itempos;
	public UISprite[] mSlots;
	public string mFreeSprite;
	public string mUsedSprite;

	/// <summary>
	/// detail: RotaryContrillers.RotaryDetailString.
	/// </summary>
	public void SetDetail(string detail)
	{
		string[] ids = detail.Split(',');
		for (int i = 0; i < mSlots.Length; i++)
		{
			bool used = i < ids.Length && ids[i] != "0" && ids[i] != string.Empty;
			mSlots[i].spriteName = used ? mUsedSprite : mFreeSprite;
		}
	}

	public void SelectSlot(GameObject slot)
	{
		int pos = System.Array.IndexOf(mSlots, slot.GetComponent<UISprite>());
		if (pos < 0)
		{
			return;
		}
		int iconId = 0;
		lock (Global.mInterClient.mItemDesp2)
		{
			if (Global.mInterClient.mItemDesp2.ContainsKey(targetid))
			{
				iconId = Global.mInterClient.mItemDesp2[targetid].mIconID;
			}
		}
		Dictionary<string, int> dic = new Dictionary<string, int>();
		dic["Type_Id"] = targetid;
		dic["Item_Pos"] = itempos;
		dic["Button_Type"] = ITEM_BUTTON;
		dic["IconID"] = iconId;
		dic["Button_Pos"] = pos;
		dic["Cover"] = flag;
		Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(UIMsgEumn.Open_Rotary, 0, dic));
		Destroy(gameObject);
	}

	public void Close()
	{
		Destroy(gameObject);
	}
}
