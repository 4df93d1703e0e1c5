using UnityEngine;
using AFEngine;

/// <summary>
/// An item dropped on the map: its cell, its icon from the item sprites (DisplayMap.GameItem),
/// drawn at a scale, and its name in the item's colour.
/// </summary>
public class DisplayObjectItem : DisplayPixesObject
{
	public tk2dSprite mItemSprite;
	public int mIconID;
	public float mScale = 1f;

	public void Display_ObjectItem(int x, int y, int iconId, float scale)
	{
		set_position(x, y);
		mIconID = iconId;
		mScale = scale;
	}

	/// <summary>
	/// Shows the icon; the loader is the one of the map the item lies on.
	/// </summary>
	public void TheInit(NetLoaderMaster loader)
	{
		if (mItemSprite == null)
		{
			mItemSprite = NewSprite("Icon", 0);
		}
		mItemSprite.SetSprite(DisplayMap.GameItem, mIconID.ToString());
		mItemSprite.transform.localScale = new Vector3(mScale, mScale, 1);
		mItemSprite.gameObject.SetActive(true);
	}

	/// <summary>
	/// The name under the item, moved by an offset in pixels.
	/// </summary>
	public void SetName(string name, int rgbColor, int offsetX, int offsetY, bool shadow)
	{
		SetName(name, rgbColor, shadow);
		mTextName.transform.localPosition = new Vector3(offsetX, 30 + offsetY, -1);
	}
}
