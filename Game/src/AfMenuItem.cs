/// <summary>
/// One entry of a full-screen window's side menu, as read from Resources/AfMenu/&lt;name&gt;.json:
/// Name is the window content it opens, title the text shown as the window's title (empty = use
/// Name), windowId the server window whose pending count the entry shows (0 = none).
/// </summary>
public class AfMenuItem
{
	public string Name;
	public string title;
	public int windowId;
}
