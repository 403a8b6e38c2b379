// Stand-in for Unity's math types: Vector2, Vector3, Quaternion, Mathf, behaving as Unity's.
using System;

namespace UnityEngine {
    public struct Vector2 : IEquatable<Vector2> {
        public float x, y;
        public Vector2(float p_x, float p_y) { x = p_x; y = p_y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public float sqrMagnitude => x * x + y * y;
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public void Normalize() { this = normalized; }
        public void Set(float p_x, float p_y) { x = p_x; y = p_y; }
        public static Vector2 Lerp(Vector2 p_a, Vector2 p_b, float p_t) { return LerpUnclamped(p_a, p_b, Mathf.Clamp01(p_t)); }
        public static Vector2 LerpUnclamped(Vector2 p_a, Vector2 p_b, float p_t) { return p_a + (p_b - p_a) * p_t; }
        public static float Distance(Vector2 p_a, Vector2 p_b) { return (p_a - p_b).magnitude; }
        public static float Dot(Vector2 p_a, Vector2 p_b) { return p_a.x * p_b.x + p_a.y * p_b.y; }
        public static Vector2 operator +(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x + p_b.x, p_a.y + p_b.y); }
        public static Vector2 operator -(Vector2 p_a, Vector2 p_b) { return new Vector2(p_a.x - p_b.x, p_a.y - p_b.y); }
        public static Vector2 operator -(Vector2 p_a) { return new Vector2(-p_a.x, -p_a.y); }
        public static Vector2 operator *(Vector2 p_a, float p_d) { return new Vector2(p_a.x * p_d, p_a.y * p_d); }
        public static Vector2 operator *(float p_d, Vector2 p_a) { return p_a * p_d; }
        public static Vector2 operator /(Vector2 p_a, float p_d) { return new Vector2(p_a.x / p_d, p_a.y / p_d); }
        public static bool operator ==(Vector2 p_a, Vector2 p_b) { return (p_a - p_b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector2 p_a, Vector2 p_b) { return !(p_a == p_b); }
        public static implicit operator Vector3(Vector2 p_v) { return new Vector3(p_v.x, p_v.y, 0); }
        public static implicit operator Vector2(Vector3 p_v) { return new Vector2(p_v.x, p_v.y); }
        public bool Equals(Vector2 p_o) { return x == p_o.x && y == p_o.y; }
        public override bool Equals(object p_o) { return p_o is Vector2 v && Equals(v); }
        public override int GetHashCode() { return HashCode.Combine(x, y); }
        public override string ToString() { return $"({x:F2}, {y:F2})"; }
    }

    public struct Vector3 : IEquatable<Vector3> {
        public float x, y, z;
        public Vector3(float p_x, float p_y, float p_z) { x = p_x; y = p_y; z = p_z; }
        public Vector3(float p_x, float p_y) { x = p_x; y = p_y; z = 0; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);
        public float this[int p_i] {
            get { return p_i == 0 ? x : p_i == 1 ? y : p_i == 2 ? z : throw new IndexOutOfRangeException(); }
            set { if(p_i == 0) { x = value; } else if(p_i == 1) { y = value; } else if(p_i == 2) { z = value; } else { throw new IndexOutOfRangeException(); } }
        }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public float sqrMagnitude => x * x + y * y + z * z;
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public void Normalize() { this = normalized; }
        public void Set(float p_x, float p_y, float p_z) { x = p_x; y = p_y; z = p_z; }
        public static Vector3 Lerp(Vector3 p_a, Vector3 p_b, float p_t) { return LerpUnclamped(p_a, p_b, Mathf.Clamp01(p_t)); }
        public static Vector3 LerpUnclamped(Vector3 p_a, Vector3 p_b, float p_t) { return p_a + (p_b - p_a) * p_t; }
        public static Vector3 MoveTowards(Vector3 p_a, Vector3 p_b, float p_d) {
            Vector3 d = p_b - p_a; float m = d.magnitude;
            return m <= p_d || m == 0 ? p_b : p_a + d / m * p_d;
        }
        public static float Distance(Vector3 p_a, Vector3 p_b) { return (p_a - p_b).magnitude; }
        public static float Dot(Vector3 p_a, Vector3 p_b) { return p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z; }
        public static Vector3 Cross(Vector3 p_a, Vector3 p_b) {
            return new Vector3(p_a.y * p_b.z - p_a.z * p_b.y, p_a.z * p_b.x - p_a.x * p_b.z, p_a.x * p_b.y - p_a.y * p_b.x);
        }
        // Unsigned angle in degrees.
        public static float Angle(Vector3 p_a, Vector3 p_b) {
            float d = (float)Math.Sqrt(p_a.sqrMagnitude * p_b.sqrMagnitude);
            if(d < 1e-15f) { return 0; }
            return (float)Math.Acos(Mathf.Clamp(Dot(p_a, p_b) / d, -1, 1)) * Mathf.Rad2Deg;
        }
        public static Vector3 Scale(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x * p_b.x, p_a.y * p_b.y, p_a.z * p_b.z); }
        public static Vector3 Min(Vector3 p_a, Vector3 p_b) { return new Vector3(Math.Min(p_a.x, p_b.x), Math.Min(p_a.y, p_b.y), Math.Min(p_a.z, p_b.z)); }
        public static Vector3 Max(Vector3 p_a, Vector3 p_b) { return new Vector3(Math.Max(p_a.x, p_b.x), Math.Max(p_a.y, p_b.y), Math.Max(p_a.z, p_b.z)); }
        public static Vector3 operator +(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z); }
        public static Vector3 operator -(Vector3 p_a, Vector3 p_b) { return new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z); }
        public static Vector3 operator -(Vector3 p_a) { return new Vector3(-p_a.x, -p_a.y, -p_a.z); }
        public static Vector3 operator *(Vector3 p_a, float p_d) { return new Vector3(p_a.x * p_d, p_a.y * p_d, p_a.z * p_d); }
        public static Vector3 operator *(float p_d, Vector3 p_a) { return p_a * p_d; }
        public static Vector3 operator /(Vector3 p_a, float p_d) { return new Vector3(p_a.x / p_d, p_a.y / p_d, p_a.z / p_d); }
        public static bool operator ==(Vector3 p_a, Vector3 p_b) { return (p_a - p_b).sqrMagnitude < 1e-10f; }
        public static bool operator !=(Vector3 p_a, Vector3 p_b) { return !(p_a == p_b); }
        public bool Equals(Vector3 p_o) { return x == p_o.x && y == p_o.y && z == p_o.z; }
        public override bool Equals(object p_o) { return p_o is Vector3 v && Equals(v); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    public struct Quaternion : IEquatable<Quaternion> {
        public float x, y, z, w;
        public Quaternion(float p_x, float p_y, float p_z, float p_w) { x = p_x; y = p_y; z = p_z; w = p_w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        // Unity's order: z, then x, then y (extrinsic).
        public static Quaternion Euler(float p_x, float p_y, float p_z) {
            float cx = Mathf.Cos(p_x * Mathf.Deg2Rad * 0.5f), sx = Mathf.Sin(p_x * Mathf.Deg2Rad * 0.5f);
            float cy = Mathf.Cos(p_y * Mathf.Deg2Rad * 0.5f), sy = Mathf.Sin(p_y * Mathf.Deg2Rad * 0.5f);
            float cz = Mathf.Cos(p_z * Mathf.Deg2Rad * 0.5f), sz = Mathf.Sin(p_z * Mathf.Deg2Rad * 0.5f);
            return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
        }
        public static Quaternion Euler(Vector3 p_e) { return Euler(p_e.x, p_e.y, p_e.z); }
        public static Quaternion AngleAxis(float p_angle, Vector3 p_axis) {
            Vector3 n = p_axis.normalized; float h = p_angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(h));
        }
        public static Quaternion Inverse(Quaternion p_q) { return new Quaternion(-p_q.x, -p_q.y, -p_q.z, p_q.w); }
        public static float Dot(Quaternion p_a, Quaternion p_b) { return p_a.x * p_b.x + p_a.y * p_b.y + p_a.z * p_b.z + p_a.w * p_b.w; }
        public static Quaternion Lerp(Quaternion p_a, Quaternion p_b, float p_t) {
            p_t = Mathf.Clamp01(p_t); if(Dot(p_a, p_b) < 0) { p_b = new Quaternion(-p_b.x, -p_b.y, -p_b.z, -p_b.w); }
            return new Quaternion(p_a.x + (p_b.x - p_a.x) * p_t, p_a.y + (p_b.y - p_a.y) * p_t, p_a.z + (p_b.z - p_a.z) * p_t, p_a.w + (p_b.w - p_a.w) * p_t).Normalized();
        }
        public static Quaternion Slerp(Quaternion p_a, Quaternion p_b, float p_t) {
            p_t = Mathf.Clamp01(p_t); float d = Dot(p_a, p_b);
            if(d < 0) { p_b = new Quaternion(-p_b.x, -p_b.y, -p_b.z, -p_b.w); d = -d; }
            if(d > 0.9995f) { return Lerp(p_a, p_b, p_t); }
            float th = (float)Math.Acos(d), s = (float)Math.Sin(th);
            float wa = (float)Math.Sin((1 - p_t) * th) / s, wb = (float)Math.Sin(p_t * th) / s;
            return new Quaternion(p_a.x * wa + p_b.x * wb, p_a.y * wa + p_b.y * wb, p_a.z * wa + p_b.z * wb, p_a.w * wa + p_b.w * wb);
        }
        Quaternion Normalized() { float m = (float)Math.Sqrt(Dot(this, this)); return m < 1e-6f ? identity : new Quaternion(x / m, y / m, z / m, w / m); }
        public Vector3 eulerAngles {
            get {
                // Inverse of Euler's z-x-y order; angles in [0, 360).
                float sx = 2 * (w * x - y * z);
                float ex = Math.Abs(sx) >= 1 ? Math.Sign(sx) * 90f : (float)Math.Asin(sx) * Mathf.Rad2Deg;
                float ey, ez;
                if(Math.Abs(sx) > 0.9999f) {
                    ey = (float)Math.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z)) * Mathf.Rad2Deg; ez = 0;
                } else {
                    ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * Mathf.Rad2Deg;
                    ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * Mathf.Rad2Deg;
                }
                return new Vector3(Mathf.Repeat(ex, 360), Mathf.Repeat(ey, 360), Mathf.Repeat(ez, 360));
            }
            set { this = Euler(value); }
        }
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
        public static bool operator ==(Quaternion p_a, Quaternion p_b) { return Dot(p_a, p_b) > 1 - 1e-6f; }
        public static bool operator !=(Quaternion p_a, Quaternion p_b) { return !(p_a == p_b); }
        public bool Equals(Quaternion p_o) { return x == p_o.x && y == p_o.y && z == p_o.z && w == p_o.w; }
        public override bool Equals(object p_o) { return p_o is Quaternion q && Equals(q); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
        public override string ToString() { return $"({x:F5}, {y:F5}, {z:F5}, {w:F5})"; }
    }

    public static class Mathf {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public const float Infinity = float.PositiveInfinity;
        public const float NegativeInfinity = float.NegativeInfinity;
        public static readonly float Epsilon = float.Epsilon;
        public static float Abs(float p_f) { return Math.Abs(p_f); }
        public static int Abs(int p_i) { return Math.Abs(p_i); }
        public static float Min(float p_a, float p_b) { return p_a < p_b ? p_a : p_b; }
        public static int Min(int p_a, int p_b) { return p_a < p_b ? p_a : p_b; }
        public static float Max(float p_a, float p_b) { return p_a > p_b ? p_a : p_b; }
        public static int Max(int p_a, int p_b) { return p_a > p_b ? p_a : p_b; }
        public static float Sign(float p_f) { return p_f >= 0 ? 1f : -1f; }
        public static float Sin(float p_f) { return (float)Math.Sin(p_f); }
        public static float Cos(float p_f) { return (float)Math.Cos(p_f); }
        public static float Tan(float p_f) { return (float)Math.Tan(p_f); }
        public static float Atan2(float p_y, float p_x) { return (float)Math.Atan2(p_y, p_x); }
        public static float Sqrt(float p_f) { return (float)Math.Sqrt(p_f); }
        public static float Pow(float p_f, float p_p) { return (float)Math.Pow(p_f, p_p); }
        public static float Round(float p_f) { return (float)Math.Round(p_f); }
        public static float Floor(float p_f) { return (float)Math.Floor(p_f); }
        public static float Ceil(float p_f) { return (float)Math.Ceiling(p_f); }
        public static int RoundToInt(float p_f) { return (int)Math.Round(p_f); }
        public static int FloorToInt(float p_f) { return (int)Math.Floor(p_f); }
        public static int CeilToInt(float p_f) { return (int)Math.Ceiling(p_f); }
        public static float Clamp(float p_v, float p_min, float p_max) { return p_v < p_min ? p_min : p_v > p_max ? p_max : p_v; }
        public static int Clamp(int p_v, int p_min, int p_max) { return p_v < p_min ? p_min : p_v > p_max ? p_max : p_v; }
        public static float Clamp01(float p_v) { return Clamp(p_v, 0, 1); }
        public static float Lerp(float p_a, float p_b, float p_t) { return p_a + (p_b - p_a) * Clamp01(p_t); }
        public static float LerpUnclamped(float p_a, float p_b, float p_t) { return p_a + (p_b - p_a) * p_t; }
        public static float InverseLerp(float p_a, float p_b, float p_v) { return p_a != p_b ? Clamp01((p_v - p_a) / (p_b - p_a)) : 0; }
        public static float Repeat(float p_t, float p_l) { return Clamp(p_t - Floor(p_t / p_l) * p_l, 0, p_l); }
        public static float PingPong(float p_t, float p_l) { p_t = Repeat(p_t, p_l * 2); return p_l - Abs(p_t - p_l); }
        public static float MoveTowards(float p_c, float p_t, float p_d) { return Abs(p_t - p_c) <= p_d ? p_t : p_c + Sign(p_t - p_c) * p_d; }
        public static bool Approximately(float p_a, float p_b) { return Abs(p_b - p_a) < Max(1e-6f * Max(Abs(p_a), Abs(p_b)), Epsilon * 8); }
    }
}
