using UnityEngine;

/// <summary>
/// The input of an item cell (on the cell's root, beside EquipSpr). A click opens the item's tip
/// in the Equip screen, or, for a cell set to TransactionClick, uses the item at once. A drag
/// moves the cell with the finger; on release Equip places the item by how far it went.
/// </summary>
public class EquipButton : MonoBehaviour
{
	public GameObject ItemPanel;
	public Equip Target;
	public int buttonNum;
	public bool TransactionClick;

	Vector2 mDragged;
	bool mDragging;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			mDragged = new Vector2(0f, 0f);
			mDragging = false;
		}
		else if (mDragging)
		{
			Target.DragHandler(new float[] { buttonNum, mDragged.x, mDragged.y }, true);
		}
	}

	void OnDrag(Vector2 delta)
	{
		mDragging = true;
		mDragged = new Vector2(mDragged.x + delta.x, mDragged.y + delta.y);
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x + delta.x, pos.y + delta.y, pos.z);
	}

	void OnClick()
	{
		if (mDragging)
		{
			return;
		}
		EquipSpr spr = GetComponent<EquipSpr>();
		if (TransactionClick)
		{
			Global.mInterClient.BagUseItem(spr.it.mPosition, spr.it.mTypeID, 1);
			return;
		}
		Target.showPanel(gameObject);
	}
}
