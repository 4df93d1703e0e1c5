using UnityEngine;

/// <summary>
/// One button of the item tip panel. Its object's name is the key the callers give it in
/// ItemTipPanel.InitButton; a click passes that name to the panel.
/// </summary>
public class ItemTipButtonMsg : MonoBehaviour
{
	public delegate void ClickCallBack();

	public ItemTipPanel mTipPanel;

	void OnClick()
	{
		mTipPanel.ButtonClick(gameObject.name);
	}
}
