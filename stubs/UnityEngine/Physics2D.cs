// Stand-in for the Unity engine, which cannot run here: written from what the scripts in src/ call,
// not from the engine's code. This file: 2D colliders and the physics queries over them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
	}

	/// <summary>An axis-aligned box of size, centred on its transform's position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1, 1);
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask)
		{
			return mask.value;
		}

		public static implicit operator LayerMask(int value)
		{
			return new LayerMask { value = value };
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

	/// <summary>Queries over the enabled BoxCollider2D of active objects whose layer bit is in the mask.</summary>
	public static class Physics2D
	{
		internal static IEnumerable<BoxCollider2D> Boxes(int layerMask)
		{
			return Scene.objects
				.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<BoxCollider2D>())
				.Where(b => b.enabled);
		}

		/// <summary>The box nearest the start that the segment touches.</summary>
		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			var hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			foreach (BoxCollider2D box in Boxes(layerMask)) {
				Vector2 centre = box.transform.position, half = box.size / 2;
				float enter = 0, exit = 1;
				if (Slab(start.x, end.x - start.x, centre.x - half.x, centre.x + half.x, ref enter, ref exit)
					&& Slab(start.y, end.y - start.y, centre.y - half.y, centre.y + half.y, ref enter, ref exit)
					&& enter < nearest) {
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit;
		}

		/// <summary>Narrows [enter, exit], the part of the segment within min and max on one axis.</summary>
		static bool Slab(float from, float delta, float min, float max, ref float enter, ref float exit)
		{
			if (delta == 0)
				return from >= min && from <= max;
			float t1 = (min - from) / delta, t2 = (max - from) / delta;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}

		/// <summary>One box overlapping the rectangle of two opposite corners, in any order.</summary>
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
		{
			return OverlapAreaAll(pointA, pointB, layerMask).FirstOrDefault();
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
		{
			Vector2 min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			return Boxes(layerMask).Where(b => Overlaps(b, min, max)).ToArray<Collider2D>();
		}

		internal static bool Overlaps(BoxCollider2D a, BoxCollider2D b)
		{
			Vector2 centre = b.transform.position;
			return Overlaps(a, centre - b.size / 2, centre + b.size / 2);
		}

		static bool Overlaps(BoxCollider2D box, Vector2 min, Vector2 max)
		{
			Vector2 centre = box.transform.position, half = box.size / 2;
			return centre.x - half.x <= max.x && centre.x + half.x >= min.x
				&& centre.y - half.y <= max.y && centre.y + half.y >= min.y;
		}
	}
}
