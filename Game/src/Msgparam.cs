namespace InterSource
{
	/// <summary>
	/// One message between the parts of the game (network, UI and map): msgType says what it is,
	/// msgDirection qualifies it (0 unless the sender sets it; for the full-screen window message
	/// 0 opens and 1 closes), and param carries its data.
	/// </summary>
	public class Msgparam
	{
		public int msgType;
		public int msgDirection;
		public object param;

		public Msgparam()
		{
			msgType = 0;
			msgDirection = 0;
			param = null;
		}

		public Msgparam(int type, int direction)
		{
			msgType = type;
			msgDirection = direction;
		}

		public Msgparam(int type, object param)
		{
			msgType = type;
			this.param = param;
		}

		public Msgparam(int type, int direction, object param)
		{
			msgType = type;
			msgDirection = direction;
			this.param = param;
		}
	}
}
