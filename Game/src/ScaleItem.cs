using UnityEngine;

namespace AF
{
	/// <summary>
	/// The frame pieces of the mall window that are resized for the NPC and guild shops.
	/// </summary>
	public class ScaleItem : MonoBehaviour
	{
		public UIWidget scrollBarForground;
		public UIWidget scrollBarBackground;
		public UIWidget kuang;
		public UIWidget kuang_down;
		public UIWidget innerBg;
		public UIGrid cornerGrid;
	}
}
