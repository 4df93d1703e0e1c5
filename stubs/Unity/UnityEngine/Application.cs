// Stands in for UnityEngine.Application: the folder the game may write to.
using StandIn;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get { return Player.DataPath; }
		}
	}
}
