// Stand-in for UnityEngine.Time, Input and KeyCode: simulated time at a fixed frame step, keys pressed by the host.
using System.Collections.Generic;

namespace UnityEngine {
public static class Time {
	internal static double _time, _real;
	public static float timeScale { get; set; } = 1f;
	public static float deltaTime { get; private set; }
	public static float smoothDeltaTime { get { return deltaTime; } }
	public static float time { get { return (float)_time; } }
	public static float realtimeSinceStartup { get { return (float)_real; } }
	public static int frameCount { get; private set; }

	internal static void Step() {
		frameCount++;
		deltaTime = Engine.FrameStep * timeScale;
		_time += deltaTime;
		_real += Engine.FrameStep;
	}
	internal static void Reset() { _time = _real = 0; deltaTime = 0; frameCount = 0; timeScale = 1f; }
}

public static class Input {
	internal static List<KeyCode> _pressed = new List<KeyCode>();
	static HashSet<KeyCode> _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
	public static bool GetKeyDown(KeyCode p_key) { return _down.Contains(p_key); }
	public static bool GetKeyUp(KeyCode p_key) { return _up.Contains(p_key); }

	// A key pressed by the host is down for one frame and up the next.
	internal static void Step() { _up = _down; _down = new HashSet<KeyCode>(_pressed); _pressed.Clear(); }
	internal static void Reset() { _pressed.Clear(); _down.Clear(); _up.Clear(); }
}

public enum KeyCode {
	None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
	Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
	UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
	F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
	RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
	Mouse0 = 323, Mouse1, Mouse2
}
}
