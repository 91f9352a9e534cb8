// Stand-in for the Unity engine's 2D physics queries: LayerMask, Physics2D.Raycast, RaycastHit2D,
// Collider2D. Colliders are circles.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public class Collider2D : Component { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public static class Physics2D
	{
		/// <summary>
		/// The nearest active collider on a layer in the mask that the segment meets; one that holds
		/// the origin is hit at distance 0.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			float length = Vector2.Distance(direction, new Vector2(0f, 0f));
			foreach (var circle in Object.FindObjectsOfType<CircleCollider2D>())
			{
				if ((layerMask & (1 << circle.gameObject.layer)) == 0)
				{
					continue;
				}
				Vector2 center = circle.transform.position;
				float mx = origin.x - center.x, my = origin.y - center.y;
				float b = (mx * direction.x + my * direction.y) / length;
				float c = mx * mx + my * my - circle.radius * circle.radius;
				float disc = b * b - c;
				float at = c <= 0f ? 0f : b < 0f && disc >= 0f ? -b - (float)Math.Sqrt(disc) : float.MaxValue;
				if (at <= distance && at < nearest)
				{
					nearest = at;
					hit.collider = circle;
				}
			}
			return hit;
		}
	}
}
