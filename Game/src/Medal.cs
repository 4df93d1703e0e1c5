using UnityEngine;

/// <summary>
/// The medal panel: the medal item (its bag position) and its picture, refreshed when that bag
/// position changes.
/// </summary>
public class Medal : MonoBehaviour
{
	public int mPosition;
	public UILabel mNameLab;

	public void ItemChange(int position)
	{
		if (position != mPosition)
		{
			return;
		}
		InterMsg.InterCharacter main = Global.mInterClient.mMainCharacter;
		InterMsg.InterItem it = null;
		lock (main.mItems)
		{
			if (main.mItems.ContainsKey(position))
			{
				it = (InterMsg.InterItem)main.mItems[position];
			}
		}
		InterMsg.InterItemDef def = null;
		if (it != null)
		{
			lock (Global.mInterClient.mItemDesp2)
			{
				Global.mInterClient.mItemDesp2.TryGetValue(it.mTypeID, out def);
			}
		}
		mNameLab.text = def != null ? def.mName : string.Empty;
	}
}
