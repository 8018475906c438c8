// Stand-in for the Unity engine: plain physics (colliders with world bounds, trigger callbacks from overlapping
// bounds, raycasts against the bounds, rigidbodies that move by their velocity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};
		int mask;
		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
		// Layers the project named in its settings are not written; a new name gets the next free user layer.
		public static int NameToLayer(string layerName)
		{
			int l;
			if (layers.TryGetValue(layerName, out l)) return l;
			if (string.IsNullOrEmpty(layerName)) return -1;
			l = Math.Max(8, layers.Count + 3);
			if (l > 31) return -1;
			layers[layerName] = l;
			return l;
		}
		public static string LayerToName(int layer)
		{
			foreach (var kv in layers) if (kv.Value == layer) return kv.Key;
			return "";
		}
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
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
		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
		public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Physics.Intersect(this, ray, 0f, maxDistance, out hitInfo);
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
		public bool convex { get; set; }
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
		public bool freezeRotation { get; set; }
		public bool detectCollisions { get; set; } = true;
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { velocity += Change(force, mode); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += Change(torque, mode); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque)); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
			AddForce((d.sqrMagnitude > 0 ? d.normalized : Vector3.up) * f + Vector3.up * upwardsModifier, mode);
		}
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { }
		public bool IsSleeping() { return velocity == Vector3.zero && angularVelocity == Vector3.zero; }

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
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			if (v != Vector3.zero) transform.position += v * dt;
			Vector3 w = angularVelocity;
			if (freezeRotation) w = Vector3.zero;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
			if (w.sqrMagnitude > maxAngularVelocity * maxAngularVelocity) w = w.normalized * maxAngularVelocity;
			if (w != Vector3.zero) transform.rotation = Quaternion.AngleAxis(w.magnitude * Mathf.Rad2Deg * dt, w) * transform.rotation;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public static bool queriesHitTriggers { get; set; } = true;

		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<long, KeyValuePair<Collider, Collider>> pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		internal static void ResetState() { touching.Clear(); pairs.Clear(); }

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }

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

		static List<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q)
		{
			var hits = new List<RaycastHit>();
			bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
			foreach (var c in UnityHost.colliders)
			{
				if (!c.Active || (layerMask & (1 << c.go.layer)) == 0 || (c.isTrigger && !triggers)) continue;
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
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(origin, direction, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q) { return First(Cast(new Ray(origin, direction), 0f, maxDistance, layerMask, q), out hitInfo); }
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
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Cast(new Ray(origin, direction), 0f, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal).ToArray(); }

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
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return First(Cast(new Ray(origin, direction), radius, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal), out hitInfo); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance) { return SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask) { return SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) { return Cast(new Ray(origin, direction), radius, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal).ToArray(); }

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			var list = new List<Collider>();
			foreach (var c in UnityHost.colliders)
				if (c.Active && (layerMask & (1 << c.go.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius) list.Add(c);
			return list.ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius) { return OverlapSphere(position, radius).Length > 0; }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }
	}
}
