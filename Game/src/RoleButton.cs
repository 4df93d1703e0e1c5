using UnityEngine;

/// <summary>
/// The role icon of the top-left corner (LeftTopController.mRolePanel): a click opens the role
/// window on its bag tab.
/// </summary>
public class RoleButton : MonoBehaviour
{
	void OnClick()
	{
		Global.OpenCloseSound();
		Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("角色", "背包", null)));
	}
}
