using UnityEngine;

/// <summary>
/// The platform's own login screen: signing in goes through the platform SDK, whose answer comes
/// back to the router as SDKLogin; the screen then closes.
/// </summary>
public class aifengloginPanel : MonoBehaviour
{
	public UIMsgReceive _UIMsgReceive;

	void OnLoginClick()
	{
		_UIMsgReceive.m_Recieve.SwitchAccount();
		_UIMsgReceive.uiToui(new InterSource.Msgparam(UIMsgEumn.Close_BrivaniaLogin, null));
	}
}
