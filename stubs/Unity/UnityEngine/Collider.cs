// Stands in for UnityEngine.Collider: the shape that takes an object's clicks. A disabled
// collider takes none.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
