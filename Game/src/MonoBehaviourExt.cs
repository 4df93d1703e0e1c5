using System;
using System.Collections;
using UnityEngine;

public static class MonoBehaviourExt
{

    /// <summary>
    /// Starts a coroutine, which can return a value.
    /// Returns a wrapper object, which can be used to get the returned value.
    /// </summary>
    /// <typeparam name="T"> Type of the returned value. </typeparam>
    public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj,
                                                 IEnumerator coroutine)
    {
        // The wrapper must exist before StartCoroutine because its InternalRoutine stores results
        // into it.
        var result = new Coroutine<T>();
        result.coroutine = obj.StartCoroutine(result.InternalRoutine(coroutine));
        return result;
    }
}

/// <summary>
/// Helper class for allowing a coroutine to return a value.
/// </summary>
/// <typeparam name="T"> Return value type. </typeparam>
public class Coroutine<T>
{
    /// <summary>
    /// Nothing here sets this flag, so cancellation never triggers from the shown code.
    /// </summary>
    private bool isCancelled = false;
    private T returnValue;
    private Exception e;
    public UnityEngine.Coroutine coroutine;

    public T Value
    {
        get
        {
            // An exception thrown by the wrapped coroutine is rethrown on every read of Value.
            if (e != null) { throw e; }
            return returnValue;
        }
    }

    public IEnumerator InternalRoutine(IEnumerator coroutine)
    {

        while (true)
        {
            // check for cancelation
            if (isCancelled)
            {
                this.e = new CoroutineCancelledException();
                yield break;
            }
            // Manually handle the enumerator
            // We need to catch and handle exceptions thrown by MoveNext()
            // and we can't do that using a foreach statement.
            // We also need to be able to handle coroutines that yield nested
            // coroutines (yield return StartCoroutine(...))
            // For this reason we can't just yield return coroutine wrapping
            // this enumerator generator function (from nested coroutine back up
            // to the wrapped coroutine object managed by the monodevelop scheduler).
            // We must do the work in this enumerator generator function (IEnumerator coroutine).
            // See http://answers.unity3d.com/questions/575249/how-do-i-wait-for-a-coroutine-that-yields-nested-co.html
            // Notice also that exceptions thrown by any nested coroutine will pontentially be
            // thrown multiple times (each level of nesting 1 more time).  Not sure 
            // exactly how this might affect exception handling.  To be safe, may want to 
            // throw only the inner most exception (most useful for debugging anyway).
            // As written here, only the exception thrown at the top level is available to
            // code that uses the Value property.  Therefore you would have to be sure to
            // inspect this exception for inner exceptions.  Another possibly solution would
            // be to check Value multiple times until no exception is thrown...

            try
            {
                if (!coroutine.MoveNext())
                {
                    break;
                }
            }
            catch (Exception e)
            {
                this.e = e;
                break;
            }
            object yielded = coroutine.Current;
            // The last yielded value of type T wins; values of other types, including nulls, are
            // passed to Unity without changing it.
            if (yielded != null && yielded is T)
            {
                returnValue = (T)yielded;
            }
            // Every yield is forwarded so Unity still honours waits and nested coroutines inside
            // the wrapped routine.
            yield return coroutine.Current;
        }

    }

}

public class CoroutineCancelledException : Exception
{
    public CoroutineCancelledException()
        : base()
    {

    }

    public CoroutineCancelledException(string message)
        : base(message)
    {
    }

    public CoroutineCancelledException(string message, Exception inner)
        : base(message, inner)
    {
    }
}


/// <summary>
/// Treats both null and empty error strings from WWW as success.
/// </summary>
public static class WWWExt
{
    public static bool HasNoError(this WWW www)
    {
        return string.IsNullOrEmpty(www.error);
    }
}
