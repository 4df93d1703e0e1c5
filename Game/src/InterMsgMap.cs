using System.Collections.Generic;
using InterSource;

namespace AFUI
{
	/// <summary>
	/// The handlers of network messages that UIMsgReceive.Update runs before its own switch, by
	/// message type. One handler a type: registering a type again replaces its handler.
	/// </summary>
	public class InterMsgMap
	{
		Dictionary<int, UIMsgDeal> mDeals = new Dictionary<int, UIMsgDeal>();

		public void Register(int msgType, UIMsgDeal deal)
		{
			mDeals[msgType] = deal;
		}

		public bool Contains(int msgType)
		{
			return mDeals.ContainsKey(msgType);
		}

		public void Excute(int msgType, Msgparam msg)
		{
			mDeals[msgType].Deal(msg);
		}
	}
}
