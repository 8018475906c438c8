// Stand-in for the Unity engine: GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool activeFlag = true;
		internal bool inScene;
		internal bool placeholder;
		internal bool dontDestroy;
		internal bool hidden;
		string tagName = "Untagged";

		/// <summary>
		/// Any int is stored here, where Unity rejects a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			tr = new Transform();
			tr.go = this;
			this.components.Add(tr);
			if (inScene) UnityHost.RegisterObject(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		/// <summary>
		/// Any string is accepted as a tag here, where Unity throws for a tag that is not defined
		/// in the project.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return tagName == tag; }

		public bool activeSelf { get { return activeFlag; } }
		internal bool ActiveChain { get { return activeFlag && (tr.parentTr == null || tr.parentTr.go.ActiveChain); } }
		public bool activeInHierarchy { get { return inScene && !destroyed && ActiveChain; } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			bool was = activeInHierarchy;
			activeFlag = value;
			bool now = activeInHierarchy;
			if (was != now) UnityHost.ActivationChanged(this, now);
		}

		// ---- components ----
		public Component AddComponent(Type componentType) { return UnityHost.AddComponent(this, componentType, 0); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component FindOwn(Type type)
		{
			for (int i = 0; i < components.Count; i++)
				if (!components[i].destroyed && type.IsInstanceOfType(components[i])) return components[i];
			return null;
		}
		internal Component PlaceholderAdd(Type type)
		{
			if (!placeholder || destroyed) return null;
			Type t = UnityHost.ConcreteComponentType(type);
			return t == null ? null : AddComponent(t);
		}

		/// <summary>
		/// When nothing matches on a placeholder object, the stub creates the concrete component
		/// type, adds it and returns it; Unity's GetComponent never adds a component and gives
		/// null.
		/// </summary>
		public Component GetComponent(Type type) { return FindOwn(type) ?? PlaceholderAdd(type); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = UnityHost.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public Component[] GetComponents(Type type)
		{
			var list = new List<Component>();
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			return list.ToArray();
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		internal void CollectInChildren(Type type, bool includeInactive, List<Component> into, bool first)
		{
			if (!includeInactive && !activeFlag) return;
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) { into.Add(c); if (first) return; }
			foreach (var ch in tr.children)
			{
				ch.go.CollectInChildren(type, includeInactive, into, first);
				if (first && into.Count > 0) return;
			}
		}
		bool SearchRootActive(bool includeInactive) { return includeInactive || tr.parentTr == null || tr.parentTr.go.ActiveChain; }

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			if (SearchRootActive(includeInactive)) CollectInChildren(type, includeInactive, list, true);
			// The same placeholder fallback applies when no child matches, where Unity gives null.
			return list.Count > 0 ? list[0] : PlaceholderAdd(type);
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			if (SearchRootActive(includeInactive)) CollectInChildren(type, includeInactive, list, false);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<Component>();
			if (SearchRootActive(includeInactive)) CollectInChildren(typeof(T), includeInactive, list, false);
			return list.ConvertAll(c => (T)(object)c).ToArray();
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; t != null; t = t.parentTr)
			{
				if (!t.go.ActiveChain) continue;
				var c = t.go.FindOwn(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		// ---- messages ----
		public void SendMessage(string methodName) { UnityHost.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { UnityHost.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { UnityHost.SendMessage(this, methodName, value, true, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { UnityHost.SendMessage(this, methodName, null, false, options); }
		public void BroadcastMessage(string methodName) { UnityHost.BroadcastMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { UnityHost.BroadcastMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { UnityHost.BroadcastMessage(this, methodName, parameter, true, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { UnityHost.BroadcastMessage(this, methodName, null, false, options); }
		public void SendMessageUpwards(string methodName) { UnityHost.SendMessageUpwards(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { UnityHost.SendMessageUpwards(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { UnityHost.SendMessageUpwards(this, methodName, value, true, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { UnityHost.SendMessageUpwards(this, methodName, null, false, options); }

		// ---- finding ----
		public static GameObject Find(string name) { return UnityHost.FindGameObject(name); }
		/// <summary>
		/// A tag that is not defined gives null here, and an empty array in FindGameObjectsWithTag,
		/// where Unity throws for both.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (var go in UnityHost.SceneObjects()) if (go.tagName == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (var go in UnityHost.SceneObjects()) if (go.tagName == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component[] GetComponents(Type type) { return go.GetComponents(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
		public Component GetComponentInChildren(Type t, bool includeInactive) { return go.GetComponentInChildren(t, includeInactive); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type t) { return go.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return go.GetComponentsInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type t) { return go.GetComponentInParent(t); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }

		// Engine components that change over time (agents, animators, audio) tick through this.
		internal virtual void EngineUpdate(float dt) { }
		internal virtual bool HasEngineUpdate { get { return false; } }
		// Copy hook for engine components whose state lives in private fields (Cloner copies fields generically).
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				UnityHost.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
	}
}
