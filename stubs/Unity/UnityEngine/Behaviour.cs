// Stands in for UnityEngine.Behaviour: a component that can be switched on and off.
using StandIn;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField]
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				if (mGameObject != null)
					Player.Refresh(mGameObject);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return mEnabled && !mDestroyed && mGameObject != null && mGameObject.inScene && mGameObject.activeInHierarchy; }
		}
	}
}
