namespace InterMsg
{
	/// <summary>
	/// A guild in the guild list.
	/// </summary>
	public class InterGuild
	{
	}
}
