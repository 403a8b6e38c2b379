// Stand-in for UnityEngine.Color: an RGBA colour with the named colours the scripts use.
namespace UnityEngine {
    public struct Color {
        public float r, g, b, a;

        public Color(float p_r, float p_g, float p_b, float p_a) {
            r = p_r;
            g = p_g;
            b = p_b;
            a = p_a;
        }

        public Color(float p_r, float p_g, float p_b) : this(p_r, p_g, p_b, 1) { }

        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }
}
