using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mall icon of the minimap's icon bar (LittleMap.MallButton): a click opens the mall; the
/// guide that points at it opens the mall on its local page and lets the mall go on with the
/// guide.
/// </summary>
public class MallButton : MonoBehaviour
{
	void OnClick()
	{
		Global.OpenCloseSound();
		Global.mUIReceive.SendMessage("uiToui", new InterSource.Msgparam(UIMsgEumn.Open_MallPanel, null));
	}

	/// <summary>
	/// Guide callback; guide is the guide text the mall goes on with.
	/// </summary>
	void GuideMall(object guide)
	{
		Global.uiMsgReceive.GuidePanel.CloseGuide();
		Dictionary<object, object> param = new Dictionary<object, object>();
		param.Add("LocalPage", guide);
		InterSource.Msgparam msg = new InterSource.Msgparam(1, 0, new FullShieldWindowMsg("商城", null, param));
		Global.mUIReceive.SendMessage("uiToui", msg);
	}
}
