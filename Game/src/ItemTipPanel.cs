using UnityEngine;
using System.Collections.Generic;
using InterMsg;

/// <summary>
/// The item tip: the text InterClient.GetItemTip builds for an item (or a bare type id), and the
/// buttons the caller offers under it. Each button is a child of mButtonRoot named after its key
/// ("UseButton", "DiscardButton", ...); only the keys given to InitButton are shown. A press runs
/// the key's callback and closes the tip, unless the callback clears readyClose.
/// </summary>
public class ItemTipPanel : MonoBehaviour
{
	public UILabel mTipLabel;
	public Transform mButtonRoot;
	/// <summary>
	/// The highlight on the cell the tip belongs to; hidden with the tip, or when another cell's
	/// highlight takes its place.
	/// </summary>
	public GameObject mTargetTip
	{
		get { return mTarget; }
		set
		{
			if (mTarget != null && mTarget != value)
			{
				mTarget.SetActive(false);
			}
			mTarget = value;
		}
	}
	public bool readyClose = true;

	GameObject mTarget;
	Dictionary<string, ItemTipButtonMsg.ClickCallBack> mButtons = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
	InterItem mItem;
	int mTypeId;
	string mExtraText;
	bool mChangeColor;
	int mTargetId;

	/// <summary>
	/// changeColor compares an item of the bag with the one worn in its slot; clearButtons hides
	/// the buttons of the previous tip; targetId is the player who owns the item (-1: the main
	/// character). extraText is added under the tip.
	/// </summary>
	public void Init(InterItem it, int typeId, string extraText, bool changeColor, bool clearButtons, int targetId = -1)
	{
		mItem = it;
		mTypeId = it != null ? it.mTypeID : typeId;
		mExtraText = extraText;
		mChangeColor = changeColor;
		mTargetId = targetId;
		if (clearButtons)
		{
			InitButton(new Dictionary<string, ItemTipButtonMsg.ClickCallBack>());
		}
		gameObject.SetActive(true);
		ShowTip();
	}

	/// <summary>
	/// Until the type's definition has arrived the tip is empty; the definition is asked for and
	/// the tip tries again half a second later.
	/// </summary>
	void ShowTip()
	{
		string tip = Global.mInterClient.GetItemTip(mItem, mTypeId, mChangeColor, mTargetId);
		bool known;
		lock (Global.mInterClient.mItemDesp2)
		{
			known = Global.mInterClient.mItemDesp2.ContainsKey(mTypeId);
		}
		if (!known)
		{
			Global.mInterClient.GetItemDesp(mTypeId, string.Empty);
			CancelInvoke("ShowTip");
			Invoke("ShowTip", 0.5f);
		}
		if (!string.IsNullOrEmpty(mExtraText))
		{
			tip = tip + "<br>" + mExtraText;
		}
		mTipLabel.text = TipToLabel(tip);
	}

	/// <summary>
	/// The tip's markup in the label's: "&lt;br&gt;" breaks a line, "&lt;font color='#RRGGBB'&gt;" is
	/// "[RRGGBB]".
	/// </summary>
	static string TipToLabel(string tip)
	{
		tip = tip.Replace("<br>", "\n");
		tip = tip.Replace("<br/>", "\n");
		tip = tip.Replace("</br>", "");
		tip = tip.Replace("<font color='#", "[");
		tip = tip.Replace("'>", "]");
		tip = tip.Replace("</font>", "[-]");
		return tip;
	}

	public void InitButton(Dictionary<string, ItemTipButtonMsg.ClickCallBack> buttons)
	{
		mButtons = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>(buttons);
		foreach (Transform button in mButtonRoot)
		{
			button.gameObject.SetActive(mButtons.ContainsKey(button.gameObject.name));
		}
	}

	public void ButtonClick(string name)
	{
		ItemTipButtonMsg.ClickCallBack callBack;
		if (!mButtons.TryGetValue(name, out callBack))
		{
			return;
		}
		readyClose = true;
		callBack();
		if (readyClose)
		{
			CloseTip();
		}
	}

	/// <summary>
	/// Puts the tip at the given x, beside the cell it belongs to.
	/// </summary>
	public void SetLocalPositionX(float x)
	{
		transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
	}

	/// <summary>
	/// The button that uses the item: "UseButton", or "EquipButton" for equipment.
	/// </summary>
	public Transform GetUseButtonTransform()
	{
		Transform use = mButtonRoot.Find("UseButton");
		if (use != null && use.gameObject.activeSelf)
		{
			return use;
		}
		return mButtonRoot.Find("EquipButton");
	}

	public void CloseTip()
	{
		CancelInvoke("ShowTip");
		if (mTarget != null)
		{
			mTarget.SetActive(false);
		}
		gameObject.SetActive(false);
	}
}
