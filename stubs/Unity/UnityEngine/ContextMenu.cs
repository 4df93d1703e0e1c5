// Stands in for UnityEngine.ContextMenu: an editor menu entry on a component method; nothing
// reads it at run time.
namespace UnityEngine
{
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public class ContextMenu : System.Attribute
	{
		public readonly string menuItem;

		public ContextMenu(string itemName)
		{
			menuItem = itemName;
		}
	}
}
