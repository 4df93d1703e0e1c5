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
		lock (main.mItems)
		{
			mNameLab.text = main.mItems.ContainsKey(position) ? ((InterMsg.InterItem)main.mItems[position]).mTypeID.ToString() : string.Empty;
		}
	}
}
