// Stand-in of the Unity engine's 2D physics: box colliders as axis-aligned boxes around the object's
// position, point rays, and the trigger step that EngineLoop runs each frame. No bodies, no forces.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		/// <summary>A disabled collider has empty bounds, as in Unity.</summary>
		public Bounds bounds { get { return enabled ? Box() : new Bounds(transform.position, Vector3.zero); } }

		internal virtual Bounds Box() { return new Bounds(transform.position, Vector3.zero); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		internal override Bounds Box()
		{
			return new Bounds(transform.position + (Vector3)offset, size);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics2D
	{
		/// <summary>Every enabled collider on an active object whose box holds the ray's x and y.</summary>
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance = Mathf.Infinity)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D collider in LiveColliders())
			{
				if (collider.bounds.Contains(ray.origin))
				{
					hits.Add(new RaycastHit2D { collider = collider });
				}
			}
			return hits.ToArray();
		}

		/// <summary>The enabled colliders on active objects, in the order they were added.</summary>
		internal static List<Collider2D> LiveColliders()
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (Behaviour behaviour in EngineLoop.behaviours)
			{
				Collider2D collider = behaviour as Collider2D;
				if (collider != null && collider.isActiveAndEnabled && !collider.destroyed)
				{
					colliders.Add(collider);
				}
			}
			return colliders;
		}

		/// <summary>The collider that holds the point, or a hit whose collider is null.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			RaycastHit2D[] hits = GetRayIntersectionAll(new Ray(origin, Vector3.forward));
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}
	}
}
