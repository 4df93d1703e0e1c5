namespace mCharacter
{
	/// <summary>
	/// What the character panel shows: nothing chosen yet, character creation or character
	/// selection.
	/// </summary>
	public enum CharPanelType
	{
		None,
		Create,
		Select,
	}
}
