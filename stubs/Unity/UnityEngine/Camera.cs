// Stands in for UnityEngine.Camera: what the scene is seen through. Nothing is drawn; only the
// size of an orthographic view is kept.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly System.Collections.Generic.List<Camera> sCameras = new System.Collections.Generic.List<Camera>();

		public float orthographicSize = 1f;
		/// <summary>The layers the camera sees (layer n is 1 &lt;&lt; n).</summary>
		public int cullingMask = -1;

		public Camera()
		{
			sCameras.Add(this);
		}

		/// <summary>
		/// The first camera of the scene that is active.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in sCameras)
				{
					if (!camera.mDestroyed && camera.gameObject != null && camera.gameObject.inScene && camera.gameObject.activeInHierarchy)
						return camera;
				}
				return null;
			}
		}
	}
}
