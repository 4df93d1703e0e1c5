using UnityEngine;

/// <summary>
/// The notice of a function opened at this level (a NewUnlockDef).
/// </summary>
public class NewUnlockPanel : MonoBehaviour
{
	public UILabel mNameLab;
	public UILabel mDespLab;

	public void Init(object param)
	{
		NewUnlockDef def = (NewUnlockDef)param;
		mNameLab.text = def.mName;
		mDespLab.text = def.mDesp;
	}
}
