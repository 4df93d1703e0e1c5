// Stand-in for the game server (stubs/GameServer): one message of the game protocol, command id and body.
namespace GameServerStub
{
	public class ServerMessage
	{
		public int mId;
		public byte[] mBody;

		public ServerMessage(int id, byte[] body)
		{
			mId = id;
			mBody = body;
		}

		public override string ToString()
		{
			return mId + " [" + mBody.Length + "] " + System.BitConverter.ToString(mBody).Replace('-', ' ');
		}
	}
}
