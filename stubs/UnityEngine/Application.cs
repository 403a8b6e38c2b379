// Stand-in for UnityEngine.Application, Screen and SceneManagement.SceneManager: a desktop player with a portrait screen.
using System;
using System.IO;

namespace UnityEngine {
public static class Application {
	// GAME_DATA_PATH if set, else ~/.local/share/snailgame; created if missing.
	public static string persistentDataPath {
		get {
			string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
			if(string.IsNullOrEmpty(p)) { p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "snailgame"); }
			Directory.CreateDirectory(p);
			return p;
		}
	}
	public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
	public static bool isEditor { get { return false; } }
	public static int targetFrameRate { get; set; } = -1;
	public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
	public static void OpenURL(string p_url) { Console.WriteLine("OpenURL: " + p_url); }
	public static void Quit() { Engine.QuitRequested = true; }
}

public static class Screen {
	public static int width { get { return 1080; } }
	public static int height { get { return 1920; } }
}
}

namespace UnityEngine.SceneManagement {
public struct Scene {
	public string name { get; internal set; }
}

public static class SceneManager {
	// Loads at the end of the frame.
	public static void LoadScene(string p_name) { Engine._pendingScene = p_name; }
	public static Scene GetActiveScene() { return new Scene { name = Engine._scene }; }
}
}
