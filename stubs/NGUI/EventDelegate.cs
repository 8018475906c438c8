// Small working replacement of the NGUI UI kit, written from the game's calls: EventDelegate, the callback lists
// (onChange, onFinished) that the scene's inspector fills with "script + method name".
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Here the class is not marked serializable, and its target and method name are plain private
/// fields, so Unity does not save or load them. NGUI's EventDelegate is serialized.
/// </summary>
public class EventDelegate
{
	public delegate void Callback ();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCachedCallback;

	public bool oneShot = false;

	public EventDelegate () { }

	public EventDelegate (Callback call) { Set(call); }

	public EventDelegate (MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target
	{
		get { return mTarget; }
		set { mTarget = value; mCachedCallback = null; }
	}

	public string methodName
	{
		get { return mMethodName; }
		set { mMethodName = value; mCachedCallback = null; }
	}

	public bool isValid
	{
		get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	public void Set (Callback call)
	{
		mTarget = null;
		mMethodName = null;
		mCachedCallback = call;
	}

	public void Set (MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mCachedCallback = null;
	}

	Callback Get ()
	{
		if (mCachedCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			for (System.Type type = mTarget.GetType(); type != null && mCachedCallback == null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (method != null && method.ReturnType == typeof(void))
					mCachedCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, method);
			}
			if (mCachedCallback == null)
				Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
		}
		return mCachedCallback;
	}

	public bool Execute ()
	{
		Callback call = Get();
		if (call == null) return false;
		call();
		return true;
	}

	public override string ToString ()
	{
		if (mTarget != null) return mTarget.GetType() + "/" + mMethodName;
		return mCachedCallback != null ? mCachedCallback.Method.Name : "[delegate]";
	}

	static public void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	static public bool IsValid (List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list)
			if (del != null && del.isValid) return true;
		return false;
	}

	static public EventDelegate Add (List<EventDelegate> list, Callback callback, bool oneShot = false)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	static public void Add (List<EventDelegate> list, EventDelegate ev)
	{
		if (list != null && ev != null) list.Add(ev);
	}

	static public void Set (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}
}
