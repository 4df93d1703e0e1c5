using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bar of the hero's buff icons: one child per buff, with its icon, description and the
/// seconds it has left (0 for as long as it lasts). Between Init and InitOver the bar is rebuilt:
/// buffs not made again in between are removed, then the icons are laid out in a row.
/// </summary>
public class BuffController : MonoBehaviour
{
	public const int ICON_GAP = 40;

	class BuffItem
	{
		public GameObject go;
		public string desc;
		public float time;
	}

	Dictionary<int, BuffItem> mItems = new Dictionary<int, BuffItem>();
	List<int> mRebuilt;

	public void Init()
	{
		mRebuilt = new List<int>();
	}

	public void InitOver()
	{
		if (mRebuilt != null)
		{
			foreach (int id in new List<int>(mItems.Keys))
			{
				if (!mRebuilt.Contains(id))
				{
					RemoveBuffItem(id);
				}
			}
			mRebuilt = null;
		}
		int i = 0;
		foreach (BuffItem item in mItems.Values)
		{
			item.go.transform.localPosition = new Vector3(i * ICON_GAP, 0, 0);
			i++;
		}
	}

	public void CreateBuffItem(string name, int id, string desc, float time)
	{
		BuffItem item;
		if (!mItems.TryGetValue(id, out item))
		{
			item = new BuffItem();
			item.go = new GameObject(name);
			item.go.transform.parent = transform;
			item.go.transform.localScale = Vector3.one;
			item.go.AddComponent<UISprite>().spriteName = id.ToString();
			mItems[id] = item;
		}
		item.desc = desc;
		item.time = time;
		if (mRebuilt != null)
		{
			mRebuilt.Add(id);
		}
	}

	public void RemoveBuffItem(int id)
	{
		BuffItem item;
		if (mItems.TryGetValue(id, out item))
		{
			mItems.Remove(id);
			Destroy(item.go);
		}
	}

	public void RemoveAllBuffItem()
	{
		foreach (int id in new List<int>(mItems.Keys))
		{
			RemoveBuffItem(id);
		}
	}

	void Update()
	{
		foreach (KeyValuePair<int, BuffItem> pair in new List<KeyValuePair<int, BuffItem>>(mItems))
		{
			if (pair.Value.time <= 0)
			{
				continue;
			}
			pair.Value.time -= Time.deltaTime;
			if (pair.Value.time <= 0)
			{
				RemoveBuffItem(pair.Key);
				InitOver();
			}
		}
	}
}
