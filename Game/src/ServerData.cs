/// <summary>
/// A game server as the login screen shows it: its name, address and port.
/// </summary>
public class ServerData
{
	public string mName;
	public string mIp;
	public int mPort;
}
