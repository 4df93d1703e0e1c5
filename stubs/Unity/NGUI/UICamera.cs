// Stands in for NGUI's UICamera: the camera the interface is seen through. mainCamera is the
// camera of the object that carries this script (the first one to wake up).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static Camera sMainCamera;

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
