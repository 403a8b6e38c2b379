// Stand-in for Unity's math types: Vector2, Vector3, Quaternion, Mathf, behaving as Unity's.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float p_x, float p_y) {
            x = p_x;
            y = p_y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public Vector2 normalized {
            get {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        public static Vector2 Lerp(Vector2 p_a, Vector2 p_b, float p_t) => LerpUnclamped(p_a, p_b, Mathf.Clamp01(p_t));
        public static Vector2 LerpUnclamped(Vector2 p_a, Vector2 p_b, float p_t) => p_a + (p_b - p_a) * p_t;
        public static float Distance(Vector2 p_a, Vector2 p_b) => (p_a - p_b).magnitude;
        public static Vector2 operator +(Vector2 p_a, Vector2 p_b) => new Vector2(p_a.x + p_b.x, p_a.y + p_b.y);
        public static Vector2 operator -(Vector2 p_a, Vector2 p_b) => new Vector2(p_a.x - p_b.x, p_a.y - p_b.y);
        public static Vector2 operator *(Vector2 p_a, float p_d) => new Vector2(p_a.x * p_d, p_a.y * p_d);
        public static Vector2 operator /(Vector2 p_a, float p_d) => new Vector2(p_a.x / p_d, p_a.y / p_d);
        public static implicit operator Vector3(Vector2 p_v) => new Vector3(p_v.x, p_v.y, 0);
        public static implicit operator Vector2(Vector3 p_v) => new Vector2(p_v.x, p_v.y);
    }

    public struct Vector3 : IEquatable<Vector3> {
        public float x, y, z;

        public Vector3(float p_x, float p_y, float p_z) {
            x = p_x;
            y = p_y;
            z = p_z;
        }

        public Vector3(float p_x, float p_y) : this(p_x, p_y, 0) { }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public float sqrMagnitude => x * x + y * y + z * z;

        public Vector3 normalized {
            get {
                float m = magnitude;
                return m > 1e-5f ? this / m : zero;
            }
        }

        public static Vector3 Lerp(Vector3 p_a, Vector3 p_b, float p_t) => LerpUnclamped(p_a, p_b, Mathf.Clamp01(p_t));
        public static Vector3 LerpUnclamped(Vector3 p_a, Vector3 p_b, float p_t) => p_a + (p_b - p_a) * p_t;

        public static Vector3 MoveTowards(Vector3 p_a, Vector3 p_b, float p_d) {
            Vector3 d = p_b - p_a;
            float m = d.magnitude;
            return m <= p_d || m == 0 ? p_b : p_a + d / m * p_d;
        }

        public static float Distance(Vector3 p_a, Vector3 p_b) => (p_a - p_b).magnitude;
        public static float Dot(Vector3 p_a, Vector3 p_b) => p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z;

        public static Vector3 Cross(Vector3 p_a, Vector3 p_b) {
            return new Vector3(p_a.y * p_b.z - p_a.z * p_b.y, p_a.z * p_b.x - p_a.x * p_b.z, p_a.x * p_b.y - p_a.y * p_b.x);
        }

        // Unsigned angle in degrees.
        public static float Angle(Vector3 p_a, Vector3 p_b) {
            float d = (float)Math.Sqrt(p_a.sqrMagnitude * p_b.sqrMagnitude);
            if(d < 1e-15f) {
                return 0;
            }
            return (float)Math.Acos(Mathf.Clamp(Dot(p_a, p_b) / d, -1, 1)) * Mathf.Rad2Deg;
        }

        public static Vector3 Scale(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x * p_b.x, p_a.y * p_b.y, p_a.z * p_b.z);
        public static Vector3 operator +(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z);
        public static Vector3 operator -(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z);
        public static Vector3 operator -(Vector3 p_a) => new Vector3(-p_a.x, -p_a.y, -p_a.z);
        public static Vector3 operator *(Vector3 p_a, float p_d) => new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d);
        public static Vector3 operator *(float p_d, Vector3 p_a) => p_a * p_d;
        public static Vector3 operator /(Vector3 p_a, float p_d) => new Vector3(p_a.x / p_d, p_a.y / p_d, p_a.z / p_d);
        public static bool operator ==(Vector3 p_a, Vector3 p_b) => (p_a - p_b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 p_a, Vector3 p_b) => !(p_a == p_b);
        // Exact, for the tests' Assert.Equal.
        public bool Equals(Vector3 p_o) => x == p_o.x && y == p_o.y && z == p_o.z;
        public override bool Equals(object p_o) => p_o is Vector3 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float p_x, float p_y, float p_z, float p_w) {
            x = p_x;
            y = p_y;
            z = p_z;
            w = p_w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: z, then x, then y (extrinsic).
        public static Quaternion Euler(float p_x, float p_y, float p_z) {
            float cx = Mathf.Cos(p_x * Mathf.Deg2Rad * 0.5f), sx = Mathf.Sin(p_x * Mathf.Deg2Rad * 0.5f);
            float cy = Mathf.Cos(p_y * Mathf.Deg2Rad * 0.5f), sy = Mathf.Sin(p_y * Mathf.Deg2Rad * 0.5f);
            float cz = Mathf.Cos(p_z * Mathf.Deg2Rad * 0.5f), sz = Mathf.Sin(p_z * Mathf.Deg2Rad * 0.5f);
            return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
        }

        public static Quaternion Euler(Vector3 p_e) => Euler(p_e.x, p_e.y, p_e.z);
        public static Quaternion Inverse(Quaternion p_q) => new Quaternion(-p_q.x, -p_q.y, -p_q.z, p_q.w);

        public static Quaternion operator *(Quaternion p_a, Quaternion p_b) {
            return new Quaternion(p_a.w * p_b.x + p_a.x * p_b.w + p_a.y * p_b.z - p_a.z * p_b.y,
                p_a.w * p_b.y + p_a.y * p_b.w + p_a.z * p_b.x - p_a.x * p_b.z,
                p_a.w * p_b.z + p_a.z * p_b.w + p_a.x * p_b.y - p_a.y * p_b.x,
                p_a.w * p_b.w - p_a.x * p_b.x - p_a.y * p_b.y - p_a.z * p_b.z);
        }

        public static Vector3 operator *(Quaternion p_q, Vector3 p_v) {
            Vector3 u = new Vector3(p_q.x, p_q.y, p_q.z);
            Vector3 t = 2f * Vector3.Cross(u, p_v);
            return p_v + p_q.w * t + Vector3.Cross(u, t);
        }
    }

    public static class Mathf {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public const float Infinity = float.PositiveInfinity;
        public static float Abs(float p_f) => Math.Abs(p_f);
        public static float Min(float p_a, float p_b) => p_a < p_b ? p_a : p_b;
        public static int Min(int p_a, int p_b) => p_a < p_b ? p_a : p_b;
        public static float Max(float p_a, float p_b) => p_a > p_b ? p_a : p_b;
        public static int Max(int p_a, int p_b) => p_a > p_b ? p_a : p_b;
        public static float Sign(float p_f) => p_f >= 0 ? 1f : -1f;
        public static float Sin(float p_f) => (float)Math.Sin(p_f);
        public static float Cos(float p_f) => (float)Math.Cos(p_f);
        public static float Floor(float p_f) => (float)Math.Floor(p_f);
        public static float Clamp(float p_v, float p_min, float p_max) => p_v < p_min ? p_min : p_v > p_max ? p_max : p_v;
        public static int Clamp(int p_v, int p_min, int p_max) => p_v < p_min ? p_min : p_v > p_max ? p_max : p_v;
        public static float Clamp01(float p_v) => Clamp(p_v, 0, 1);
        public static float Lerp(float p_a, float p_b, float p_t) => p_a + (p_b - p_a) * Clamp01(p_t);
        public static float Repeat(float p_t, float p_l) => Clamp(p_t - Floor(p_t / p_l) * p_l, 0, p_l);

        public static float PingPong(float p_t, float p_l) {
            p_t = Repeat(p_t, p_l * 2);
            return p_l - Abs(p_t - p_l);
        }
    }
}
