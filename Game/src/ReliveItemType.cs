/// <summary>
/// The item a revive request spends (the second int of InterClient.Relive).
/// </summary>
public enum ReliveItemType
{
	none = 0,
}
