using UnityEngine;

/// <summary>
/// Collecting a plant: the hero gets off the mount, a bar runs for COLLECT_TIME seconds, then
/// the plant the hero went for is picked.
/// </summary>
public class PlantLoading : MonoBehaviour
{
	public const float COLLECT_TIME = 3f;

	public bool mShowLoading;
	float mTime;

	public void StartToCollectPlant()
	{
		mShowLoading = true;
		mTime = 0;
	}

	public void StopLoading()
	{
		mShowLoading = false;
		DisplayMap.mIsCollecting = false;
	}

	public void DownMount()
	{
		if (DisplayMap.mTarget != null)
		{
			DisplayMap.mTarget.mSetectMount = false;
		}
	}

	void Update()
	{
		if (!mShowLoading)
		{
			return;
		}
		mTime += Time.deltaTime;
		if (mTime < COLLECT_TIME)
		{
			return;
		}
		uint plant = DisplayMap.mLastFindTargetID;
		StopLoading();
		if (plant != 0 && Global.mInterClient != null)
		{
			Global.mInterClient.PickUp(plant);
		}
	}
}
