using UnityEngine;

/// <summary>
/// The game screen's back button: what it quits (OutTarget) when clicked.
/// </summary>
public class GamePanelOut : MonoBehaviour
{
	public enum PanelName
	{
		// the open sub-panel
		QUITOTHERPANEL,
	}

	public PanelName OutTarget = PanelName.QUITOTHERPANEL;

	void OnClick()
	{
		switch (OutTarget)
		{
			case PanelName.QUITOTHERPANEL:
				Global.uiMsgReceive.PanelOut(true, false);
				break;
		}
	}
}
