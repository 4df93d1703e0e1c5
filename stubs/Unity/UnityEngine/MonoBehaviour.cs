// Stands in for UnityEngine.MonoBehaviour: a script component. Its message methods (Awake,
// OnEnable, Start, Update, OnDisable, OnDestroy, ...) are found by name and called by the
// player loop in StandIn.Player; coroutines and Invoke run there as well.
using System.Collections;
using StandIn;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mOnEnableCalled;
		internal bool mStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Player.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Player.CallMethod(this, methodName, null) as IEnumerator;
			return routine == null ? null : Player.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Player.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Player.StopCoroutines(this, null);
		}

		public void Invoke(string methodName, float time)
		{
			Player.Invoke(this, methodName, time);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Player.InvokeRepeating(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Player.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Player.CancelInvoke(this, methodName);
		}
	}
}
