using UnityEngine;

/// <summary>
/// The content of the trade window (交易): it loads the trade panel, and closing the window ends
/// the trade with its panel.
/// </summary>
public class TransactionWindow : MonoBehaviour
{
	void Start()
	{
		Global.uiMsgReceive.LoadTransactionPanel();
	}

	void OnDestroy()
	{
		UIMsgReceive receiver = Global.uiMsgReceive;
		if (receiver != null && receiver.UIPanelState == UIMsgReceive.TRANSACTION)
		{
			receiver.PanelOut(true, false);
		}
	}
}
