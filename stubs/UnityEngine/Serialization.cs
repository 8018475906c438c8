// Stand-in for the Unity engine: what Unity's serializer does for a script's fields (defaults on AddComponent,
// copies on Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// ApplyDefaults handles a newly added component. It fills null serialized reference fields
	/// with empty strings, arrays and lists, nested [Serializable] instances, and hidden
	/// placeholder objects that the behaviour owns. Cloner handles Instantiate. It first builds the
	/// whole copied hierarchy and records every original-to-clone pair in one map. It then copies
	/// component fields through that map, so references inside the copied tree point to the clones.
	/// Components are registered after that, and active behaviours are awakened last.
	/// </summary>
	static class Serialization
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> serializedCache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fs;
			if (serializedCache.TryGetValue(type, out fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.FieldType.IsValueType || f.FieldType.IsPointer) continue;
					list.Add(f);
				}
			return serializedCache[type] = list.ToArray();
		}

		internal static bool IsGameType(Type t) { return t.Assembly.GetName().Name == "Assembly-CSharp"; }
		static bool IsLibraryType(Type t)
		{
			string ns = t.Namespace ?? "";
			return t.Assembly == typeof(object).Assembly || t.Assembly == typeof(Object).Assembly || ns == "System" || ns.StartsWith("System.") || ns.StartsWith("Microsoft.");
		}

		// Null serialized fields get Unity's defaults. depth counts placeholder levels (a placeholder's own fields
		// get placeholders once; below that, Object fields stay null); nest counts nested [Serializable] classes.
		internal static void ApplyDefaults(object target, Type type, int depth, MonoBehaviour owner, int nest)
		{
			foreach (var f in SerializedFields(type))
			{
				if (f.GetValue(target) != null) continue;
				object v = DefaultFor(f.FieldType, f.Name, depth, owner, nest);
				if (v != null) f.SetValue(target, v);
			}
		}

		static object DefaultFor(Type ft, string fieldName, int depth, MonoBehaviour owner, int nest)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			// Unlike Unity, where an unassigned object reference on a new component stays null,
			// engine object fields here get a hidden placeholder GameObject, Transform or
			// component, or a blank asset named after the field.
			if (typeof(Object).IsAssignableFrom(ft))
			{
				if (depth >= 2 || IsGameType(ft)) return null;
				if (ft == typeof(GameObject)) return Placeholder(fieldName, owner).gameObject;
				if (ft == typeof(Transform)) return Placeholder(fieldName, owner).tr;
				if (typeof(Component).IsAssignableFrom(ft))
				{
					Type ct = UnityHost.ConcreteComponentType(ft);
					if (ct == null) return null;
					var ph = Placeholder(fieldName, owner);
					return UnityHost.AddComponent(ph, ct, depth + 1);
				}
				if (ft.IsAbstract || ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
				var asset = (Object)Activator.CreateInstance(ft, true);
				asset.name = fieldName;
				return asset;
			}
			if (nest < 7 && ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && !IsLibraryType(ft))
			{
				// As Unity's serializer: the parameterless constructor when there is one, else a blank instance.
				object inst = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(ft, true) : RuntimeHelpers.GetUninitializedObject(ft);
				ApplyDefaults(inst, ft, depth, owner, nest + 1);
				return inst;
			}
			return null;
		}

		static GameObject Placeholder(string name, MonoBehaviour owner)
		{
			var go = new GameObject(name);
			go.placeholder = true;
			go.hidden = true;
			if (owner != null) (owner.ownedPlaceholders ?? (owner.ownedPlaceholders = new List<GameObject>())).Add(go);
			return go;
		}

		// ---- Instantiate ----
		static readonly Dictionary<Type, FieldInfo[]> allFieldsCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] CopyFields(Type type)
		{
			FieldInfo[] fs;
			if (allFieldsCache.TryGetValue(type, out fs)) return fs;
			var list = new List<FieldInfo>();
			// Unlike Unity, whose Instantiate copies only serialized fields, every non-constant
			// field is copied here, private and readonly ones included.
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields)) if (!f.IsLiteral) list.Add(f);
			return allFieldsCache[type] = list.ToArray();
		}

		internal static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) { Object r; return map.TryGetValue(o, out r) ? r : v; }
			return v;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, MonoBehaviour srcOwner, MonoBehaviour dstOwner)
		{
			if (v == null) return null;
			if (v is Object o)
			{
				Object r;
				if (map.TryGetValue(o, out r)) return r;
				if (srcOwner != null && srcOwner.ownedPlaceholders != null && dstOwner != null)
				{
					GameObject pg = o as GameObject ?? (o as Component)?.gameObject;
					if (pg != null && srcOwner.ownedPlaceholders.Contains(pg))
					{
						var clone = Cloner.CloneHierarchy(pg, map, dstOwner.go.inScene);
						clone.hidden = true;
						(dstOwner.ownedPlaceholders ?? (dstOwner.ownedPlaceholders = new List<GameObject>())).Add(clone);
						Cloner.AwakenTree(clone);
						return map[o];
					}
				}
				return v;
			}
			if (v is Array arr && arr.Rank == 1)
			{
				var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, srcOwner, dstOwner), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(CopyValue(e, map, srcOwner, dstOwner));
				return nl;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Dictionary<,>) || t.GetGenericTypeDefinition() == typeof(HashSet<>)))
				return Activator.CreateInstance(t, v);
			// The game's own [Serializable] classes are copied by value, as Unity's serializer does for a clone.
			if (t.IsClass && IsGameType(t) && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(v), map, srcOwner, dstOwner));
				return copy;
			}
			return v;
		}

		internal static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
			var so = src as MonoBehaviour; var dOwner = dst as MonoBehaviour;
			foreach (var f in CopyFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, so, dOwner));
			dst.OnCloned();
		}
	}

	static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent, bool hasPos, Vector3 pos, Quaternion rot, bool worldStays)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var a = original.CloneAsset();
				a.name = original.name + "(Clone)";
				return a;
			}
			var map = new Dictionary<Object, Object>();
			bool inScene = parent == null || parent.go.inScene;
			var root = CloneHierarchy(src, map, inScene);
			root.name = src.name + "(Clone)";
			if (parent != null)
			{
				if (worldStays) { root.tr.lp = src.tr.position; root.tr.lr = src.tr.rotation; }
				root.tr.SetParent(parent, worldStays);
			}
			else { root.tr.lp = src.tr.position; root.tr.lr = src.tr.rotation; }
			if (hasPos) { root.tr.position = pos; root.tr.rotation = rot; }
			AwakenTree(root);
			return map[original];
		}

		internal static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map, bool inScene)
		{
			var pairs = new List<KeyValuePair<Component, Component>>();
			var root = CloneNode(src, map, inScene, pairs);
			foreach (var p in pairs) Serialization.CopyComponent(p.Key, p.Value, map);
			foreach (var p in pairs) UnityHost.Register(p.Value);
			return root;
		}

		static GameObject CloneNode(GameObject src, Dictionary<Object, Object> map, bool inScene, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, inScene);
			go.tag = src.tag; go.layer = src.layer;
			go.activeFlag = src.activeFlag; go.placeholder = src.placeholder;
			go.tr.lp = src.tr.lp; go.tr.lr = src.tr.lr; go.tr.ls = src.tr.ls;
			map[src] = go; map[src.tr] = go.tr;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = go;
				go.components.Add(nc);
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (var ch in src.tr.children)
			{
				if (ch.destroyed) continue;
				var cc = CloneNode(ch.go, map, inScene, pairs);
				cc.tr.parentTr = go.tr;
				go.tr.children.Add(cc.tr);
			}
			return go;
		}

		internal static void AwakenTree(GameObject root)
		{
			if (!root.activeInHierarchy) return;
			var list = new List<MonoBehaviour>();
			Collect(root, list);
			foreach (var mb in list) if (!mb.destroyed && mb.go.activeInHierarchy) UnityHost.Awaken(mb);
		}
		static void Collect(GameObject g, List<MonoBehaviour> into)
		{
			if (!g.activeFlag) return;
			foreach (var c in g.components) if (c is MonoBehaviour mb) into.Add(mb);
			foreach (var ch in g.tr.children) Collect(ch.go, into);
		}
	}
}
