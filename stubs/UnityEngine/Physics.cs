// Stand-in of the Unity engine (not Unity's code): colliders, camera rays and raycasts, with only the
// members that the scripts and the start call. Rays pass over a collider that holds their origin.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The largest of the scales through the parents.
		internal float Scale(float f)
		{
			for (Transform t = transform; t != null; t = t.parent) {
				f *= System.Math.Max(System.Math.Abs(t.localScale.x), System.Math.Max(System.Math.Abs(t.localScale.y), System.Math.Abs(t.localScale.z)));
			}
			return f;
		}
		internal Vector3 Extent(Vector3 size)
		{
			for (Transform t = transform; t != null; t = t.parent) size = Vector3.Scale(size, t.localScale);
			return new Vector3(System.Math.Abs(size.x), System.Math.Abs(size.y), System.Math.Abs(size.z)) / 2;
		}
		// The distance along the ray to the surface, or -1 when missed or when the origin is inside.
		internal virtual float Distance(Vector3 origin, Vector3 direction) { return -1; }

		internal static float Sphere(Vector3 center, float radius, Vector3 origin, Vector3 direction)
		{
			Vector3 oc = origin - center;
			float c = oc.sqrMagnitude - radius * radius;
			if (c <= 0) return -1;
			float b = Vector3.Dot(oc, direction), disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)System.Math.Sqrt(disc);
			return t < 0 ? -1 : t;
		}
		// Slabs of an axis-aligned box; dims is 2 for a box in x-y.
		internal static float Box(Vector3 center, Vector3 half, Vector3 origin, Vector3 direction, int dims)
		{
			float near = 0, far = float.PositiveInfinity;
			bool inside = true;
			for (int i = 0; i < dims; i++) {
				float o = i == 0 ? origin.x - center.x : i == 1 ? origin.y - center.y : origin.z - center.z;
				float d = i == 0 ? direction.x : i == 1 ? direction.y : direction.z;
				float h = i == 0 ? half.x : i == 1 ? half.y : half.z;
				if (System.Math.Abs(o) > h) inside = false;
				if (d == 0) {
					if (System.Math.Abs(o) > h) return -1;
					continue;
				}
				float t1 = (-h - o) / d, t2 = (h - o) / d;
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			return inside || near > far ? -1 : near;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Distance(Vector3 origin, Vector3 direction) { return Sphere(transform.position, Scale(radius), origin, direction); }
	}

	// Taken as a sphere of its radius.
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Distance(Vector3 origin, Vector3 direction) { return Sphere(transform.position, Scale(radius), origin, direction); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override float Distance(Vector3 origin, Vector3 direction) { return Box(transform.position, Extent(size), origin, direction, 3); }
	}

	public class BoxCollider2D : Collider
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public static class Physics
	{
		// The nearest enabled 3D collider on an object active in the hierarchy.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = maxDistance;
			foreach (Component k in Scene.components) {
				Collider c = k as Collider;
				if (c == null || c is BoxCollider2D || !c.enabled || !c.gameObject.activeInHierarchy) continue;
				float t = c.Distance(origin, direction);
				if (t >= 0 && t <= best) {
					best = t;
					hitInfo = new RaycastHit { collider = c, distance = t, point = origin + direction * t };
				}
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
	}

	public static class Physics2D
	{
		// The same in x-y, against BoxCollider2D on the mask's layers.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			Vector3 o = new Vector3(origin.x, origin.y, 0), d = new Vector3(direction.x, direction.y, 0).normalized;
			if (d == Vector3.zero) return hit;
			float best = distance;
			foreach (Component k in Scene.components) {
				BoxCollider2D c = k as BoxCollider2D;
				if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 center = c.transform.position;
				float t = Collider.Box(new Vector3(center.x, center.y, 0), c.Extent(new Vector3(c.size.x, c.size.y, 0)), o, d, 2);
				if (t >= 0 && t <= best) {
					best = t;
					hit = new RaycastHit2D { collider = c };
				}
			}
			return hit;
		}
	}

	public class Camera : Component
	{
		// The active camera tagged MainCamera.
		public static Camera main
		{
			get {
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) {
					if (c.tag == "MainCamera") return c;
				}
				return null;
			}
		}
		// Orthographic, one world unit a screen unit, looking along the camera's forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.rotation * Vector3.forward);
		}
	}
}
