using System.Collections.Generic;

/// <summary>
/// A layer of the map: the objects on it by id, and of those the players and pets, filed as shown
/// (UnHideObjs) or kept hidden by the cap on shown players (HideObjs).
/// </summary>
public class DisplayLayer
{
	Dictionary<uint, DisplayPixesObject> mObjects = new Dictionary<uint, DisplayPixesObject>();
	public Dictionary<uint, DisplayPixesObject> UnHideObjs = new Dictionary<uint, DisplayPixesObject>();
	public Dictionary<uint, DisplayPixesObject> HideObjs = new Dictionary<uint, DisplayPixesObject>();

	public DisplayPixesObject find_object(uint id)
	{
		DisplayPixesObject obj;
		if (mObjects.TryGetValue(id, out obj) && obj != null)
		{
			return obj;
		}
		return null;
	}

	public void add_object(DisplayPixesObject obj)
	{
		mObjects[obj.mParam] = obj;
		obj.set_owner(this);
		if (obj.mObjectType != 501 && obj.mObjectType != 504)
		{
			return;
		}
		if (obj.HideObj)
		{
			HideObjs[obj.mParam] = obj;
		}
		else
		{
			UnHideObjs[obj.mParam] = obj;
		}
	}

	public void remove_object(DisplayPixesObject obj)
	{
		DisplayPixesObject held;
		if (mObjects.TryGetValue(obj.mParam, out held) && held == obj)
		{
			mObjects.Remove(obj.mParam);
			UnHideObjs.Remove(obj.mParam);
			HideObjs.Remove(obj.mParam);
		}
	}

	/// <summary>
	/// Every object on the layer, for a walk that may remove some of them.
	/// </summary>
	public List<DisplayPixesObject> Objects()
	{
		return new List<DisplayPixesObject>(mObjects.Values);
	}

	public void Clear()
	{
		mObjects.Clear();
		UnHideObjs.Clear();
		HideObjs.Clear();
	}
}
