// Stand-in for the Unity engine: the host that Unity itself would be (object registry, lifecycle, frame loop, scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityHost
	{
		// ---- public host API ----
		public static readonly List<string> CallbackErrors = new List<string>();
		public static bool QuitRequested;
		public static string ResourcesPath = AppContext.BaseDirectory + "/Resources";
		public static Func<string, Action> SceneFallback;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void PressKey(KeyCode key) { Input.Press(key); }
		// The pointer has no device either: the Player places it (screen pixels, as Camera.WorldToScreenPoint gives them).
		public static void MoveMouse(Vector3 screenPosition) { Input.mousePosition = screenPosition; }
		public static IEnumerable<GameObject> RootObjects()
		{
			return objects.Where(g => !g.destroyed && g.tr.parentTr == null && !g.hidden).ToList();
		}

		// Makes a built object a prefab asset, as a scene's prefab would be: a root kept outside the scene (not updated,
		// not found, not destroyed by scene loads) that Instantiate clones into the scene. Scripts added inside a scene
		// builder, or after MakePrefab, never get Awake on the template; its clones get Awake, OnEnable and Start.
		public static GameObject MakePrefab(GameObject go)
		{
			if (go.tr.parentTr != null) go.tr.SetParent(null, false);
			bool was = go.activeInHierarchy;
			SetInScene(go, false);
			if (was) ActivationChanged(go, false);
			var list = new List<GameObject>();
			CollectAll(go, list);
			foreach (var g in list)
				foreach (var c in g.components)
					if (c is MonoBehaviour mb && mb.ownedPlaceholders != null)
						foreach (var ph in mb.ownedPlaceholders) SetInScene(ph, false);
			return go;
		}

		// What Resources.Load(path) gives for that path (a prefab made by MakePrefab, or any asset); kept by Reset.
		public static void RegisterResource(string path, Object asset) { Resources.registered[path] = asset; }

		// ---- registry ----
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Component> engineComponents = new List<Component>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> rigidbodies = new List<Rigidbody>();
		static bool dirty;
		static int deferAwake;
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();

		internal static void RegisterObject(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < objects.Count; i++) if (!objects[i].destroyed) yield return objects[i];
		}
		internal static void SetInScene(GameObject go, bool inScene)
		{
			if (go.inScene != inScene)
			{
				go.inScene = inScene;
				if (inScene) objects.Add(go); else objects.Remove(go);
			}
			foreach (var c in go.tr.children) SetInScene(c.go, inScene);
		}

		internal static List<Object> FindComponents(Type type, bool includeInactive)
		{
			var list = new List<Object>();
			bool wantGo = type.IsAssignableFrom(typeof(GameObject));
			foreach (var go in objects)
			{
				if (go.destroyed || !(includeInactive || go.activeInHierarchy)) continue;
				if (wantGo) { list.Add(go); continue; }
				foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}

		internal static GameObject FindGameObject(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			GameObject found = null;
			if (parts.Length > 1) found = Best(parts[0], true);
			// Unity's GameObject.Find returns only active objects; here an inactive object of that
			// name is returned when no active one matches.
			if (found == null) found = Best(parts[0], false);
			// Where Unity's GameObject.Find returns null, this stub creates a placeholder object,
			// so the lookup never gives null.
			if (found == null)
			{
				found = new GameObject(parts[0]);
				found.placeholder = true;
			}
			return parts.Length > 1 ? found.tr.Find(parts[1]).gameObject : found;
		}
		// The first active object of that name, else the first inactive one.
		static GameObject Best(string name, bool rootsOnly)
		{
			GameObject inactive = null;
			foreach (var go in objects)
			{
				if (go.destroyed || go.hidden || go.name != name || (rootsOnly && go.tr.parentTr != null)) continue;
				if (go.activeInHierarchy) return go;
				if (inactive == null) inactive = go;
			}
			return inactive;
		}

		static readonly Dictionary<string, Type> typeByName = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type t;
			if (typeByName.TryGetValue(name, out t)) return t;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				try
				{
					foreach (var ty in asm.GetTypes())
						if (ty.Name == name && typeof(Component).IsAssignableFrom(ty)) { t = ty; break; }
				}
				catch (ReflectionTypeLoadException) { }
				if (t != null) break;
			}
			typeByName[name] = t;
			return t;
		}

		internal static Type ConcreteComponentType(Type type)
		{
			if (type == null || type.IsInterface || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform)) return null;
			if (type == typeof(Collider)) return typeof(BoxCollider);
			if (type == typeof(Renderer)) return typeof(MeshRenderer);
			if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
			return type;
		}

		// ---- components and lifecycle ----
		internal static Component AddComponent(GameObject go, Type type, int depth)
		{
			if (type == null) { Debug.LogError("AddComponent asking for invalid type"); return null; }
			if (type == typeof(Transform)) return go.tr;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && go.FindOwn(req) == null) { var ct = ConcreteComponentType(req); if (ct != null) AddComponent(go, ct, depth); }
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			Register(c);
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				Serialization.ApplyDefaults(mb, mb.GetType(), depth, mb, 0);
				if (go.activeInHierarchy) Awaken(mb);
			}
			return c;
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c.HasEngineUpdate) engineComponents.Add(c);
			if (c is Collider col) colliders.Add(col);
			if (c is Rigidbody rb) rigidbodies.Add(rb);
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (deferAwake > 0) { if (!mb.awakeQueued) { mb.awakeQueued = true; pendingAwake.Add(mb); } return; }
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabledFlag && !mb.destroyed && !mb.enableCalled && mb.go.activeInHierarchy)
			{
				mb.enableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void ActivationChanged(GameObject root, bool active)
		{
			var list = new List<GameObject>();
			CollectActiveSubtree(root, list);
			foreach (var g in list)
			{
				if (g.destroyed) continue;
				foreach (var c in g.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (active)
					{
						if (!g.activeInHierarchy) continue;
						if (!mb.awoken) Awaken(mb);
						else if (mb.enabledFlag && !mb.enableCalled) { mb.enableCalled = true; Call(mb, "OnEnable"); }
					}
					else
					{
						if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
						StopCoroutines(mb, co => true);
					}
				}
			}
		}
		static void CollectActiveSubtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (var c in g.tr.children) if (c.go.activeFlag) CollectActiveSubtree(c.go, into);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || mb.destroyed || !mb.awoken || !mb.go.activeInHierarchy) return;
			if (mb.enabledFlag && !mb.enableCalled) { mb.enableCalled = true; Call(mb, "OnEnable"); }
			else if (!mb.enabledFlag && mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
		}

		// ---- callbacks by name (cached per type) ----
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		internal static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] ms;
			if (!byName.TryGetValue(name, out ms))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition() || SameSignature(o, m))) list.Add(m);
				byName[name] = ms = list.ToArray();
			}
			return ms;
		}
		static bool SameSignature(MethodInfo a, MethodInfo b)
		{
			var pa = a.GetParameters(); var pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}
		internal static MethodInfo NoArg(Type type, string name)
		{
			foreach (var m in Methods(type, name)) if (m.GetParameters().Length == 0) return m;
			return null;
		}

		internal static void ReportException(object target, string method, Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			var lines = new List<string>();
			foreach (var line in e.ToString().Split('\n'))
				if (!line.Contains("System.Reflection.") && !line.Contains("UnityEngine.UnityHost.Invoke(")) lines.Add(line.TrimEnd('\r'));
			string msg = "Exception in " + target.GetType().Name + "." + method + ": " + string.Join("\n", lines);
			Console.WriteLine(msg);
			CallbackErrors.Add(msg);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args, string label)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { ReportException(target, label ?? m.Name, e); return null; }
		}

		internal static void Call(MonoBehaviour mb, string name)
		{
			var m = NoArg(mb.GetType(), name);
			if (m == null) return;
			object r = Invoke(mb, m, null, name);
			if (r is IEnumerator ie && !mb.destroyed) StartCoroutine(mb, ie, name);
		}

		internal static void CallWithArg(MonoBehaviour mb, string name, object arg)
		{
			foreach (var m in Methods(mb.GetType(), name))
			{
				var ps = m.GetParameters();
				if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) { Invoke(mb, m, new[] { arg }, name); return; }
			}
			var m0 = NoArg(mb.GetType(), name);
			if (m0 != null) Invoke(mb, m0, null, name);
		}

		// ---- messages ----
		internal static bool Deliver(GameObject go, string name, object arg, bool hasArg)
		{
			bool found = false;
			foreach (var c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo pick = null; object[] args = null;
				var ms = Methods(mb.GetType(), name);
				if (ms.Length == 0) continue;
				if (hasArg && arg != null)
				{
					foreach (var m in ms)
					{
						var ps = m.GetParameters();
						if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg)) { pick = m; args = new[] { arg }; break; }
					}
					if (pick == null && arg is GameObject ag)
						foreach (var m in ms)
						{
							var ps = m.GetParameters();
							if (ps.Length == 1 && typeof(Component).IsAssignableFrom(ps[0].ParameterType)) { pick = m; args = new object[] { ag.GetComponent(ps[0].ParameterType) }; break; }
						}
					if (pick == null && arg is Component ac)
						foreach (var m in ms)
						{
							var ps = m.GetParameters();
							if (ps.Length == 1 && ps[0].ParameterType == typeof(GameObject)) { pick = m; args = new object[] { ac.gameObject }; break; }
						}
				}
				if (pick == null) pick = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
				if (pick == null && (!hasArg || arg == null))
				{
					pick = ms[0];
					var pt = pick.GetParameters()[0].ParameterType;
					args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
				}
				if (pick == null) continue;
				found = true;
				object r = Invoke(mb, pick, args, name);
				if (r is IEnumerator ie && !mb.destroyed) StartCoroutine(mb, ie, null);
			}
			return found;
		}
		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			if (!Deliver(go, name, arg, hasArg) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}
		internal static void BroadcastMessage(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			var list = new List<GameObject>();
			CollectActiveSubtree(go, list);
			bool found = false;
			foreach (var g in list) if (!g.destroyed && Deliver(g, name, arg, hasArg)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + name + " has no receiver! (" + go.name + ")");
		}
		internal static void SendMessageUpwards(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool found = false;
			for (Transform t = go.tr; t != null; t = t.parentTr) if (Deliver(t.go, name, arg, hasArg)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + name + " has no receiver! (" + go.name + ")");
		}

		// ---- destroy ----
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();

		internal static void QueueDestroy(Object obj, float t)
		{
			if (t > 0f) delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			dirty = true;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform tr) DestroyGameObject(tr.go);
			else if (obj is Component c)
			{
				var mb = c as MonoBehaviour;
				if (mb != null) EndBehaviour(mb);
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void EndBehaviour(MonoBehaviour mb)
		{
			if (mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
			if (mb.awoken) Call(mb, "OnDestroy");
			mb.destroyed = true;
			if (mb.ownedPlaceholders != null) foreach (var p in mb.ownedPlaceholders) DestroyNow(p);
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			var list = new List<GameObject>();
			CollectAll(go, list);
			foreach (var g in list)
				foreach (var c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enableCalled) { mb.enableCalled = false; Call(mb, "OnDisable"); }
			foreach (var g in list)
				foreach (var c in g.components.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.destroyed) EndBehaviour(mb);
					c.destroyed = true;
				}
			if (go.tr.parentTr != null) { go.tr.parentTr.children.Remove(go.tr); go.tr.parentTr = null; }
			foreach (var g in list) g.destroyed = true;
		}
		static void CollectAll(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (var c in g.tr.children) CollectAll(c.go, into);
		}

		static void ProcessDestroys()
		{
			for (int i = delayedDestroys.Count - 1; i >= 0; i--)
				if (delayedDestroys[i].Value <= Time.time) { QueueDestroy(delayedDestroys[i].Key, 0f); delayedDestroys.RemoveAt(i); }
			while (destroyQueue.Count > 0)
			{
				var batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in batch) DestroyNow(o);
			}
			if (dirty) Compact();
		}
		static void Compact()
		{
			dirty = false;
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(o => o.destroyed);
			engineComponents.RemoveAll(o => o.destroyed);
			colliders.RemoveAll(o => o.destroyed);
			rigidbodies.RemoveAll(o => o.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		// ---- coroutines ----
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.go.activeInHierarchy && deferAwake == 0)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static Coroutine StartCoroutineByName(MonoBehaviour owner, string name, object arg, bool hasArg)
		{
			MethodInfo pick = null; object[] args = null;
			foreach (var m in Methods(owner.GetType(), name))
			{
				var ps = m.GetParameters();
				if (hasArg && ps.Length == 1) { pick = m; args = new[] { arg }; break; }
				if (ps.Length == 0 && pick == null) pick = m;
			}
			if (pick == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
			var r = Invoke(owner, pick, args, name) as IEnumerator;
			return r == null ? null : StartCoroutine(owner, r, name);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines) if (c.owner == (object)owner && !c.done && which(c)) c.done = true;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { ReportException(c.owner, "Coroutine " + (c.methodName ?? top.GetType().Name), e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = y;
				c.yieldFrame = Time.frameCount;
				if (y is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
				return;
			}
		}

		enum Phase { Normal, Fixed, EndOfFrame }

		static void RunCoroutines(Phase phase)
		{
			var snapshot = coroutines.ToArray();
			foreach (var c in snapshot)
			{
				if (c.done || c.owner.destroyed) { c.done = true; continue; }
				object w = c.wait;
				bool ready;
				switch (phase)
				{
					case Phase.Fixed: ready = w is WaitForFixedUpdate && c.yieldFrame < Time.frameCount; break;
					case Phase.EndOfFrame: ready = w is WaitForEndOfFrame; break;
					default:
						if (w is WaitForFixedUpdate || w is WaitForEndOfFrame) ready = false;
						else if (c.yieldFrame >= Time.frameCount) ready = false;
						else if (w is WaitForSeconds) ready = Time.time >= c.resumeAt;
						else if (w is Coroutine other) ready = other.done;
						else if (w is AsyncOperation op) ready = op.isDone;
						else ready = true;
						break;
				}
				if (ready) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- invokes ----
		sealed class Invocation { public MonoBehaviour owner; public string name; public float time, repeat; public bool cancelled; }
		static readonly List<Invocation> invokes = new List<Invocation>();

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, name = name, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour owner, string name)
		{
			foreach (var i in invokes) if (i.owner == (object)owner && (name == null || i.name == name)) i.cancelled = true;
			invokes.RemoveAll(i => i.cancelled);
		}
		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return invokes.Any(i => !i.cancelled && i.owner == (object)owner && (name == null || i.name == name));
		}
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (i.cancelled || i.owner.destroyed) { i.cancelled = true; continue; }
				if (Time.time < i.time) continue;
				if (i.repeat > 0f) i.time += i.repeat; else i.cancelled = true;
				var m = NoArg(i.owner.GetType(), i.name);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called."); continue; }
				object r = Invoke(i.owner, m, null, i.name);
				if (r is IEnumerator ie && !i.owner.destroyed) StartCoroutine(i.owner, ie, null);
			}
			invokes.RemoveAll(i => i.cancelled);
		}

		// ---- frame loop ----
		static float fixedAccum;
		public static void Step()
		{
			Input.BeginFrame();
			if (pendingLoad != null && pendingLoad.allowSceneActivation) { var op = pendingLoad; pendingLoad = null; LoadScene(op.sceneName); op.Finish(); }
			else if (pendingLoad != null) pendingLoad.Progress(0.9f);

			RunStarts();
			// Fixed steps follow scaled time: one a frame at timeScale 1 (fixedDeltaTime = deltaTime), none while paused.
			fixedAccum += Time.deltaTime;
			for (int n = 0; n < 8 && fixedAccum >= Time.fixedDeltaTime - 1e-6f; n++)
			{
				fixedAccum -= Time.fixedDeltaTime;
				foreach (var mb in behaviours.ToArray()) if (Live(mb)) CallCached(mb, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				RunCoroutines(Phase.Fixed);
			}
			RunStarts();
			foreach (var mb in behaviours.ToArray()) if (Live(mb)) CallCached(mb, "Update");
			float dt = Time.deltaTime;
			foreach (var c in engineComponents.ToArray()) if (!c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabledFlag)) c.EngineUpdate(dt);
			RunInvokes();
			RunCoroutines(Phase.Normal);
			foreach (var mb in behaviours.ToArray()) if (Live(mb)) CallCached(mb, "LateUpdate");
			RunCoroutines(Phase.EndOfFrame);
			ProcessDestroys();
			Time.Advance();
		}
		public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Step(); }
		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.unscaledFrameTime - 1e-4);
			RunFrames(Math.Max(frames, 0));
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.started && mb.enabledFlag && mb.go.activeInHierarchy; }
		static void CallCached(MonoBehaviour mb, string name)
		{
			var m = NoArg(mb.GetType(), name);
			if (m != null) Invoke(mb, m, null, name);
		}
		static void RunStarts()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				var mb = behaviours[i];
				if (mb.started || mb.destroyed || !mb.awoken || !mb.enabledFlag || !mb.go.activeInHierarchy) continue;
				mb.started = true;
				Call(mb, "Start");
			}
		}

		// ---- scenes ----
		static AsyncOperation pendingLoad;
		internal static string loadedScene = "";

		internal static AsyncOperation QueueLoad(string name)
		{
			var op = new AsyncOperation { sceneName = name };
			pendingLoad = op;
			return op;
		}

		public static void LoadScene(string name)
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.tr.parentTr == null && !go.dontDestroy && !go.hidden) DestroyNow(go);
			Compact();
			loadedScene = name;
			Time.levelLoadTime = Time.time;
			Action build;
			if (!scenes.TryGetValue(name, out build) && SceneFallback != null) build = SceneFallback(name);
			if (build == null) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the scene table."); return; }
			deferAwake++;
			try { build(); }
			catch (Exception e) { ReportException(build.Target ?? (object)name, "Build scene " + name, e); }
			finally { deferAwake--; }
			if (deferAwake == 0)
			{
				var list = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (var mb in list) { mb.awakeQueued = false; if (!mb.destroyed && mb.go.activeInHierarchy) Awaken(mb); }
			}
		}

		public static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); engineComponents.Clear(); colliders.Clear(); rigidbodies.Clear();
			destroyQueue.Clear(); delayedDestroys.Clear(); coroutines.Clear(); invokes.Clear(); pendingAwake.Clear();
			pendingLoad = null; deferAwake = 0; dirty = false; fixedAccum = 0f;
			loadedScene = "";
			CallbackErrors.Clear();
			QuitRequested = false;
			Time.ResetClock();
			Input.ResetState();
			Physics.ResetState();
			Resources.ResetCache();
			PlayerPrefs.ResetCache();
			Application.ResetPaths();
		}
	}
}
