// Stands in for NGUI's UICamera: the camera the interface is seen through. mainCamera is the
// camera of the object that carries this script (the first one to wake up).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static Camera sMainCamera;

	/// <summary>The layers whose objects receive the interface's events.</summary>
	public LayerMask eventReceiverMask = -1;

	public static Camera mainCamera
	{
		get { return sMainCamera; }
	}

	void Awake()
	{
		if (sMainCamera == null)
			sMainCamera = GetComponent<Camera>();
	}
}
