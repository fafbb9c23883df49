// Stand-in for Unity's coroutines: Coroutine and what a routine may yield (WaitForSeconds, WaitWhile, WaitUntil,
// CustomYieldInstruction, AsyncOperation). A coroutine is a stack of enumerators stepped once a frame by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waiting;	// what the top enumerator yielded last
		int waitFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			stack.Clear();
			EngineLoop.coroutines.Remove(this);
		}

		bool Ready()
		{
			switch (waiting)
			{
				case null: return true;
				case Coroutine c: return c.done;
				case WaitForSeconds w: return Time.time + 1e-4f >= w.until;
				case AsyncOperation op: return op.isDone && EngineLoop.frameCount > waitFrame;
				default: return EngineLoop.frameCount > waitFrame;	// null and anything else: the next frame
			}
		}

		// Runs the routine until it yields something that is not ready yet (or it ends).
		internal void Step()
		{
			while (!done)
			{
				if (!Ready()) return;
				waiting = null;
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e is System.Reflection.TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
					Stop();
					return;
				}
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Stop();
						// A routine waiting on this one goes on in the same frame.
						foreach (var co in EngineLoop.coroutines.ToArray()) if (co.waiting == this) co.Step();
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				if (y is Coroutine c) { waiting = c; continue; }
				if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
				waiting = y ?? NextFrame;
				waitFrame = EngineLoop.frameCount;
			}
		}
		static readonly object NextFrame = new object();
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		internal void Complete() => isDone = true;
	}
}
