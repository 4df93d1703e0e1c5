// Stands in for UnityEngine.Coroutine: a running coroutine with its stack of nested
// enumerators and what it waits for (null: the next frame, WaitForSeconds, WWW, another
// Coroutine). StandIn.Player steps it once per frame after Update.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour mOwner;
		internal readonly string mMethodName;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWaitFor;
		internal float mResumeAt;
		internal int mYieldFrame;
		internal bool mDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			mOwner = owner;
			mMethodName = methodName;
			mStack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (mWaitFor is WaitForSeconds)
					return Time.time >= mResumeAt;
				if (mWaitFor is WWW)
					return ((WWW)mWaitFor).isDone;
				if (mWaitFor is Coroutine)
					return ((Coroutine)mWaitFor).mDone;
				return true;
			}
		}

		/// <summary>Runs the coroutine up to its next yield.</summary>
		internal void Step()
		{
			while (!mDone)
			{
				if (mStack.Count == 0)
				{
					mDone = true;
					return;
				}
				IEnumerator top = mStack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
					mDone = true;
					return;
				}
				if (!moved)
				{
					mStack.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					mStack.Push((IEnumerator)yielded);
					continue;
				}
				mWaitFor = yielded;
				mYieldFrame = Time.frameCount;
				if (yielded is WaitForSeconds)
					mResumeAt = Time.time + ((WaitForSeconds)yielded).mSeconds;
				return;
			}
		}
	}
}
