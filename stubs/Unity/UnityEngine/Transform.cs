// Stands in for UnityEngine.Transform: the place of an object in the tree (parent, children,
// lookup by path) and its local position and scale. Nothing is drawn, so there is no world
// matrix.
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		internal Transform mParent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform value)
		{
			if (mParent == value)
				return;
			if (mParent != null)
				mParent.mChildren.Remove(this);
			else
				Player.RemoveRoot(gameObject);
			mParent = value;
			if (value != null)
				value.mChildren.Add(this);
			else if (!gameObject.mAsset)
				Player.AddRoot(gameObject);
			Player.Refresh(gameObject);
		}

		public int childCount
		{
			get { return mChildren.Count; }
		}

		public Transform GetChild(int index)
		{
			return mChildren[index];
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.mChildren)
				{
					if (child.gameObject.name == part)
					{
						found = child;
						break;
					}
				}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(mChildren).GetEnumerator();
		}

		/// <summary>Turn about the x, y and z axes in degrees; kept only.</summary>
		public Vector3 localEulerAngles;

		/// <summary>
		/// The place in the scene: the local positions of the object and its parents added up
		/// (scale and turn are left out, as nothing is drawn).
		/// </summary>
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localEulerAngles = localEulerAngles + eulerAngles;
		}

		/// <summary>The old name of Find.</summary>
		public Transform FindChild(string path)
		{
			return Find(path);
		}
	}
}
