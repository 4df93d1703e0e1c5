namespace AFEngine
{
	/// <summary>
	/// Called when a load ends: retValue is what was loaded (null on failure), param is what the
	/// caller passed along.
	/// </summary>
	public delegate void LoadCallback(object retValue, object param);
}
