/// <summary>
/// The widgets of a new-feature notice: its text, its icon and the sprite of the feature's name.
/// </summary>
[System.Serializable]
public class ClickPanelItems
{
	public UILabel label;
	public UISprite icon;
	public UISprite iconText;
}
