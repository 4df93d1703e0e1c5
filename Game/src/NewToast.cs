using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The toast of an NPC (toastID): its text ("msg") and the count of the wine the player carries
/// (items of type "wine_id" in the bag).
/// </summary>
public class NewToast : MonoBehaviour
{
	public int toastID;
	public UILabel mContentLab;
	public UILabel mWineNumLab;
	int mWineType;

	public void SetData(Dictionary<object, object> data)
	{
		toastID = (int)(uint)data["srcid"];
		mContentLab.text = (string)data["msg"];
		mWineType = data.ContainsKey("wine_id") ? (int)data["wine_id"] : 0;
		RefreshWineNums();
	}

	public void RefreshWineNums()
	{
		int count = 0;
		InterMsg.InterCharacter main = Global.mInterClient.mMainCharacter;
		lock (main.mItems)
		{
			foreach (object value in main.mItems.Values)
			{
				InterMsg.InterItem item = (InterMsg.InterItem)value;
				if (item.mTypeID == mWineType)
				{
					count++;
				}
			}
		}
		mWineNumLab.text = count.ToString();
	}
}
