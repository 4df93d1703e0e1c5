using UnityEngine;

/// <summary>
/// The big notice of a function just opened (wings, mount, medal, ...): its text, shown for a
/// while, then gone.
/// </summary>
public class NewFunctionTipsSpecial : MonoBehaviour
{
	public UILabel mContentLab;
	public float mShowTime = 3f;

	public void Init(string text)
	{
		mContentLab.text = text;
		Invoke("DestroyTheEnd", mShowTime);
	}

	public void DestroyTheEnd()
	{
		CancelInvoke("DestroyTheEnd");
		if (Global.uiMsgReceive.mNewFunctionTipsSpecial == this)
		{
			Global.uiMsgReceive.mNewFunctionTipsSpecial = null;
		}
		Destroy(gameObject);
	}
}
