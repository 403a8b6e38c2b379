// Stand-in for UnityEngine.Application, Screen and SceneManagement.SceneManager: a desktop player with a portrait screen.
using System;
using System.IO;

namespace UnityEngine {
    public static class Application {
        // GAME_DATA_PATH if set, else ~/.local/share/snailgame; created if missing.
        public static string persistentDataPath {
            get {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if(string.IsNullOrEmpty(path)) {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "snailgame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        public static void OpenURL(string p_url) => Console.WriteLine("OpenURL: " + p_url);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Screen {
        public static int width => 1080;
        public static int height => 1920;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // Loads at the end of the frame.
        public static void LoadScene(string p_name) => Engine._pendingScene = p_name;
    }
}
