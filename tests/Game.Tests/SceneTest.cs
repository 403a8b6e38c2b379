using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    /// <summary>
    /// Base of every test: one temporary persistentDataPath for the process, a clean stand-in
    /// with no save files before each test, and the host's commands.
    /// </summary>
    public abstract class SceneTest {
        public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "snailgame-tests-" + Environment.ProcessId);

        protected static UserData User => Obdevel.Game.User;

        static SceneTest() {
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        }

        protected SceneTest() {
            Engine.Reset();
            foreach(string file in Directory.GetFiles(DataPath)) {
                File.Delete(file);
            }
            Engine.SetSeed(1);
            // The service stand-ins as a test may have left them.
            BillingStore.Clear();
            Social.Active = null;
            Advertisement.ready = true;
        }

        // Starts the game as the host does, the scenes registered, but from SceneGame unless told: one frame.
        protected static void Launch(string p_scene = "SceneGame") {
            Engine.RegisterScene("SceneSplash", SceneSplash.Build);
            Engine.RegisterScene("SceneGame", SceneGame.Build);
            Engine.RegisterScene("SceneMinigame", SceneMinigame.Build);
            Engine.LoadScene(p_scene);
            Engine.Frame();
        }

        // The app closed with its progress saved, then launched again.
        protected static void Relaunch() {
            Obdevel.Game.SaveUser();
            Engine.Reset();
            Launch();
        }

        // SceneGame loaded again, so its Start reads the user's data.
        protected static void Reload() {
            Engine.LoadScene("SceneGame");
            Engine.Frame();
        }

        // The host's "tap", then p_seconds of play.
        protected static void Tap(float p_seconds = 0.1f) {
            Engine.PointerDown(GameObject.Find("TouchArea"));
            Engine.Run(p_seconds);
        }

        // The host's "click NAME".
        protected static void Click(string p_name) {
            GameObject.Find(p_name).GetComponent<Button>().onClick.Invoke();
            Engine.Run(0.1f);
        }

        protected static string Shown(string p_name) {
            return GameObject.Find(p_name).GetComponent<Text>().text;
        }

        // Taps to start and runs until the game-over screen is up.
        protected static void PlayToGameOver() {
            Engine.PointerDown(GameObject.Find("TouchArea"));
            for(int i = 0; i < 120 && GameObject.Find("Replay") == null; i++) {
                Engine.Run(0.5f);
            }
        }

        // What the game prints during p_action.
        protected static string Output(Action p_action) {
            TextWriter out_ = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try { p_action(); } finally { Console.SetOut(out_); }
            return writer.ToString();
        }
    }
}
