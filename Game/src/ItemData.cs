/// <summary>
/// What a new-feature notice shows: the feature's name (also its icon key) and its text.
/// </summary>
public class ItemData
{
	public string iconName;
	public string label;
}
