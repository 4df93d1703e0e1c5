using UnityEngine;
using System.Text;

/// <summary>
/// The shortcut wheel: its slots (ButtonTrans), kept between sessions in PlayerPrefs. An item
/// dragged out of the bag onto a slot is put there. RotaryDetailString tells what each slot
/// holds, "id,id,..." (0: empty), for the panels that choose a slot.
/// </summary>
public class RotaryContrillers : MonoBehaviour
{
	public static string RotaryDetailString = string.Empty;

	public RotaryButton[] ButtonTrans;
	/// <summary>How near a slot's centre a dropped item must land.</summary>
	public float mDropRadius = 50f;

	void Start()
	{
		for (int i = 0; i < ButtonTrans.Length; i++)
		{
			string[] set = PlayerPrefs.GetString("RotarySet" + i, "0_0_0_0").Split('_');
			ButtonTrans[i].SetButton(int.Parse(set[0]), int.Parse(set[1]), int.Parse(set[2]), int.Parse(set[3]));
		}
		SaveSet();
	}

	/// <summary>
	/// Puts the item on the slot under worldPos, if any; tells whether it landed on one.
	/// </summary>
	public bool checkTrans(Vector3 worldPos, int typeId, int buttonType, int position)
	{
		for (int i = 0; i < ButtonTrans.Length; i++)
		{
			Vector3 slot = ButtonTrans[i].transform.position;
			float dx = slot.x - worldPos.x;
			float dy = slot.y - worldPos.y;
			if (dx * dx + dy * dy <= mDropRadius * mDropRadius)
			{
				int iconId = 0;
				lock (Global.mInterClient.mItemDesp2)
				{
					if (Global.mInterClient.mItemDesp2.ContainsKey(typeId))
					{
						iconId = Global.mInterClient.mItemDesp2[typeId].mIconID;
					}
				}
				ButtonTrans[i].SetButton(typeId, buttonType, position, iconId);
				SaveSet();
				return true;
			}
		}
		return false;
	}

	public void SaveSet()
	{
		StringBuilder detail = new StringBuilder();
		for (int i = 0; i < ButtonTrans.Length; i++)
		{
			RotaryButton b = ButtonTrans[i];
			PlayerPrefs.SetString("RotarySet" + i, b.ButtonID + "_" + b.ButtonType + "_" + b.ItemPos + "_" + b.IconID);
			if (i > 0)
			{
				detail.Append(',');
			}
			detail.Append(b.ButtonID);
		}
		RotaryDetailString = detail.ToString();
	}
}
