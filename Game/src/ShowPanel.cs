using UnityEngine;

/// <summary>
/// The intro pop-up of a mall good. It records a click on itself (isClickPanel) and a click on
/// its close button (isClosePanel, wired to ClosePanel); the mall reads both on the next mouse
/// event.
/// </summary>
public class ShowPanel : MonoBehaviour
{
	public bool isClickPanel;
	public bool isClosePanel;
	public UIWidget bgSprite;

	void OnClick()
	{
		isClickPanel = true;
	}

	public void ClosePanel()
	{
		isClosePanel = true;
	}
}
