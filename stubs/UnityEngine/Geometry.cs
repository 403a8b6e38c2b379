// Stand-in for UnityEngine.Rect, Bounds, AnimationCurve/Keyframe and LayerMask, behaving as Unity's.
using System;

namespace UnityEngine {
    public struct Rect {
        public float x, y, width, height;
        public Rect(float p_x, float p_y, float p_width, float p_height) { x = p_x; y = p_y; width = p_width; height = p_height; }
        public Rect(Vector2 p_position, Vector2 p_size) : this(p_position.x, p_position.y, p_size.x, p_size.y) { }
        public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
        public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;
        public float yMax => y + height;
        public override string ToString() { return $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})"; }
    }

    public struct Bounds {
        public Vector3 center, extents;
        public Bounds(Vector3 p_center, Vector3 p_size) { center = p_center; extents = p_size * 0.5f; }
        public Vector3 size { get { return extents * 2; } set { extents = value * 0.5f; } }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Contains(Vector3 p_p) {
            Vector3 aValue = min, bValue = max;
            return p_p.x >= aValue.x && p_p.x <= bValue.x && p_p.y >= aValue.y && p_p.y <= bValue.y && p_p.z >= aValue.z && p_p.z <= bValue.z;
        }
        public override string ToString() { return $"Center: {center}, Extents: {extents}"; }
    }

    public struct Keyframe {
        public float time, value, inTangent, outTangent;
        public Keyframe(float p_time, float p_value) : this(p_time, p_value, 0, 0) { }
        public Keyframe(float p_time, float p_value, float p_in, float p_out) { time = p_time; value = p_value; inTangent = p_in; outTangent = p_out; }
    }

    // Hermite curve through its keys, clamped outside them, as Unity evaluates it.
    [Serializable]
    public class AnimationCurve {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] p_keys) { keys = p_keys ?? new Keyframe[0]; }
        public int length => keys.Length;
        public static AnimationCurve Linear(float p_t0, float p_v0, float p_t1, float p_v1) {
            float s = (p_v1 - p_v0) / (p_t1 - p_t0);
            return new AnimationCurve(new Keyframe(p_t0, p_v0, 0, s), new Keyframe(p_t1, p_v1, s, 0));
        }
        public static AnimationCurve EaseInOut(float p_t0, float p_v0, float p_t1, float p_v1) {
            return new AnimationCurve(new Keyframe(p_t0, p_v0), new Keyframe(p_t1, p_v1));
        }
        public float Evaluate(float p_time) {
            if(keys.Length == 0) { return 0; }
            if(p_time <= keys[0].time) { return keys[0].value; }
            for(int i = 1; i < keys.Length; i++) {
                Keyframe aValue = keys[i - 1], bValue = keys[i];
                if(p_time > bValue.time) { continue; }
                float dt = bValue.time - aValue.time;
                if(dt <= 0) { return bValue.value; }
                float t = (p_time - aValue.time) / dt, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * aValue.value + (t3 - 2 * t2 + t) * aValue.outTangent * dt
                    + (-2 * t3 + 3 * t2) * bValue.value + (t3 - t2) * bValue.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public struct LayerMask {
        static readonly string[] _builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;
        public static int NameToLayer(string p_name) { return string.IsNullOrEmpty(p_name) ? -1 : Array.IndexOf(_builtin, p_name); }
        public static implicit operator int(LayerMask p_mask) { return p_mask.value; }
        public static implicit operator LayerMask(int p_value) { return new LayerMask { value = p_value }; }
    }
}
