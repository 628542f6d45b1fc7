// Stand-in for Unity's Coroutine and yield instructions (UnityEngine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int stamp;
		internal float until;
		internal bool done;
		List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine() { }

		internal void Advance()
		{
			if (done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (System.Exception e) { Debug.LogException(e); more = false; }
			if (done) return;
			if (!more) { Finish(); return; }
			wait = routine.Current;
			stamp = ++MonoBehaviour.serial;
			if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
			else if (wait is IEnumerator && !(wait is CustomYieldInstruction)) wait = owner.StartCoroutine((IEnumerator)wait);
			Coroutine child = wait as Coroutine;
			if (child != null) { if (child.done) wait = null; else child.waiters.Add(this); }
		}

		void Finish()
		{
			done = true;
			MonoBehaviour.running.Remove(this);
			foreach (Coroutine w in waiters) if (!w.done) w.Advance();
		}

		internal bool Ready()
		{
			if (wait == null) return true;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is WaitForEndOfFrame || wait is Coroutine) return false;
			if (wait is CustomYieldInstruction) return !((CustomYieldInstruction)wait).keepWaiting;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		internal float prog;
		public bool isDone { get { return done; } }
		public float progress { get { return prog; } }
	}
}
