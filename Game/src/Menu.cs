/// <summary>
/// A side-menu file (Resources/AfMenu/&lt;name&gt;.json): {"menus":[{"Name":..,"title":..},..]}.
/// </summary>
public class Menu
{
	public AfMenuItem[] menus;
}
