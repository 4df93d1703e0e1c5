using UnityEngine;

/// <summary>
/// The experience bar at the bottom: its fill is the main character's experience against the
/// experience of its level ("exp" and "expmax" of its status).
/// </summary>
public class ExperiencePanel : MonoBehaviour
{
	public UISlider mBar;

	public void ExpSizeChange()
	{
		System.Collections.Generic.Dictionary<object, object> status = Global.mInterClient.mMainCharacter.mStatus;
		if (!status.ContainsKey("exp") || !status.ContainsKey("expmax"))
		{
			return;
		}
		int exp = (int)status["exp"];
		int max = (int)status["expmax"];
		mBar.value = max > 0 ? (float)exp / max : 0f;
	}
}
