using UnityEngine;

/// <summary>
/// The trade panel with the player the main character trades with; its item tips use the
/// router's item tip panel.
/// </summary>
public class Transaction : MonoBehaviour
{
	public UIMsgReceive _UIMsgReceive;
	public ItemTipPanel mItemTipPanel;
	public UILabel mTargetLab;

	public void OpenTransactionPanel()
	{
		gameObject.SetActive(true);
		mTargetLab.text = Global.mInterClient.mMainCharacter.mTradeTarget;
	}
}
