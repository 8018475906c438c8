// Stand-in for the Unity engine: Resources and the assets it gives (TextAsset, Texture, AudioClip, Material, Mesh).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Load looks first at assets registered by path, then at a cache keyed by path and asked type,
	/// then at a text file under the resources folder, and otherwise builds a named placeholder
	/// whose kind comes from the asked type or the folder; results stay cached until ResetCache.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		internal static void ResetCache() { cache.Clear(); }

		static string FileFor(string path)
		{
			foreach (var ext in new[] { ".xml", ".txt", ".bytes", ".json", ".csv" })
			{
				string f = Path.Combine(UnityHost.ResourcesPath, path + ext);
				if (File.Exists(f)) return f;
			}
			return null;
		}
		static string LastPart(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

		// With no type asked, the kind of a missing asset is guessed from the folder (Sound -> AudioClip, XML -> TextAsset,
		// UI images -> Texture, anything else a GameObject prefab).
		static Type GuessType(string path)
		{
			string p = path.ToLowerInvariant();
			if (p.StartsWith("sound") || p.StartsWith("audio") || p.StartsWith("bgm")) return typeof(AudioClip);
			if (p.StartsWith("xml") || p.StartsWith("text")) return typeof(TextAsset);
			if (p.StartsWith("new ui") || p.StartsWith("texture") || p.StartsWith("image") || p.StartsWith("ui/")) return typeof(Texture);
			return typeof(GameObject);
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (registered.TryGetValue(path, out o) && !Object.IsNull(o))
			{
				if (systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(o)) return o;
				if (o is GameObject rg && typeof(Component).IsAssignableFrom(systemTypeInstance)) return rg.GetComponent(systemTypeInstance);
			}
			string key = path + "|" + (systemTypeInstance == null ? "" : systemTypeInstance.FullName);
			if (cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
			string file = FileFor(path);
			Type t = systemTypeInstance;
			if (file != null && (t == null || t.IsAssignableFrom(typeof(TextAsset))))
			{
				var ta = new TextAsset(File.ReadAllBytes(file));
				ta.name = LastPart(path);
				o = ta;
			}
			else
			{
				if (t == null || t == typeof(Object)) t = GuessType(path);
				// Unlike Unity, where Resources.Load gives null for a missing asset, a path with
				// no file here yields a placeholder object, and null only for an abstract type.
				o = Placeholder(t, LastPart(path));
			}
			if (o != null) cache[key] = o;
			return o;
		}

		internal static Object Placeholder(Type t, string name)
		{
			if (t == typeof(GameObject))
			{
				var go = new GameObject(name, false);
				go.placeholder = true;
				return go;
			}
			if (typeof(Component).IsAssignableFrom(t))
			{
				var go = new GameObject(name, false);
				go.placeholder = true;
				return t == typeof(Transform) ? go.tr : go.GetComponent(t);
			}
			if (t == typeof(TextAsset)) return new TextAsset("") { name = name };
			if (t.IsAbstract) return null;
			var a = (Object)Activator.CreateInstance(t, true);
			a.name = name;
			return a;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
		static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var list = new List<Object>();
			string dir = Path.Combine(UnityHost.ResourcesPath, path);
			// Only text files are found here, so asking for any other asset type gives an empty
			// array, unlike Unity.
			if (Directory.Exists(dir) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				var files = Directory.GetFiles(dir);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (var f in files)
				{
					string rel = path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(f);
					list.Add(Load(rel, typeof(TextAsset)));
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Does nothing here, while Unity unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text
		{
			get
			{
				int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, start, data.Length - start);
			}
		}
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public class Texture : Object
	{
		public int width { get; set; } = 1;
		public int height { get; set; } = 1;
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { name = source.name; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
		internal override Object CloneAsset() { return new Material(this); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { object v; return props.TryGetValue("_MainTex", out v) ? v as Texture : null; } set { props["_MainTex"] = value; } }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) && v is Color c ? c : Color.white; }
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) && v is float f ? f : 0f; }
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value ?? new Vector3[0]; } }
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		// A mesh with no vertices (a placeholder) has the bounds of Unity's unit cube.
		public Bounds bounds
		{
			get
			{
				if (verts.Length == 0) return new Bounds(Vector3.zero, Vector3.one);
				var b = new Bounds(verts[0], Vector3.zero);
				foreach (var v in verts) b.Encapsulate(v);
				return b;
			}
		}
		public void Clear() { verts = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void RecalculateNormals() { }
		public void Optimize() { }
		internal override Object CloneAsset()
		{
			var m = (Mesh)base.CloneAsset();
			m.verts = (Vector3[])verts.Clone();
			return m;
		}
	}
}
