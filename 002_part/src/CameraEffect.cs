using UnityEngine;

/// <summary>
/// The screen filter of a map change, on the game camera: while it shows (showLoading, for
/// FILTER_TIME seconds) an NPC voice waits (DelyPlayNpcSound, NpcName, NpcPos) and plays when it
/// ends.
/// </summary>
public class CameraEffect : MonoBehaviour
{
	public const float FILTER_TIME = 1f;

	public bool showLoading;
	public string NpcName = string.Empty;
	public Vector3 NpcPos;
	public bool DelyPlayNpcSound;
	float mTime;

	public void StartInstantiate()
	{
		showLoading = true;
		mTime = FILTER_TIME;
	}

	void Update()
	{
		if (!showLoading)
		{
			return;
		}
		mTime -= Time.deltaTime;
		if (mTime > 0)
		{
			return;
		}
		showLoading = false;
		if (DelyPlayNpcSound && XmlDataParse.mInstance != null)
		{
			DelyPlayNpcSound = false;
			XmlDataParse.mInstance.PlayNpcSound(NpcName, NpcPos);
		}
	}
}
