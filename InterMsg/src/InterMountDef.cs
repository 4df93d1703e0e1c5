namespace InterMsg
{
	/// <summary>
	/// The definition of a mount type.
	/// </summary>
	public class InterMountDef
	{
	}
}
