namespace AFEngine
{
	/// <summary>
	/// One request to the Loader: the URL, what it is, how many times it is tried before the load
	/// gives up, the callback with its param, and the tag the loaded asset is kept under.
	/// NeedDecode marks the files the released game keeps encoded; the files here are plain, so
	/// they are read as they are.
	/// </summary>
	public class LoadInfo
	{
		public string Url;
		public WWWEnum Kind;
		public int TryTimes;
		public LoadCallback Callback;
		public bool NeedDecode;
		public object Param;
		public string ManageTag;

		public LoadInfo(string url, WWWEnum kind, int tryTimes)
		{
			Url = url;
			Kind = kind;
			TryTimes = tryTimes;
		}
	}
}
