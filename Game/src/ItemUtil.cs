using InterMsg;

/// <summary>
/// Lookups of the main character's items.
/// </summary>
public static class ItemUtil
{
	/// <summary>
	/// The item at a position of the main character (worn, bag or depot), or null when the
	/// position is empty; reward cells that own no item pass int.MaxValue.
	/// </summary>
	public static InterItem GetMainCharacterItem(int pos)
	{
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
			{
				return Global.mInterClient.mMainCharacter.mItems[pos] as InterItem;
			}
		}
		return null;
	}
}
