// Stand-in for UnityEngine.GameObject: components, activation, tag and layer, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine {
public sealed class GameObject : Object {
	internal List<Component> _components = new List<Component>();
	internal Transform _transform;
	internal bool _activeSelf = true, _keep, _prefab, _dying;
	public string tag = "Untagged";
	public int layer;

	public GameObject() : this("New Game Object") {}
	public GameObject(string p_name) {
		_name = p_name;
		Attach(new Transform());
		Engine._objects.Add(this);
	}

	public Transform transform { get { return _transform; } }
	public bool activeSelf { get { return _activeSelf; } }
	public bool activeInHierarchy {
		get { return _activeSelf && !_prefab && !_dying && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
	}
	public void SetActive(bool p_value) {
		if(_activeSelf == p_value) { return; }
		_activeSelf = p_value;
		Engine.RefreshTree(_transform);
	}
	public bool CompareTag(string p_tag) { return tag == p_tag; }

	internal void Attach(Component p_c) {
		p_c._gameObject = this;
		if(p_c is Transform t) { _transform = t; }
		_components.Add(p_c);
		if(p_c is Behaviour bValue) { Engine._behaviours.Add(bValue); }
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type p_type) {
		if(p_type == typeof(Transform) || p_type == _transform.GetType()) { return _transform; }
		if(p_type == typeof(RectTransform)) { return _transform.ToRect(); }
		foreach(RequireComponent rValue in p_type.GetCustomAttributes(typeof(RequireComponent), true)) {
			if(GetComponent(rValue.m_Type0) == null) { AddComponent(rValue.m_Type0); }
		}
		var c = (Component)Activator.CreateInstance(p_type, true);
		Attach(c);
		Engine.Refresh(this);
		return c;
	}

	public T GetComponent<T>() {
		foreach(Component c in _components) { if(c is T t) { return t; } }
		return default(T);
	}
	public Component GetComponent(Type p_type) {
		foreach(Component c in _components) { if(p_type.IsInstanceOfType(c)) { return c; } }
		return null;
	}
	public T[] GetComponents<T>() { var rValue = new List<T>(); Collect(rValue, false, true); return rValue.ToArray(); }
	public T GetComponentInChildren<T>(bool p_includeInactive = false) {
		var rValue = new List<T>(); Collect(rValue, p_includeInactive, false, true);
		return rValue.Count > 0 ? rValue[0] : default(T);
	}
	public T[] GetComponentsInChildren<T>(bool p_includeInactive = false) { var rValue = new List<T>(); Collect(rValue, p_includeInactive, false); return rValue.ToArray(); }

	// Depth first from this object; inactive objects are skipped unless asked for.
	bool Collect<T>(List<T> p_out, bool p_inactive, bool p_selfOnly, bool p_first = false) {
		if(!p_selfOnly && !p_inactive && !activeInHierarchy) { return false; }
		foreach(Component c in _components) { if(c is T t) { p_out.Add(t); if(p_first) { return true; } } }
		if(!p_selfOnly) {
			foreach(Transform child in _transform._children.ToArray()) { if(child.gameObject.Collect(p_out, p_inactive, false, p_first)) { return true; } }
		}
		return false;
	}

	// The first active object with that name.
	public static GameObject Find(string p_name) {
		foreach(GameObject go in Engine._objects) { if(go._name == p_name && go.activeInHierarchy) { return go; } }
		return null;
	}
}
}
