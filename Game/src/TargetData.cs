using InterMsg;

/// <summary>
/// The item a tip's buttons act on, and whether it is bound.
/// </summary>
public class TargetData
{
	public InterItem it;
	public bool Binding;
}
