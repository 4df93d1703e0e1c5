// Stands in for NGUI's UIGrid: lays its active children out in cells, row by row
// (maxPerLine cells a row, 0: one row), in the order of the children.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	/// <summary>Puts the object under the grid, in the last cell.</summary>
	public void AddChild(Transform child)
	{
		child.parent = transform;
		Reposition();
	}

	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
