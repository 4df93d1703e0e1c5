using System;
using System.Collections.Generic;

namespace AFEngine
{
	/// <summary>
	/// The game's message bus. Listeners are kept under a number or a name ("ui" + a UIMsgType value
	/// for the interface messages); a number and a name never meet, even when they read alike.
	/// SendMsg calls every listener of the key at once, on the calling thread, in the order they
	/// were added.
	/// </summary>
	public static class MsgDispatch
	{
		static Dictionary<object, Action<object>> mListeners = new Dictionary<object, Action<object>>();

		public static void AddListener(int msgId, Action<object> listener) { Add(msgId, listener); }
		public static void AddListener(string msgName, Action<object> listener) { Add(msgName, listener); }
		public static void RemoveListener(int msgId, Action<object> listener) { Remove(msgId, listener); }
		public static void RemoveListener(string msgName, Action<object> listener) { Remove(msgName, listener); }

		/// <summary>
		/// With once set, the listeners of the key are dropped after this delivery.
		/// </summary>
		public static void SendMsg(int msgId, object param, bool once) { Send(msgId, param, once); }
		public static void SendMsg(string msgName, object param, bool once) { Send(msgName, param, once); }

		static void Add(object key, Action<object> listener)
		{
			lock (mListeners)
			{
				Action<object> old;
				mListeners.TryGetValue(key, out old);
				mListeners[key] = old + listener;
			}
		}

		static void Remove(object key, Action<object> listener)
		{
			lock (mListeners)
			{
				Action<object> old;
				if (!mListeners.TryGetValue(key, out old)) return;
				Action<object> rest = old - listener;
				if (rest == null)
				{
					mListeners.Remove(key);
				}
				else
				{
					mListeners[key] = rest;
				}
			}
		}

		static void Send(object key, object param, bool once)
		{
			Action<object> listeners;
			lock (mListeners)
			{
				if (mListeners.TryGetValue(key, out listeners) && once)
				{
					mListeners.Remove(key);
				}
			}
			// Called outside the lock: a listener may add or remove listeners, or send again.
			if (listeners != null) listeners(param);
		}
	}
}
