using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Keeps the handlers of Messenger, Messenger<T> and Messenger<T, U>, one delegate per event name.
/// </summary>
static internal class MessengerInternal
{
	static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	static public readonly MessengerMode DEFAULT_MODE = MessengerMode.REQUIRE_LISTENER;

	static public void AddListener(string eventType, Delegate handler)
	{
		Delegate current;
		eventTable.TryGetValue(eventType, out current);
		// Combine throws when the handler's type differs from the one already kept for this name.
		eventTable[eventType] = Delegate.Combine(current, handler);
	}

	static public void RemoveListener(string eventType, Delegate handler)
	{
		Delegate current;
		if (eventTable.TryGetValue(eventType, out current))
		{
			current = Delegate.Remove(current, handler);
			if (current == null)
			{
				eventTable.Remove(eventType);
			}
			else
			{
				eventTable[eventType] = current;
			}
		}
	}

	static public void OnBroadcasting(string eventType, MessengerMode mode)
	{
		if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
		{
			throw new InvalidOperationException(string.Format("Broadcasting message \"{0}\" but no listener found.", eventType));
		}
	}

	/// <summary>
	/// The handlers of the event as the delegate type that the broadcaster uses.
	/// </summary>
	static public T[] GetInvocationList<T>(string eventType)
	{
		Delegate current;
		if (!eventTable.TryGetValue(eventType, out current))
		{
			return new T[0];
		}
		return current.GetInvocationList().Cast<T>().ToArray();
	}
}
