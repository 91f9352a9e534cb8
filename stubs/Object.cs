// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour, written from what the game's scripts call. Player.cs runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// A destroyed object counts as null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj)
			{
				Player.doomed.Add((obj, Time.time + t));
			}
		}

		/// <summary>
		/// Copies the whole hierarchy with every component's serialized fields; a field that points
		/// inside the original's hierarchy points to the matching object of the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// The copy is always made active, unlike Unity, where the clone of an inactive object
			// stays inactive.
			copy.activeSelf = true;
			Player.Wake(copy);
			return (T)map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentLocal(parent, source.transform);
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				map[c] = copy.Add(c.GetType());
			}
			foreach (var child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Copies each public or SerializeField field that is not readonly; unlike
					// Unity, a public field marked NonSerialized is copied too, and a list, or an
					// array of values that are not Objects, is shared with the original rather
					// than copied.
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var mapped))
			{
				return mapped;
			}
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			return value;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Player.Live().SelectMany(go => go.components).OfType<T>().ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Marks the root of the hierarchy, unlike Unity, where DontDestroyOnLoad works only on
			// a root object and a child is not kept.
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Player.objects.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
			{
				return;
			}
			if (!value)
			{
				Player.Disable(this);
			}
			activeSelf = value;
			Player.Wake(this);
		}

		/// <summary>
		/// At run time the new component wakes at once; while a scene is built, after it.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			var c = (T)Add(typeof(T));
			if (c is MonoBehaviour mb)
			{
				Player.Wake(mb);
			}
			return c;
		}

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Player.behaviours.Add(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (var c in t.gameObject.components.OfType<T>())
				{
					return c;
				}
			}
			return default;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.Live().Where(go => go.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Player.Live().FirstOrDefault(go => go.tag == tag);
		}

		/// <summary>Host side: the active object of that name.</summary>
		public static GameObject Find(string name)
		{
			return Player.Live().FirstOrDefault(go => go.name == name);
		}

		/// <summary>Host side: calls the named message on each of this object's scripts.</summary>
		public void SendMessage(string methodName)
		{
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
			{
				Player.Call(mb, methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started, enabledState;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Player.StartCoroutine(this, routine);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal object current;
		internal float resumeAt;
		internal int frame;
	}

	/// <summary>
	/// The pose is kept local to the parent; the world pose is worked out from the parents.
	/// </summary>
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// The parent's scale takes no part in the world position here, unlike Unity, where a
			// scaled parent also scales its children's offsets.
			get { return _parent ? _parent.position + _parent.rotation * localPosition : localPosition; }
			set { localPosition = _parent ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value; }
		}

		public Quaternion rotation
		{
			get { return _parent ? _parent.rotation * localRotation : localRotation; }
			set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value, this);
				position = p;
				rotation = r;
			}
		}

		internal Transform root
		{
			get { return _parent ? _parent.root : this; }
		}

		internal void SetParentLocal(Transform value, Transform pose)
		{
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
			localPosition = pose.localPosition;
			localRotation = pose.localRotation;
			localScale = pose.localScale;
		}

		public void Translate(Vector3 translation)
		{
			position = position + TransformDirection(translation);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}
}
