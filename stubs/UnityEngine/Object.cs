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

        // A component's name is its GameObject's.
        public string name {
            get {
                var component = this as Component;
                return component != null && component._gameObject != null ? component._gameObject._name : _name;
            }
            set {
                var component = this as Component;
                if(component != null && component._gameObject != null) {
                    component._gameObject._name = value;
                } else {
                    _name = value;
                }
            }
        }

        public override int GetHashCode() => _id;
        // A destroyed object equals null, as in Unity.
        public override bool Equals(object p_other) => p_other == null ? _destroyed : ReferenceEquals(this, p_other);

        public static bool operator ==(Object p_a, Object p_b) {
            bool aNull = (object)p_a == null || p_a._destroyed, bNull = (object)p_b == null || p_b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(p_a, p_b);
        }
        public static bool operator !=(Object p_a, Object p_b) => !(p_a == p_b);
        public static implicit operator bool(Object p_o) => p_o != null;

        // Takes effect at the end of the frame.
        public static void Destroy(Object p_o) {
            if(p_o != null) {
                Engine._destroys.Add(p_o);
            }
        }

        public static void DontDestroyOnLoad(Object p_o) {
            GameObject go = p_o as GameObject ?? (p_o as Component)?.gameObject;
            if(go != null) {
                go.transform.root.gameObject._keep = true;
            }
        }

        // Components (or GameObjects) of type T on active scene objects.
        public static T FindObjectOfType<T>() where T : Object {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            var found = new List<T>();
            foreach(GameObject go in Engine._objects) {
                if(!go.activeInHierarchy) {
                    continue;
                }
                if(go is T t) {
                    found.Add(t);
                }
                foreach(Component c in go._components) {
                    if(c is T ct) {
                        found.Add(ct);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T p_original) where T : Object => Instantiate(p_original, null, true);

        public static T Instantiate<T>(T p_original, Transform p_parent, bool p_worldSpace) where T : Object {
            T copy = Clone(p_original, out Transform root);
            if(root != null) {
                root.SetParent(p_parent, false);
                if(p_parent == null || p_worldSpace) {
                    Transform src = Root(p_original);
                    root.position = src.position;
                    root.rotation = src.rotation;
                }
                Engine.RefreshTree(root);
            }
            return copy;
        }

        public static T Instantiate<T>(T p_original, Vector3 p_position, Quaternion p_rotation, Transform p_parent) where T : Object {
            T copy = Clone(p_original, out Transform root);
            if(root != null) {
                root.SetParent(p_parent, false);
                root.position = p_position;
                root.rotation = p_rotation;
                Engine.RefreshTree(root);
            }
            return copy;
        }

        static Transform Root(Object p_o) => (p_o as GameObject)?.transform ?? (p_o as Component)?.transform;

        // Copies the object; for a GameObject or Component the whole hierarchy (detached, not yet awake).
        static T Clone<T>(T p_original, out Transform p_root) where T : Object {
            if(p_original == null) {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Transform src = Root(p_original);
            p_root = null;
            if(src == null) {
                // This copy is shallow, so lists and class instances in its fields stay shared
                // with the original; Unity copies a ScriptableObject through serialization, giving
                // the clone its own.
                var o = (Object)p_original.MemberwiseClone();
                o._id = ++_nextId;
                o._name = p_original._name + "(Clone)";
                return (T)o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var originals = new List<Component>();
            // No messages until the copy is complete.
            Engine._hold++;
            try {
                p_root = CloneTree(src, map, originals);
                p_root.gameObject._name = src.gameObject._name + "(Clone)";
                foreach(Component c in originals) {
                    var copy = (Component)map[c];
                    if(c is Transform t) {
                        ((Transform)copy).CopyFrom(t);
                        continue;
                    }
                    if(c is Behaviour b) {
                        ((Behaviour)copy)._enabled = b._enabled;
                    }
                    CopyFields(c, copy, c.GetType(), map);
                }
            } finally {
                Engine._hold--;
            }
            return (T)map[p_original];
        }

        // New objects and components for the hierarchy, mapped from the originals; fields come after.
        static Transform CloneTree(Transform p_src, Dictionary<object, object> p_map, List<Component> p_originals) {
            GameObject src = p_src.gameObject;
            var go = new GameObject(src._name) { tag = src.tag };
            if(p_src is RectTransform) {
                go.AddComponent<RectTransform>();
            }
            go._activeSelf = src._activeSelf;
            p_map[src] = go;
            foreach(Component c in src._components) {
                Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if(!(c is Transform)) {
                    go.Attach(copy);
                }
                p_map[c] = copy;
                p_originals.Add(c);
            }
            foreach(Transform child in p_src._children) {
                CloneTree(child, p_map, p_originals).SetParent(go.transform, false);
            }
            return go.transform;
        }

        // The engine's own bookkeeping fields are not copied.
        static readonly HashSet<Type> _core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(object) };
        static readonly object _fresh = new object();

        static void CopyFields(object p_src, object p_dst, Type p_type, Dictionary<object, object> p_map) {
            for(Type t = p_type; t != null && !_core.Contains(t); t = t.BaseType) {
                foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    // Private fields lacking [SerializeField] are copied too, though Unity's
                    // Instantiate copies only serialized fields and leaves the others at their
                    // initial values.
                    if(f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) {
                        continue;
                    }
                    object value = CopyValue(f.GetValue(p_src), p_map);
                    if(value != _fresh) {
                        f.SetValue(p_dst, value);
                    }
                }
            }
        }

        // Objects inside the hierarchy map to their copies; lists, arrays, serializable and engine classes are copied;
        // delegates aimed inside are re-aimed; other library objects keep the copy's own (fresh) value.
        static object CopyValue(object p_v, Dictionary<object, object> p_map) {
            if(p_v == null) {
                return null;
            }
            if(p_map.TryGetValue(p_v, out object known)) {
                return known;
            }
            Type t = p_v.GetType();
            if(p_v is Object || t.IsValueType || p_v is string || p_v is Type) {
                return p_v;
            }
            // Unity copies no delegates, so a cloned UnityEvent keeps only its persistent
            // listeners; here each runtime listener is carried over.
            if(p_v is Delegate d) {
                Delegate result = null;
                foreach(Delegate one in d.GetInvocationList()) {
                    object target = one.Target != null && p_map.TryGetValue(one.Target, out object newTarget) ? newTarget : null;
                    result = Delegate.Combine(result, target != null ? Delegate.CreateDelegate(one.GetType(), target, one.Method) : one);
                }
                return result;
            }
            if(p_v is Array array) {
                var arrayCopy = Array.CreateInstance(t.GetElementType(), array.Length);
                p_map[p_v] = arrayCopy;
                for(int i = 0; i < array.Length; i++) {
                    arrayCopy.SetValue(Element(array.GetValue(i), p_map), i);
                }
                return arrayCopy;
            }
            if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                var listCopy = (IList)Activator.CreateInstance(t);
                p_map[p_v] = listCopy;
                foreach(object e in (IList)p_v) {
                    listCopy.Add(Element(e, p_map));
                }
                return listCopy;
            }
            if(t.Namespace != null && t.Namespace.StartsWith("System")) {
                return _fresh;
            }
            if(!t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Object).Assembly) {
                return _fresh;
            }
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            // Registering the copy before its fields lets two fields that share one object share
            // one copy, and ends cycles; Unity's serializer, outside [SerializeReference], gives
            // each field its own copy.
            p_map[p_v] = copy;
            CopyFields(p_v, copy, t, p_map);
            return copy;
        }

        // A list or array element: a library object the copy cannot make fresh is shared.
        static object Element(object p_v, Dictionary<object, object> p_map) {
            object copy = CopyValue(p_v, p_map);
            return copy == _fresh ? p_v : copy;
        }
    }
}
