using System;

namespace InterSource
{
	/// <summary>
	/// Events of the game's own source side. ENTERGAMEOK is raised once the server has accepted the
	/// login, so that the game can enter the world with the chosen character (GameMsgReceive
	/// queues its 12289 message from it). Handlers run on the thread that calls Call_ENTERGAMEOK.
	/// </summary>
	public static class InterSourceEvent
	{
		public static event Action<object> ENTERGAMEOK;

		public static void Call_ENTERGAMEOK(object param)
		{
			Action<object> h = ENTERGAMEOK;
			if (h != null) h(param);
		}
	}
}
