using System;
using InterSource;

namespace AFUI
{
	/// <summary>
	/// A handler of one message type, kept in UIMsgReceive's registries (uiMsgFunMap, inter2UIMap).
	/// </summary>
	public class UIMsgDeal
	{
		Action<Msgparam> mDeal;

		public UIMsgDeal(Action<Msgparam> deal)
		{
			mDeal = deal;
		}

		public void Deal(Msgparam msg)
		{
			mDeal(msg);
		}
	}
}
