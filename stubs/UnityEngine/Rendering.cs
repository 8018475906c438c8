// Stand-in for the Unity engine: renderers, particles, lights, line/trail renderers, meshes, skybox. They keep the
// values they are given and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Renderer keeps the material array that .material and .materials copy on first use, and
	/// OnCloned resets that so a clone makes its own copy; ParticleSystem only tracks a playing
	/// flag and a time, which EngineUpdate advances while playing.
	/// </summary>
	public class Renderer : Component
	{
		Material[] mats;
		bool instanced;
		public bool enabled { get; set; } = true;

		Material[] Shared
		{
			get { if (mats == null || mats.Length == 0) mats = new[] { new Material { name = "Default-Material" } }; return mats; }
		}
		// As in Unity, .material gives this renderer its own copy of the shared material on first use.
		public Material material
		{
			get { if (!instanced) { instanced = true; mats = Array.ConvertAll(Shared, m => m == null ? null : new Material(m)); } return mats[0]; }
			set { Shared[0] = value; instanced = true; }
		}
		public Material[] materials
		{
			get { var m = material; return (Material[])mats.Clone(); }
			set { mats = value == null ? null : (Material[])value.Clone(); instanced = true; }
		}
		internal override void OnCloned() { instanced = false; }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh sharedMesh { get { return m; } set { m = value; } }
		public Mesh mesh { get { if (m == null) m = new Mesh { name = "mesh" }; return m; } set { m = value; } }
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };	// Unity's default: two positions
		public void SetVertexCount(int count)
		{
			while (points.Count < count) points.Add(Vector3.zero);
			if (points.Count > count) points.RemoveRange(count, points.Count - count);
		}
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		internal override void OnCloned() { base.OnCloned(); points = new List<Vector3>(points); }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	// As in Unity, a particle system comes with its renderer.
	[RequireComponent(typeof(Renderer))]
	public class ParticleSystem : Component
	{
		bool playing;
		float t;

		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float time { get { return t; } set { t = value; } }
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }

		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			if (!withChildren) return new[] { this };
			return go.GetComponentsInChildren<ParticleSystem>(true);
		}
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (var p in Systems(withChildren)) p.playing = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (var p in Systems(withChildren)) { p.playing = false; p.t = 0f; } }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		/// <summary>
		/// Unlike Unity, which pauses the system after simulating, this Simulate leaves the playing
		/// state as it was.
		/// </summary>
		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (var p in Systems(withChildren)) p.t = restart ? t : p.t + t;
		}

		internal override bool HasEngineUpdate { get { return true; } }
		internal override void EngineUpdate(float dt) { if (playing) t += dt; }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public class Skybox : Behaviour
	{
		public Material material { get; set; }
	}
}
