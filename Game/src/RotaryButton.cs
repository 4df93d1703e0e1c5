using UnityEngine;

/// <summary>
/// One slot of the shortcut wheel: what it holds (a skill or an item: its type id, the kind of
/// button, the item's bag position and its icon). An empty slot has ButtonID 0.
/// </summary>
public class RotaryButton : MonoBehaviour
{
	public int ButtonID;
	public int ButtonType;
	public int ItemPos;
	public int IconID;
	public UITexture mIcon;
	/// <summary>The slot's cool-down (SliderShower on the slot).</summary>
	public SliderShower mCD;

	public void SetButton(int id, int buttonType, int itemPos, int iconId)
	{
		ButtonID = id;
		ButtonType = buttonType;
		ItemPos = itemPos;
		IconID = iconId;
		mIcon.mainTexture = null;
		if (id != 0)
		{
			Global.netload.LoadData("data/i/" + ToolsID2String.tran(iconId) + ".png", LoadDone, id, true);
		}
	}

	void LoadDone(object retValue, object param)
	{
		byte[] data = retValue as byte[];
		if (data != null && (int)param == ButtonID)
		{
			mIcon.mainTexture = Global.byte2texture(data);
		}
	}

	/// <summary>
	/// A click on a skill slot casts its skill on the hero's target, through GameMsgReceive's case
	/// 256.
	/// </summary>
	void OnClick()
	{
		if (ButtonType == RotaryContrillers.SKILL_BUTTON && ButtonID != 0)
		{
			Global.mGameReceive.SendMessage("uiTogame", new InterSource.Msgparam(256, 0, ButtonID));
		}
	}

	public void BeginCD(float seconds)
	{
		mCD.mTime = seconds;
		mCD.Restart();
	}
}
