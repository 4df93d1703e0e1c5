using UnityEngine;
using System.Text;

/// <summary>
/// The shortcut wheel: its slots (ButtonTrans) holding skills (button type 1) and items, kept
/// between sessions in PlayerPrefs and loaded by Init when the game is entered. An item dragged
/// out of the bag onto a slot is put there; a skill learned goes to the first free slot, its icon
/// flying in. RotaryDetailString tells what each slot holds, "id,id,..." (0: empty), for the
/// panels that choose a slot.
/// </summary>
public class RotaryContrillers : MonoBehaviour
{
	public const int SKILL_BUTTON = 1;

	public static string RotaryDetailString = string.Empty;

	public RotaryButton[] ButtonTrans;
	public LeftTopController _LeftTopController;
	/// <summary>How near a slot's centre a dropped item must land.</summary>
	public float mDropRadius = 50f;

	public void Init()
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

	/// <summary>
	/// The first free slot for a skill, or -1 when the skill is on the wheel already or no slot
	/// is free.
	/// </summary>
	public int TryGetEmptyButton(int skillId)
	{
		int empty = -1;
		for (int i = 0; i < ButtonTrans.Length; i++)
		{
			if (ButtonTrans[i].ButtonType == SKILL_BUTTON && ButtonTrans[i].ButtonID == skillId)
			{
				return -1;
			}
			if (empty == -1 && ButtonTrans[i].ButtonID == 0)
			{
				empty = i;
			}
		}
		return empty;
	}

	/// <summary>
	/// Puts a skill just learned on slot pos, its icon flying there from from (a place in the
	/// scene).
	/// </summary>
	public void ShowAddSkillEffect(int pos, int skillId, Vector3 from)
	{
		RotaryButton button = ButtonTrans[pos];
		button.SetButton(skillId, SKILL_BUTTON, 0, skillId);
		SaveSet();
		button.mIcon.transform.position = from;
		iTween.MoveTo(button.mIcon.gameObject, iTween.Hash("position", Vector3.zero, "time", 0.5f, "islocal", true));
	}

	/// <summary>
	/// The slots holding the skill start its cool-down of seconds.
	/// </summary>
	public void BeginSkillCD(int skillId, int seconds)
	{
		foreach (RotaryButton button in ButtonTrans)
		{
			if (button.ButtonType == SKILL_BUTTON && button.ButtonID == skillId)
			{
				button.BeginCD(seconds);
			}
		}
	}

	/// <summary>
	/// The attack control: the hero attacks its target with the plain attack (DisplayMap.mOneSkill)
	/// through GameMsgReceive's case 256.
	/// </summary>
	void Attack(GameObject button)
	{
		Global.mGameReceive.SendMessage("uiTogame", new InterSource.Msgparam(256, 0, DisplayMap.mOneSkill));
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
