using UnityEngine;

/// <summary>
/// Sits on the map-effect object (GameController/Player/AttactEffect) and plays, each frame, the
/// effect that stands on it: a place effect (_MCPosition, started from startPos) or a flying one
/// (_OnlyFly).
/// </summary>
public class DisplayEffectMapFly : MonoBehaviour
{
	public DisplayEffectMCPosition _MCPosition;
	public Vector3 startPos;
	public DisplayEffectFly _OnlyFly;

	void Update()
	{
		if (_MCPosition != null)
		{
			_MCPosition.TheUpdate();
		}
		if (_OnlyFly != null)
		{
			_OnlyFly.TheUpdate();
		}
	}
}
