// Stands in for UnityEngine.BoxCollider: a box-shaped collider of the given size.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}
}
