// Stand-in for Unity's physics queries and cameras: raycasts against box and sphere colliders, and a fixed screen mapping.
using System;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Hit(Vector3 o, Vector3 d, out float t, out Vector3 normal) { t = 0; normal = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		// slab test in the collider's own space; a ray that starts inside does not hit
		internal override bool Hit(Vector3 o, Vector3 d, out float t, out Vector3 normal)
		{
			Vector3 s = transform.lossyScale;
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 lo = inv * (o - transform.position), ld = inv * d;
			float[] lor = { lo.x / s.x - center.x, lo.y / s.y - center.y, lo.z / s.z - center.z }, ldr = { ld.x / s.x, ld.y / s.y, ld.z / s.z };
			float[] half = { size.x / 2, size.y / 2, size.z / 2 };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = 0;
			float sign = 1;
			normal = Vector3.zero;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ldr[i]) < 1e-9f) { if (Math.Abs(lor[i]) > half[i]) return false; continue; }
				float t1 = (-half[i] - lor[i]) / ldr[i], t2 = (half[i] - lor[i]) / ldr[i];
				if (Math.Min(t1, t2) > tmin) { tmin = Math.Min(t1, t2); axis = i; sign = ldr[i] > 0 ? -1 : 1; }
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmin < 0 || tmin > tmax) return false;
			t = tmin;
			normal = transform.rotation * new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
			return true;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Hit(Vector3 o, Vector3 d, out float t, out Vector3 normal)
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 oc = o - c;
			float b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - r * r, disc = b * b - cc;
			t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
			normal = (o + d * t - c).normalized;
			return cc > 0 && disc >= 0 && t >= 0;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			Vector3 d = direction.normalized;
			hit = new RaycastHit();
			hit.distance = maxDistance;
			foreach (GameObject g in Engine.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
					{
						Collider col = c as Collider;
						float t;
						Vector3 n;
						if (col != null && col.enabled && col.Hit(origin, d, out t, out n) && t <= hit.distance)
						{
							hit.collider = col;
							hit.distance = t;
							hit.point = origin + d * t;
							hit.normal = n;
						}
					}
			return hit.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity); }
	}

	// one fixed mapping: 100 screen pixels to a world unit across the camera's view, rays along its forward
	public class Camera : Behaviour
	{
		/// <summary>
		/// Kept but unused by ScreenPointToRay and WorldToScreenPoint, unlike Unity, where a
		/// perspective camera's view widens with the field of view and its rays spread from its
		/// position.
		/// </summary>
		public float fieldOfView = 60;
		const float pixelsPerUnit = 100;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = g.GetComponent<Camera>();
					if (c && c.enabled) return c;
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Transform t = transform;
			return new Ray(t.position + t.right * ((p.x - Screen.width / 2f) / pixelsPerUnit) + t.up * ((p.y - Screen.height / 2f) / pixelsPerUnit), t.forward);
		}

		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, 0)); }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(Vector3.Dot(d, transform.right) * pixelsPerUnit + Screen.width / 2f,
				Vector3.Dot(d, transform.up) * pixelsPerUnit + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		/// <summary>
		/// Adds the force straight to velocity, ignoring mass and the time step, unlike Unity's
		/// default force mode, which applies it over the physics step and divides by mass.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public class Collision { }
}
