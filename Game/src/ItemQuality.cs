/// <summary>
/// Values of InterItemDef.mQuality, from the lowest tier up.
/// </summary>
public enum ItemQuality
{
	ITEM_WHITE_QUALITY = 0,
	ITEM_GREEN_QUALITY = 1,
	ITEM_YELLOW_QUALITY = 2,
	ITEM_ORANGE_QUALITY = 3,
	ITEM_RED_QUALITY = 4,
}
