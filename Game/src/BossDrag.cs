using UnityEngine;

/// <summary>
/// Pages the boss list by dragging a card: a drag of more than mPageDrag to the left shows the
/// next page (Boss.Left_Click), to the right the previous one (Boss.Right_Click).
/// </summary>
public class BossDrag : MonoBehaviour
{
	public Boss mBOSS;
	public float mPageDrag = 40f;

	float mDragged;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			mDragged = 0f;
		}
		else if (mDragged < -mPageDrag)
		{
			mBOSS.Left_Click();
		}
		else if (mDragged > mPageDrag)
		{
			mBOSS.Right_Click();
		}
	}

	void OnDrag(Vector2 delta)
	{
		mDragged += delta.x;
	}
}
