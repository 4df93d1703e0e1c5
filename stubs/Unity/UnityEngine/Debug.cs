// Stands in for UnityEngine.Debug: log lines go to StandIn.Player.Log; errors are also kept in
// StandIn.Player.Errors.
using StandIn;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Player.WriteLog("log", message);
		}

		public static void LogWarning(object message)
		{
			Player.WriteLog("warning", message);
		}

		public static void LogError(object message)
		{
			Player.WriteLog("error", message);
		}

		public static void LogException(System.Exception exception)
		{
			Player.WriteLog("error", exception);
		}
	}
}
