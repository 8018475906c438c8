// Stand-in for the Unity engine: navigation. Agents move straight toward their destination; every path is [from, to].
using System;

namespace UnityEngine
{
	public sealed class NavMeshPath
	{
		internal Vector3[] points = new Vector3[0];
		public Vector3[] corners { get { return (Vector3[])points.Clone(); } }
	}

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public bool hit { get; set; }
	}

	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.points = new[] { sourcePosition, targetPosition };
			return true;
		}
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			// maxDistance and areaMask are ignored and the source point always counts as a hit;
			// Unity returns false when no NavMesh point lies within maxDistance.
			hit = new NavMeshHit { position = sourcePosition, hit = true };
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 dest;
		bool hasDest, stopped;
		readonly NavMeshPath currentPath = new NavMeshPath();

		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public float radius { get; set; } = 0.5f;
		public Vector3 velocity { get; private set; }
		public bool pathPending { get { return false; } }
		public bool hasPath { get { return hasDest; } }
		public bool isStopped { get { return stopped; } set { stopped = value; } }
		public float remainingDistance { get { return hasDest ? Vector3.Distance(transform.position, dest) : 0f; } }

		public Vector3 destination { get { return hasDest ? dest : transform.position; } set { SetDestination(value); } }
		public bool SetDestination(Vector3 target) { dest = target; hasDest = true; return true; }
		public NavMeshPath path
		{
			get { NavMesh.CalculatePath(transform.position, destination, -1, currentPath); return currentPath; }
		}
		public bool CalculatePath(Vector3 targetPosition, NavMeshPath p) { return NavMesh.CalculatePath(transform.position, targetPosition, -1, p); }
		public void Stop() { stopped = true; velocity = Vector3.zero; }
		public void Resume() { stopped = false; }

		internal override bool HasEngineUpdate { get { return true; } }
		internal override void EngineUpdate(float dt)
		{
			if (!hasDest || stopped) { velocity = Vector3.zero; return; }
			Vector3 pos = transform.position, to = dest - pos;
			float dist = to.magnitude;
			if (dist <= stoppingDistance || dist < 1e-4f) { velocity = Vector3.zero; return; }
			float step = Math.Min(speed * dt, dist - stoppingDistance);
			Vector3 dir = to / dist;
			transform.position = pos + dir * step;
			velocity = dt > 0 ? dir * (step / dt) : Vector3.zero;
			if (new Vector3(dir.x, 0, dir.z).sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public bool carving { get; set; }
	}
}
