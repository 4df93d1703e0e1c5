// Stands in for NGUI's UISpriteData: one sprite of an atlas, held by name only.
public class UISpriteData
{
	public string name;
}
