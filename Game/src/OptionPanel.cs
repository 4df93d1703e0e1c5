using UnityEngine;

/// <summary>
/// The content of the settings window (设置): whether team invitations and requests show (the
/// saved preference "group" = 1) or are declined.
/// </summary>
public class OptionPanel : MonoBehaviour
{
	public UIToggle mGroupToggle;

	void Start()
	{
		mGroupToggle.value = PlayerPrefs.GetInt("group") == 1;
	}

	void OnGroupChange()
	{
		PlayerPrefs.SetInt("group", mGroupToggle.value ? 1 : 0);
	}
}
