namespace InterSource
{
	/// <summary>
	/// Fixed data of the client.
	/// </summary>
	public class StaticData
	{
		/// <summary>
		/// Base URL of the game's data files, ending in "/", read from the settings file.
		/// </summary>
		public static string MAINURL = GameSettings.Get("InterSource.StaticData.MAINURL");

		/// <summary>
		/// Folder the downloaded data files are cached in (under "cache1/").
		/// </summary>
		public static string SavePath
		{
			get { return UnityEngine.Application.persistentDataPath; }
		}
	}
}
