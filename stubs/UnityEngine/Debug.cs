// Stand-in for UnityEngine.Debug and Gizmos: log lines go to standard error, gizmos draw nothing.
using System;

namespace UnityEngine {
    public static class Debug {
        public static void Log(object p_message) {
            Console.Error.WriteLine(p_message);
        }

        public static void LogError(object p_message) {
            Console.Error.WriteLine("Error: " + p_message);
        }
    }

    public static class Gizmos {
        public static Color color;

        public static void DrawWireSphere(Vector3 p_center, float p_radius) { }
    }
}
