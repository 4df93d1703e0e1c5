using UnityEngine;
using System.Collections.Generic;

namespace TABLE
{
	/// <summary>
	/// The list of the player's mounts and wings: one MountAndWingItem per mount, of which the
	/// clicked one is selected.
	/// </summary>
	public class MountAndWing : MonoBehaviour
	{
		public GameObject itemPrefab;
		public UIGrid itemGrid;

		public int mSelectedMountID = -1;
		List<MountAndWingItem> mItems = new List<MountAndWingItem>();

		/// <summary>
		/// The window shows: the player's mounts are asked for; the reply calls ShowMounts.
		/// </summary>
		void Start()
		{
			Global.uiMsgReceive.GetMountData();
		}

		/// <summary>
		/// Builds one item per mount and selects the first.
		/// </summary>
		public void ShowMounts(List<MountData> mounts)
		{
			foreach (MountAndWingItem old in mItems)
			{
				Destroy(old.gameObject);
			}
			mItems.Clear();
			foreach (MountData data in mounts)
			{
				GameObject go = Instantiate(itemPrefab) as GameObject;
				go.transform.parent = itemGrid.transform;
				go.transform.localScale = Vector3.one;
				go.SetActive(true);
				MountAndWingItem item = go.GetComponent<MountAndWingItem>();
				item.controller = this;
				item.mMountID = data.mMountID;
				item.SetData(data);
				mItems.Add(item);
			}
			itemGrid.Reposition();
			if (mounts.Count > 0)
			{
				MountItem_Click(mounts[0].mMountID);
			}
		}

		public void MountItem_Click(int mountID)
		{
			mSelectedMountID = mountID;
			foreach (MountAndWingItem item in mItems)
			{
				item.SendMessage(item.mMountID == mountID ? "Select" : "UnSelect");
			}
		}
	}
}
