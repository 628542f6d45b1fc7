// Stand-in for Unity's MonoBehaviour (UnityEngine): coroutines and Invoke, run by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal class Pending { public MonoBehaviour owner; public string method; public float time; public int stamp; }

		internal static List<Coroutine> running = new List<Coroutine>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static int serial, frameStart;

		public static void print(object message) { Debug.Log(message); }

		// coroutines

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			foreach (MethodInfo m in Component.Find(GetType(), methodName))
			{
				if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
				return Begin((IEnumerator)m.Invoke(this, args));
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		Coroutine Begin(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (destroyed || go == null || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = this;
			co.routine = routine;
			running.Add(co);
			co.Advance();
			return co;
		}

		public void StopCoroutine(IEnumerator routine) { Stop(co => co.routine == routine); }

		public void StopAllCoroutines() { Stop(co => true); }

		void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine co in running.ToArray())
				if (co.owner == (object)this && match(co)) { co.done = true; running.Remove(co); }
		}

		// resumes the coroutines whose wait is over and began before this frame (endOfFrame: those waiting for WaitForEndOfFrame)
		internal static void RunCoroutines(bool endOfFrame)
		{
			int since = endOfFrame ? serial : frameStart;
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done || co.stamp > since) continue;
				if (endOfFrame ? co.wait is WaitForEndOfFrame : co.Ready()) co.Advance();
			}
		}

		// Invoke

		public void Invoke(string methodName, float time)
		{
			Pending p = new Pending();
			p.owner = this;
			p.method = methodName;
			p.time = Time.time + time;
			p.stamp = ++serial;
			invokes.Add(p);
		}

		public void CancelInvoke() { invokes.RemoveAll(p => p.owner == (object)this); }

		internal static void RunInvokes()
		{
			int since = frameStart;
			foreach (Pending p in invokes.ToArray())
			{
				if (p.stamp > since || p.time > Time.time || !invokes.Contains(p)) continue;
				invokes.Remove(p);
				bool found = false;
				foreach (MethodInfo m in Component.Find(p.owner.GetType(), p.method))
					if (m.GetParameters().Length == 0) { Component.Invoke(p.owner, m, null); found = true; break; }
				if (!found) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
			}
		}

		internal override void Kill()
		{
			base.Kill();
			StopAllCoroutines();
			CancelInvoke();
		}
	}
}
