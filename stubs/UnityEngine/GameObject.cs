// Stand-in for UnityEngine.GameObject: components, activation, tag, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal List<Component> _components = new List<Component>();
        internal Transform _transform;
        // _shown: active in the hierarchy as the engine last brought it in line (texts print only then).
        internal bool _activeSelf = true, _keep, _prefab, _dying, _shown;
        public string tag = "Untagged";

        public GameObject(string p_name) {
            _name = p_name;
            Attach(new Transform());
            Engine._objects.Add(this);
        }

        public Transform transform => _transform;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !_prefab && !_dying && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);

        public void SetActive(bool p_value) {
            if(_activeSelf == p_value) {
                return;
            }
            _activeSelf = p_value;
            Engine.RefreshTree(_transform);
        }

        internal void Attach(Component p_component) {
            p_component._gameObject = this;
            if(p_component is Transform t) {
                _transform = t;
            }
            _components.Add(p_component);
            if(p_component is Behaviour b) {
                Engine._behaviours.Add(b);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type p_type) {
            if(p_type == typeof(Transform) || p_type == _transform.GetType()) {
                return _transform;
            }
            if(p_type == typeof(RectTransform)) {
                return _transform.ToRect();
            }
            foreach(RequireComponent required in p_type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if(GetComponent(required.m_Type0) == null) {
                    AddComponent(required.m_Type0);
                }
            }
            var component = (Component)Activator.CreateInstance(p_type, true);
            Attach(component);
            Engine.Refresh(this);
            return component;
        }

        public T GetComponent<T>() {
            foreach(Component c in _components) {
                if(c is T t) {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type p_type) {
            foreach(Component c in _components) {
                if(p_type.IsInstanceOfType(c)) {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>(bool p_includeInactive = false) {
            var found = new List<T>();
            Collect(found, p_includeInactive, true);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool p_includeInactive) {
            var found = new List<T>();
            Collect(found, p_includeInactive, false);
            return found.ToArray();
        }

        // Depth first from this object; inactive objects are skipped unless asked for. True once p_first found one.
        bool Collect<T>(List<T> p_out, bool p_inactive, bool p_first) {
            if(!p_inactive && !activeInHierarchy) {
                return false;
            }
            foreach(Component c in _components) {
                if(c is T t) {
                    p_out.Add(t);
                    if(p_first) {
                        return true;
                    }
                }
            }
            foreach(Transform child in _transform._children.ToArray()) {
                if(child.gameObject.Collect(p_out, p_inactive, p_first)) {
                    return true;
                }
            }
            return false;
        }

        // The first active object with that name.
        public static GameObject Find(string p_name) {
            foreach(GameObject go in Engine._objects) {
                // Only whole names match here, so a path such as A/B finds no child, while Unity's
                // GameObject.Find walks the hierarchy along a path containing '/'.
                if(go._name == p_name && go.activeInHierarchy) {
                    return go;
                }
            }
            return null;
        }
    }
}
