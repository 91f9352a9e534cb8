/*
 * Tests the zero-, one- and two-argument forms of Messenger: broadcasts reach listeners in the
 * order they were added, removal stops delivery, and a callback receives each listener's return
 * value. Each test uses its own message names so that listeners left registered by one test do not
 * affect another.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class MessengerTests
{
	[Fact]
	public void BroadcastReachesEachListenerAndHandsBackTheirResults()
	{
		var heard = new List<string>();
		Action first = () => heard.Add("first");
		Messenger.AddListener("plain", first);
		Messenger.AddListener("plain", () => heard.Add("second"));
		Messenger.Broadcast("plain");
		Assert.Equal(new[] { "first", "second" }, heard);

		// Removal needs the same delegate instance, which is why the first listener was kept in a
		// variable; the inline second lambda stays registered and runs again.
		Messenger.RemoveListener("plain", first);
		Messenger.Broadcast("plain");
		Assert.Equal(new[] { "first", "second", "second" }, heard);

		var results = new List<int>();
		Messenger.AddListener("answer", () => 4);
		Messenger.AddListener("answer", () => 2);
		// Return values pass to results.Add in registration order, giving 4 then 2.
		Messenger.Broadcast<int>("answer", results.Add);
		Assert.Equal(new[] { 4, 2 }, results);
	}

	[Fact]
	public void OneArgumentReachesListenersAndResultsComeBack()
	{
		var heard = new List<int>();
		Action<int> listener = heard.Add;
		Messenger<int>.AddListener("one", listener);
		Messenger<int>.Broadcast("one", 7);
		Messenger<int>.RemoveListener("one", listener);
		// With no listener left, DONT_REQUIRE_LISTENER avoids the throw tested below, and 8 must
		// not reach heard.
		Messenger<int>.Broadcast("one", 8, MessengerMode.DONT_REQUIRE_LISTENER);
		Assert.Equal(new[] { 7 }, heard);

		var results = new List<string>();
		Messenger<int>.AddListener("twice", (int x) => (x * 2).ToString());
		Messenger<int>.Broadcast<string>("twice", 21, results.Add);
		Assert.Equal(new[] { "42" }, results);
	}

	[Fact]
	public void TwoArgumentsReachListenersAndResultsComeBack()
	{
		var heard = new List<string>();
		Action<string, int> listener = (s, n) => heard.Add(s + n);
		Messenger<string, int>.AddListener("two", listener);
		Messenger<string, int>.Broadcast("two", "a", 1);
		Messenger<string, int>.RemoveListener("two", listener);
		Messenger<string, int>.Broadcast("two", "b", 2, MessengerMode.DONT_REQUIRE_LISTENER);
		Assert.Equal(new[] { "a1" }, heard);

		var results = new List<int>();
		Messenger<int, int>.AddListener("sum", (int a, int b) => a + b);
		Messenger<int, int>.Broadcast<int>("sum", 3, 4, results.Add);
		Assert.Equal(new[] { 7 }, results);
	}

	[Fact]
	public void RequiredListenerMissingThrows()
	{
		// A broadcast to an unregistered name is expected to throw with REQUIRE_LISTENER or with
		// no mode given, and to pass quietly with DONT_REQUIRE_LISTENER.
		Assert.ThrowsAny<Exception>(() => Messenger.Broadcast("nobody", MessengerMode.REQUIRE_LISTENER));
		Assert.ThrowsAny<Exception>(() => Messenger<int>.Broadcast("nobody", 1));
		Assert.ThrowsAny<Exception>(() => Messenger<int, int>.Broadcast("nobody", 1, 2));
		Messenger.Broadcast("nobody", MessengerMode.DONT_REQUIRE_LISTENER);
	}
}
