using InterMsg;

/// <summary>
/// What the game knows of other players.
/// </summary>
public static class OtherAttribute
{
	/// <summary>
	/// The creature of the map with an id, or null.
	/// </summary>
	public static InterGhost GetPlayer(uint id)
	{
		if (Global.mInterClient == null || Global.mInterClient.mMap == null)
		{
			return null;
		}
		lock (Global.mInterClient.mMap.mGhosts)
		{
			InterGhost ghost;
			Global.mInterClient.mMap.mGhosts.TryGetValue(id.ToString(), out ghost);
			return ghost;
		}
	}
}
