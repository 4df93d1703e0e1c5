using System.Collections.Generic;
using InterMsg;

/// <summary>
/// Breaking equipment down into materials. Ordinary equipment can be broken down; magic
/// equipment and gem stones cannot. The request names the area the items lie in (0 bag,
/// 1 depot, 2 and 3 the treasure stores) and each item's cell in it.
/// </summary>
public class EquipBreakDowner
{
	static readonly int[] AREA_START = { 0, 1000, 2000, 3000 };
	static readonly int[] AREA_SIZE = { 50, 100, 50, 50 };

	public static bool CheckCanBreakDown(int typeId)
	{
		return InterItemDef.IsEquipment(typeId) && !InterItemDef.IsMagicEquipment(typeId) && !InterItemDef.IsGemStone(typeId);
	}

	public static bool CheckCanBreakDown(InterItem it)
	{
		return it != null && CheckCanBreakDown(it.mTypeID);
	}

	public void BreakDown(InterItem it)
	{
		int area = AREA_START.Length - 1;
		while (area > 0 && it.mPosition < AREA_START[area])
		{
			area--;
		}
		BreakDown(area, AREA_SIZE[area], new List<InterItem> { it });
	}

	/// <summary>
	/// Items outside the area's capacity cells are left out.
	/// </summary>
	public void BreakDown(int area, int capacity, List<InterItem> items)
	{
		List<int> cells = new List<int>();
		foreach (InterItem it in items)
		{
			int cell = it.mPosition - AREA_START[area];
			if (cell >= 0 && cell < capacity)
			{
				cells.Add(cell);
			}
		}
		if (cells.Count > 0)
		{
			Global.mInterClient.BreakDownItem(area, cells.ToArray());
		}
	}
}
