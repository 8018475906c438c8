// Stand-in for the Unity engine: MonoBehaviour, coroutines, yield instructions, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled, awakeQueued;
		internal List<GameObject> ownedPlaceholders;


		public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return UnityHost.StartCoroutineByName(this, methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return UnityHost.StartCoroutineByName(this, methodName, value, true); }
		public void StopCoroutine(IEnumerator routine) { UnityHost.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) UnityHost.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { UnityHost.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { UnityHost.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { UnityHost.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { UnityHost.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { UnityHost.CancelInvokes(this, null); }
		public void CancelInvoke(string methodName) { UnityHost.CancelInvokes(this, methodName); }
		public bool IsInvoking() { return UnityHost.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return UnityHost.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal float resumeAt;
		internal int yieldFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
}
