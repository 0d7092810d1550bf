// Engine stand-in: replaces UnityEngine.MonoBehaviour (messages found by name, coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started, deferred;   // live: OnEnable called and not yet OnDisable
		internal Messages messages;
		internal Action update, lateUpdate;

		// runs the routine to its first yield now; it stops when this object is deactivated or destroyed
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new ArgumentNullException(nameof(routine));
			if (!gameObjectField.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			c.stack.Push(routine);
			Host.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Host.coroutines) if (ReferenceEquals(c.owner, this) && c.routine == routine) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null && ReferenceEquals(routine.owner, this)) routine.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines) if (ReferenceEquals(c.owner, this)) c.done = true; }
	}

	// the message methods of one script class, looked up once by name (any access modifier, base classes included)
	sealed class Messages
	{
		static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();
		internal MethodInfo awake, onEnable, onDisable, start, update, lateUpdate, onDestroy;

		internal static Messages For(Type t)
		{
			lock (cache)
			{
				if (cache.TryGetValue(t, out Messages m)) return m;
				return cache[t] = new Messages
				{
					awake = Find(t, "Awake", 0), onEnable = Find(t, "OnEnable", 0), onDisable = Find(t, "OnDisable", 0), start = Find(t, "Start", 0),
					update = Find(t, "Update", 0), lateUpdate = Find(t, "LateUpdate", 0), onDestroy = Find(t, "OnDestroy", 0)
				};
			}
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> named = new Dictionary<(Type, string, int), MethodInfo>();
		// most derived method of that name taking parameterCount parameters
		internal static MethodInfo Find(Type type, string name, int parameterCount)
		{
			lock (named)
			{
				if (named.TryGetValue((type, name, parameterCount), out MethodInfo found)) return found;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int n = mi.GetParameters().Length;
						if (mi.Name == name && !mi.IsGenericMethod && n == parameterCount) { found = mi; break; }
					}
				return named[(type, name, parameterCount)] = found;
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;

		// ready to resume in this phase of the frame (never in the frame it yielded, except at the end of the frame)
		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || frame >= Time.frameCount) return false;
			return wait is WaitForSeconds ? Time.time >= resumeAt : !(wait is Coroutine c) || c.done;
		}

		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { done = true; Host.Report(e); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				wait = y;
				frame = Time.frameCount;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
		}
	}
}
