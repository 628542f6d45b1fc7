// Stand-in for Unity's GameObject (UnityEngine): components, activation, lookups and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool dontDestroyOnLoad;
		Transform tr;
		bool active = true;
		public int layer;
		/// <summary>
		/// Any string is accepted here, where Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; }

		public GameObject() : this("New Game Object", true) { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			this.name = name;
			tag = "Untagged";
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			if (register) gameObjects.Add(this);
		}

		public Transform transform { get { return tr; } }

		public bool activeSelf { get { return active; } internal set { active = value; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (tr.parentT == null || tr.parentT.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (destroyed || active == value) return;
			active = value;
			Propagate();
		}

		// brings every component below this object in line with its (new) activeInHierarchy
		internal void Propagate()
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(tree);
			foreach (GameObject g in tree)
			{
				if (g.destroyed) continue;
				bool on = g.activeInHierarchy;
				foreach (Component c in g.comps.ToArray())
				{
					if (c.destroyed) continue;
					if (!on && c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
					Component.Refresh(c);
				}
			}
		}

		internal void Collect(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform c in tr.children) c.go.Collect(list);
		}

		internal void DestroyTree()
		{
			if (destroyed) return;
			List<GameObject> tree = new List<GameObject>();
			Collect(tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.comps.ToArray())
					if (c.live && !c.destroyed) { c.live = false; Component.Call(c, "OnDisable"); }
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.comps.ToArray())
				{
					if (c.destroyed) continue;
					if (c.awoken) Component.Call(c, "OnDestroy");
					c.Kill();
				}
				g.destroyed = true;
			}
			if (tr.parentT != null) { tr.parentT.children.Remove(tr); tr.parentT = null; }
		}

		// components

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			// Only the first type a RequireComponent names is added here; Unity also adds the
			// second and third.
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			components.Add(c);
			Component.Refresh(c);
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.live) { c.live = false; Component.Call(c, "OnDisable"); }
			if (c.awoken) Component.Call(c, "OnDestroy");
			c.Kill();
			comps.Remove(c);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in comps)
				if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
			return r.ToArray();
		}

		public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform t in tr.children)
			{
				c = t.go.GetComponentInChildren(type, includeInactive);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			CollectInChildren(type, includeInactive, r);
			return r.ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> r)
		{
			if (!includeInactive && !activeInHierarchy) return;
			r.AddRange(GetComponents(type));
			foreach (Transform t in tr.children) t.go.CollectInChildren(type, includeInactive, r);
		}

		public T[] GetComponentsInChildren<T>() { return Cast<T>(GetComponentsInChildren(typeof(T), false)); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; t != null; t = t.parentT)
			{
				if (!t.go.activeInHierarchy) continue;
				Component c = t.go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component[] GetComponentsInParent(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			for (Transform t = tr; t != null; t = t.parentT)
				if (includeInactive || t.go.activeInHierarchy) r.AddRange(t.go.GetComponents(type));
			return r.ToArray();
		}

		public T[] GetComponentsInParent<T>(bool includeInactive) { return Cast<T>(GetComponentsInParent(typeof(T), includeInactive)); }

		internal static T[] Cast<T>(Component[] a)
		{
			T[] r = new T[a.Length];
			for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i];
			return r;
		}

		// finding objects

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in gameObjects)
			{
				if (go.destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
				if (name.StartsWith("/") && go.tr.parentT != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.tr.Find(parts[1]);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, where Unity throws.
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in gameObjects)
				if (!go.destroyed && go.activeInHierarchy && go.tag == tag) r.Add(go);
			return r.ToArray();
		}

		// messages

		public void SendMessage(string methodName) { Send(methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, true); }

		internal void Send(string methodName, object value, bool hasValue, bool requireReceiver)
		{
			if (!Deliver(methodName, value, hasValue) && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// calls the method on every component of this (active) object; true if any had it
		bool Deliver(string methodName, object value, bool hasValue)
		{
			if (destroyed || !activeInHierarchy) return false;
			bool found = false;
			foreach (Component c in comps.ToArray())
				if (!c.destroyed && Component.CallWith(c, methodName, value, hasValue)) found = true;
			return found;
		}
	}
}
