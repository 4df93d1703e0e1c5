/// <summary>
/// Where a revive request brings the character back (the first int of InterClient.Relive).
/// </summary>
public enum ReliveType
{
	back_city_normal = 0,
	in_position_normal = 1,
}
