namespace AFEngine
{
	/// <summary>
	/// What a Loader request fetches: AssetBundleEnum is an asset bundle, handed on as its main
	/// asset (a prefab).
	/// </summary>
	public enum WWWEnum
	{
		AssetBundleEnum,
	}
}
