using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fits the labels of a button into it: a label whose printed text is wider than the button's
/// sprite gets a smaller font, one size at a time, down to MinFontSize.
/// </summary>
public class FontTest : MonoBehaviour
{
	public const int MinFontSize = 10;

	public List<UILabel> mLabelList = new List<UILabel>();

	void Start()
	{
		UIWidget button = GetComponent<UIWidget>();
		if (button == null)
		{
			return;
		}
		foreach (UILabel label in mLabelList)
		{
			while (label != null && label.printedSize.x > button.width && label.fontSize > MinFontSize)
			{
				label.fontSize--;
			}
		}
	}
}
