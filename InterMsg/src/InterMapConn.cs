namespace InterMsg
{
	/// <summary>
	/// A connection (gate) from the current map to another map, at a cell of this map.
	/// </summary>
	public class InterMapConn
	{
		public string mDesMapName = "";
		public int mFromX;
		public int mFromY;
	}
}
