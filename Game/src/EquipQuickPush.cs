using UnityEngine;

/// <summary>
/// The quick offer of an equipment item (its panel by name, e.g. "祝福油"). Open asks the router
/// to show it.
/// </summary>
public class EquipQuickPush : MonoBehaviour
{
	public class InitParam
	{
		public string panelName;
	}

	public UILabel mTitleLab;

	public static void Open(InitParam param)
	{
		Global.uiMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Open_Panel_EquipQuickPush, param));
	}

	public void AFUIInit(object param)
	{
		InitParam init = param as InitParam;
		mTitleLab.text = init == null ? string.Empty : init.panelName;
	}
}
