// Stand-in for the Unity player loop: scenes by build index, the frames, the scripts' messages
// (Awake, Start, FixedUpdate, Update, OnDisable), coroutines and deferred destruction.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>Host side: the scene builders, by build index.</summary>
		public static readonly List<Action> scenes = new List<Action>();

		/// <summary>Host side: called once a frame, where the engine would draw it.</summary>
		public static Action render;

		/// <summary>False once Application.Quit has ended the run.</summary>
		public static bool running { get; private set; }

		public const float frameTime = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object target, float time)> doomed = new List<(Object, float)>();
		internal static int? sceneToLoad;

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static int frame;
		static float fixedTime;

		/// <summary>
		/// Host side: unloads every object that DontDestroyOnLoad does not keep, builds the scene,
		/// then wakes its objects.
		/// </summary>
		public static void LoadScene(int index)
		{
			foreach (var go in objects.Where(go => go.transform.parent == null && !go.kept).ToArray())
			{
				Kill(go);
			}
			building = true;
			scenes[index]();
			building = false;
			foreach (var mb in behaviours.ToArray())
			{
				Wake(mb);
			}
			running = true;
		}

		/// <summary>Host side: runs the frames of that many seconds of real time.</summary>
		public static void Run(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds / frameTime)); i > 0 && running; i--)
			{
				Frame();
			}
		}

		static void Frame()
		{
			frame++;
			Time.unscaledTime += frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Send(null);
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
			{
				Send("FixedUpdate");
			}
			Send("Update");
			foreach (var co in coroutines.ToArray())
			{
				if (co.done)
				{
					continue;
				}
				if (!co.owner || !co.owner.gameObject.activeInHierarchy)
				{
					Stop(co);
				}
				else if (co.current is WaitForSeconds ? Time.time >= co.resumeAt - 1e-4f : co.current is Coroutine c ? c.done : frame > co.frame)
				{
					Step(co);
				}
			}
			render?.Invoke();
			foreach (var d in doomed.Where(d => d.time <= Time.time + 1e-4f).ToArray())
			{
				doomed.Remove(d);
				Kill(d.target);
			}
			if (sceneToLoad is int scene)
			{
				sceneToLoad = null;
				LoadScene(scene);
			}
		}

		/// <summary>Starts what has not started, then sends the message to every live script.</summary>
		static void Send(string message)
		{
			foreach (var mb in behaviours.ToArray())
			{
				if (mb.awake && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					if (!mb.started)
					{
						mb.started = true;
						Call(mb, "Start");
					}
					if (message != null && !mb.destroyed && mb.gameObject.activeInHierarchy)
					{
						Call(mb, message);
					}
				}
			}
		}

		internal static void Quit()
		{
			if (running)
			{
				foreach (var go in objects.Where(go => go.transform.parent == null).ToArray())
				{
					Disable(go);
				}
				running = false;
			}
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(go => !go.destroyed && go.activeInHierarchy).ToArray();
		}

		/// <summary>Calls a message found by name, private ones and those of base classes too.</summary>
		internal static void Call(MonoBehaviour mb, string name)
		{
			var key = (mb.GetType(), name);
			if (!messages.TryGetValue(key, out var method))
			{
				for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[key] = method;
			}
			method?.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Wake(GameObject go)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				Wake(mb);
			}
			foreach (var child in go.transform.children.ToArray())
			{
				Wake(child.gameObject);
			}
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (building || mb.destroyed || !mb.gameObject.activeInHierarchy || mb.enabledState)
			{
				return;
			}
			mb.enabledState = true;
			if (!mb.awake)
			{
				mb.awake = true;
				Call(mb, "Awake");
			}
		}

		/// <summary>OnDisable for the live scripts of an active object and its children; their coroutines end.</summary>
		internal static void Disable(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (var mb in go.components.OfType<MonoBehaviour>().Where(mb => mb.enabledState).ToArray())
			{
				mb.enabledState = false;
				coroutines.Where(co => co.owner == mb).ToList().ForEach(Stop);
				Call(mb, "OnDisable");
			}
			foreach (var child in go.transform.children.ToArray())
			{
				Disable(child.gameObject);
			}
		}

		static void Kill(Object target)
		{
			if (!target)
			{
				return;
			}
			if (target is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				behaviours.Remove(c as MonoBehaviour);
				return;
			}
			var go = (GameObject)target;
			Disable(go);
			go.transform.parent?.children.Remove(go.transform);
			Remove(go);
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (var c in go.components)
			{
				c.destroyed = true;
				behaviours.Remove(c as MonoBehaviour);
			}
			foreach (var child in go.transform.children)
			{
				Remove(child.gameObject);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext())
			{
				Stop(co);
				return;
			}
			co.current = co.routine.Current;
			co.frame = frame;
			if (co.current is WaitForSeconds wait)
			{
				co.resumeAt = Time.time + wait.seconds;
			}
		}

		static void Stop(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}
	}
}
