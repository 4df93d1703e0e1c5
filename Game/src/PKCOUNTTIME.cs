/*
 * Counts down from the given seconds, showing each value once a second down to 0, then asks
 * UIMsgReceive to close the countdown panel; calling setData again restarts the count.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The PK countdown (seconds), placed by the right anchor.
/// </summary>
public class PKCOUNTTIME : MonoBehaviour
{
	public GameObject rightAnchor;
	public UILabel mTimeLab;
	int mLeft;

	public void setData(int seconds)
	{
		mLeft = seconds;
		// Stopping the running count first keeps two coroutines from decrementing mLeft together.
		StopCoroutine("CountDown");
		StartCoroutine("CountDown");
	}

	IEnumerator CountDown()
	{
		// For example, setData(3) shows 3, 2, 1, 0 and closes the panel about four seconds later.
		while (mLeft >= 0)
		{
			mTimeLab.text = mLeft.ToString();
			yield return new WaitForSeconds(1f);
			mLeft--;
		}
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Close_PkCountTimePanel, null));
	}
}
