using System.Collections.Generic;
using UnityEngine;
using InterMsg;

/// <summary>
/// The top-left corner: the main character's head, level, HP bar, gold and ingots, the
/// attack-mode sprite, the VIP button's effect, the mail count, the activity badges, the
/// critical-hit text and the role menu.
/// </summary>
public class LeftTopController : MonoBehaviour
{
	public UILabel Level;
	public UILabel mNameLab;
	public UISprite PeaceMode;
	public UISlider mHpBar;
	public UILabel mHpLab;
	public UILabel mYuanbaoLab;
	public UILabel mJinbiLab;
	public UILabel mCritLab;
	public UILabel mEmailNumLab;
	public GameObject VipButtonEffecObj;
	public GameObject mRolePanel;
	// the badge objects of the activity icons, by activity name ("EMail", ...)
	public List<string> mActivityNames = new List<string>();
	public List<GameObject> mActivityBadges = new List<GameObject>();

	/// <summary>
	/// Fills the corner once the main character is in the world.
	/// </summary>
	public void start()
	{
		InterCharacter main = Global.mInterClient.mMainCharacter;
		mNameLab.text = main.mName;
		Level.text = "[" + main.mRebornLevel + "转] Lv." + main.mLevel;
		HpMpUpdate();
		UpdateYuanbaoJinbi();
	}

	/// <summary>
	/// A click on the attack-mode sprite asks for the next mode (100 to 105, then 100 again); the
	/// server's reply shows it.
	/// </summary>
	void ChangeAttackMode(GameObject button)
	{
		int mode = Global.mInterClient.mMainCharacter.mAttackMode;
		Global.mInterClient.ChangeAttackMode(mode >= 100 && mode < 105 ? mode + 1 : 100);
	}

	public void HpMpUpdate()
	{
		InterCharacter main = Global.mInterClient.mMainCharacter;
		mHpBar.value = main.mMaxHp > 0 ? (float)main.mHp / main.mMaxHp : 0f;
		mHpLab.text = main.mHp + "/" + main.mMaxHp;
	}

	public void UpdateYuanbaoJinbi()
	{
		InterCharacter main = Global.mInterClient.mMainCharacter;
		mYuanbaoLab.text = main.mVCoin.ToString();
		mJinbiLab.text = main.mGameMoney.ToString();
	}

	public void ClearCritText()
	{
		mCritLab.text = string.Empty;
	}

	/// <summary>
	/// The role menu hides (true) or shows again (false).
	/// </summary>
	public void HideRolePanel(bool hide)
	{
		mRolePanel.SetActive(!hide);
	}

	/// <summary>
	/// The character was reborn: its level line shows the new reborn level.
	/// </summary>
	public void RebornlevelUp()
	{
		InterCharacter main = Global.mInterClient.mMainCharacter;
		Level.text = "[" + main.mRebornLevel + "转] Lv." + main.mLevel;
	}

	/// <summary>
	/// Shows or hides the badge of the named activity; a name without a badge does nothing.
	/// </summary>
	public void SetActivityState(string name, bool show)
	{
		int index = mActivityNames.IndexOf(name);
		if (index >= 0)
		{
			mActivityBadges[index].SetActive(show);
		}
	}
}
