// Stand-in for the Unity engine: plain physics (colliders with world bounds, trigger callbacks from overlapping
// bounds, raycasts against the bounds, rigidbodies that move by their velocity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public struct LayerMask
	{
		int mask;
		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
	}

	public struct RaycastHit
	{
		internal Collider col;
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get { return col; } }
		public Transform transform { get { return col != null ? col.transform : null; } }
		public Rigidbody rigidbody { get { return col != null ? col.attachedRigidbody : null; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(); } }
		internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }
		internal bool Active { get { return enabled && !destroyed && go.activeInHierarchy; } }

		public virtual Bounds bounds
		{
			get
			{
				Bounds lb = LocalBox();
				Transform t = transform;
				Vector3 mn = lb.min, mx = lb.max;
				Bounds b = new Bounds(t.TransformPoint(mn), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
				return b;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Bounds LocalBox() { return new Bounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * radius * 2f); }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(center), Vector3.one * r * 2f); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		internal override Bounds LocalBox()
		{
			Vector3 size = Vector3.one * radius * 2f;
			size[direction] = Math.Max(height, radius * 2f);
			return new Bounds(center, size);
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		internal override Bounds LocalBox()
		{
			Mesh m = sharedMesh;
			if (m == null) { var mf = go.FindOwn(typeof(MeshFilter)) as MeshFilter; if (mf != null) m = mf.sharedMesh; }
			return m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float maxAngularVelocity { get; set; } = 7f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += Change(torque, mode); }

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: return f / mass * dt;
				case ForceMode.Acceleration: return f * dt;
				case ForceMode.Impulse: return f / mass;
				default: return f;
			}
		}

		internal void Move(float dt)
		{
			if (isKinematic || destroyed || !go.activeInHierarchy) return;
			// Drag slows the body as Unity's does each step.
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			// useGravity is never read here, so a body does not fall; Unity adds gravity each step
			// to a non-kinematic body with useGravity set.
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			if (v != Vector3.zero) transform.position += v * dt;
			Vector3 w = angularVelocity;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
			if (w.sqrMagnitude > maxAngularVelocity * maxAngularVelocity) w = w.normalized * maxAngularVelocity;
			if (w != Vector3.zero) transform.rotation = Quaternion.AngleAxis(w.magnitude * Mathf.Rad2Deg * dt, w) * transform.rotation;
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = -5;

		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		internal static void ResetState() { touching.Clear(); pairs.Clear(); }


		// One fixed step: move rigidbodies, then send trigger enter/stay/exit for bounds that start/keep/stop overlapping.
		internal static void Step(float dt)
		{
			foreach (var rb in UnityHost.rigidbodies.ToArray()) rb.Move(dt);

			var active = new List<KeyValuePair<Collider, Bounds>>();
			foreach (var c in UnityHost.colliders) if (c.Active) active.Add(new KeyValuePair<Collider, Bounds>(c, c.bounds));
			active.Sort((a, b) => a.Value.min.x.CompareTo(b.Value.min.x));
			var now = new HashSet<long>();
			var events = new List<KeyValuePair<string, KeyValuePair<Collider, Collider>>>();
			for (int i = 0; i < active.Count; i++)
			{
				var a = active[i];
				float maxX = a.Value.max.x;
				for (int j = i + 1; j < active.Count && active[j].Value.min.x <= maxX; j++)
				{
					var b = active[j];
					// A pair where neither collider is a trigger gets no messages, and nothing
					// keeps the two from passing through each other; Unity sends OnCollision
					// messages and resolves the contact. Trigger messages here also need no
					// Rigidbody on either side, though Unity needs one.
					if (a.Key.go == b.Key.go || !(a.Key.isTrigger || b.Key.isTrigger)) continue;
					if (!a.Value.Intersects(b.Value)) continue;
					Collider ca = a.Key, cb = b.Key;
					if (ca.instanceId > cb.instanceId) { var t = ca; ca = cb; cb = t; }
					long key = ((long)ca.instanceId << 32) | (uint)cb.instanceId;
					now.Add(key);
					pairs[key] = new KeyValuePair<Collider, Collider>(ca, cb);
					events.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>(touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter", pairs[key]));
				}
			}
			foreach (var key in touching)
				if (!now.Contains(key))
				{
					var p = pairs[key];
					pairs.Remove(key);
					if (p.Key.Active && p.Value.Active) events.Add(new KeyValuePair<string, KeyValuePair<Collider, Collider>>("OnTriggerExit", p));
				}
			touching = now;
			foreach (var e in events)
			{
				Send(e.Value.Key, e.Key, e.Value.Value);
				Send(e.Value.Value, e.Key, e.Value.Key);
			}
		}

		static void Send(Collider target, string message, Collider other)
		{
			if (target.destroyed) return;
			SendTo(target.go, message, other);
			var rb = target.attachedRigidbody;
			if (rb != null && rb.go != target.go) SendTo(rb.go, message, other);
		}
		static void SendTo(GameObject go, string message, Collider other)
		{
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && UnityHost.Methods(mb.GetType(), message).Length > 0) UnityHost.CallWithArg(mb, message, other);
		}

		// ---- queries ----
		internal static bool Intersect(Collider c, Ray ray, float radius, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float dist;
			Vector3 normal;
			if (c is SphereCollider sc)
			{
				Vector3 center = sc.transform.TransformPoint(sc.center);
				float r = sc.WorldRadius + radius;
				Vector3 oc = ray.origin - center;
				float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
				if (cc <= 0f) return false;
				float disc = b * b - cc;
				if (disc < 0f) return false;
				dist = -b - (float)Math.Sqrt(disc);
				if (dist < 0f) return false;
				normal = (ray.GetPoint(dist) - center).normalized;
			}
			else
			{
				// Boxes, capsules and meshes are hit on their world axis-aligned bounds, so a
				// rotated shape can be hit where only its box reaches; Unity tests the exact
				// shape.
				Bounds bb = c.bounds;
				if (radius > 0f) bb.Expand(radius * 2f);
				if (bb.Contains(ray.origin) || !bb.IntersectRay(ray, out dist)) return false;
				Vector3 p = ray.GetPoint(dist) - bb.center, e = bb.extents;
				int axis = 0; float best = -1f;
				for (int i = 0; i < 3; i++) { float d = e[i] > 0 ? Math.Abs(p[i]) / e[i] : 0f; if (d > best) { best = d; axis = i; } }
				normal = Vector3.zero; normal[axis] = Math.Sign(p[axis]);
			}
			if (dist > maxDistance) return false;
			hit.col = c; hit.distance = dist; hit.point = ray.GetPoint(dist) - normal * radius; hit.normal = normal;
			return true;
		}

		static List<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in UnityHost.colliders)
			{
				if (!c.Active || (layerMask & (1 << c.go.layer)) == 0) continue;
				RaycastHit h;
				if (Intersect(c, ray, radius, maxDistance, out h)) hits.Add(h);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
		static bool First(List<RaycastHit> hits, out RaycastHit hit) { hit = hits.Count > 0 ? hits[0] : new RaycastHit(); return hits.Count > 0; }

		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(origin, direction, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return First(Cast(new Ray(origin, direction), 0f, maxDistance, layerMask), out hitInfo); }
		public static bool Raycast(Ray ray) { return Raycast(ray.origin, ray.direction); }
		public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray.origin, ray.direction, maxDistance); }
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray.origin, ray.direction, maxDistance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(origin, direction, maxDistance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Cast(new Ray(origin, direction), 0f, maxDistance, layerMask).ToArray(); }

		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit h; return Linecast(start, end, out h, layerMask); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return Raycast(start, d, out hitInfo, d.magnitude, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo) { return SphereCast(origin, radius, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return SphereCast(origin, radius, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return First(Cast(new Ray(origin, direction), radius, maxDistance, layerMask), out hitInfo); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance) { return SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask) { return SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask); }

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var list = new List<Collider>();
			foreach (var c in UnityHost.colliders)
				if (c.Active && (layerMask & (1 << c.go.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius) list.Add(c);
			return list.ToArray();
		}
	}
}
