using UnityEngine;

/// <summary>
/// One button of a full-screen window's side menu (the itemPref of AfMenuController): shows its
/// entry's text and pending count, takes the selected look, and reports a click to the menu.
/// </summary>
public class MenuInfo : MonoBehaviour
{
	public AfMenuItem Item;
	public AfMenuController Controller;

	public UILabel mLabel;
	public UISprite mSprite;
	public GameObject mCountBG;
	public UILabel mCountLabel;
	/// <summary>
	/// Selected sprite for each menu type (0 = narrow, 1 = wide).
	/// </summary>
	public string[] selectSprites;
	public string unselectSprite;

	void Start()
	{
		mLabel.text = Item.Name;
		RefreshCount();
	}

	void OnClick()
	{
		Controller.ClickHandler(Item, gameObject);
	}

	/// <summary>
	/// Shows how many things wait in the entry's server window; the badge hides at 0.
	/// </summary>
	public void RefreshCount()
	{
		int count = 0;
		if (Item != null && Item.windowId != 0 && Global.uiMsgReceive.mActivityNum != null)
		{
			Global.uiMsgReceive.mActivityNum.TryGetValue(Item.windowId, out count);
		}
		mCountBG.SetActive(count > 0);
		mCountLabel.text = count > 0 ? count.ToString() : string.Empty;
	}

	void ButtonSelect(int type)
	{
		mSprite.spriteName = selectSprites[type];
	}

	void ButtonUnselect()
	{
		mSprite.spriteName = unselectSprite;
	}
}
