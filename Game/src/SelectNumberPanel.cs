using UnityEngine;
using System;

/// <summary>
/// The number picker: a window with a title, a caption, the item's icon and glow and a count
/// from 1 to a most, changed by the plus, minus and max buttons. OK hands the count to the
/// caller; OK and Cancel both close the window.
/// </summary>
public class SelectNumberPanel : MonoBehaviour
{
	public UILabel mTitleLabel;
	public UILabel mCaptionLabel;
	public UILabel mNumberLabel;
	public UITexture mIcon;
	public UISprite mEffect;

	int mMax;
	int mNumber;
	string mEffectColor;
	Action<int> mOnOk;

	public static SelectNumberPanel Create(SelectNumberPanel prefab, string title, string caption, int max, int number, Material icon, string effectColor, Transform parent, Action<int> onOk)
	{
		SelectNumberPanel panel = Instantiate(prefab) as SelectNumberPanel;
		panel.transform.parent = parent;
		panel.transform.localScale = Vector3.one;
		panel.transform.localPosition = Vector3.zero;
		panel.mTitleLabel.text = title;
		panel.mCaptionLabel.text = caption;
		panel.mIcon.material = icon;
		panel.mEffectColor = effectColor;
		panel.mMax = max;
		panel.mOnOk = onOk;
		panel.SetNumber(number);
		return panel;
	}

	void SetNumber(int number)
	{
		mNumber = Mathf.Clamp(number, 1, mMax);
		mNumberLabel.text = mNumber.ToString();
	}

	public void Plus()
	{
		SetNumber(mNumber + 1);
	}

	public void Minus()
	{
		SetNumber(mNumber - 1);
	}

	public void Max()
	{
		SetNumber(mMax);
	}

	public void OK()
	{
		mOnOk(mNumber);
		Destroy(gameObject);
	}

	public void Cancel()
	{
		Destroy(gameObject);
	}

	void Update()
	{
		mEffect.gameObject.SetActive(!string.IsNullOrEmpty(mEffectColor));
		EquipUtil.AddItemEffect(mEffect, mEffectColor, null);
	}
}
