using UnityEngine;

/// <summary>
/// The setting of the achievement notices: with AutoHide set, an achievement notice closes by
/// itself a few seconds after it appears.
/// </summary>
public class AchieveTip : MonoBehaviour
{
	public static AchieveTip Instance;

	public bool AutoHide = true;

	void Awake()
	{
		Instance = this;
	}
}
