// Stands in for NGUI's UIScrollBar: the position (value) and the size of the visible part
// (barSize) of a scrolled list, both from 0 to 1. Karl_IsChange is the game's own addition to
// the scroll bar: set, the bar keeps the value given to it rather than the list's.
using UnityEngine;

public class UIScrollBar : UIProgressBar
{
	[SerializeField]
	float mSize = 1f;

	public bool Karl_IsChange;

	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
