using UnityEngine;

/// <summary>
/// The content of the VIP window (VIP福利): the VIP time left, counting down, and whether the VIP
/// reward has been drawn.
/// </summary>
public class VipInfoPanel : MonoBehaviour
{
	public UILabel mTimeLab;
	public UILabel mDrawLab;

	float mEndTime;

	void Start()
	{
		SetTime(UIMsgReceive.VIPTIME);
		SetDrawStatus(Global.uiMsgReceive.VIPDRAWSTATUS);
	}

	void Update()
	{
		int left = Mathf.Max(0, (int)(mEndTime - Time.time));
		mTimeLab.text = (left / 3600) + ":" + (left / 60 % 60).ToString("00") + ":" + (left % 60).ToString("00");
	}

	/// <summary>
	/// The VIP time left, in seconds (0 or less: none).
	/// </summary>
	public void SetTime(int seconds)
	{
		mEndTime = Time.time + seconds;
		Update();
	}

	/// <summary>
	/// 1 once the reward has been drawn.
	/// </summary>
	public void SetDrawStatus(int status)
	{
		mDrawLab.text = status == 1 ? "已领取" : "未领取";
	}
}
