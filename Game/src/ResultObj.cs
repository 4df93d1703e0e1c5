/*
 * Shows one name_count entry such as "a_3" as "a" and "x 3". The object hides itself when the
 * count is zero, negative or not a number, and text without '_' changes nothing.
 */
using UnityEngine;

public class ResultObj : MonoBehaviour {

	public UILabel mCount;
	public UILabel mNum;
	public void SetParam(string msg)
	{
		if(msg.Contains("_"))
		{
			mCount.text = msg.Split("_"[0])[0];
			mNum.text = "x " + msg.Split("_"[0])[1];
			int num = 0;
			int.TryParse(msg.Split("_"[0])[1],out num);
			if(num <= 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
			}
		}
	}
}
