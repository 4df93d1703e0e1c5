/// <summary>
/// Addresses of the deployment, read from the settings file.
/// </summary>
public class config
{
	/// <summary>
	/// Base URL of the server resources, ending in "/".
	/// </summary>
	public static string serverRes = GameSettings.Get("config.serverRes");

	/// <summary>
	/// Address of the default resource server.
	/// </summary>
	public static string PHPIP = GameSettings.Get("config.PHPIP");
}
