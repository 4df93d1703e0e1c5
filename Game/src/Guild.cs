/// <summary>
/// The guild's interface helpers: the tab buttons of the guild and shop windows show
/// "annius_a" when chosen and "annius_b" otherwise.
/// </summary>
public static class Guild
{
	public static void SelectButtonSprite(UISprite button)
	{
		button.spriteName = "annius_a";
	}

	public static void UnSelectButtonSprite(UISprite button)
	{
		button.spriteName = "annius_b";
	}
}
