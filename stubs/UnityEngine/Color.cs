// Stand-in for UnityEngine.Color: an RGBA colour with Unity's named colours and arithmetic.
using System;

namespace UnityEngine {
    public struct Color : IEquatable<Color> {
        public float r, g, b, a;
        public Color(float p_r, float p_g, float p_b, float p_a) { r = p_r; g = p_g; b = p_b; a = p_a; }
        public Color(float p_r, float p_g, float p_b) : this(p_r, p_g, p_b, 1) { }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color yellow => new Color(1, 0.92156863f, 0.015686275f, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color Lerp(Color p_a, Color p_b, float p_t) { p_t = Mathf.Clamp01(p_t); return p_a + (p_b - p_a) * p_t; }
        public static Color operator +(Color p_a, Color p_b) { return new Color(p_a.r + p_b.r, p_a.g + p_b.g, p_a.b + p_b.b, p_a.a + p_b.a); }
        public static Color operator -(Color p_a, Color p_b) { return new Color(p_a.r - p_b.r, p_a.g - p_b.g, p_a.b - p_b.b, p_a.a - p_b.a); }
        public static Color operator *(Color p_a, Color p_b) { return new Color(p_a.r * p_b.r, p_a.g * p_b.g, p_a.b * p_b.b, p_a.a * p_b.a); }
        public static Color operator *(Color p_a, float p_f) { return new Color(p_a.r * p_f, p_a.g * p_f, p_a.b * p_f, p_a.a * p_f); }
        public static Color operator *(float p_f, Color p_a) { return p_a * p_f; }
        public static Color operator /(Color p_a, float p_f) { return new Color(p_a.r / p_f, p_a.g / p_f, p_a.b / p_f, p_a.a / p_f); }
        public static bool operator ==(Color p_a, Color p_b) { return p_a.Equals(p_b); }
        public static bool operator !=(Color p_a, Color p_b) { return !p_a.Equals(p_b); }
        public bool Equals(Color p_o) { return r == p_o.r && g == p_o.g && b == p_o.b && a == p_o.a; }
        public override bool Equals(object p_o) { return p_o is Color c && Equals(c); }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
        public override string ToString() { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
    }
}
