using UnityEngine;

/// <summary>
/// The yes/no window. Init shows it with a text, a title and the two buttons' texts; a press on
/// either button hides it, runs that button's link command (if one was given) and tells the
/// callback whether the player confirmed.
/// </summary>
public class ConfirmWindow : MonoBehaviour
{
	public delegate void OKorCancle(bool ok);

	public UILabel mTitleLabel;
	public UILabel mInfoLabel;
	public UILabel mEnterTitleLabel;
	public UILabel mCancelTitleLabel;

	OKorCancle mCallBack;
	string mEnterCmd;
	string mCancelCmd;

	/// <summary>
	/// parent, when given, is the object the window is shown over.
	/// </summary>
	public void Init(string info, OKorCancle callBack, Transform parent, string title = "提示", string enterText = "确  定", string cancelText = "取  消", string enterCmd = "", string cancelCmd = "")
	{
		if (parent != null)
		{
			transform.parent = parent;
			transform.localPosition = Vector3.zero;
		}
		mInfoLabel.text = info;
		mTitleLabel.text = title;
		mEnterTitleLabel.text = enterText;
		mCancelTitleLabel.text = cancelText;
		mCallBack = callBack;
		mEnterCmd = enterCmd;
		mCancelCmd = cancelCmd;
		gameObject.SetActive(true);
	}

	public void PressOK()
	{
		Close(true, mEnterCmd);
	}

	public void PressCancle()
	{
		Close(false, mCancelCmd);
	}

	void Close(bool ok, string cmd)
	{
		gameObject.SetActive(false);
		OKorCancle callBack = mCallBack;
		mCallBack = null;
		if (!string.IsNullOrEmpty(cmd))
		{
			Global.uiMsgReceive._xmlDataParse.ParseLinkText(cmd, string.Empty);
		}
		if (callBack != null)
		{
			callBack(ok);
		}
	}
}
