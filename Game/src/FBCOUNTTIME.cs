using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dungeon's countdown (param: "limittime" seconds), shown on its own TimeAnchor.
/// </summary>
public class FBCOUNTTIME : MonoBehaviour
{
	public GameObject TimeAnchor;
	public UILabel mTimeLab;
	int mLeft;

	public void setData(object param)
	{
		mLeft = (int)((Dictionary<object, object>)param)["limittime"];
		StopCoroutine("CountDown");
		StartCoroutine("CountDown");
	}

	IEnumerator CountDown()
	{
		while (mLeft >= 0)
		{
			mTimeLab.text = (mLeft / 60).ToString("00") + ":" + (mLeft % 60).ToString("00");
			yield return new WaitForSeconds(1f);
			mLeft--;
		}
	}
}
