using UnityEngine;

/// <summary>
/// The statistics of a dungeon run, shown at its end until closed.
/// </summary>
public class FBStatistics : MonoBehaviour
{
	public void Close()
	{
		Destroy(gameObject);
	}
}
