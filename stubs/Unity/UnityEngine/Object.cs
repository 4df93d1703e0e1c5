// Stands in for UnityEngine.Object: the base of every engine object, its name, the engine's
// null test (a destroyed object compares equal to null), Instantiate and Destroy.
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		string mName = string.Empty;
		internal bool mDestroyed;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.mDestroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original);
		}

		public static void Destroy(Object obj)
		{
			Player.Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Player.Destroy(obj, t);
		}
	}
}
