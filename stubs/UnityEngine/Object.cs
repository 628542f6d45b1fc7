// Stand-in for Unity's Object base class (UnityEngine): identity, destroyed-equals-null, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal static List<GameObject> gameObjects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();

		int instanceId = ++nextId;
		string objName = "";
		internal bool destroyed;
		public HideFlags hideFlags;

		public string name
		{
			get { Component c = this as Component; return c != null ? (c.go != null ? c.go.name : "") : objName; }
			set { Component c = this as Component; if (c != null) { if (c.go != null) c.go.name = value; } else objName = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other) { return other == null ? IsNull(this) : (other is Object && this == (Object)other); }

		public override int GetHashCode() { return instanceId; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Destroy

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj) { DestroyNow(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj)) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) go.DestroyTree();
			else if (c is Transform) Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
			else if (c != null) c.go.RemoveComponent(c);
			else obj.destroyed = true;
		}

		// runs the destroys that are due (end of frame)
		internal static void RunPendingDestroys()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> due = new List<Object>();
				for (int i = pendingDestroy.Count - 1; i >= 0; i--)
					if (pendingDestroy[i].Value <= Time.time) { due.Insert(0, pendingDestroy[i].Key); pendingDestroy.RemoveAt(i); }
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).go;
			// A child here marks its root as kept; Unity accepts only root objects and warns
			// otherwise.
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		// Find

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjects(type, false);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type) { return FindObjects(type, false); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjects(typeof(T), false);
			T[] r = new T[all.Length];
			for (int i = 0; i < all.Length; i++) r[i] = (T)all[i];
			return r;
		}

		internal static Object[] FindObjects(Type type, bool includeInactive)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in gameObjects)
			{
				if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.comps)
					if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
			}
			// typed like Unity's, so (T[])FindObjectsOfType(typeof(T)) works
			Object[] a = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, r.Count) : new Object[r.Count];
			r.CopyTo(a);
			return a;
		}

		// Instantiate

		public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component origComp = original as Component;
			GameObject origGO = original as GameObject ?? (origComp != null ? origComp.go : null);
			if (origGO == null)
			{
				Object copy = (Object)CloneShallow(original);
				copy.instanceId = ++nextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(origGO, map, made);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
			root.name = origGO.name + "(Clone)";
			if (!placed) { position = origGO.transform.position; rotation = origGO.transform.rotation; }
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (GameObject go in made) gameObjects.Add(go);
			foreach (GameObject go in made)
				foreach (Component c in go.comps) if (!(c is Transform)) components.Add(c);
			foreach (GameObject go in made)
				foreach (Component c in go.comps.ToArray()) if (!c.destroyed && !(c is Transform)) Component.Refresh(c);
			return origComp != null ? map[origComp] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.hideFlags = src.hideFlags;
			dst.activeSelf = src.activeSelf;
			made.Add(dst);
			map[src] = dst;
			Transform st = src.transform, dt = dst.transform;
			map[st] = dt;
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = dst;
				dst.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children)
			{
				GameObject cc = CopyTree(child.gameObject, map, made);
				cc.transform.parentT = dt;
				dt.children.Add(cc.transform);
			}
			return dst;
		}

		static object CloneShallow(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}

		static readonly object Skip = new object();

		static bool IsStandIn(Type t) { return t.Assembly == typeof(Object).Assembly; }

		// copies the serialized fields of 'from' (declared on 'type' and its bases) into 'to'
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ValueType); t = t.BaseType)
			{
				bool standIn = IsStandIn(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!standIn && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.IsInitOnly)) continue;
					object v = CloneValue(f.GetValue(from), standIn, map, 0);
					if (v != Skip) f.SetValue(to, v);
				}
			}
		}

		static object CloneValue(object v, bool standIn, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if ((object)uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (depth > 8) return standIn ? v : Skip;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CloneValue(a.GetValue(i), standIn, map, depth + 1); if (e != Skip) b.SetValue(e, i); }
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList a = (IList)v, b = (IList)Activator.CreateInstance(t);
				foreach (object o in a) { object e = CloneValue(o, standIn, map, depth + 1); b.Add(e == Skip ? null : e); }
				return b;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object c = t.IsValueType ? CloneShallow(v) : NewInstance(t);
				CopyFields(v, c, t, map);
				return c;
			}
			if (t.IsValueType) return v;
			return standIn ? v : Skip;
		}

		static object NewInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}
	}
}
