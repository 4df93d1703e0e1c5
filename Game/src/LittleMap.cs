using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The minimap corner: the map's name, the bar of function icons beside it (which folds away and
/// is laid out again when an icon shows or hides), the activity badges, the tip bubble and the
/// leave-dungeon button.
/// </summary>
public class LittleMap : MonoBehaviour
{
	public UILabel mMapName;
	public Transform MallButton;
	public GameObject mLeaveButton;
	public GameObject mTips;

	/// <summary>
	/// The icon bar: its icons from the right, laid out leftward from the first icon's place.
	/// </summary>
	public GameObject mRightTop;
	public List<GameObject> mIcons = new List<GameObject>();
	public float mIconGap = 80f;

	/// <summary>
	/// Badge of the activity icon with the number of pending activity rewards.
	/// </summary>
	public GameObject mActivityBadge;
	public UILabel mActivityNumLabel;
	/// <summary>
	/// Server window ids of the other activity icons and their badges, index by index.
	/// </summary>
	public List<int> mOtherWindowIds = new List<int>();
	public List<GameObject> mOtherBadges = new List<GameObject>();

	public bool ShowRightTop = true;
	/// <summary>
	/// Set while the guide points at the leave button.
	/// </summary>
	public bool LeaveGuide;

	List<Vector3> mIconStartPos = new List<Vector3>();

	void Awake()
	{
		foreach (GameObject icon in mIcons)
		{
			mIconStartPos.Add(icon.transform.localPosition);
		}
	}

	/// <summary>
	/// On entering a map: its name, the bar unfolded and laid out.
	/// </summary>
	public void Init()
	{
		mMapName.text = Global.mInterClient.mMap.mName;
		if (!ShowRightTop)
		{
			PickUpMapPanel();
		}
		SetIconPos();
	}

	/// <summary>
	/// Folds the icon bar away, or unfolds it.
	/// </summary>
	public void PickUpMapPanel()
	{
		ShowRightTop = !ShowRightTop;
		mRightTop.SetActive(ShowRightTop);
	}

	/// <summary>
	/// Lays the shown icons out side by side, leftward from the place of the first, with no gap
	/// for a hidden one.
	/// </summary>
	public void SetIconPos()
	{
		int shown = 0;
		for (int i = 0; i < mIcons.Count; i++)
		{
			if (!mIcons[i].activeSelf)
			{
				continue;
			}
			Vector3 start = mIconStartPos[0];
			mIcons[i].transform.localPosition = new Vector3(start.x - shown * mIconGap, start.y, start.z);
			shown++;
		}
	}

	/// <summary>
	/// Puts every icon back where the view placed it (leaving the game).
	/// </summary>
	public void ReSetIconPos()
	{
		for (int i = 0; i < mIcons.Count; i++)
		{
			mIcons[i].transform.localPosition = mIconStartPos[i];
		}
	}

	public void CancelTips()
	{
		mTips.SetActive(false);
	}

	/// <summary>
	/// The activity badge shows the sum of the pending counts of the server windows.
	/// </summary>
	public void SetActivityParam()
	{
		int count = 0;
		if (Global.uiMsgReceive.mActivityNum != null)
		{
			foreach (int num in Global.uiMsgReceive.mActivityNum.Values)
			{
				count += num;
			}
		}
		mActivityBadge.SetActive(count > 0);
		mActivityNumLabel.text = count > 0 ? count.ToString() : string.Empty;
	}

	/// <summary>
	/// The badge of each other activity shows while its window has something pending.
	/// </summary>
	public void OtherActivity()
	{
		for (int i = 0; i < mOtherWindowIds.Count; i++)
		{
			bool pending = Global.uiMsgReceive.mDisposeFlag != null && Global.uiMsgReceive.mDisposeFlag.ContainsKey(mOtherWindowIds[i]);
			mOtherBadges[i].SetActive(pending);
		}
	}

	/// <summary>
	/// Guide callback: the guide on the leave button was clicked, so the button is.
	/// </summary>
	void ClickLeaveButton()
	{
		LeaveGuide = false;
		Global.uiMsgReceive.GuidePanel.CloseGuide();
		mLeaveButton.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
	}
}
