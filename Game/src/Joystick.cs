using UnityEngine;
using InterSource;

/// <summary>
/// A direction of the on-screen joystick (0 up, then clockwise to 7 up-left): a press walks the
/// hero a step that way, or runs on the outer ring (mRun), through GameMsgReceive's cases 261
/// and 260.
/// </summary>
public class Joystick : MonoBehaviour
{
	public int mDirection;
	public bool mRun;

	void OnPress(bool pressed)
	{
		if (pressed)
		{
			Global.mGameReceive.SendMessage("uiTogame", new Msgparam(mRun ? 260 : 261, mDirection, null));
		}
	}
}
