// Stand-in for Unity's Component and Behaviour (UnityEngine), plus the message calling they share.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, live;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.transform : null; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		internal virtual bool IsEnabled { get { return true; } }

		internal virtual void Kill() { destroyed = true; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(false); }
		public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type, false); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return go.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		// lifecycle: Awake once the object is active, then OnEnable/OnDisable as enabled && activeInHierarchy changes
		internal static void Refresh(Component c)
		{
			bool active = !c.destroyed && c.go.activeInHierarchy;
			if (active && !c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				active = !c.destroyed && c.go.activeInHierarchy;
			}
			bool want = active && c.IsEnabled;
			if (want != c.live)
			{
				c.live = want;
				Call(c, want ? "OnEnable" : "OnDisable");
			}
		}

		static Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// methods of that name with at most one parameter, most-derived declaration first
		internal static MethodInfo[] Find(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] r;
			if (byName.TryGetValue(name, out r)) return r;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() || SameParams(x, m)))
						list.Add(m);
			return byName[name] = list.ToArray();
		}

		static bool SameParams(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}

		internal static void Call(Component c, string name)
		{
			foreach (MethodInfo m in Find(c.GetType(), name))
				if (m.GetParameters().Length == 0) { Invoke(c, m, null); return; }
		}

		// SendMessage delivery to one component: prefers a one-parameter method that takes the value
		internal static bool CallWith(Component c, string name, object value, bool hasValue)
		{
			MethodInfo zero = null, one = null;
			foreach (MethodInfo m in Find(c.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (zero == null) zero = m; }
				else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType || !hasValue : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
			}
			if (hasValue && one != null) { Invoke(c, one, new object[] { value }); return true; }
			if (zero != null) { Invoke(c, zero, null); return true; }
			if (one != null)
			{
				Type pt = one.GetParameters()[0].ParameterType;
				Invoke(c, one, new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null });
				return true;
			}
			return false;
		}

		internal static object Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(c, args);
				IEnumerator e = r as IEnumerator;
				MonoBehaviour mb = c as MonoBehaviour;
				// Any message whose method returns an IEnumerator starts it as a coroutine here,
				// Update included, though Unity does not let Update, LateUpdate or FixedUpdate be
				// coroutines.
				if (e != null && mb != null) mb.StartCoroutine(e);
				return r;
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return null;
		}
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (go != null && !destroyed) Refresh(this);
			}
		}


		internal override bool IsEnabled { get { return enabledFlag; } }
	}
}
