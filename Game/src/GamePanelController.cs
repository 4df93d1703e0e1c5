using UnityEngine;

/// <summary>
/// The in-game screen: the joystick, the experience bar, the quick-bar anchor, the left task
/// list, the icons of a pending "confirm game" and trade, and the red flash when hurt.
/// </summary>
public class GamePanelController : MonoBehaviour
{
	public ExperiencePanel experiencePanel;
	public GameObject rotaryAnchor;
	public GameObject mLeftTaskPanel;
	public GameObject mJoystick;
	public GameObject mJYLIcon;
	public GameObject mTransactionIcon;
	public GameObject mRedShine;
	// the main character's HP the last time it was looked at
	public int lastHp;

	public void ChangJoystaic(bool show)
	{
		mJoystick.SetActive(show);
	}

	public void ShowJYLIcon()
	{
		mJYLIcon.SetActive(true);
	}

	public void ShowTransactionIcon()
	{
		mTransactionIcon.SetActive(true);
	}

	/// <summary>
	/// The screen flashes red when the main character lost HP since the last look.
	/// </summary>
	public void TellGetHurt()
	{
		int hp = Global.mInterClient.mMainCharacter.mHp;
		if (hp < lastHp)
		{
			mRedShine.SetActive(true);
		}
		lastHp = hp;
	}

	public void CloseRedShine()
	{
		mRedShine.SetActive(false);
	}
}
