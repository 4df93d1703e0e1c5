namespace InterMsg
{
	/// <summary>
	/// A character of the account, as listed at character select.
	/// </summary>
	public class InterChar
	{
		public string mName = "";
	}
}
