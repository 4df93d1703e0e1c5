using UnityEngine;

/// <summary>
/// The frame behind the windows: its outer box (centre, width, height), the inner box (its
/// offset from the top, left, top, width and height) with its picture, the close button and
/// the title.
/// </summary>
public class BGController : MonoBehaviour
{
	public int center_x;
	public int center_y;
	public int width;
	public int height;
	public int innerToTop;
	public int innerBGLeftX;
	public int innerBGTopY;
	public int innerBGWidth;
	public int innerBGHeight;

	public UISprite mOuter;
	public UISprite mInner;
	public GameObject mCloseButton;
	public GameObject mTitle;

	/// <summary>
	/// Lays the frame out from the fields and shows it, with or without its close button, title
	/// and inner box.
	/// </summary>
	public void ShowBG(bool showClose, bool showTitle, bool showInner)
	{
		mOuter.transform.localPosition = new Vector3(center_x, center_y, 0f);
		mOuter.SetDimensions(width, height);
		mInner.transform.localPosition = new Vector3(innerBGLeftX, innerBGTopY - innerToTop, 0f);
		mInner.SetDimensions(innerBGWidth, innerBGHeight);
		mOuter.gameObject.SetActive(true);
		mInner.gameObject.SetActive(showInner);
		mCloseButton.SetActive(showClose);
		mTitle.SetActive(showTitle);
	}

	public void ChangeInnerBG(string spriteName)
	{
		mInner.spriteName = spriteName;
		mInner.gameObject.SetActive(true);
	}

	public void HideBG()
	{
		mOuter.gameObject.SetActive(false);
		mInner.gameObject.SetActive(false);
		mCloseButton.SetActive(false);
		mTitle.SetActive(false);
	}
}
