// Stand-in for UnityEngine.Rect, Bounds, AnimationCurve/Keyframe and LayerMask, behaving as Unity's.
using System;

namespace UnityEngine {
    public struct Rect {
        public float x, y, width, height;

        public Rect(float p_x, float p_y, float p_width, float p_height) {
            x = p_x;
            y = p_y;
            width = p_width;
            height = p_height;
        }

        public Vector2 size {
            get => new Vector2(width, height);
            set {
                width = value.x;
                height = value.y;
            }
        }
    }

    public struct Bounds {
        public Vector3 center, extents;

        public Bounds(Vector3 p_center, Vector3 p_size) {
            center = p_center;
            extents = p_size * 0.5f;
        }
    }

    public struct Keyframe {
        public float time, value, inTangent, outTangent;

        public Keyframe(float p_time, float p_value) : this(p_time, p_value, 0, 0) { }

        public Keyframe(float p_time, float p_value, float p_in, float p_out) {
            time = p_time;
            value = p_value;
            inTangent = p_in;
            outTangent = p_out;
        }
    }

    // Hermite curve through its keys, clamped outside them, as Unity evaluates it.
    [Serializable]
    public class AnimationCurve {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] p_keys) {
            keys = p_keys ?? new Keyframe[0];
        }

        public static AnimationCurve EaseInOut(float p_t0, float p_v0, float p_t1, float p_v1) {
            return new AnimationCurve(new Keyframe(p_t0, p_v0), new Keyframe(p_t1, p_v1));
        }

        public float Evaluate(float p_time) {
            if(keys.Length == 0) {
                return 0;
            }
            // Outside the keys this always clamps, with no wrap modes; Unity clamps only under its
            // default wrap mode.
            if(p_time <= keys[0].time) {
                return keys[0].value;
            }
            for(int i = 1; i < keys.Length; i++) {
                Keyframe from = keys[i - 1], to = keys[i];
                if(p_time > to.time) {
                    continue;
                }
                float dt = to.time - from.time;
                if(dt <= 0) {
                    return to.value;
                }
                float t = (p_time - from.time) / dt, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * from.value + (t3 - 2 * t2 + t) * from.outTangent * dt
                    + (-2 * t3 + 3 * t2) * to.value + (t3 - t2) * to.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }
    }

    public struct LayerMask {
        static readonly string[] _builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>
        /// Only the built-in layer names resolve here; a layer named in the project's settings
        /// gives -1, where Unity returns its index.
        /// </summary>
        public static int NameToLayer(string p_name) => string.IsNullOrEmpty(p_name) ? -1 : Array.IndexOf(_builtin, p_name);
    }
}
