/*
 * Typed two-argument front end over MessengerInternal, where listeners are registered under an
 * event-type string. Each broadcast first passes the event type and mode to
 * MessengerInternal.OnBroadcasting, then invokes the listeners of the matching delegate type.
 * Overloads without a mode use DEFAULT_MODE. The return-value variants hand every handler's result
 * to a callback.
 */
using System;
using System.Linq;

static public class Messenger<T, U>
{
    static public void AddListener (string eventType, Action<T, U> handler)
    {
		MessengerInternal.AddListener(eventType, handler);
    }
	
    // Return value
    static public void AddListener<TReturn> (string eventType, Func<T, U, TReturn> handler)
    {
		MessengerInternal.AddListener(eventType, handler);
    }
	
    static public void RemoveListener (string eventType, Action<T, U> handler)
    {
		MessengerInternal.RemoveListener(eventType, handler);
    }
	
	// Return value
	static public void RemoveListener<TReturn> (string eventType, Func<T, U, TReturn> handler)
	{
		MessengerInternal.RemoveListener(eventType, handler);
	}
	
    static public void Broadcast (string eventType, T arg1, U arg2)
    {
        Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
    }
    
	// Return value
	static public void Broadcast<TReturn> (string eventType, T arg1, U arg2, Action<TReturn> returnCall)
	{
        Broadcast(eventType, arg1, arg2, returnCall, MessengerInternal.DEFAULT_MODE);
	}

    static public void Broadcast (string eventType, T arg1, U arg2, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
		
		foreach (var del in MessengerInternal.GetInvocationList<Action<T, U>>(eventType))
		{
			del(arg1, arg2);
		}
    }

    // Return value
    static public void Broadcast<TReturn> (string eventType, T arg1, U arg2, Action<TReturn> returnCall, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);

        // Select is lazy, so each handler runs just before its result reaches returnCall, one at a
        // time in list order.
        foreach (var result in MessengerInternal.GetInvocationList<Func<T, U, TReturn>>(eventType).Select(del => del(arg1, arg2)))
	    {
	        returnCall(result);
	    }
    }
}
