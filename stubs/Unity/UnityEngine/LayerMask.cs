// Stands in for UnityEngine.LayerMask: a set of layers as bits (layer n is 1 << n), turned to
// and from an int.
namespace UnityEngine
{
	public struct LayerMask
	{
		int mMask;

		public int value
		{
			get { return mMask; }
			set { mMask = value; }
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.mMask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.mMask = intVal;
			return mask;
		}
	}
}
