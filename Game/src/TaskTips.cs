using UnityEngine;

/// <summary>
/// A short toast ("元宝不足", a task step done, ...) that goes away by itself.
/// </summary>
public class TaskTips : MonoBehaviour
{
	public UILabel mContentLab;
	public float mShowTime = 2f;

	public void AddTaskTips(object param)
	{
		mContentLab.text = param.ToString();
		Invoke("Timeout", mShowTime);
	}

	void Timeout()
	{
		Global.uiMsgReceive.ClosePanel(UIMsgReceive.TSTIPS, false);
	}
}
