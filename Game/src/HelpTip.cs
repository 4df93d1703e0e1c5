/*
 * Puts the given help text into a label, resets the object's scale to one and shows it; closing
 * only deactivates the object.
 */
using UnityEngine;

public class HelpTip : MonoBehaviour
{	
	public UILabel 		mShowLabel;							// 顯示幫助提示的LABEL
		
	// [ 設置幫助內容 ]
	// [ str 幫助提示的內容 ]
	void SetHelpTips(string str)
	{
		mShowLabel.text = str;
		transform.localScale = Vector3.one;
		gameObject.SetActive(true);
	}
	
	// [ 關閉幫助窗口 ]
	private void Close()
	{
		this.gameObject.SetActive (false);
	}
}
