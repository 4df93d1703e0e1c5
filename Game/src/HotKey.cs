using UnityEngine;

/// <summary>
/// The hot-key bar: shown while OpenHotkey is set.
/// </summary>
public class HotKey : MonoBehaviour
{
	public bool OpenHotkey;
	public GameObject mBar;

	void Update()
	{
		if (mBar.activeSelf != OpenHotkey)
		{
			mBar.SetActive(OpenHotkey);
		}
	}
}
