using UnityEngine;

/// <summary>
/// Base of the scripts that fill a full-screen window. The window manager calls Init with the
/// window's data (FullShieldWindowMsg.param) right after it creates the content, before the
/// content's Start runs.
/// </summary>
public abstract class CustomBehavior : MonoBehaviour
{
	public abstract void Init(object param);
}
