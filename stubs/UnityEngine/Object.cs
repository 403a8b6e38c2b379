// Stand-in for UnityEngine.Object: name, identity, "== null" once destroyed, Destroy, Instantiate (hierarchy clone), find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
public class Object {
	static int _nextId;
	internal string _name;
	internal int _id = ++_nextId;
	internal bool _destroyed;

	public string name {
		get { var c = this as Component; return c != null && c._gameObject != null ? c._gameObject._name : _name; }
		set { var c = this as Component; if(c != null && c._gameObject != null) { c._gameObject._name = value; } else { _name = value; } }
	}
	public int GetInstanceID() { return _id; }
	public override int GetHashCode() { return _id; }
	// A destroyed object equals null, as in Unity.
	public override bool Equals(object p_other) { return p_other == null ? _destroyed : ReferenceEquals(this, p_other); }
	public static bool operator ==(Object p_a, Object p_b) {
		bool an = (object)p_a == null || p_a._destroyed, bn = (object)p_b == null || p_b._destroyed;
		return an || bn ? an && bn : ReferenceEquals(p_a, p_b);
	}
	public static bool operator !=(Object p_a, Object p_b) { return !(p_a == p_b); }
	public static implicit operator bool(Object p_o) { return p_o != null; }

	// Takes effect at the end of the frame (or after p_t scaled seconds).
	public static void Destroy(Object p_o, float p_t = 0f) { if(p_o != null) { Engine._destroys.Add((p_o, Time._time + p_t)); } }
	public static void DontDestroyOnLoad(Object p_o) {
		GameObject go = p_o as GameObject ?? (p_o as Component)?.gameObject;
		if(go != null) { go.transform.root.gameObject._keep = true; }
	}

	// Components (or GameObjects) of type T on active scene objects.
	public static T FindObjectOfType<T>() where T : Object { T[] all = FindObjectsOfType<T>(); return all.Length > 0 ? all[0] : null; }
	public static T[] FindObjectsOfType<T>() where T : Object {
		var rValue = new List<T>();
		foreach(GameObject go in Engine._objects) {
			if(!go.activeInHierarchy) { continue; }
			if(go is T t) { rValue.Add(t); }
			foreach(Component c in go._components) { if(c is T ct) { rValue.Add(ct); } }
		}
		return rValue.ToArray();
	}

	public static T Instantiate<T>(T p_original) where T : Object { return Instantiate(p_original, null, true); }
	public static T Instantiate<T>(T p_original, Transform p_parent) where T : Object { return Instantiate(p_original, p_parent, false); }
	public static T Instantiate<T>(T p_original, Transform p_parent, bool p_worldSpace) where T : Object {
		T copy = Clone(p_original, out Transform rootValue);
		if(rootValue != null) {
			Transform src = Root(p_original);
			if(p_parent == null || p_worldSpace) {
				rootValue.SetParent(p_parent, false);
				rootValue.position = src.position; rootValue.rotation = src.rotation;
			} else {
				rootValue.SetParent(p_parent, false);
			}
			Engine.RefreshTree(rootValue);
		}
		return copy;
	}
	public static T Instantiate<T>(T p_original, Vector3 p_position, Quaternion p_rotation) where T : Object { return Instantiate(p_original, p_position, p_rotation, null); }
	public static T Instantiate<T>(T p_original, Vector3 p_position, Quaternion p_rotation, Transform p_parent) where T : Object {
		T copy = Clone(p_original, out Transform rootValue);
		if(rootValue != null) {
			rootValue.SetParent(p_parent, false);
			rootValue.position = p_position; rootValue.rotation = p_rotation;
			Engine.RefreshTree(rootValue);
		}
		return copy;
	}

	static Transform Root(Object p_o) { return (p_o as GameObject)?.transform ?? (p_o as Component)?.transform; }

	// Copies the object; for a GameObject or Component the whole hierarchy (detached, not yet awake).
	static T Clone<T>(T p_original, out Transform p_root) where T : Object {
		if(p_original == null) { throw new ArgumentException("The Object you want to instantiate is null."); }
		Transform src = Root(p_original);
		p_root = null;
		if(src == null) {
			var o = (Object)p_original.MemberwiseClone();
			o._id = ++_nextId;
			o._name = p_original._name + "(Clone)";
			return (T)o;
		}
		var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		var pairs = new List<Component>();
		// No messages until the copy is complete.
		Engine._hold++;
		try {
			p_root = CloneTree(src, map, pairs);
			p_root.gameObject._name = src.gameObject._name + "(Clone)";
			foreach(Component c in pairs) {
				var copy = (Component)map[c];
				if(c is Transform t) { ((Transform)copy).CopyFrom(t); continue; }
				if(c is Behaviour bValue) { ((Behaviour)copy)._enabled = bValue._enabled; }
				CopyFields(c, copy, c.GetType(), map);
			}
		} finally { Engine._hold--; }
		return (T)map[p_original];
	}

	static Transform CloneTree(Transform p_src, Dictionary<object, object> p_map, List<Component> p_pairs) {
		GameObject s = p_src.gameObject;
		var go = new GameObject(s._name) { tag = s.tag, layer = s.layer };
		if(p_src is RectTransform) { go.AddComponent<RectTransform>(); }
		go._activeSelf = s._activeSelf;
		p_map[s] = go;
		foreach(Component c in s._components) {
			Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
			if(!(c is Transform)) { go.Attach(copy); }
			p_map[c] = copy;
			p_pairs.Add(c);
		}
		foreach(Transform child in p_src._children) { CloneTree(child, p_map, p_pairs).SetParent(go.transform, false); }
		return go.transform;
	}

	// The engine's own bookkeeping fields are not copied.
	static readonly HashSet<Type> _core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(object) };
	static readonly object _fresh = new object();

	static void CopyFields(object p_src, object p_dst, Type p_type, Dictionary<object, object> p_map) {
		for(Type t = p_type; t != null && !_core.Contains(t); t = t.BaseType) {
			foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if(f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) { continue; }
				object v = CopyValue(f.GetValue(p_src), p_map);
				if(v != _fresh) { f.SetValue(p_dst, v); }
			}
		}
	}

	// Objects inside the hierarchy map to their copies; lists, arrays, serializable and engine classes are copied;
	// delegates aimed inside are re-aimed; other library objects keep the copy's own (fresh) value.
	static object CopyValue(object p_v, Dictionary<object, object> p_map) {
		if(p_v == null) { return null; }
		if(p_map.TryGetValue(p_v, out object c)) { return c; }
		Type t = p_v.GetType();
		if(p_v is Object || t.IsValueType || p_v is string || p_v is Type) { return p_v; }
		if(p_v is Delegate d) {
			Delegate rValue = null;
			foreach(Delegate oneValue in d.GetInvocationList()) {
				object target = oneValue.Target != null && p_map.TryGetValue(oneValue.Target, out object nt) ? nt : null;
				rValue = Delegate.Combine(rValue, target != null ? Delegate.CreateDelegate(oneValue.GetType(), target, oneValue.Method) : oneValue);
			}
			return rValue;
		}
		if(p_v is Array aValue) {
			var na = Array.CreateInstance(t.GetElementType(), aValue.Length);
			p_map[p_v] = na;
			for(int i = 0; i < aValue.Length; i++) { na.SetValue(Element(aValue.GetValue(i), p_map), i); }
			return na;
		}
		if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
			var nl = (IList)Activator.CreateInstance(t);
			p_map[p_v] = nl;
			foreach(object e in (IList)p_v) { nl.Add(Element(e, p_map)); }
			return nl;
		}
		if(t.Namespace != null && t.Namespace.StartsWith("System")) { return _fresh; }
		if(!t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Object).Assembly) { return _fresh; }
		object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		p_map[p_v] = n;
		CopyFields(p_v, n, t, p_map);
		return n;
	}

	static object Element(object p_v, Dictionary<object, object> p_map) { object c = CopyValue(p_v, p_map); return c == _fresh ? p_v : c; }
}
}
