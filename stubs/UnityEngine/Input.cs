// Stand-in for UnityEngine.Time, Input and KeyCode: simulated time at a fixed frame step, keys pressed by the host.
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        internal static double _time, _real;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime => deltaTime;
        public static float realtimeSinceStartup => (float)_real;
        public static int frameCount { get; private set; }

        internal static void Step() {
            frameCount++;
            deltaTime = Engine.FrameStep * timeScale;
            _time += deltaTime;
            _real += Engine.FrameStep;
        }

        internal static void Reset() {
            _time = _real = 0;
            deltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Input {
        internal static List<KeyCode> _pressed = new List<KeyCode>();
        static HashSet<KeyCode> _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode p_key) => _down.Contains(p_key);
        public static bool GetKeyUp(KeyCode p_key) => _up.Contains(p_key);

        // A key pressed by the host is down for one frame and up the next.
        internal static void Step() {
            _up = _down;
            _down = new HashSet<KeyCode>(_pressed);
            _pressed.Clear();
        }

        internal static void Reset() {
            _pressed.Clear();
            _down.Clear();
            _up.Clear();
        }
    }

    // The keys the scripts read, with Unity's values.
    public enum KeyCode {
        Escape = 27,
        Space = 32
    }
}
