/*
 * Gives a static front end to MessengerInternal for events named by strings, in a parameterless
 * form and a one-argument form, Messenger<T>. Listeners are Action or Func delegates registered
 * per event name. Broadcast first calls MessengerInternal.OnBroadcasting with a mode. It then
 * calls each delegate that GetInvocationList returns for the matching delegate type. For Func
 * listeners, each return value is passed to the returnCall callback.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Messenger 
{
	public static void AddListener(string eventType, Action handler) 
	{
		MessengerInternal.AddListener(eventType, handler);
	}

	public static void AddListener<TReturn>(string eventType, Func<TReturn> handler) 
	{
		MessengerInternal.AddListener(eventType, handler);
	}

	public static void RemoveListener(string eventType, Action handler) 
	{
		MessengerInternal.RemoveListener(eventType, handler);
	}

	public static void RemoveListener<TReturn>(string eventType, Func<TReturn> handler) 
	{
		MessengerInternal.RemoveListener(eventType, handler);
	}

	public static void Broadcast(string eventType) {
		// The overloads without a mode use MessengerInternal.DEFAULT_MODE.
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast<TReturn>(string eventType, Action<TReturn> returnCall) {
		Broadcast(eventType, returnCall, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast(string eventType, MessengerMode mode) 
	{
		MessengerInternal.OnBroadcasting(eventType, mode);
		var invocationList = MessengerInternal.GetInvocationList<Action>(eventType);

		foreach (Action callback in invocationList) 
		{
			callback();
		}
	}

	public static void Broadcast<TReturn>(string eventType, Action<TReturn> returnCall, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		// Select is lazy, so each listener runs just before its result reaches returnCall.
		// Listener calls and returnCall calls alternate rather than all listeners running first.
		var invocationList = MessengerInternal.GetInvocationList<Func<TReturn>>(eventType).Select(del => del());

		foreach (var result in invocationList) 
		{
			returnCall(result);
		}
	}
}

/// <summary>
/// Follows the same pattern with one argument, arg1, handed to every listener.
/// </summary>
public static class Messenger<T> 
{
	public static void AddListener(string eventType, Action<T> handler) 
	{
		MessengerInternal.AddListener(eventType, handler);
	}

	public static void AddListener<TReturn>(string eventType, Func<T, TReturn> handler) 
	{
		MessengerInternal.AddListener(eventType, handler);
	}

	public static void RemoveListener(string eventType, Action<T> handler) 
	{
		MessengerInternal.RemoveListener(eventType, handler);
	}

	public static void RemoveListener<TReturn>(string eventType, Func<T, TReturn> handler) 
	{
		MessengerInternal.RemoveListener(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1) {
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast<TReturn>(string eventType, T arg1, Action<TReturn> returnCall) {
		Broadcast(eventType, arg1, returnCall, MessengerInternal.DEFAULT_MODE);
	}

	public static void Broadcast(string eventType, T arg1, MessengerMode mode) 
	{
		MessengerInternal.OnBroadcasting(eventType, mode);
		var invocationList = MessengerInternal.GetInvocationList<Action<T>>(eventType);

		foreach (Action<T> callback in invocationList) 
		{
			callback (arg1);
		}
	}

	public static void Broadcast<TReturn>(string eventType, T arg1, Action<TReturn> returnCall, MessengerMode mode) 
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		// As in the parameterless form, results are produced one at a time as the loop pulls them.
		var invocationList = MessengerInternal.GetInvocationList<Func<T, TReturn>>(eventType).Select( del => del(arg1));

		foreach (var result in invocationList)
		{
			returnCall(result);
		}
	}
}
