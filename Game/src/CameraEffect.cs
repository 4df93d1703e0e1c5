using UnityEngine;

/// <summary>
/// The effects of the game camera: the cover of a map change (showLoading, from StartInstantiate
/// until InMap, at most FILTER_TIME seconds), with an NPC voice that waits for it to end
/// (DelyPlayNpcSound, NpcName, NpcPos), and the shake of a heavy blow.
/// </summary>
public class CameraEffect : MonoBehaviour
{
	public const float FILTER_TIME = 3f;
	public const float SHAKE_TIME = 0.3f;
	public const float SHAKE_SIZE = 8f;

	public GameObject mMapLoadingPrefab;
	public GameObject mMapLoading;
	public bool showLoading;
	public string NpcName = string.Empty;
	public Vector3 NpcPos;
	public bool DelyPlayNpcSound;
	float mTime;
	float mShakeTime;
	Vector3 mShakeFrom;

	/// <summary>
	/// A map starts loading: the cover is made (once) and shown.
	/// </summary>
	public void StartInstantiate()
	{
		showLoading = true;
		mTime = FILTER_TIME;
		if (mMapLoading == null && mMapLoadingPrefab != null)
		{
			mMapLoading = Instantiate(mMapLoadingPrefab) as GameObject;
			mMapLoading.transform.parent = transform;
		}
		if (mMapLoading != null)
		{
			mMapLoading.SetActive(true);
		}
	}

	/// <summary>
	/// The new map is there: the cover goes and a waiting NPC voice plays.
	/// </summary>
	public void InMap()
	{
		showLoading = false;
		if (mMapLoading != null)
		{
			mMapLoading.SetActive(false);
		}
		if (DelyPlayNpcSound && XmlDataParse.mInstance != null)
		{
			XmlDataParse.mInstance.PlayNpcSound(NpcName, NpcPos);
		}
		DelyPlayNpcSound = false;
	}

	/// <summary>
	/// Leaving the world: the cover goes at once, and the voice waiting for it with it.
	/// </summary>
	public void DestroyMapLoading()
	{
		showLoading = false;
		DelyPlayNpcSound = false;
		if (mMapLoading != null)
		{
			Destroy(mMapLoading);
			mMapLoading = null;
		}
	}

	public void Shake()
	{
		if (mShakeTime <= 0)
		{
			mShakeFrom = transform.localPosition;
		}
		mShakeTime = SHAKE_TIME;
	}

	void Update()
	{
		if (showLoading)
		{
			mTime -= Time.deltaTime;
			if (mTime <= 0)
			{
				InMap();
			}
		}
		if (mShakeTime > 0)
		{
			mShakeTime -= Time.deltaTime;
			float side = Time.frameCount % 2 == 0 ? SHAKE_SIZE : -SHAKE_SIZE;
			transform.localPosition = mShakeTime > 0 ? mShakeFrom + new Vector3(side, side, 0) : mShakeFrom;
		}
	}
}
