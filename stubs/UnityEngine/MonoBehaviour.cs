// Stands in for Unity's engine (UnityEngine): MonoBehaviour, its messages called by name, and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}
		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy || !gameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine, methodName);
			coroutines.Add(co);
			co.Step();
			return co;
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToArray()) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }
	}

	/// <summary>
	/// A bare class in this stub, whereas Unity's WaitForEndOfFrame derives from YieldInstruction;
	/// Coroutine.Step recognises it only by its type.
	/// </summary>
	public sealed class WaitForEndOfFrame { }
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	/// <summary>
	/// Only keepWaiting is declared in this stub, whereas Unity's CustomYieldInstruction also
	/// implements IEnumerator; here Coroutine.Ready polls keepWaiting directly.
	/// </summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	// A running coroutine: steps its iterator once per frame (or at the end of frame) until it ends.
	public sealed class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done, atEndOfFrame;
		float resumeAt;
		Coroutine waitFor;
		readonly List<Coroutine> waiters = new List<Coroutine>();
		CustomYieldInstruction custom;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			this.routine = routine;
		}

		internal void Stop() { done = true; owner.coroutines.Remove(this); }

		internal bool Ready(bool endOfFrame)
		{
			if (done || endOfFrame != atEndOfFrame) return false;
			if (waitFor != null) return waitFor.done;
			if (custom != null) return !custom.keepWaiting;
			return Time.time >= resumeAt - 1e-4f;
		}

		internal void Step()
		{
			atEndOfFrame = false; waitFor = null; custom = null; resumeAt = 0;
			if (done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
			if (!more)
			{
				Stop();
				foreach (Coroutine waiter in waiters) if (!waiter.done && waiter.waitFor == this) waiter.Step(); // resumes in the same frame
				return;
			}
			object y = routine.Current;
			if (y is WaitForSeconds w) resumeAt = Time.time + Math.Max(w.seconds, 1e-3f);
			else if (y is WaitForEndOfFrame) atEndOfFrame = true;
			else if (y is Coroutine c) { waitFor = c; c.waiters.Add(this); }
			else if (y is CustomYieldInstruction cy) custom = cy;
			else resumeAt = Time.time + 1e-3f; // null or anything else: the next frame
		}
	}

	// Finds and calls the methods Unity calls by name, whatever their access.
	static class Messages
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> plain = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo[] Methods(Type t, string name)
		{
			if (!cache.TryGetValue((t, name), out MethodInfo[] ms))
			{
				var list = new List<MethodInfo>();
				for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
					list.AddRange(b.GetMethods(All | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
				cache[(t, name)] = ms = list.ToArray();
			}
			return ms;
		}

		internal static MethodInfo Find(Type t, string name, object value)
		{
			if (value == null && plain.TryGetValue((t, name), out MethodInfo found)) return found;
			MethodInfo[] ms = Methods(t, name);
			if (value == null) return plain[(t, name)] = ms.FirstOrDefault(m => m.GetParameters().Length == 0) ?? ms.FirstOrDefault();
			return ms.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) ?? ms.FirstOrDefault();
		}

		// Calls a message on a component; a method returning IEnumerator runs as a coroutine. True if it had one.
		internal static bool Send(Component c, string name, object value = null)
		{
			MethodInfo m = Find(c.GetType(), name, value);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				object r = m.Invoke(c, ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			catch (ArgumentException ex) { Debug.LogError("Failed to call " + name + " of " + c.GetType().Name + ": " + ex.Message); }
			return true;
		}
	}
}
