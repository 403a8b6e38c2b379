// Stand-in for UnityEngine.Transform and RectTransform: parent/children and local TRS, world values from the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        internal Transform _parent;
        internal List<Transform> _children = new List<Transform>();
        internal Vector3 _lp, _ls = Vector3.one;
        internal Quaternion _lr = Quaternion.identity;

        public Transform parent {
            get { return _parent; }
            set { SetParent(value, true); }
        }
        public Transform root {
            get {
                Transform t = this;
                while(t._parent != null) {
                    t = t._parent;
                }
                return t;
            }
        }
        public int childCount => _children.Count;
        public Transform GetChild(int p_index) => _children[p_index];

        // Live, as Unity's: reparenting while iterating skips children.
        public IEnumerator GetEnumerator() {
            for(int i = 0; i < _children.Count; i++) {
                yield return _children[i];
            }
        }

        public void SetParent(Transform p_parent) => SetParent(p_parent, true);

        public void SetParent(Transform p_parent, bool p_worldPositionStays) {
            if(ReferenceEquals(p_parent, _parent)) {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            // There is no check that p_parent is this transform or one of its descendants, unlike
            // Unity, which rejects such a parent with an error and leaves the hierarchy unchanged.
            _parent?._children.Remove(this);
            _parent = p_parent;
            p_parent?._children.Add(this);
            if(p_worldPositionStays) {
                position = pos;
                rotation = rot;
                localScale = p_parent == null ? scale : Div(scale, p_parent.lossyScale);
            }
            if(wasActive != gameObject.activeInHierarchy) {
                Engine.RefreshTree(this);
            }
        }

        public Vector3 localPosition {
            get { return _lp; }
            set { _lp = value; }
        }
        public Quaternion localRotation {
            get { return _lr; }
            set { _lr = value; }
        }
        public Vector3 localScale {
            get { return _ls; }
            set { _ls = value; }
        }
        public Vector3 position {
            get { return _parent == null ? _lp : _parent.TransformPoint(_lp); }
            set { _lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return _parent == null ? _lr : _parent.rotation * _lr; }
            set { _lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        /// <summary>
        /// Multiplies local scales axis by axis and ignores rotation, unlike Unity, which takes the
        /// scale from the world matrix, so a rotated child under a non-uniform parent can get a
        /// different value.
        /// </summary>
        public Vector3 lossyScale => _parent == null ? _ls : Vector3.Scale(_parent.lossyScale, _ls);

        public void Rotate(float p_x, float p_y, float p_z) => _lr = _lr * Quaternion.Euler(p_x, p_y, p_z);

        public Vector3 TransformPoint(Vector3 p_point) {
            Vector3 p = _lr * Vector3.Scale(_ls, p_point) + _lp;
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p_point) {
            if(_parent != null) {
                p_point = _parent.InverseTransformPoint(p_point);
            }
            return Div(Quaternion.Inverse(_lr) * (p_point - _lp), _ls);
        }

        // Per axis; a zero divisor gives zero.
        static Vector3 Div(Vector3 p_a, Vector3 p_b) {
            return new Vector3(p_b.x == 0 ? 0 : p_a.x / p_b.x, p_b.y == 0 ? 0 : p_a.y / p_b.y, p_b.z == 0 ? 0 : p_a.z / p_b.z);
        }

        internal virtual void CopyFrom(Transform p_other) {
            _lp = p_other._lp;
            _lr = p_other._lr;
            _ls = p_other._ls;
        }

        // AddComponent<RectTransform>: the RectTransform takes this transform's place.
        internal RectTransform ToRect() {
            var rect = new RectTransform();
            rect.CopyFrom(this);
            rect._gameObject = _gameObject;
            rect._parent = _parent;
            if(_parent != null) {
                _parent._children[_parent._children.IndexOf(this)] = rect;
            }
            rect._children = _children;
            foreach(Transform child in _children) {
                child._parent = rect;
            }
            _gameObject._components[_gameObject._components.IndexOf(this)] = rect;
            _gameObject._transform = rect;
            _destroyed = true;
            return rect;
        }
    }

    // Anchored at the parent's pivot: anchoredPosition is the local x/y and rect is sizeDelta around the pivot.
    public class RectTransform : Transform {
        public Vector2 pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition {
            get { return new Vector2(_lp.x, _lp.y); }
            set { _lp = new Vector3(value.x, value.y, _lp.z); }
        }
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        public Vector2 offsetMax {
            get { return anchoredPosition + new Vector2(sizeDelta.x * (1 - pivot.x), sizeDelta.y * (1 - pivot.y)); }
            set {
                Vector2 d = value - offsetMax;
                sizeDelta += d;
                anchoredPosition += new Vector2(d.x * pivot.x, d.y * pivot.y);
            }
        }

        internal override void CopyFrom(Transform p_other) {
            base.CopyFrom(p_other);
            if(p_other is RectTransform otherRect) {
                pivot = otherRect.pivot;
                sizeDelta = otherRect.sizeDelta;
            }
        }
    }
}
