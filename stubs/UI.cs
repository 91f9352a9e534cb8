// Stand-in for Unity's UI (Text, Image, Button) and UnityEvent, as the scripts and the editor's
// click wiring use them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
		public Color color;
	}

	public class Image : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
		public bool enabled = true;
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : Component
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white };

		/// <summary>Host side: the clicks that the editor wires.</summary>
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();

		public void AddListener(Action call)
		{
			calls.Add(call);
		}

		public void Invoke()
		{
			foreach (var call in calls.ToArray())
			{
				call();
			}
		}
	}
}
