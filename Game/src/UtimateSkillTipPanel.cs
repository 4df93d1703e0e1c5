using UnityEngine;

/// <summary>
/// The tip of the ultimate skill (param: its text).
/// </summary>
public class UtimateSkillTipPanel : MonoBehaviour
{
	public UILabel mContentLab;

	public void Init(object param)
	{
		mContentLab.text = param == null ? string.Empty : param.ToString();
	}
}
