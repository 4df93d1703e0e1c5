// Stands in for NGUI's UIScrollView: a panel whose contents the player drags, along one
// direction, kept inside the panel when restrictWithinPanel is set.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom
	}

	public enum ShowCondition
	{
		Always,
		OnlyIfNeeded,
		WhenDragging
	}

	public Movement movement = Movement.Horizontal;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public UIProgressBar verticalScrollBar;
	public bool restrictWithinPanel = true;
}
