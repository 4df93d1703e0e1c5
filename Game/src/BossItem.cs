using UnityEngine;

/// <summary>
/// One boss card of the boss list: its data from boss.xml, shown as the boss's name, level and
/// picture. A click tells the list (mTarget) that this boss is chosen.
/// </summary>
public class BossItem : MonoBehaviour
{
	public string Type;
	public int ID;
	public string Name;
	public string Icon;
	public string Fresh;
	public string Map;
	public string GoPos;
	public string Level;
	public string Recommend;
	public string Drop;
	public string Event;
	public GameObject mTarget;
	public BossDrag mBossDrag;

	public UILabel mNameLabel;
	public UILabel mLevelLabel;
	public UITexture mIconTexture;

	/// <summary>
	/// Shows the data set in the fields.
	/// </summary>
	public void SetDate()
	{
		mNameLabel.text = Name;
		mLevelLabel.text = Level;
		mIconTexture.mainTexture = Global.TextAssetToTexture("BossTexture/" + Icon);
	}

	void OnClick()
	{
		mTarget.SendMessage("Boss_Click", this);
	}
}
